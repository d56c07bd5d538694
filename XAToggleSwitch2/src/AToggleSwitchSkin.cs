/*
 * Abstract visual for the toggle switch. It is a container whose subclasses report their fixed
 * height and minimum width, redraw for a state and value, and judge pointer positions.
 */
using AIPortableService2;


namespace XAToggleSwitch2
{
    public abstract class AToggleSwitchSkin : CContainer
    {
        protected AToggleSwitchSkin()
            : base(new object[0])
        {
        }

        public abstract double FixedHeightGet();
        public abstract double MinWidthGet();
        public abstract void StateChange(ButtonStatesEnum iState, bool iIsToggled);
        public abstract bool ValueForPointGet(SPoint iPoint);
        public abstract bool IsOKToDrag(SPoint iPoint);
    }
}
