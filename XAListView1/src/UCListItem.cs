/*
 * Tappable list row that hosts one row skin from the skin manager and runs a button-like state
 * machine over base, pushed, focused and disabled states, driven by pointer press, release, hover
 * and tap. State changes from input and DataSet go through SkinStateSet, which redraws the skin
 * with the current selection flag and then raises OnItemStateChanged; a tap on an enabled row also
 * raises OnItemSelected. Selection is tracked apart from the state and passed along on every skin
 * update. SettingsApply must run before any pointer handler or DataSet, because they read
 * IsEnabled from the stored settings. Child disposal releases the skin.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using System;
using System.Diagnostics;
using Xamarin.Forms;

namespace XAListView1
{
    class UCListItem : AXamarinBaseControl, IChildObjectsDisposeMethod
    {
        public delegate void OnItemStateChangedDelegate(UCListItem iSender, SItemData iSettings, ButtonStatesEnum iState);
        /// <summary>
        /// Raised only through SkinStateSet, so StateSet, IsSelectedSet and SettingsApply change
        /// the state without raising it.
        /// </summary>
        public event OnItemStateChangedDelegate OnItemStateChanged;

        public delegate void OnItemSelectedDelegate(UCListItem iSender, SItemData iSettings);
        /// <summary>
        /// Raised only from OnTap, and only when the stored settings are enabled.
        /// </summary>
        public event OnItemSelectedDelegate OnItemSelected;

        /// <summary>
        /// Current state; every method that changes it also redraws the skin, but writing this
        /// public field directly changes nothing on screen.
        /// </summary>
        public ButtonStatesEnum menmState;
        private AListItemSkin mclsSkin;
        private SItemData mclsSettings;

        /// <summary>
        /// False until IsSelectedSet is called; sent to the skin on every state update.
        /// </summary>
        private Boolean mblnIsSelected;

        //******************************************



        public UCListItem(AListViewSkinManager iSkinManager)
        {
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.ConstructorMethod, this, new StackTrace(new StackFrame()), null, null, iSkinManager);

            mclsSkin = iSkinManager.ListItemSkinGet();
            // The skin obtained here stays for the control's lifetime until child disposal sets it
            // to null.
            this.Content = mclsSkin;

            DescendantsInputTransparentSet(true);
        }

        public void SettingsApply(SItemData iSettings)
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.UserMethod, iObject, new StackTrace(new StackFrame()), null, null, iSettings);

            // The reference is kept, not copied, and later handlers read IsEnabled from it; until
            // this runs the field is null and those handlers would fail on it.
            mclsSettings = iSettings;
            mclsSkin.SettingsApply(mclsSettings);

            // Any pushed or focused state is dropped here: enabled rows go back to BaseState,
            // disabled rows to Disabled.
            if (mclsSettings.IsEnabled) {menmState = ButtonStatesEnum.BaseState;}
            else { menmState = ButtonStatesEnum.Disabled; }
            // Redraws the skin directly, so no OnItemStateChanged is raised for this change.
            mclsSkin.StateSet(menmState, mblnIsSelected);
        }
        public ButtonStatesEnum State {
            get {
                IExceptionHandle iObject = this;
                new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.UserMethod, iObject, new StackTrace(new StackFrame()), null);

                return menmState;
            } 
        }

        //******************************************

        protected override void OnTap(View iSender)
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.EventHandlerMethod, iObject, new StackTrace(new StackFrame()), null, null, iSender);

            // Taps on disabled rows are ignored, so no selection event is raised.
            if (mclsSettings.IsEnabled) { 
                // A tap always ends in BaseState, even from FocusedBaseState or FocusedPushed, so
                // the focus part is lost until the next hover change.
                this.SkinStateSet(ButtonStatesEnum.BaseState);
                menmState = ButtonStatesEnum.BaseState;

                // Selection is announced after the state change has been drawn and reported.
                this.OnItemSelectedInvoke();
            }
        } /* OnTap(View iSender) */
        protected override void OnPointerReleased(View iSender, SPointerEventArgs iArgs)
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.EventHandlerMethod, iObject, new StackTrace(new StackFrame()), null, null, iSender, iArgs);

            if (mclsSettings.IsEnabled)
            {
                // Starting from the current state leaves any state not named in the switch
                // unchanged, such as BaseState on release.
                ButtonStatesEnum menmNewState = menmState;

                // Release keeps the focus part and drops the pushed part: Pushed becomes
                // BaseState, FocusedPushed becomes FocusedBaseState.
                switch (menmState)
                {
                    case ButtonStatesEnum.Pushed:
                        menmNewState = ButtonStatesEnum.BaseState;
                        break;
                    case ButtonStatesEnum.FocusedPushed:
                        menmNewState = ButtonStatesEnum.FocusedBaseState;
                        break;
                }
                // SkinStateSet runs even when the state did not change, so OnItemStateChanged can
                // fire with the same state again; it also runs before menmState is updated, so a
                // handler reading State still sees the previous value.
                this.SkinStateSet(menmNewState);
                menmState = menmNewState;
            }
        }
        protected override void OnPointerPressed(View iSender, SPointerEventArgs iArgs)
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.EventHandlerMethod, iObject, new StackTrace(new StackFrame()), null, null, iSender, iArgs);

            if (mclsSettings.IsEnabled)
            {
                ButtonStatesEnum menmNewState = menmState;

                // Press adds the pushed part and keeps focus: BaseState becomes Pushed,
                // FocusedBaseState becomes FocusedPushed; other states stay.
                switch (menmState)
                {
                    case ButtonStatesEnum.BaseState:
                        menmNewState = ButtonStatesEnum.Pushed;
                        break;
                    case ButtonStatesEnum.FocusedBaseState:
                        menmNewState = ButtonStatesEnum.FocusedPushed;
                        break;
                }
                this.SkinStateSet(menmNewState);
                menmState = menmNewState;
            }

        }

        protected override void OnHoverStateChange(View iSender, Boolean iHoverState, SPointerEventArgs iArgs)
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.EventHandlerMethod, iObject, new StackTrace(new StackFrame()), null, null, iSender, iHoverState, iArgs);

            if (mclsSettings.IsEnabled)
            {
                ButtonStatesEnum menmNewState = menmState;

                // Hover entering adds the focus part and hover leaving removes it, keeping the
                // pushed part; for example Pushed with hover in becomes FocusedPushed, and hover
                // out turns it back into Pushed.
                if (iHoverState)
                {
                    switch (menmState)
                    {
                        case ButtonStatesEnum.BaseState:
                            menmNewState = ButtonStatesEnum.FocusedBaseState;
                            break;
                        case ButtonStatesEnum.Pushed:
                            menmNewState = ButtonStatesEnum.FocusedPushed;
                            break;
                    }
                }
                else
                {
                    switch (menmState)
                    {
                        case ButtonStatesEnum.FocusedBaseState:
                            menmNewState = ButtonStatesEnum.BaseState;
                            break;
                        case ButtonStatesEnum.FocusedPushed:
                            menmNewState = ButtonStatesEnum.Pushed;
                            break;
                    }
                }

                this.SkinStateSet(menmNewState);
                menmState = menmNewState;
            }
        }

        //******************************************
        public override void Resize(Double iWidth, Double iHeight)
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.UserMethod, iObject, new StackTrace(new StackFrame()), null, null, iWidth, iHeight);

            // The skin is placed at the control's origin and given the full size before its own
            // Resize call.
            mclsSkin.SizeAndPositionSet(0,0, iWidth, iHeight);
            mclsSkin.Resize(iWidth, iHeight);

        } /* Resize(Double iWidth, Double iHeight) */

        public Double FixedHeightGet()
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.UserMethod, iObject, new StackTrace(new StackFrame()), null);

            // Row height comes entirely from the skin.
            return mclsSkin.FixedHeightGet();
        }
        public void IsSelectedSet(Boolean iIsSelected)
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.UserMethod, iObject, new StackTrace(new StackFrame()), null, null, iIsSelected);

            mblnIsSelected = iIsSelected;
            // Redraws with the unchanged state and new selection; no state event is raised.
            mclsSkin.StateSet(menmState, mblnIsSelected);
        }
        public void StateSet(ButtonStatesEnum iState)
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.UserMethod, iObject, new StackTrace(new StackFrame()), null, null, iState);

            // Sets any state as given, without checking IsEnabled and without raising
            // OnItemStateChanged.
            menmState = iState;
            mclsSkin.StateSet(menmState, mblnIsSelected);
        }

        public void DataSet(SItemData iItemData)
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.UserMethod, iObject, new StackTrace(new StackFrame()), null, null, iItemData);

            // Only SkinData reaches the skin; the enabled check below uses the settings stored by
            // SettingsApply, not iItemData.IsEnabled.
            mclsSkin.DataSet(iItemData.SkinData);

            ButtonStatesEnum menmNewState = menmState;
            // The assignment from menmState above is always overwritten, so new data resets an
            // enabled row to BaseState and a disabled row to Disabled.
            if (mclsSettings.IsEnabled) { menmNewState = ButtonStatesEnum.BaseState; }
            else { menmNewState = ButtonStatesEnum.Disabled; }
            this.SkinStateSet(menmNewState);
            menmState = menmNewState;
        }

        /// <summary>
        /// Common path for state changes that must be reported: draws the skin with the current
        /// selection flag, then notifies subscribers; the caller updates menmState afterwards.
        /// </summary>
        private void SkinStateSet(ButtonStatesEnum iState)
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.EventHandlerMethod, iObject, new StackTrace(new StackFrame()), null, null, iState);

            mclsSkin.StateSet(iState, mblnIsSelected);

            OnItemStateChangedInvoke(iState);
        }

        private void OnItemStateChangedInvoke(ButtonStatesEnum iState)
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.EventHandlerMethod, iObject, new StackTrace(new StackFrame()), null, null, iState);

            // No subscriber means no call, so state changes are only drawn.
            if (OnItemStateChanged != null)
            {
                CExceptionService.CodeInCompositeErrorExecute(() => this.OnItemStateChanged.Invoke(this, mclsSettings, iState));
            }
        }
        private void OnItemSelectedInvoke()
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.EventHandlerMethod, iObject, new StackTrace(new StackFrame()));

            if (OnItemSelected != null)
            {
                // Passes the stored settings, so subscribers receive the object last given to
                // SettingsApply.
                CExceptionService.CodeInCompositeErrorExecute(() => this.OnItemSelected.Invoke(this, mclsSettings));
            }
        }

        #region IExceptionHandle

        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.EventHandlerMethod, iObject, new StackTrace(new StackFrame()), null, null, iSender, iException);

            CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
        }

        #endregion IExceptionHandle

        #region IChildObjectsDisposeMethod working zone

        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle iObject = this;
            new CExceptionService().MethodImplementation(MethodErrorHandleTypesEnum.DisposeMethod, iObject, new StackTrace(new StackFrame()));

            // The field is cleared after disposal, so any later call that uses mclsSkin, such as
            // Resize or StateSet, would fail; this must be the last use of the control.
            CExceptionService.ObjectDispose(mclsSkin, true); mclsSkin = null;
        }

        #endregion
    }
}
