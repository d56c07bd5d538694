/*
 * Contract for an object that reacts to pointer input on Xamarin.Forms views. It supplies its
 * handler settings through SettingsGet, and every callback is passed the sending view. Most
 * callbacks also carry SPointerEventArgs, the three drag callbacks add SDragInfo, and the tap and
 * repeat-tap callbacks get only the view.
 */
using Xamarin.Forms;

namespace SolneDex
{
    public interface IPointerEventsConsumer
    {
        SPointerHandlerSettings SettingsGet();

        void OnPointerPressed(View iSender, SPointerEventArgs iArgs);

        void OnTap(View iSender);

        void OnRepeatTap(View iSender);

        void OnPointerReleased(View iSender, SPointerEventArgs iArgs);

        void OnDoubleTap(View iSender, SPointerEventArgs iArgs);

        void OnDragStart(View iSender, SPointerEventArgs iArgs, SDragInfo iDragInfo);

        void OnDrag(View iSender, SPointerEventArgs iArgs, SDragInfo iDragInfo);

        void OnDragEnd(View iSender, SPointerEventArgs iArgs, SDragInfo iDragInfo);

        void OnHoverStateChange(View iSender, bool iHoverState, SPointerEventArgs iArgs);

        void OnPointerRightButtonPressed(View iSender, SPointerEventArgs iArgs);

        void OnPointerRightButtonReleased(View iSender, SPointerEventArgs iArgs);

        void OnPointerMove(View iSender, SPointerEventArgs iArgs);
    }
}
