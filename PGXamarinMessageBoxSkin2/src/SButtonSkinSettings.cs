/*
 * Carries one button's caption, box type and default and cancel flags.
 */
namespace PGXamarinMessageBoxSkin2
{
    internal class SButtonSkinSettings
    {
        public string Caption;
        public AIPortableService2.MessageBoxTypesEnum MessageBoxType;
        public bool IsDefault;
        public bool IsCancel;
    }
}
