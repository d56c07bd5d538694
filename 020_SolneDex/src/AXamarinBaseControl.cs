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
			MBErrorHandle ();
			// The hosted view gets its owner before the error subscription, so an error it raises
			// while wiring up can already reach this control.
			base.Control.ParentControlSet (this);
			// Errors from the hosted view are sent through Handle_OnErrorOccurred into the central
			// handling. Without this subscription they would go nowhere.
			base.Control.OnErrorOccurred += new OnErrorOccurredDelegate (
				Handle_OnErrorOccurred);
		}

		//******************************************
		protected virtual SolneDex.SPointerHandlerSettings 
		PointerSettingsGet ()
		{
			// The default gives a fresh SPointerHandlerSettings with its default field values.
			// Override it to change how input is handled for this control.
			MBErrorHandle ();
			{
				var 
				lResult = default (SolneDex.SPointerHandlerSettings);
				lResult = new SolneDex.SPointerHandlerSettings ();
				return lResult;
			}
		}

		//******************************************
		protected void DescendantsInputTransparentSet (bool iValue)
		{
			MBErrorHandle ();
			// This sets input transparency on the hosted view's Content, so true makes the child
			// views pass input on rather than take it.
			Me.Control.Content.InputTransparentSet (iValue);
		}

		//******************************************
		protected virtual void OnPointerPressed (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			// Every handler below does nothing by default. Override only the events a control
			// needs; there is no need to call the base.
			MBErrorHandle ();
		}

		//******************************************
		protected virtual void OnRepeatTap (Xamarin.Forms.View iSender)
		{
			MBErrorHandle ();
		}

		//******************************************
		protected virtual void OnTap (Xamarin.Forms.View iSender)
		{
			MBErrorHandle ();
		}

		//******************************************
		protected virtual void OnPointerReleased (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			MBErrorHandle ();
		}

		//******************************************
		protected virtual void OnDoubleTap (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			MBErrorHandle ();
		}

		//******************************************
		protected virtual void OnDrag (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs, SDragInfo iDragInfo)
		{
			// OnDrag runs between OnDragStart and OnDragEnd, with the same SDragInfo type, so
			// state begun at the start can be updated here and finished at the end.
			MBErrorHandle ();
		}

		//******************************************
		protected virtual void OnDragStart (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs, SDragInfo iDragInfo)
		{
			MBErrorHandle ();
		}

		//******************************************
		protected virtual void OnDragEnd (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs, SDragInfo iDragInfo)
		{
			MBErrorHandle ();
		}

		//******************************************
		protected virtual void OnHoverStateChange (Xamarin.Forms.View iSender, 
			bool iHoverState, SPointerEventArgs iArgs)
		{
			// iHoverState tells whether the pointer has entered the control or left it. It is one
			// event for both changes.
			MBErrorHandle ();
		}

		//******************************************
		protected virtual void OnPointerRightButtonPressed (
			Xamarin.Forms.View iSender, SPointerEventArgs iArgs)
		{
			MBErrorHandle ();
		}

		//******************************************
		protected virtual void OnPointerRightButtonReleased (
			Xamarin.Forms.View iSender, SPointerEventArgs iArgs)
		{
			MBErrorHandle ();
		}

		//******************************************
		protected virtual void OnPointerMove (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			MBErrorHandle ();
		}

		//******************************************
		SPointerHandlerSettings IPointerEventsConsumer.SettingsGet ()
		{
			MBErrorHandle ();
			{
				var 
				lResult = default (SPointerHandlerSettings);
				lResult = Me.PointerSettingsGet ();
				return lResult;
			}
		}

		//******************************************
		void IPointerEventsConsumer.OnPointerPressed (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			MBErrorHandle ();
			// Each explicit interface member forwards to the protected virtual of the same name,
			// so the hosted view can call the handlers while derived classes see only the
			// overridable ones.
			Me.OnPointerPressed (iSender, iArgs);
		}

		//******************************************
		void IPointerEventsConsumer.OnRepeatTap (Xamarin.Forms.View iSender)
		{
			MBErrorHandle ();
			Me.OnRepeatTap (iSender);
		}

		//******************************************
		void IPointerEventsConsumer.OnTap (Xamarin.Forms.View iSender)
		{
			MBErrorHandle ();
			Me.OnTap (iSender);
		}

		//******************************************
		void IPointerEventsConsumer.OnPointerReleased (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			MBErrorHandle ();
			Me.OnPointerReleased (iSender, iArgs);
		}

		//******************************************
		void IPointerEventsConsumer.OnDoubleTap (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			MBErrorHandle ();
			Me.OnDoubleTap (iSender, iArgs);
		}

		//******************************************
		void IPointerEventsConsumer.OnDragStart (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs, SDragInfo iDragInfo)
		{
			MBErrorHandle ();
			Me.OnDragStart (iSender, iArgs, iDragInfo);
		}

		//******************************************
		void IPointerEventsConsumer.OnDrag (Xamarin.Forms.View iSender, SPointerEventArgs iArgs, 
			SDragInfo iDragInfo)
		{
			MBErrorHandle ();
			Me.OnDrag (iSender, iArgs, iDragInfo);
		}

		//******************************************
		void IPointerEventsConsumer.OnDragEnd (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs, SDragInfo iDragInfo)
		{
			MBErrorHandle ();
			Me.OnDragEnd (iSender, iArgs, iDragInfo);
		}

		//******************************************
		void IPointerEventsConsumer.OnHoverStateChange (Xamarin.Forms.View iSender, 
			bool iHoverState, SPointerEventArgs iArgs)
		{
			MBErrorHandle ();
			Me.OnHoverStateChange (iSender, iHoverState, iArgs);
		}

		//******************************************
		void IPointerEventsConsumer.OnPointerRightButtonPressed (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			MBErrorHandle ();
			Me.OnPointerRightButtonPressed (iSender, iArgs);
		}

		//******************************************
		void IPointerEventsConsumer.OnPointerRightButtonReleased (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			MBErrorHandle ();
			Me.OnPointerRightButtonReleased (iSender, iArgs);
		}

		//******************************************
		void IPointerEventsConsumer.OnPointerMove (Xamarin.Forms.View iSender, 
			SPointerEventArgs iArgs)
		{
			MBErrorHandle ();
			Me.OnPointerMove (iSender, iArgs);
		}

		//******************************************
		private void Handle_OnErrorOccurred (IExceptionHandle iSender, 
			CException iException)
		{
			MBErrorHandle ();
			// The exception is handed on without isolation, so it takes the control's ordinary
			// error path.
			this.OnErrorOccurredNotIsolationHandle (iException);
		}
		//******************************************
	}
}
