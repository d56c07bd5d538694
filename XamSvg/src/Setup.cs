/*
 * Installs a factory so shared color creation produces AndroidColor instances.
 */
using XamSvg.Shared.Cross;

namespace XamSvg
{
    public static class Setup
    {
        public static void InitSvgLib()
        {
            CxColor.CreateColor = () => new AndroidColor();
        }
    }
}
