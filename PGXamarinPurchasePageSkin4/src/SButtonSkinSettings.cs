/*
 * Holds the caption text and per-state colors that UCButtonSkin applies.
 */
using AIPortableService2;


namespace PGXamarinPurchasePageSkin4
{
    public class SButtonSkinSettings
    {
        public string Caption;
        public SStateColors Colors;
    }
}
