namespace PGXamarinAuthenticationPageSkin1
{
    /// <summary>
    /// Data of one provider row: UCProviderListSkin fills it, UCListItemSkin shows it.
    /// </summary>
    public class SItemSkinData
    {
        public string Caption;
        public GarviViaCommonLogicDecl1.NavigatorItemTypesEnum ItemType;
        public AIPortableService2.AuthenticationServicesEnum Service;
    }
}
