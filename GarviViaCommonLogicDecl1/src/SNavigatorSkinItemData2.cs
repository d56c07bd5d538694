/*
 * One navigator item in the second form: its kind comes from NavigatorItemTypesEnum2 and its ID
 * from NavigatorItemTypesEnum. A new item starts enabled.
 */
namespace GarviViaCommonLogicDecl1
{
    public class SNavigatorSkinItemData2
    {
        public long Position;
        public NavigatorItemTypesEnum2 Type;
        public NavigatorItemTypesEnum ID;
        public bool Enabled;
        public object CustomSkinItemData;

        public SNavigatorSkinItemData2()
        {
            Enabled = true;
        }
    }
}
