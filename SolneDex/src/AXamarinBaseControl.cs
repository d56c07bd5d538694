/*
 * Adapts a pointer-consuming content view into an abstract control base. The generic argument
 * makes the wrapped Control a CPointerEventsConsumerContentView, and the class implements
 * IPointerEventsConsumer explicitly, so only callers holding the interface reach those members.
 * Each explicit member makes the entry call and then forwards its arguments unchanged to a
 * protected virtual hook of the same name. Those hooks do nothing beyond the entry call, so a
 * subclass overrides only the events it needs. Settings follow the same path, from the interface's
 * SettingsGet through the overridable PointerSettingsGet, and the constructor ties the view back
 * to this control and routes the view's errors into the base error handling.
 */
using GalroRio;
using AIPortableService2;
using Xamarin.Forms;

namespace SolneDex
{
	//******************************************
	public abstract class AXamarinBaseControl : ABaseControl<SolneDex.CPointerEventsConsumerContentView>, 
		IPointerEventsConsumer
	{
		//******************************************
		public AXamarinBaseControl ()
		{
			// Every method here, the constructor included, opens with this call, passing the kind
			// of method and this instance; new members keep the same pattern.
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Constructor, this);
			// Gives the wrapped view a back-reference to this control, set once at construction.
			base.Control.ParentControlSet (this);
			// Errors the view reports arrive at Handle_OnErrorOccurred at the end of this class,
			// which hands them on to the base class error handling.
			base.Control.OnErrorOccurred += new OnErrorOccurredDelegate (
				Handle_OnErrorOccurred);
		}

		//******************************************
		protected virtual SolneDex.SPointerHandlerSettings 
		PointerSettingsGet ()
		{
			// Default pointer settings, used by the interface's SettingsGet; override this to
			// supply different settings, since the explicit interface member itself cannot be
			// overridden.
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			{
				var 
				lResult = default (SolneDex.SPointerHandlerSettings);
				// The default assigned just above is replaced at once, so each call returns a
				// newly constructed settings value.
				lResult = new SolneDex.SPointerHandlerSettings ();
				return lResult;
			}
		}

		//******************************************
		protected void DescendantsInputTransparentSet (bool iValue)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			// Applies the flag to Control.Content rather than to Control, so only the inner
			// content changes and the pointer-consuming view keeps its own setting.
			this.Control.Content.InputTransparentSet (iValue);
		}

		//******************************************
		protected virtual void OnPointerPressed (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			// Empty hook: the base version only makes the entry call, so an override loses nothing
			// but that call if it skips base.
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
		}

		//******************************************
		protected virtual void OnRepeatTap (Xamarin.Forms.View iSender)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
		}

		//******************************************
		protected virtual void OnTap (Xamarin.Forms.View iSender)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
		}

		//******************************************
		protected virtual void OnPointerReleased (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
		}

		//******************************************
		protected virtual void OnDoubleTap (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
		}

		//******************************************
		protected virtual void OnDrag (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs, SDragInfo iDragInfo)
		{
			// The drag hooks take an SDragInfo alongside the pointer arguments, and each receives
			// it exactly as the interface member was given it.
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
		}

		//******************************************
		protected virtual void OnDragStart (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs, SDragInfo iDragInfo)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
		}

		//******************************************
		protected virtual void OnDragEnd (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs, SDragInfo iDragInfo)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
		}

		//******************************************
		protected virtual void OnHoverStateChange (Xamarin.Forms.View iSender, 
			bool iHoverState, SPointerEventArgs iArgs)
		{
			// iHoverState is the hover state reported by the interface call, passed through
			// unchanged before the pointer arguments.
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
		}

		//******************************************
		protected virtual void OnPointerRightButtonPressed (
			Xamarin.Forms.View iSender, SPointerEventArgs iArgs)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
		}

		//******************************************
		protected virtual void OnPointerRightButtonReleased (
			Xamarin.Forms.View iSender, SPointerEventArgs iArgs)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
		}

		//******************************************
		protected virtual void OnPointerMove (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
		}

		//******************************************
		SPointerHandlerSettings IPointerEventsConsumer.SettingsGet ()
		{
			// Explicit, so SettingsGet stays off the class's public surface; the result is
			// whatever PointerSettingsGet returns, by default a new SPointerHandlerSettings.
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			{
				var 
				lResult = default (SPointerHandlerSettings);
				lResult = this.PointerSettingsGet ();
				return lResult;
			}
		}

		//******************************************
		void IPointerEventsConsumer.OnPointerPressed (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			// The forwarding pattern repeated by each interface member below: entry call, then the
			// virtual hook with the same arguments in the same order, so overrides see exactly
			// what the consumer received.
			this.OnPointerPressed (iSender, iArgs);
		}

		//******************************************
		void IPointerEventsConsumer.OnRepeatTap (Xamarin.Forms.View iSender)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			this.OnRepeatTap (iSender);
		}

		//******************************************
		void IPointerEventsConsumer.OnTap (Xamarin.Forms.View iSender)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			this.OnTap (iSender);
		}

		//******************************************
		void IPointerEventsConsumer.OnPointerReleased (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			this.OnPointerReleased (iSender, iArgs);
		}

		//******************************************
		void IPointerEventsConsumer.OnDoubleTap (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			this.OnDoubleTap (iSender, iArgs);
		}

		//******************************************
		void IPointerEventsConsumer.OnDragStart (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs, SDragInfo iDragInfo)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			this.OnDragStart (iSender, iArgs, iDragInfo);
		}

		//******************************************
		void IPointerEventsConsumer.OnDrag (Xamarin.Forms.View iSender, SPointerEventArgs iArgs, 
			SDragInfo iDragInfo)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			// Argument order matches the interface signature; OnDragStart, OnDrag and OnDragEnd
			// all share these three parameters.
			this.OnDrag (iSender, iArgs, iDragInfo);
		}

		//******************************************
		void IPointerEventsConsumer.OnDragEnd (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs, SDragInfo iDragInfo)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			this.OnDragEnd (iSender, iArgs, iDragInfo);
		}

		//******************************************
		void IPointerEventsConsumer.OnHoverStateChange (Xamarin.Forms.View iSender, 
			bool iHoverState, SPointerEventArgs iArgs)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			this.OnHoverStateChange (iSender, iHoverState, iArgs);
		}

		//******************************************
		void IPointerEventsConsumer.OnPointerRightButtonPressed (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			this.OnPointerRightButtonPressed (iSender, iArgs);
		}

		//******************************************
		void IPointerEventsConsumer.OnPointerRightButtonReleased (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			this.OnPointerRightButtonReleased (iSender, iArgs);
		}

		//******************************************
		void IPointerEventsConsumer.OnPointerMove (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			// The last forwarder; the set of interface members and virtual hooks match one for
			// one, so a new interface event needs both an explicit member and a hook.
			this.OnPointerMove (iSender, iArgs);
		}

		//******************************************
		private void Handle_OnErrorOccurred (IExceptionHandle iSender, 
			CException iException)
		{
			CExceptionService.BeforeBodyProcess (MethodErrorHandleTypesEnum.Private, this);
			// Passes only the exception to the base class's OnErrorOccurredNotIsolationHandle;
			// iSender is dropped, so the base handler cannot tell which source raised it.
			this.OnErrorOccurredNotIsolationHandle (iException);
		}
		//******************************************
	}
}
