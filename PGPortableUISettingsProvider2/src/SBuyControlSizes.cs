/*
 * Size settings for the buy control, filled by CSizeProvider.BuyControlSizesGet and keyed per icon
 * type.
 */
using System.Collections.Generic;
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
    public class SBuyControlSizes
    {
        public double Height;
        public SControlOffsets ButtonOffsets;
        public SControlOffsets ShoppingCartOffsets;
        public IconTypesEnum FlagIcon;
        public double FlagOffsetLeft;
        public double DiscountOffsetRight;
        public Dictionary<IconTypesEnum, SSize> IconSizes;

        /// <summary>
        /// Creating IconSizes here lets BuyControlSizesGet add entries straight away without a null
        /// check.
        /// </summary>
        public SBuyControlSizes()
        {
            IconSizes = new Dictionary<IconTypesEnum, SSize>();
        }
    }
}
