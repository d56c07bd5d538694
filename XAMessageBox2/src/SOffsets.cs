/*
 * Holds offsets for each message box part, one per button keyed by its settings.
 */
using System.Collections.Generic;
using AIPortableService2;

namespace XAMessageBox2
{
    public class SOffsets
    {
        public SOffsets()
        {
            ButtonOffsets = new Dictionary<SSkinButtonSettings, SControlOffsets>();
        }

        public SControlOffsets BackgroundOffsets;
        public SControlOffsets ContainerOffsets;
        public SControlOffsets CaptionOffsets;
        public SControlOffsets MessageOffsets;
        /// <summary>
        /// The key class does not override equality, so lookups match only the same settings
        /// instance.
        /// </summary>
        public Dictionary<SSkinButtonSettings, SControlOffsets> ButtonOffsets;
    }
}
