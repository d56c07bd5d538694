/*
 * Toggle switch control for Xamarin.Forms. SettingsApply builds a skin manager by assembly and
 * class name and shows its skin as Content; afterwards each visible change goes to the skin
 * through StateChange, with a state from StateGet and a value. Hover, press, tap and drag
 * overrides update the hot, pressed and dragged flags. A tap flips the stored value at once, while
 * a drag only previews a value and commits it at drag end. The value lives in the settings object,
 * so SettingsApply must run before the other members.
 */
using System;
using System.ComponentModel;
using GalroRio;
using AIPortableService2;
using SolneDex;
using Xamarin.Forms;


namespace XAToggleSwitch2
{
    public class UCToggleSwitch : AXamarinBaseControl, IPointerEventsConsumer, IChildObjectsDisposeMethod
    {
        public delegate void OnValueChangeDelegate(UCToggleSwitch iSender, bool iValue);
        /// <summary>
        /// Raised by a tap, by a drag that ends on a different value, and by the skin value
        /// handler; ValueSet does not raise it.
        /// </summary>
        public event OnValueChangeDelegate OnValueChange = null;

        /// <summary>
        /// Created on the first SettingsApply from the assembly and class named in the settings,
        /// and disposed in ChildObjectsDispose.
        /// </summary>
        private AToggleSwitchSkinManager mclsSkinManager = null;
        /// <summary>
        /// Skin obtained from the manager; it is set as this control's Content and receives each
        /// StateChange.
        /// </summary>
        private AToggleSwitchSkin mclsSkin = null;
        /// <summary>
        /// Last settings passed to SettingsApply. Its Value field is the switch value that the
        /// other members read and write, and because only the reference is stored, the caller's
        /// settings object sees those writes.
        /// </summary>
        private SToggleSwitchSettings mclsSettings = null;

        /// <summary>
        /// True while the pointer hovers over the control, as reported to OnHoverStateChange.
        /// </summary>
        private bool mblnIsHot;
        /// <summary>
        /// True from OnPointerPressed until OnPointerReleased.
        /// </summary>
        private bool mblnIsPressed;
        /// <summary>
        /// True only while a drag that began at a point the skin accepted is in progress; cleared
        /// on press and at drag end.
        /// </summary>
        private bool mblnIsDragged;
        /// <summary>
        /// Value the skin shows during a drag; it is copied into the settings at drag end only if
        /// it differs.
        /// </summary>
        private bool mblnDraggedValue;


        /// <summary>
        /// Stores the settings and, on the first call only, builds the skin manager and skin. Later
        /// calls keep the existing skin even if the settings name another manager, and only redraw
        /// with the new settings' value. On the first call the settings and their SkinManager
        /// reference must not be null, since their fields are read directly.
        /// </summary>
        public void SettingsApply(SToggleSwitchSettings iSettings)
        {
            IExceptionHandle iSender = this;

            // Name/value pairs of the arguments, handed to AfterBodyProcess together with any
            // caught exception.
            object[,] cloParameterInfos = new object[,] 
            {
                {"iSettings", iSettings}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "SettingsApply(XAToggleSwitch2.SToggleSwitchSettings)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                // Every method of this class runs its body between BeforeBodyProcess and
                // AfterBodyProcess, using the same error-handling type in both calls.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicRegularMethod, iSender,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                mclsSettings = iSettings;

                // A null manager marks the control as not yet built; this is also the case after
                // ChildObjectsDispose has nulled it.
                if (mclsSkinManager == null)
                {
                    mclsSkinManager = CActivator.ObjectCreate<AToggleSwitchSkinManager>(iSettings.SkinManager.AssemblyName, iSettings.SkinManager.ClassName);
                    // Errors raised by the manager, and later by the skin, are forwarded through
                    // Handler_OnErrorOccurred.
                    mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
                    // The manager gets its settings before it is asked for the skin, so the skin
                    // it returns can depend on them.
                    mclsSkinManager.SettingsApply(iSettings.SkinManager.Settings);

                    // A freshly built skin starts with no hover, press or drag recorded.
                    mblnIsHot = false;
                    mblnIsPressed = false;
                    mblnIsDragged = false;

                    mclsSkin = mclsSkinManager.ToggleSwitchSkinGet();
                    mclsSkin.OnErrorOccurred += Handler_OnErrorOccurred;
                    this.Content = mclsSkin;

                    // Lets IsEnabled changes on Control redraw the skin through
                    // Control_PropertyChanged; the subscription is made once, with the skin.
                    Control.PropertyChanged += Control_PropertyChanged;

                    DescendantsInputTransparentSet(true);
                }

                // Runs on every call, so a new Value in the settings is drawn immediately,
                // including on calls that reuse the existing skin.
                ButtonStatesEnum clsState = StateGet(Enabled, mblnIsHot, mblnIsPressed);
                mclsSkin.StateChange(clsState, mclsSettings.Value);
            }
            catch (Exception clsException)
            {
                // Any exception from the body is kept here and handed to AfterBodyProcess instead
                // of leaving the method directly; this includes a null field when SettingsApply
                // has not run.
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicRegularMethod, iSender,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// Stores a value reported by the skin and forwards it to OnValueChange. Unlike ValueSet,
        /// it does not compare with the old value, and unlike the tap and drag handlers it does not
        /// call StateChange.
        /// </summary>
        private void mclsToggleSwitchSkin_OnValueChange(AToggleSwitchSkin iSender, bool iValue)
        {
            IExceptionHandle iSender2 = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iSender", iSender},
                {"iValue", iValue}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "mclsToggleSwitchSkin_OnValueChange(XAToggleSwitch2.AToggleSwitchSkin, System.Boolean)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                mclsSettings.Value = iValue;
                OnValueChangeInvoke(iValue);
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// Redraws only when the changed property is named IsEnabled; every other notification is
        /// ignored.
        /// </summary>
        private void Control_PropertyChanged(object iSender, PropertyChangedEventArgs iArgs)
        {
            IExceptionHandle iSender2 = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iSender", iSender},
                {"iArgs", iArgs}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "Control_PropertyChanged(System.Object, System.ComponentModel.PropertyChangedEventArgs)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SubscriberProcessCodeNotOwner, iSender2,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                if (iArgs.PropertyName == "IsEnabled")
                {
                    // Enabled is read again here, so the skin shows Disabled as soon as the
                    // control is turned off.
                    ButtonStatesEnum clsState = StateGet(Enabled, mblnIsHot, mblnIsPressed);
                    mclsSkin.StateChange(clsState, mclsSettings.Value);
                }
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SubscriberProcessCodeNotOwner, iSender2,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// Sets Enabled and redraws. With the flag off, StateGet returns Disabled whatever the
        /// hover and press flags are; with it on, they decide the state again.
        /// </summary>
        public void IsEnabledSet(bool iEnabled)
        {
            IExceptionHandle iSender = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iEnabled", iEnabled}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "IsEnabledSet(System.Boolean)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicRegularMethod, iSender,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                Enabled = iEnabled;

                ButtonStatesEnum clsState = StateGet(Enabled, mblnIsHot, mblnIsPressed);
                mclsSkin.StateChange(clsState, mclsSettings.Value);
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicRegularMethod, iSender,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// Changes the value from code. OnValueChange is not raised, and the skin is redrawn only
        /// when the value differs: with Value true, ValueSet(true) does nothing, while
        /// ValueSet(false) stores false and calls StateChange with false.
        /// </summary>
        public void ValueSet(bool iValue)
        {
            IExceptionHandle iSender = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iValue", iValue}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "ValueSet(System.Boolean)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicRegularMethod, iSender,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                if (mclsSettings.Value != iValue)
                {
                    mclsSettings.Value = iValue;

                    ButtonStatesEnum clsState = StateGet(Enabled, mblnIsHot, mblnIsPressed);
                    mclsSkin.StateChange(clsState, mclsSettings.Value);
                }
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicRegularMethod, iSender,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// Reads the value from the settings. If the body throws, for example before SettingsApply
        /// has run, false is returned provided AfterBodyProcess returns normally.
        /// </summary>
        public bool ValueGet()
        {
            IExceptionHandle iSender = this;

            object[,] cloParameterInfos = null;
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "ValueGet()";
            bool cloReturnResult = false;
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicRegularMethod, iSender,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                cloReturnResult = mclsSettings.Value;
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicRegularMethod, iSender,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);

            return (cloReturnResult);
        }

        /// <summary>
        /// Returns the skin's fixed height; the result stays 0 if the body throws and
        /// AfterBodyProcess returns normally.
        /// </summary>
        public double FixedHeightGet()
        {
            IExceptionHandle iSender = this;

            object[,] cloParameterInfos = null;
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "FixedHeightGet()";
            double cloReturnResult = 0;
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicRegularMethod, iSender,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                cloReturnResult = mclsSkin.FixedHeightGet();
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicRegularMethod, iSender,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);

            return (cloReturnResult);
        }

        /// <summary>
        /// Returns the skin's minimum width; the result stays 0 if the body throws and
        /// AfterBodyProcess returns normally.
        /// </summary>
        public double MinWidthGet()
        {
            IExceptionHandle iSender = this;

            object[,] cloParameterInfos = null;
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "MinWidthGet()";
            double cloReturnResult = 0;
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicRegularMethod, iSender,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                cloReturnResult = mclsSkin.MinWidthGet();
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicRegularMethod, iSender,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);

            return (cloReturnResult);
        }

        /// <summary>
        /// Fits the skin to the whole control. The skin is first placed at the origin with the
        /// given size, then told to lay itself out for that same size.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            IExceptionHandle iSender = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iWidth", iWidth},
                {"iHeight", iHeight}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "Resize(System.Double, System.Double)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicRegularMethod, iSender,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                mclsSkin.SizeAndPositionSet(0, 0, iWidth, iHeight);
                mclsSkin.Resize(iWidth, iHeight);
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicRegularMethod, iSender,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// While an accepted drag is in progress, maps the current pointer position to a value and
        /// draws it. The stored value is not changed and OnValueChange is not raised.
        /// </summary>
        protected override void OnDrag(View iSender, SPointerEventArgs iArgs, SDragInfo iDragInfo)
        {
            IExceptionHandle iSender2 = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iSender", iSender},
                {"iArgs", iArgs},
                {"iDragInfo", iDragInfo}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "OnDrag(Xamarin.Forms.View, SolneDex.SPointerEventArgs, SolneDex.SDragInfo)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                if (mblnIsDragged)
                {
                    // Example: the stored value is false and the pointer moves to where
                    // ValueForPointGet returns true, so the skin shows true while the settings
                    // still hold false.
                    mblnDraggedValue = mclsSkin.ValueForPointGet(iArgs.Position);

                    // The hover and press flags still pick the drawn state during a drag; only the
                    // value passed to the skin is the preview.
                    ButtonStatesEnum clsState = StateGet(Enabled, mblnIsHot, mblnIsPressed);
                    mclsSkin.StateChange(clsState, mblnDraggedValue);
                }
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// Starts a drag only if the skin accepts the point where the pointer first went down; any
        /// other drag is ignored by OnDrag and OnDragEnd.
        /// </summary>
        protected override void OnDragStart(View iSender, SPointerEventArgs iArgs, SDragInfo iDragInfo)
        {
            IExceptionHandle iSender2 = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iSender", iSender},
                {"iArgs", iArgs},
                {"iDragInfo", iDragInfo}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "OnDragStart(Xamarin.Forms.View, SolneDex.SPointerEventArgs, SolneDex.SDragInfo)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                if (mclsSkin.IsOKToDrag(iDragInfo.StartPointerPosition))
                {
                    mblnIsDragged = true;
                    // The preview starts from the stored value, so a drag that never reaches the
                    // other side ends with no change and no event.
                    mblnDraggedValue = mclsSettings.Value;
                }
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// Ends an accepted drag. The flag is cleared first, so later drag events are ignored until
        /// a new accepted start.
        /// </summary>
        protected override void OnDragEnd(View iSender, SPointerEventArgs iArgs, SDragInfo iDragInfo)
        {
            IExceptionHandle iSender2 = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iSender", iSender},
                {"iArgs", iArgs},
                {"iDragInfo", iDragInfo}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "OnDragEnd(Xamarin.Forms.View, SolneDex.SPointerEventArgs, SolneDex.SDragInfo)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                if (mblnIsDragged)
                {
                    mblnIsDragged = false;

                    // The preview is committed and reported only if it differs. For example,
                    // stored false with preview true gives Value true and one OnValueChange(true);
                    // a preview of false gives no event.
                    if (mblnDraggedValue != mclsSettings.Value)
                    {
                        mclsSettings.Value = mblnDraggedValue;
                        OnValueChangeInvoke(mclsSettings.Value);
                    }
                }
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// Records hover entering or leaving, then redraws. For example, enabled and not pressed
        /// with hover true gives Hot, and with hover false gives Normal.
        /// </summary>
        protected override void OnHoverStateChange(View iSender, bool iHoverState, SPointerEventArgs iArgs)
        {
            IExceptionHandle iSender2 = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iSender", iSender},
                {"iHoverState", iHoverState},
                {"iArgs", iArgs}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "OnHoverStateChange(Xamarin.Forms.View, System.Boolean, SolneDex.SPointerEventArgs)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                mblnIsHot = iHoverState;

                ButtonStatesEnum clsState = StateGet(Enabled, mblnIsHot, mblnIsPressed);
                mclsSkin.StateChange(clsState, mclsSettings.Value);
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// A tap flips the stored value, for example from false to true.
        /// </summary>
        protected override void OnTap(View iSender)
        {
            IExceptionHandle iSender2 = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iSender", iSender}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "OnTap(Xamarin.Forms.View)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                mclsSettings.Value = !mclsSettings.Value;

                ButtonStatesEnum clsState = StateGet(Enabled, mblnIsHot, mblnIsPressed);
                // The skin is redrawn with the new value before listeners are told, so handlers
                // see the switch already showing it.
                mclsSkin.StateChange(clsState, mclsSettings.Value);

                OnValueChangeInvoke(mclsSettings.Value);
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// Marks the control pressed and redraws it, for example as HotAndPressed while hovered.
        /// </summary>
        protected override void OnPointerPressed(View iSender, SPointerEventArgs iArgs)
        {
            IExceptionHandle iSender2 = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iSender", iSender},
                {"iArgs", iArgs}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "OnPointerPressed(Xamarin.Forms.View, SolneDex.SPointerEventArgs)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                mblnIsPressed = true;
                // Clears any earlier drag, so the dragged flag never carries over from one press
                // to the next.
                mblnIsDragged = false;

                ButtonStatesEnum clsState = StateGet(Enabled, mblnIsHot, mblnIsPressed);
                mclsSkin.StateChange(clsState, mclsSettings.Value);
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// Clears the press.
        /// </summary>
        protected override void OnPointerReleased(View iSender, SPointerEventArgs iArgs)
        {
            IExceptionHandle iSender2 = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iSender", iSender},
                {"iArgs", iArgs}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "OnPointerReleased(Xamarin.Forms.View, SolneDex.SPointerEventArgs)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                mblnIsPressed = false;

                // The skin is redrawn only when no accepted drag is active, so a release during a
                // drag leaves the preview drawn until the drag ends.
                if (!mblnIsDragged)
                {
                    mblnIsDragged = false;

                    ButtonStatesEnum clsState = StateGet(Enabled, mblnIsHot, mblnIsPressed);
                    mclsSkin.StateChange(clsState, mclsSettings.Value);
                }
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender2,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// Builds the pointer options for the base control: drag events are on, which the drag
        /// overrides depend on, repeat taps are off, and no pressed event is raised on a double
        /// tap.
        /// </summary>
        protected override SPointerHandlerSettings PointerSettingsGet()
        {
            IExceptionHandle iSender = this;

            object[,] cloParameterInfos = null;
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "PointerSettingsGet()";
            SPointerHandlerSettings cloReturnResult = null;
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                cloReturnResult = new SPointerHandlerSettings();
                cloReturnResult.CanRaiseDragEvents = true;
                cloReturnResult.CanRaiseRepeatTapEvents = false;
                cloReturnResult.RaisePressedOnDoubleTapEvent = false;
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);

            return (cloReturnResult);
        }

        /// <summary>
        /// Maps the three flags to one state, checked in order: disabled first, then hot and
        /// pressed, pressed only, hot only, and otherwise Normal. Examples: enabled, not hot and
        /// pressed gives Pressed; not enabled, hot and pressed gives Disabled.
        /// </summary>
        private ButtonStatesEnum StateGet(bool iIsEnabled, bool iIsHot, bool iIsPressed)
        {
            IExceptionHandle iSender = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iIsEnabled", iIsEnabled},
                {"iIsHot", iIsHot},
                {"iIsPressed", iIsPressed}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "StateGet(System.Boolean, System.Boolean, System.Boolean)";
            ButtonStatesEnum cloReturnResult = default(ButtonStatesEnum);
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                if (!iIsEnabled)
                {
                    cloReturnResult = ButtonStatesEnum.Disabled;
                }
                else if (iIsHot & iIsPressed)
                {
                    cloReturnResult = ButtonStatesEnum.HotAndPressed;
                }
                else if (!iIsHot & iIsPressed)
                {
                    cloReturnResult = ButtonStatesEnum.Pressed;
                }
                else if (iIsHot && !iIsPressed)
                {
                    cloReturnResult = ButtonStatesEnum.Hot;
                }
                else
                {
                    cloReturnResult = ButtonStatesEnum.Normal;
                }
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);

            return (cloReturnResult);
        }

        /// <summary>
        /// Raises OnValueChange only if it has subscribers, running the subscribers inside
        /// CodeInCompositeErrorExecute.
        /// </summary>
        private void OnValueChangeInvoke(bool iValue)
        {
            IExceptionHandle iSender = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iValue", iValue}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "OnValueChangeInvoke(System.Boolean)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                if (OnValueChange != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(delegate
                    {
                        OnValueChange(this, iValue);
                    });
                }
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventOwner, iSender,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// Receives errors raised by the skin manager and the skin, and passes them on with this
        /// control as the handling object.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            IExceptionHandle iSender2 = this;

            object[,] cloParameterInfos = new object[,] 
            {
                {"iSender", iSender},
                {"iException", iException}
            };
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.SubscriberProcessCodeNotOwner, iSender2,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                // This control, not the original sender, is given as the object handling the
                // error.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.SubscriberProcessCodeNotOwner, iSender2,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }

        /// <summary>
        /// Disposes the skin manager and then the skin, nulling each field after its call.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            IExceptionHandle iSender = this;

            object[,] cloParameterInfos = null;
            Type clsSenderType = typeof(UCToggleSwitch);
            String cloMethodSignature = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
            Exception clsExceptionInner = null;
            CException cloExceptionFinal = null;
            CException cloExceptionInCode = null;

            try
            {
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.DisposeMethodOnlyCleaning, iSender,
                    clsSenderType, cloMethodSignature, out cloExceptionInCode);

                CExceptionService.ObjectDispose(mclsSkinManager, true);
                // Because the manager is nulled, a later SettingsApply call would build a new
                // manager and skin, since it tests the manager for null.
                mclsSkinManager = null;

                CExceptionService.ObjectDispose(mclsSkin, true);
                mclsSkin = null;
            }
            catch (Exception clsException)
            {
                clsExceptionInner = clsException;
            }

            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.DisposeMethodOnlyCleaning, iSender,
                clsExceptionInner, cloExceptionInCode,
                cloParameterInfos, cloExceptionFinal);
        }
    }
}
