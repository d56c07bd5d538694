/*
 * Wraps a pluggable skin in a pointer-driven button control, turning presses, releases, taps,
 * double taps and repeats into a visual state and a set of button events. SettingsApply must run
 * first: it stores the settings, builds the skin manager and skin from the assembly and class
 * names in those settings, and installs the skin as the control's content. After that, every state
 * change goes the same way: the current state and the toggle flag are passed to the skin's
 * StateChange, and for pointer-driven changes OnStateChange is raised. Each method wraps its body
 * in ExceptionCatchBlockBegin/End, passing on any exception caught in between. ChildObjectsDispose
 * releases the skin manager, the skin and the view and detaches the property-change handler.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using AIPortableService2;
using GalroRio;
using AIPortableApplicationService1;

namespace XAButton1
{
    /// <summary>
    /// A Xamarin.Forms-based control whose look is drawn entirely by an AButtonSkin; the class
    /// itself only tracks state and forwards pointer input to events.
    /// </summary>
    public class UCButton : SolneDex.AXamarinBaseControl, SolneDex.IPointerEventsConsumer, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Created by CActivator from the names in the settings on the first SettingsApply; it
        /// produces the skin and is disposed first in ChildObjectsDispose.
        /// </summary>
        AButtonSkinManager mclsSkinManager;
        /// <summary>
        /// The skin obtained from the manager and set as this control's Content; it stays null
        /// until the first SettingsApply and again after ChildObjectsDispose, which is why pointer
        /// handlers test it.
        /// </summary>
        AButtonSkin mclsButtonSkin;
        /// <summary>
        /// The exact object last passed to SettingsApply; IsToggled and IsEnabled in it are written
        /// back by IsToggledSet and IsEnabledSet.
        /// </summary>
        SButtonSettings mclsSettings;
        /// <summary>
        /// Current visual state (Normal, Pressed or Disabled), always sent to the skin together
        /// with mclsSettings.IsToggled.
        /// </summary>
        ButtonStatesEnum menmButtonState;

        /// <summary>
        /// OnButtonDown is raised after the skin shows Pressed and after OnStateChange; OnButtonUp
        /// is raised before the skin is redrawn as Normal. Tap, double tap and repeat events are
        /// raised straight from the pointer overrides, without touching the state.
        /// </summary>
        public event OnButtonDownDelegate OnButtonDown;
        public event OnRepeatClickDelegate OnRepeatClick;
        public event OnButtonUpDelegate OnButtonUp;
        public event OnStateChangeDelegate OnStateChange;
        public event OnButtonTapDelegate OnButtonTap;
        public event OnButtonDoubleTapDelegate OnButtonDoubleTap;

        ///--------------------------------------------------------
        /// <summary>
        /// Задает размер.
        /// </summary>
        /// <param name="iWidth">Ширина.</param>
        /// <param name="iHeight">Высота.</param>
        public override void Resize(double iWidth, double iHeight)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.CommonMethodHandle);
            try
            {
                // Places the skin at the control's origin so it fills the given size; with no skin
                // yet (SettingsApply not called) this throws and the exception goes to
                // ExceptionCatchBlockEnd.
                mclsButtonSkin.SizeAndPositionSet(0, 0, iWidth, iHeight);
                mclsButtonSkin.Resize(iWidth, iHeight);
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.CommonMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Обновляет контент.
        /// </summary>
        /// <param name="iContent">Контент.</param>
        public void ContentRefresh(object iContent)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.CommonMethodHandle, iContent);
            try
            {
                // The content goes to the skin only, not to mclsSettings, so the Settings property
                // still reports the settings from the last SettingsApply.
                mclsButtonSkin.SettingsApply(iContent);
                // Reapplying the current state and toggle after new content makes the refreshed
                // skin show, for example, Pressed with toggle on rather than its default look.
                mclsButtonSkin.StateChange(menmButtonState, mclsSettings.IsToggled);
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.CommonMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Предоставляет контент клиенту.
        /// </summary>
        /// <returns>Контент.</returns>
        public object ContentGet()
        {
            object vContent = null;
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.CommonMethodHandle);
            try
            {
                // If the call fails vContent stays null, so null is returned unless
                // ExceptionCatchBlockEnd ends the method itself.
                vContent = mclsButtonSkin.SettingsGet();
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.CommonMethodHandle, vException);
            return vContent;
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Задает состояние нажатия у кнопки.
        /// </summary>
        /// <param name="iIsToggled">Состояние.</param>
        public void IsToggledSet(bool iIsToggled)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.CommonMethodHandle, iIsToggled);
            try
            {
                // Nothing is redrawn when the flag is unchanged. The current state is kept: a
                // Pressed button toggled on is drawn as Pressed with toggle true. OnStateChange is
                // not raised here.
                if (mclsSettings.IsToggled != iIsToggled)
                {
                    mclsSettings.IsToggled = iIsToggled;
                    mclsButtonSkin.StateChange(menmButtonState, mclsSettings.IsToggled);
                }
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.CommonMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Задает состояние доступности.
        /// </summary>
        /// <param name="iEnabled">Состояние.</param>
        public void IsEnabledSet(bool iEnabled)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.CommonMethodHandle, iEnabled);
            try
            {
                // On a real change the state is reset from the flag, so enabling a button drops
                // any Pressed state to Normal.
                if (mclsSettings.IsEnabled != iEnabled)
                {
                    mclsSettings.IsEnabled = iEnabled;
                    if (mclsSettings.IsEnabled)
                    {
                        menmButtonState = ButtonStatesEnum.Normal;
                    }
                    else
                    {
                        menmButtonState = ButtonStatesEnum.Disabled;
                    }

                    mclsButtonSkin.StateChange(menmButtonState, mclsSettings.IsToggled);
                }
                // Set even when the flag did not change, so the control's Enabled always matches
                // the last value passed here.
                this.Enabled = iEnabled;
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.CommonMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Задает переданные настройки кнопки.
        /// </summary>
        /// <param name="iSettings">Настройки.</param>
        public void SettingsApply(SButtonSettings iSettings)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.CommonMethodHandle, iSettings);
            try
            {
                // A null argument stops the method here, before mclsSettings is replaced.
                if (iSettings == null)
                {
                    CExceptionService.SystemExceptionThrow("Настройки не заданы.");
                }
                // Stored before the skin is built, so every later method that reads mclsSettings
                // finds it set whenever the skin exists.
                mclsSettings = iSettings;
                // The skin is built only on the first call; later calls reuse it and only reapply
                // settings, so different SkinManager names in later settings are not used.
                if (mclsButtonSkin == null)
                {
                    // Both names are needed to create the manager; a missing one aborts before
                    // anything is created.
                    if (mclsSettings.SkinManager.AssemblyName == null || mclsSettings.SkinManager.ClassName == null)
                    {
                        throw CExceptionService.SystemExceptionCreate("Менеджер скинов кнопки не задан.");
                    }
                    mclsSkinManager = CActivator.ObjectCreate<AButtonSkinManager>(mclsSettings.SkinManager.AssemblyName, mclsSettings.SkinManager.ClassName);
                    // Errors reported by the manager and the skin both go to
                    // Handler_OnErrorOccurred.
                    mclsSkinManager.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsButtonSkin = mclsSkinManager.ButtonSkinGet();
                    mclsButtonSkin.OnErrorOccurred += Handler_OnErrorOccurred;
                    this.Content = mclsButtonSkin;
                    // Called after the skin becomes the Content, so the skin's views are among the
                    // descendants set input-transparent.
                    this.DescendantsInputTransparentSet(true);
                    // Subscribed once, inside the first-call branch, matching the single
                    // unsubscribe in ChildObjectsDispose.
                    this.Control.PropertyChanged += Control_PropertyChanged;
                }
                // Only the skin-specific part of the settings goes to the skin; the button-level
                // flags are handled below.
                mclsButtonSkin.SettingsApply(mclsSettings.SkinManager.Settings);
                if (mclsSettings.IsEnabled)
                {
                    menmButtonState = ButtonStatesEnum.Normal;
                }
                else
                {
                    menmButtonState = ButtonStatesEnum.Disabled;
                }
                // Enabled is set before StateChange, and the state follows IsEnabled: a disabled
                // button is always drawn as Disabled, whatever the toggle flag.
                this.Enabled = mclsSettings.IsEnabled;
                mclsButtonSkin.StateChange(menmButtonState, mclsSettings.IsToggled);
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.CommonMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Предоставляет настройки кнопки.
        /// </summary>
        public SButtonSettings Settings
        {
            get
            {
                SButtonSettings vResult = null;
                Exception vException = null;
                this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.CommonMethodHandle);
                try
                {
                    // Returns the stored object itself, so changing its IsToggled directly makes a
                    // later IsToggledSet with the same value do nothing.
                    vResult = mclsSettings;
                }
                catch (Exception vError)
                {
                    vException = vError;
                }
                this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.CommonMethodHandle, vException);
                return vResult;
            }
        }
        //#}

        ///--------------------------------------------------------
        /// <summary>
        /// Осветляет изображение кнопки.
        /// </summary>
        public void Highlight()
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.CommonMethodHandle);
            try
            {
                mclsButtonSkin.Highlight();
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.CommonMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Предоставляет фиксированную высоту.
        /// </summary>
        /// <returns>Высота.</returns>
        public double FixedHeightGet()
        {
            double vResult = 0;
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.CommonMethodHandle);
            try
            {
                // Stays 0 when the skin is missing or the call fails.
                vResult = mclsButtonSkin.FixedHeightGet();
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.CommonMethodHandle, vException);
            return vResult;
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Предоставляет минимальную ширину.
        /// </summary>
        /// <returns>Ширина.</returns>
        public double MinWidthGet()
        {
            double vResult = 0;
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.CommonMethodHandle);
            try
            {
                // Like FixedHeightGet, falls back to 0 when the skin call fails.
                vResult = mclsButtonSkin.MinWidthGet();
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.CommonMethodHandle, vException);
            return vResult;
        }
        //#}

        ///--------------------------------------------------------
        /// <summary>
        /// Обрабатывает событие.
        /// </summary>
        /// <param name="iSender">Объект.</param>
        /// <param name="iArgs">Аргументы событий.</param>
        void Control_PropertyChanged(object iSender, PropertyChangedEventArgs iArgs)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.EventHandlerHandle, iSender, iArgs);
            try
            {
                // Only IsEnabled changes matter. The state is taken from this.Enabled, not from
                // mclsSettings.IsEnabled, and unlike IsEnabledSet this path also raises
                // OnStateChange.
                if (iArgs.PropertyName == nameof(this.Control.IsEnabled))
                {
                    if (this.Enabled)
                    {
                        menmButtonState = ButtonStatesEnum.Normal;
                    }
                    else
                    {
                        menmButtonState = ButtonStatesEnum.Disabled;
                    }
                    // The skin is null once ChildObjectsDispose has run; mclsSettings is always
                    // set whenever the skin exists.
                    if (mclsButtonSkin != null)
                    {
                        mclsButtonSkin.StateChange(menmButtonState, mclsSettings.IsToggled);
                        OnStateChangeInvoke(menmButtonState, mclsSettings.IsToggled);
                    }
                }
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.EventHandlerHandle, vException);
        }
        //#}

        ///--------------------------------------------------------
        /// <summary>
        /// Предоставляет настройки обработчика указателя.
        /// </summary>
        /// <returns>Настройки обработчика.</returns>
        protected override SolneDex.SPointerHandlerSettings PointerSettingsGet()
        {
            SolneDex.SPointerHandlerSettings vResult = null;
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle);
            try
            {
                vResult = new SolneDex.SPointerHandlerSettings();
                // Drag events are turned off. A double tap still raises the pressed event, so the
                // button shows Pressed on the second touch as well.
                vResult.CanRaiseDragEvents = false;
                vResult.RaisePressedOnDoubleTapEvent = true;
                // Repeat taps are enabled only for a repeatable button; before SettingsApply there
                // are no settings, so repeats are off.
                if (mclsSettings != null)
                {
                    vResult.CanRaiseRepeatTapEvents = mclsSettings.IsRepeatableButton;
                }
                else
                {
                    vResult.CanRaiseRepeatTapEvents = false;
                }
                // The first repeat interval is 2 seconds and later intervals are 500 ms.
                vResult.RepeatTapsFirstInterval = new TimeSpan(0, 0, 2);
                vResult.RepeatTapsInterval = new TimeSpan(0, 0, 0, 0, 500);
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
            return vResult;
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Обрабатывает начало нажатия.
        /// </summary>
        /// <param name="iSender">Объект.</param>
        /// <param name="iArgs">Аргументы.</param>
        protected override void OnPointerPressed(View iSender, SolneDex.SPointerEventArgs iArgs)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle, iSender, iArgs);
            try
            {
                // Presses before SettingsApply or after disposal are ignored, because ButtonDown
                // uses the skin and the settings.
                if (mclsButtonSkin != null)
                {
                    ButtonDown();
                }
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Обрабатывает окончание касания.
        /// </summary>
        /// <param name="iSender">Объект.</param>
        /// <param name="iArgs">Аргументы.</param>
        protected override void OnPointerReleased(View iSender, SolneDex.SPointerEventArgs iArgs)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle, iSender, iArgs);
            try
            {
                // Same guard as the press: with no skin, a release changes no state and raises no
                // OnButtonUp.
                if (mclsButtonSkin != null)
                {
                    ButtonUp();
                }
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Обрабатывает двойное нажатие.
        /// </summary>
        /// <param name="iSender">Объект.</param>
        /// <param name="iArgs">Аргументы.</param>
        protected override void OnDoubleTap(View iSender, SolneDex.SPointerEventArgs iArgs)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle, iSender, iArgs);
            try
            {
                // Needs no skin, so this event can fire even before SettingsApply.
                OnButtonDoubleTapInvoke();
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Обрабатывает повторное нажатие.
        /// </summary>
        /// <param name="iSender">Объект.</param>
        protected override void OnRepeatTap(View iSender)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle, iSender);
            try
            {
                // Raised for each repeat the pointer handler produces; repeats are only requested
                // when the settings mark the button as repeatable.
                OnRepeatClickInvoke();
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Обрабатывает начало перетаскивании.
        /// </summary>
        /// <param name="iSender">Объект.</param>
        /// <param name="iArgs">Аргументы.</param>
        /// <param name="iDragInfo">Информация о перетаскивании.</param>
        protected override void OnDragStart(View iSender, SolneDex.SPointerEventArgs iArgs, SolneDex.SDragInfo iDragInfo)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle, iSender, iArgs, iDragInfo);
            try
            {
                // A drag started on an enabled button that has a skin returns it from Pressed to
                // Normal and reports that through OnStateChange; a disabled button keeps its
                // Disabled look.
                if (this.Enabled && menmButtonState != ButtonStatesEnum.Disabled && mclsButtonSkin != null)
                {
                    menmButtonState = ButtonStatesEnum.Normal;
                    mclsButtonSkin.StateChange(menmButtonState, mclsSettings.IsToggled);
                    OnStateChangeInvoke(menmButtonState, mclsSettings.IsToggled);
                }
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Обрабатывает перетаскивание.
        /// </summary>
        /// <param name="iSender">Объект.</param>
        /// <param name="iArgs">Аргументы.</param>
        /// <param name="iDragInfo">Информация о перетаскивании.</param>
        protected override void OnDrag(View iSender, SolneDex.SPointerEventArgs iArgs, SolneDex.SDragInfo iDragInfo)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle, iSender, iArgs, iDragInfo);
            try
            {
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Обрабатывает окончание перетаскивания.
        /// </summary>
        /// <param name="iSender">Объект.</param>
        /// <param name="iArgs">Аргументы.</param>
        /// <param name="iDragInfo">Информация о перетаскивании.</param>
        protected override void OnDragEnd(View iSender, SolneDex.SPointerEventArgs iArgs, SolneDex.SDragInfo iDragInfo)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle, iSender, iArgs, iDragInfo);
            try
            {
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Обрабатывает нажатие.
        /// </summary>
        /// <param name="iSender">Объект.</param>
        protected override void OnTap(View iSender)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle, iSender);
            try
            {
                // The tap event is separate from OnButtonDown and OnButtonUp and carries no state
                // change.
                OnButtonTapInvoke();
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Обрабатывает скроллинг.
        /// </summary>
        /// <param name="iArgs">Аргументы.</param>
        /// <param name="iDragInfo">Инфомация о перетаскивании.</param>
        void OnScroll(SolneDex.SPointerEventArgs iArgs, SolneDex.SDragInfo iDragInfo)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle, iArgs, iDragInfo);
            try
            {
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}

        ///--------------------------------------------------------
        /// <summary>
        /// Нажимает кнопку.
        /// </summary>
        private void ButtonDown()
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle);
            try
            {
                // The state is set before the skin call, so OnStateChange and OnButtonDown
                // handlers both see Pressed.
                menmButtonState = ButtonStatesEnum.Pressed;
                mclsButtonSkin.StateChange(menmButtonState, mclsSettings.IsToggled);
                OnStateChangeInvoke(menmButtonState, mclsSettings.IsToggled);
                OnButtonDownInvoke();
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}

        ///--------------------------------------------------------
        /// <summary>
        /// Отменяет нажатие кнопки.
        /// </summary>
        private void ButtonCancel()
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle);
            try
            {
                // Returns to Normal without raising OnButtonUp, unlike ButtonUp.
                menmButtonState = ButtonStatesEnum.Normal;
                mclsButtonSkin.StateChange(menmButtonState, mclsSettings.IsToggled);
                OnStateChangeInvoke(menmButtonState, mclsSettings.IsToggled);
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}
        ///--------------------------------------------------------
        /// <summary>
        /// Переводит кнопку в обычное состояние.
        /// </summary>
        private void ButtonUp()
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle);
            try
            {
                // OnButtonUp handlers run while the skin still shows Pressed but the state is
                // already Normal; the skin is redrawn and OnStateChange raised only after they
                // return.
                menmButtonState = ButtonStatesEnum.Normal;
                OnButtonUpInvoke();
                mclsButtonSkin.StateChange(menmButtonState, mclsSettings.IsToggled);
                OnStateChangeInvoke(menmButtonState, mclsSettings.IsToggled);
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}

        ///--------------------------------------------------------
        /// <summary>
        /// Генерирует событие "OnButtonUp".
        /// </summary>
        private void OnButtonUpInvoke()
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle);
            try
            {
                // With no subscribers the event is skipped; the handler call itself runs inside
                // CodeInCompositeErrorExecute.
                if (OnButtonUp != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(() => { OnButtonUp(this); });
                }
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}

        ///--------------------------------------------------------
        /// <summary>
        /// Генерирует событие "OnButtonDown".
        /// </summary>
        private void OnButtonDownInvoke()
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle);
            try
            {
                // Same pattern as OnButtonUpInvoke: checked for subscribers, then run inside
                // CodeInCompositeErrorExecute.
                if (OnButtonDown != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(() => { OnButtonDown(this); });
                }
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}

        ///--------------------------------------------------------
        /// <summary>
        /// Генерирует событие "OnRepeatClick".
        /// </summary>
        private void OnRepeatClickInvoke()
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle);
            try
            {
                // Same subscriber check and CodeInCompositeErrorExecute wrapper as the other event
                // raisers.
                if (OnRepeatClick != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(() => { OnRepeatClick(this); });
                }
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}

        ///--------------------------------------------------------
        /// <summary>
        /// Генерирует событие "OnButtonTap".
        /// </summary>
        private void OnButtonTapInvoke()
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle);
            try
            {
                // Same subscriber check and wrapper as the other event raisers.
                if (OnButtonTap != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(() => { OnButtonTap(this); });
                }
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}

        ///--------------------------------------------------------
        /// <summary>
        /// Генерирует событие "OnButtonDoubleTap".
        /// </summary>
        private void OnButtonDoubleTapInvoke()
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle);
            try
            {
                // Same subscriber check and wrapper as the other event raisers.
                if (OnButtonDoubleTap != null)
                {
                    CExceptionService.CodeInCompositeErrorExecute(() => { OnButtonDoubleTap(this); });
                }
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}

        ///--------------------------------------------------------
        /// <summary>
        /// Генерирует событие "OnStateChange".
        /// </summary>
        /// <param name="iState">Состояние.</param>
        /// <param name="iIsToggled">Признак нажатости.</param>
        private void OnStateChangeInvoke(ButtonStatesEnum iState, bool iIsToggled)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.OverridingMethodHandle, iState, iIsToggled);
            try
            {
                if (OnStateChange != null)
                {
                    // The lambda uses the values passed in, not the fields, so handlers get the
                    // state and toggle from the moment of the call.
                    CExceptionService.CodeInCompositeErrorExecute(() => { OnStateChange(this, iState, iIsToggled); });
                }
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.OverridingMethodHandle, vException);
        }
        //#}

        ///--------------------------------------------------------
        /// <summary>
        /// Обрабатывает ошибки.
        /// </summary>
        /// <param name="iSender">Отправитель.</param>
        /// <param name="iException">Инфорамация об ошибке.</param>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.EventHandlerHandle, iSender, iException);
            try
            {
                // Errors from the skin manager and the skin are passed on with this control as the
                // source.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.EventHandlerHandle, vException);
        }
        //#}

        ///--------------------------------------------------------
        /// <summary>
        /// Освобождает дочерние объекты.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            Exception vException = null;
            this.ExceptionCatchBlockBegin(MethodErrorHandleTypesEnum.IChildObjectsDisposeMethodHandle);
            try
            {
                // The manager is disposed before the skin it produced. Both fields are set to
                // null, so pointer handlers and Control_PropertyChanged stop using the skin
                // afterwards.
                CExceptionService.ObjectDispose(mclsSkinManager, true);
                mclsSkinManager = null;
                CExceptionService.ObjectDispose(mclsButtonSkin, true);
                mclsButtonSkin = null;
                // The button's own view goes too: this method replaces AUIElement's, which
                // disposes it (left alone, its finalizer reports it as not disposed).
                CPlatformSpecificUILogic.UI.Dispose(this.UIElement);
                // Detaching is in its own try so a failure here is added via
                // CompositeExceptionElementAdd instead of going to the outer catch.
                try
                {
                    this.Control.PropertyChanged -= Control_PropertyChanged;
                }
                catch (Exception vError)
                {
                    CExceptionService.CompositeExceptionElementAdd(vError);
                }
            }
            catch (Exception vError)
            {
                vException = vError;
            }
            this.ExceptionCatchBlockEnd(MethodErrorHandleTypesEnum.IChildObjectsDisposeMethodHandle, vException);
        }
        //#}

        ///--------------------------------------------------------
        /// <summary>
        /// Задает функцию обработки события OnButtonDown.
        /// </summary>
        /// <param name="iSender">Отправитель.</param>
        public delegate void OnButtonDownDelegate(UCButton iSender);

        ///--------------------------------------------------------
        /// <summary>
        /// Задает функцию обработки события OnRepeatClick.
        /// </summary>
        /// <param name="iSender">Отправитель.</param>
        public delegate void OnRepeatClickDelegate(UCButton iSender);

        ///--------------------------------------------------------
        /// <summary>
        /// Задает функцию обработки события OnButtonUp.
        /// </summary>
        /// <param name="iSender">Отправитель.</param>
        public delegate void OnButtonUpDelegate(UCButton iSender);

        ///--------------------------------------------------------
        /// <summary>
        /// Задает функцию обработки события OnStateChange.
        /// </summary>
        /// <param name="iSender">Отправитель.</param>
        /// <param name="iState">Состояние.</param>
        /// <param name="iIsToggled">Признак нажатости.</param>
        public delegate void OnStateChangeDelegate(UCButton iSender, ButtonStatesEnum iState, bool iIsToggled);

        ///--------------------------------------------------------
        /// <summary>
        /// Задает функцию обработки события OnButtonTap.
        /// </summary>
        /// <param name="iSender">Отправитель.</param>
        public delegate void OnButtonTapDelegate(UCButton iSender);

        ///--------------------------------------------------------
        /// <summary>
        /// Задает функцию обработки события OnButtonDoubleTap.
        /// </summary>
        /// <param name="iSender">Отправитель.</param>
        public delegate void OnButtonDoubleTapDelegate(UCButton iSender);
    }
}
