/*
 * Describes a progress indicator: its type, mode and skin, a ProgressValue, and current and
 * maximum counts, with a flag to hide the value.
 */
namespace GarviViaCommonLogicDecl1
{
    public class SProgressSkinData
    {
        public ProgressTypesEnum Type;
        public ProgressModesEnum Mode;
        public ProgressSkinTypesEnum ProgressSkinType;
        public double ProgressValue;
        public long MaxValue;
        public long CurrentValue;
        public bool HideProgressValue;
    }
}
