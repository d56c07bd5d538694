/*
 * Holds a switch item's caption and its on/off state.
 */
namespace GarviViaCommonLogicDecl1
{
    public class SNavigatorSkinItemSwitchData
    {
        public string Caption;
        public bool SwitchState;
    }
}
