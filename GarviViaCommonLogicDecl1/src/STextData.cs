/*
 * Pairs a text with a Position value.
 */
namespace GarviViaCommonLogicDecl1
{
    public class STextData
        {
            #region Fields

            public long Position;

            public string Text;

            #endregion
        }
}
