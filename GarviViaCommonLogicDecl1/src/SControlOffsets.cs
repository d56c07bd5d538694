/*
 * Bundles placement settings for a control: horizontal and vertical alignment modes plus an
 * SOffset, all as plain public fields.
 */
using AIPortableService2;

namespace GarviViaCommonLogicDecl1
{
    public enum HorizontalAlignmentTypesEnum
    {
        None,
        Left,
        Center,
        Right
    }

    public enum VerticalAlignmentTypesEnum
    {
        None,
        Top,
        Center,
        Bottom
    }


    #region Common type definition

    public class SControlOffsets
    {
        #region Variables section

        /// <summary>
        /// Defaults to None, the zero-valued first enum member, until assigned; VerticalAlignment
        /// behaves the same way.
        /// </summary>
        public HorizontalAlignmentTypesEnum HorizontalAlignment;

        public VerticalAlignmentTypesEnum VerticalAlignment;

        public SOffset Offsets;

        #endregion Variables section
    }

    #endregion Common type definition
}
