/*
 * Draws a toolbar button as four child views: a rounded background, an SVG icon, a thin separator
 * and an animated label. SettingsApply creates these children on first use and stores the content
 * settings. Resize lays the children out from those settings and the shared toolbar sizes.
 * StateChange and InternalStateChange recolour them for the current button state. For the Add icon
 * type, a timer fires every 10 to 20 seconds and starts a two-second animation whose progress
 * repaints the background as a moving gradient; when the animation ends, the state colours come
 * back. SettingsApply must run before Resize or StateChange, because both use the children without
 * checking for null.
 */
using System;
using GalroRio;
using AIPortableService2;
using PGPortableUISettingsProvider2;
using XAButton1;
using SolneDex;
using Xamarin.Forms;

namespace PGXamarinBaseToolbarSkin4
{
    /// <summary>
    /// Класс реализует пользовательский элемент управления "Кнопка" для оболочки набора компонентов.
    /// </summary>
    internal class UCButtonSkin : AButtonSkin, IChildObjectsDisposeMethod
    {
        #region Внутренние поля

        /// <summary>
        /// Background plate; it carries the state fill, the Pressed border and the animated
        /// gradient.
        /// </summary>
        private XARoundedRect1.UCRoundedRect mclsBackground;
        private XASvgView1.UCSvgView mclsSvgView;
        private UCAnimatedLabel mclsLabel;
        /// <summary>
        /// Vertical bar between the icon field and the label; shown only for buttons with text.
        /// </summary>
        private XARoundedRect1.UCRoundedRect mclsSeparator;

        /// <summary>
        /// Content settings in use; null means no icon layout, no text and no state colouring.
        /// </summary>
        private SToolbarButtonSkinContentSettings mclsSettings;

        /// <summary>
        /// The animation, timer and random source exist only while the button type is Add; they are
        /// created and disposed together in SettingsApply.
        /// </summary>
        private SolneDex.CAnimation mclsAnimation;
        private AIPortableTimer1.CPortableTimer mclsTimer;
        private Random mclsRandom;

        /// <summary>
        /// Changed only when a full SToolbarButtonSkinSettings is applied; content-only settings
        /// keep the previous type.
        /// </summary>
        private IconTypesEnum menmButtonType;
        /// <summary>
        /// Last state passed to StateChange; Resize and InternalStateChange use it to decide
        /// whether the Pressed border is drawn.
        /// </summary>
        private ButtonStatesEnum menmState;

        #endregion


        /// <summary>
        /// Задает настройки кнопки.
        /// </summary>
        /// <param name="iSkinSettings">Настройки кнопки.</param>
        public override void SettingsApply(object iSkinSettings)
        {
            // The handling kind tells the exception service how to treat a failure of this public
            // entry point; event handlers and internal helpers below pass other kinds.
            const MethodErrorHandleTypesEnum cenmMethodErrorHandleType = MethodErrorHandleTypesEnum.ApiCall; // Тип обработки метода.

            // Обработка исключений.
            CException clsMethodException = null;
            // Each method here uses the same bracket. BeforeBodyProcess runs before the body, any
            // exception from the body becomes a CException through MethodExceptionCreate, and
            // AfterBodyProcess gets that result instead of the exception leaving the method
            // directly.
            CExceptionService.BeforeBodyProcess(cenmMethodErrorHandleType, this, GetType(), "SettingsApply(System.Object)", ref clsMethodException);
            try
            {
                // Задаем прозрачный фон.
                Background = Color.Transparent;

                // Проверяем тип настроек и выделяем общие настройки.
                XASvgView1.SSvgViewSettings cenmSvgViewSettings;
                // Null clears the content settings but keeps the children, the icon settings
                // already applied and the button type.
                if (iSkinSettings == null)
                    mclsSettings = null;
                else if (iSkinSettings is SToolbarButtonSkinSettings)
                {
                    var cenmSettings = (SToolbarButtonSkinSettings)iSkinSettings;
                    // Only the full settings type carries the icon type, which turns the gradient
                    // effect on or off further down.
                    menmButtonType = cenmSettings.IconType;
                    mclsSettings = cenmSettings.ContentSettings;
                }
                else if (iSkinSettings is SToolbarButtonSkinContentSettings)
                    mclsSettings = (SToolbarButtonSkinContentSettings)iSkinSettings;
                else
                    CExceptionService.SystemExceptionThrow("Необрабатываемый тип настроек.", "Тип настроек", iSkinSettings.GetType().ToString());

                // Обеспечиваем создание фона.
                if (mclsBackground == null)
                {
                    // Создаем элемент управления.
                    mclsBackground = new XARoundedRect1.UCRoundedRect();
                    // Errors from child controls are sent to Handler_OnErrorOccurred, so they
                    // surface as errors of this button.
                    mclsBackground.OnErrorOccurred += Handler_OnErrorOccurred;

                    // Устанавливаем родительскую область.
                    ChildAppend(mclsBackground);

                    // Устанавливаем настройки.
                    var cenmRoundedRectSettings = new XARoundedRect1.SRoundedRectSettings();
                    // The background starts with default rectangle settings; InternalStateChange
                    // and Resize later fill in colours, border and radii.
                    mclsBackground.SettingsApply(cenmRoundedRectSettings);
                }

                // Обеспечиваем создание иконки.
                cenmSvgViewSettings = null;
                // The first call creates the icon view. Later calls read back its current
                // settings, so that with null settings the icon is re-applied unchanged at the
                // end.
                if (mclsSvgView == null)
                {
                    // Создаем элемент управления.
                    mclsSvgView = new XASvgView1.UCSvgView();
                    mclsSvgView.OnErrorOccurred += Handler_OnErrorOccurred;

                    // Устанавливаем родительскую область.
                    ChildAppend(mclsSvgView);
                }
                else
                    // Выделяем настройки.
                    cenmSvgViewSettings = mclsSvgView.SettingsGet();

                // Обеспечиваем создание разделителя.
                if (mclsSeparator == null)
                {
                    // Создаем элемент управления.
                    var cenmSeparatorSettings = new XARoundedRect1.SRoundedRectSettings();
                    // The separator also starts with default settings; its colour comes from the
                    // Foreground colour in InternalStateChange.
                    mclsSeparator = new XARoundedRect1.UCRoundedRect();
                    mclsSeparator.OnErrorOccurred += Handler_OnErrorOccurred;

                    // Устанавливаем родительскую область.
                    ChildAppend(mclsSeparator);

                    // Устанавливаем настройки.
                    mclsSeparator.SettingsApply(cenmSeparatorSettings);
                }

                // Обеспечиваем создание надписи.
                if (mclsLabel == null)
                {
                    // Создаем элемент управления.
                    mclsLabel = new UCAnimatedLabel();
                    mclsLabel.OnErrorOccurred += Handler_OnErrorOccurred;

                    // Устанавливаем родительскую область.
                    ChildAppend(mclsLabel);
                }

                // Обеспечиваем установку общих настроек.
                if (mclsSettings != null)
                {
                    // Создаем и заполняем настройки иконки.
                    cenmSvgViewSettings = new XASvgView1.SSvgViewSettings();
                    // A new icon settings object is built here. It replaces the one read back
                    // above, so only the name, colour mapping and horizontal alignment carry over.
                    cenmSvgViewSettings.Name = mclsSettings.SvgSettings.ResourceName;
                    cenmSvgViewSettings.ColorMapping = mclsSettings.SvgSettings.ColorMapping;
                    // Maps the skin's Left, Center and Right to Start, Center and End; any other
                    // value is reported as unrecognised.
                    switch (mclsSettings.SvgSettings.XAlign)
                    {
                        case AlignmentsEnum.Left:
                            cenmSvgViewSettings.XAlign = TextAlignment.Start;
                            break;
                        case AlignmentsEnum.Center:
                            cenmSvgViewSettings.XAlign = TextAlignment.Center;
                            break;
                        case AlignmentsEnum.Right:
                            cenmSvgViewSettings.XAlign = TextAlignment.End;
                            break;
                        default:
                            CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора AlignmentsEnum.", "Значение нумератора", mclsSettings.SvgSettings.XAlign);
                            break;
                    }

                    // Обеспечиваем установку текста надписи.
                    if (mclsSettings.HasText)
                        mclsLabel.TextSet(mclsSettings.Text);
                }

                // Обеспечиваем установку спецэффекта.
                if (menmButtonType == IconTypesEnum.Add)
                {
                    // Создаем таймер и анимацию.
                    if (mclsTimer == null)
                    {
                        mclsRandom = new Random();
                        // Events are requested on the main thread, because the handlers change
                        // Xamarin.Forms views.
                        mclsTimer = new AIPortableTimer1.CPortableTimer(TimeSpan.Zero, false, AIPortableTimer1.PortableTimerEventThreadingTypesEnum.MainThread);
                        mclsTimer.OnErrorOccurred += Handler_OnErrorOccurred;
                        mclsTimer.OnTimeoutElapsed += Timer_OnTimeoutElapsed;

                        mclsAnimation = new SolneDex.CAnimation();
                        mclsAnimation.OnErrorOccurred += Handler_OnErrorOccurred;
                        mclsAnimation.OnAnimationProcess += Animation_OnAnimationProcess;
                        mclsAnimation.OnAnimationFinish += Animation_OnAnimationFinish;
                        // CubicInOut easing shapes the progress value that
                        // Animation_OnAnimationProcess passes to GradientSet.
                        mclsAnimation.Easing = Easing.CubicInOut;
                    }
                }
                else
                {
                    // Удаляем таймер и анимацию.
                    CExceptionService.ObjectDispose(mclsTimer, false);
                    // Nulling the fields after disposal lets a later switch back to the Add type
                    // create a fresh timer and animation.
                    mclsTimer = null;
                    CExceptionService.ObjectDispose(mclsAnimation, false);
                    mclsAnimation = null;
                }

                // Устанавливаем видимость компонентов.
                mclsSeparator.IsVisible = ((mclsSettings != null) && mclsSettings.HasText);
                mclsLabel.Visible = ((mclsSettings != null) && mclsSettings.HasText);

                // Устанавливаем настройки.
                mclsSvgView.SettingsApply(cenmSvgViewSettings);
            }
            // Обработка исключений.
            catch (Exception e)
            {
                clsMethodException = CExceptionService.MethodExceptionCreate(this, e);
            }
            CExceptionService.AfterBodyProcess(cenmMethodErrorHandleType, this, clsMethodException);
        }


        /// <summary>
        /// Действие, выполняемое при завершении анимации.
        /// </summary>
        /// <param name="iSender">Инициатор события.</param>
        /// <param name="iOwner">Владелец анимации.</param>
        private void Animation_OnAnimationFinish(SolneDex.CAnimation iSender, IAnimatable iOwner)
        {
            // Handles the end of the gradient sweep. InternalStateChange sets HasGradient back to
            // false and repaints the state colours, which removes the gradient.
            const MethodErrorHandleTypesEnum cenmMethodErrorHandleType = MethodErrorHandleTypesEnum.InternalEventHandler; // Тип обработки метода.

            // Обработка исключений.
            CException clsMethodException = null;
            CExceptionService.BeforeBodyProcess(cenmMethodErrorHandleType, this, GetType(), "Animation_OnAnimationFinish(SolneDex.CAnimation, Xamarin.Forms.IAnimatable)", ref clsMethodException);
            try
            {
                // Задаем состояние элемента управления.
                InternalStateChange(menmState);
            }
            // Обработка исключений.
            catch (Exception e)
            {
                clsMethodException = CExceptionService.MethodExceptionCreate(this, e);
            }
            CExceptionService.AfterBodyProcess(cenmMethodErrorHandleType, this, clsMethodException);
        }

        /// <summary>
        /// Действие, выполняемое при обработке анимации.
        /// </summary>
        /// <param name="iSender">Инициатор события.</param>
        /// <param name="iOwner">Владелец анимации.</param>
        /// <param name="iPercentValue">Процент обработки анимации.</param>
        /// <param name="iElapsedTime">Затраченное анимацией время.</param>
        /// <param name="iIsReverse">Выполняется ли анимация в обратном порядке.</param>
        /// <param name="iCurrentRepeatCount">Порядковый номер выполнения анимации.</param>
        private void Animation_OnAnimationProcess(SolneDex.CAnimation iSender, IAnimatable iOwner, double iPercentValue, TimeSpan iElapsedTime, bool iIsReverse, long iCurrentRepeatCount)
        {
            // Called for each animation step; the progress value is passed to GradientSet as the
            // position of the gradient band.
            const MethodErrorHandleTypesEnum cenmMethodErrorHandleType = MethodErrorHandleTypesEnum.InternalEventHandler; // Тип обработки метода.

            // Обработка исключений.
            CException clsMethodException = null;
            CExceptionService.BeforeBodyProcess(cenmMethodErrorHandleType, this, GetType(), "Animation_OnAnimationProcess(SolneDex.CAnimation, Xamarin.Forms.IAnimatable, System.Double, System.TimeSpan, System.Boolean, System.Int64)", ref clsMethodException);
            try
            {
                // Устанавливаем градиент.
                GradientSet(iPercentValue);
            }
            // Обработка исключений.
            catch (Exception e)
            {
                clsMethodException = CExceptionService.MethodExceptionCreate(this, e);
            }
            CExceptionService.AfterBodyProcess(cenmMethodErrorHandleType, this, clsMethodException);
        }

        /// <summary>
        /// Действие, выполняемое при получении события окончания таймер.
        /// </summary>
        /// <param name="iSender">Инициатор события.</param>
        private void Timer_OnTimeoutElapsed(AIPortableTimer1.CPortableTimer iSender)
        {
            // Relies on mclsAnimation and mclsRandom, which exist only for the Add type, the same
            // condition under which this timer exists.
            const MethodErrorHandleTypesEnum cenmMethodErrorHandleType = MethodErrorHandleTypesEnum.InternalEventHandler; // Тип обработки метода.

            // Обработка исключений.
            CException clsMethodException = null;
            CExceptionService.BeforeBodyProcess(cenmMethodErrorHandleType, this, GetType(), "Timer_OnTimeoutElapsed(AIPortableTimer1.CPortableTimer)", ref clsMethodException);
            try
            {
                // Проверяем и запускаем работу анимации.
                if (!mclsAnimation.IsStarted)
                    mclsAnimation.Start((IAnimatable)Control, TimeSpan.FromMilliseconds(2000), -1, 1, false);

                // Запускаем таймер.
                var cdblInterval = 15 + ((mclsRandom.NextDouble() - 0.5) * 10);
                mclsTimer.IntervalSet(TimeSpan.FromSeconds(cdblInterval));
                // The timer is re-armed from inside its own handler, which keeps the sweeps
                // repeating at random intervals.
                mclsTimer.Start();
            }
            // Обработка исключений.
            catch (Exception e)
            {
                clsMethodException = CExceptionService.MethodExceptionCreate(this, e);
            }
            CExceptionService.AfterBodyProcess(cenmMethodErrorHandleType, this, clsMethodException);
        }


        /// <summary>
        /// Возвращает настройки.
        /// </summary>
        /// <returns>Настройки.</returns>
        public override object SettingsGet()
        {
            // Returns only the content settings, even when a full SToolbarButtonSkinSettings was
            // applied, so the icon type is not part of the returned value.
            const MethodErrorHandleTypesEnum cenmMethodErrorHandleType = MethodErrorHandleTypesEnum.ApiCall; // Тип обработки метода.

            // Обработка исключений.
            object refRetval = null;
            CException clsMethodException = null;
            CExceptionService.BeforeBodyProcess(cenmMethodErrorHandleType, this, GetType(), "SettingsGet()", ref clsMethodException);
            try
            {
                // Возвращаем результат.
                refRetval = mclsSettings;
            }
            // Обработка исключений.
            catch (Exception e)
            {
                clsMethodException = CExceptionService.MethodExceptionCreate(this, e);
            }
            CExceptionService.AfterBodyProcess(cenmMethodErrorHandleType, this, clsMethodException);
            return refRetval;
        }


        /// <summary>
        /// Возвращает минимальную ширину элемента управления.
        /// </summary>
        /// <returns>Минимальная ширина.</returns>
        public override double MinWidthGet()
        {
            // Always 0: this skin sets no minimum width.
            const MethodErrorHandleTypesEnum cenmMethodErrorHandleType = MethodErrorHandleTypesEnum.ApiCall; // Тип обработки метода.

            // Обработка исключений.
            double refRetval = default(double);
            CException clsMethodException = null;
            CExceptionService.BeforeBodyProcess(cenmMethodErrorHandleType, this, GetType(), "MinWidthGet()", ref clsMethodException);
            try
            {
                // Возвращаем результат.
                refRetval = 0;
            }
            // Обработка исключений.
            catch (Exception e)
            {
                clsMethodException = CExceptionService.MethodExceptionCreate(this, e);
            }
            CExceptionService.AfterBodyProcess(cenmMethodErrorHandleType, this, clsMethodException);
            return refRetval;
        }

        /// <summary>
        /// Возвращает фиксированную высоту элемента управления.
        /// </summary>
        /// <returns>Фиксированная высота элемента управления. Если не определена, то возвращает 0.</returns>
        public override double FixedHeightGet()
        {
            // Always 0, which the documented contract treats as "no fixed height".
            const MethodErrorHandleTypesEnum cenmMethodErrorHandleType = MethodErrorHandleTypesEnum.ApiCall; // Тип обработки метода.

            // Обработка исключений.
            double refRetval = default(double);
            CException clsMethodException = null;
            CExceptionService.BeforeBodyProcess(cenmMethodErrorHandleType, this, GetType(), "FixedHeightGet()", ref clsMethodException);
            try
            {
                // Возвращаем результат.
                refRetval = 0;
            }
            // Обработка исключений.
            catch (Exception e)
            {
                clsMethodException = CExceptionService.MethodExceptionCreate(this, e);
            }
            CExceptionService.AfterBodyProcess(cenmMethodErrorHandleType, this, clsMethodException);
            return refRetval;
        }

        /// <summary>
        /// Осуществляет изменение размеров элемента управления.
        /// </summary>
        /// <param name="iWidth">Ширина элемента управления.</param>
        /// <param name="iHeight">Высота элемента управления.</param>
        public override void Resize(double iWidth, double iHeight)
        {
            const MethodErrorHandleTypesEnum cenmMethodErrorHandleType = MethodErrorHandleTypesEnum.ApiCall; // Тип обработки метода.

            // Обработка исключений.
            CException clsMethodException = null;
            CExceptionService.BeforeBodyProcess(cenmMethodErrorHandleType, this, GetType(), "Resize(System.Double, System.Double)", ref clsMethodException);
            try
            {
                // Выделяем размеры.
                var cenmToolbarSkinSizes = CSizeProvider.ToolbarSkinSizes2Get();

                // Изменяем размеры внешнего вида в соответствии с состоянием элемента управления.
                var cenmRoundedRectSettings = mclsBackground.SettingsGet();
                // Only the Pressed state draws a border. This must match InternalStateChange,
                // because either method may be the last to apply the background settings.
                if (menmState == ButtonStatesEnum.Pressed)
                    cenmRoundedRectSettings.BorderWidth = cenmToolbarSkinSizes.BorderWidth;
                else
                    cenmRoundedRectSettings.BorderWidth = 0;
                // Corner radii come from the shared sizes on every resize, not from the content
                // settings.
                cenmRoundedRectSettings.RadiusX = cenmToolbarSkinSizes.RadiusX;
                cenmRoundedRectSettings.RadiusY = cenmToolbarSkinSizes.RadiusY;
                // Depends on SettingsApply having created mclsBackground; Resize has no null check
                // for it.
                mclsBackground.SettingsApply(cenmRoundedRectSettings);

                // Изменяем размещение фона.
                mclsBackground.SizeAndPositionSet(0, 0, iWidth, iHeight);

                // Если есть текст, размещаем компоненты в соответствии с текстовой кнопкой.
                if ((mclsSettings != null) && mclsSettings.HasText)
                {
                    // Размещаем компонент иконки.
                    var cenmSvgRect = new SRect(Math.Ceiling((cenmToolbarSkinSizes.TextButtonIconFieldWidth - mclsSettings.IconSize.Width) / 2), Math.Ceiling((iHeight - mclsSettings.IconSize.Height) / 2), mclsSettings.IconSize.Width, mclsSettings.IconSize.Height);
                    mclsSvgView.SizeAndPositionSet(cenmSvgRect);

                    // Размещаем компонент разделителя.
                    var cenmSeparatorRect = new SRect(cenmToolbarSkinSizes.TextButtonIconFieldWidth, 0, cenmToolbarSkinSizes.TextButtonSeparatorWidth, iHeight);
                    // When pressed, the separator is shortened by the border width at both ends so
                    // it does not overlap the border. Example: border 2 and height 36 give top 2
                    // and height 32.
                    if (menmState == ButtonStatesEnum.Pressed)
                    {
                        cenmSeparatorRect.Top += cenmToolbarSkinSizes.BorderWidth;
                        cenmSeparatorRect.Height -= 2 * cenmToolbarSkinSizes.BorderWidth;
                    }
                    mclsSeparator.SizeAndPositionSet(cenmSeparatorRect);

                    // Размещаем компонент надписи.
                    var cdblLabelWidth = iWidth - cenmSeparatorRect.Right - cenmToolbarSkinSizes.TextButtonTextMargins.Right.Value - cenmToolbarSkinSizes.TextButtonTextMargins.Left.Value;
                    // The label's height is measured for that width and then centred vertically,
                    // shifted down by the top margin.
                    var cdblLabelHeight = mclsLabel.MinHeightGet(cdblLabelWidth);
                    var cenmLabelRect = new SRect(cenmSeparatorRect.Right + cenmToolbarSkinSizes.TextButtonTextMargins.Left.Value, Math.Ceiling((iHeight - cdblLabelHeight) / 2) + cenmToolbarSkinSizes.TextButtonTextMargins.Top.Value, cdblLabelWidth, cdblLabelHeight);
                    mclsLabel.SizeAndPositionSet(cenmLabelRect);
                    // The label is positioned first and then resized to the same size, so its own
                    // contents fit the measured box.
                    mclsLabel.Resize(cdblLabelWidth, cdblLabelHeight);
                }
                    // Если текста нет, то размещается только иконка.
                else if (mclsSettings != null)
                {
                    // Размещаем компонент иконки.
                    var cenmSvgRect = new SRect(Math.Ceiling((iWidth - mclsSettings.IconSize.Width) / 2), Math.Ceiling((iHeight - mclsSettings.IconSize.Height) / 2), mclsSettings.IconSize.Width, mclsSettings.IconSize.Height);
                    // Example: a 48x36 button with a 24x24 icon puts the icon at ceil(12) = 12,
                    // ceil(6) = 6.
                    mclsSvgView.SizeAndPositionSet(cenmSvgRect);
                }
            }
            // Обработка исключений.
            catch (Exception e)
            {
                clsMethodException = CExceptionService.MethodExceptionCreate(this, e);
            }
            CExceptionService.AfterBodyProcess(cenmMethodErrorHandleType, this, clsMethodException);
        }


        /// <summary>
        /// Задает состояние элемента управления.
        /// </summary>
        /// <param name="iState">Состояние элемента управления.</param>
        /// <param name="iIsToggled">Включен ли режим переключения.</param>
        public override void StateChange(ButtonStatesEnum iState, bool iIsToggled)
        {
            const MethodErrorHandleTypesEnum cenmMethodErrorHandleType = MethodErrorHandleTypesEnum.ApiCall; // Тип обработки метода.

            // Обработка исключений.
            CException clsMethodException = null;
            CExceptionService.BeforeBodyProcess(cenmMethodErrorHandleType, this, GetType(), "StateChange(AIPortableService2.ButtonStatesEnum, System.Boolean)", ref clsMethodException);
            try
            {
                // Запоминаем состояние.
                menmState = iState;

                // Задаем состояние.
                InternalStateChange(iState);

                // Обеспечиваем реакцию спецэффекта.
                if (menmButtonType == IconTypesEnum.Add)
                {
                    // Останавливаем при необходимости работу.
                    if (iState == ButtonStatesEnum.Pressed)
                    {
                        // Останавливаем работу.
                        mclsTimer.Stop();
                        // Pressing stops both the pending timer and any sweep in progress, so the
                        // gradient does not run while the button is held.
                        mclsAnimation.Stop();
                    }
                    else if (!mclsTimer.IsStarted)
                    {
                        // Запускаем таймер.
                        var cdblInterval = 15 + ((mclsRandom.NextDouble() - 0.5) * 10);
                        mclsTimer.IntervalSet(TimeSpan.FromSeconds(cdblInterval));
                        mclsTimer.Start();
                    }
                }
            }
            // Обработка исключений.
            catch (Exception e)
            {
                clsMethodException = CExceptionService.MethodExceptionCreate(this, e);
            }
            CExceptionService.AfterBodyProcess(cenmMethodErrorHandleType, this, clsMethodException);
        }

        /// <summary>
        /// Задает состояние элемента управления.
        /// </summary>
        /// <param name="iState">Состояние элемента управления.</param>
        private void InternalStateChange(ButtonStatesEnum iState)
        {
            const MethodErrorHandleTypesEnum cenmMethodErrorHandleType = MethodErrorHandleTypesEnum.Internal; // Тип вызова метода.

            // Обработка исключений.
            CException clsMethodException = null;
            CExceptionService.BeforeBodyProcess(cenmMethodErrorHandleType, this, GetType(), "InternalStateChange(AIPortableService2.ButtonStatesEnum)", ref clsMethodException);
            try
            {
                // With no content settings there are no state colours, and the children keep their
                // current look.
                if (mclsSettings != null)
                {
                    // Выделяем настройки цвета.
                    var cenmColorSettings = mclsSettings.Colors[iState];

                    // Выделяем размеры.
                    var cenmSizes = CSizeProvider.ToolbarSkinSizes2Get();

                    // Изменяем внешний вид фона.
                    var cenmRoundedRectSettings = mclsBackground.SettingsGet();
                    cenmRoundedRectSettings.FillColor = Color.FromUint(cenmColorSettings.Background.Value);
                    // Without a Border colour the border uses the fill colour, so it blends into
                    // the background.
                    cenmRoundedRectSettings.BorderColor = Color.FromUint(cenmColorSettings.Border ?? cenmColorSettings.Background.Value);
                    // Turning the gradient off here is what ends the Add sweep visually when the
                    // animation finishes or the state changes.
                    cenmRoundedRectSettings.HasGradient = false;
                    // Uses the stored state, not the argument; both callers make them equal at
                    // call time.
                    if (menmState == ButtonStatesEnum.Pressed)
                        cenmRoundedRectSettings.BorderWidth = cenmSizes.BorderWidth;
                    else
                        cenmRoundedRectSettings.BorderWidth = 0;
                    mclsBackground.SettingsApply(cenmRoundedRectSettings);

                    // Изменяем внешний вид надписи.
                    if (mclsSettings.HasText)
                    {
                        // Изменяем внешний вид элемента.
                        mclsLabel.EnabledSet(iState != ButtonStatesEnum.Pressed);
                        mclsLabel.ColorsSet(0xFFFFFFu, cenmColorSettings.Foreground.Value);

                        // Изменяем внешний вид разделителя.
                        var cenmSeparatorSettings = mclsSeparator.SettingsGet();
                        // The separator uses the text colour, so it matches the label in every
                        // state.
                        cenmSeparatorSettings.FillColor = Color.FromUint(cenmColorSettings.Foreground.Value);
                        mclsSeparator.SettingsApply(cenmSeparatorSettings);
                    }
                }
            }
            // Обработка исключений.
            catch (Exception e)
            {
                clsMethodException = CExceptionService.MethodExceptionCreate(this, e);
            }
            CExceptionService.AfterBodyProcess(cenmMethodErrorHandleType, this, clsMethodException);
        }

        /// <summary>
        /// Задает градиент фона в зависимости от заданного значения.
        /// </summary>
        /// <param name="iValue">Значение, определяющее позиции в цветовом кругу.</param>
        private void GradientSet(double iValue)
        {
            // Repaints the background as a diagonal band. Six stops are placed symmetrically
            // around a centre position, and colours rise from the base colour towards a lighter
            // middle and back.
            const MethodErrorHandleTypesEnum cenmMethodErrorHandleType = MethodErrorHandleTypesEnum.Internal; // Тип вызова метода.

            // Обработка исключений.
            CException clsMethodException = null;
            CExceptionService.BeforeBodyProcess(cenmMethodErrorHandleType, this, GetType(), "GradientSet(System.Double)", ref clsMethodException);
            try
            {
                // Выделяем настройки фона.
                var cenmRoundedRectSettings = mclsBackground.SettingsGet();

                // Составляем список цветов.
                var cenmColorSettings = CColorProvider.ToolBarColors2Get().ButtonColors[IconTypesEnum.Add][ButtonStatesEnum.Normal];
                var cenmStartColor = Color.FromUint(cenmColorSettings.Background.Value);

                // Maps the value from -1..1 to a band centre from 0 to 1: -1 gives 0, 0 gives 0.5
                // and 1 gives 1.
                var cdblPosition = (iValue + 1) / 2;
                // The band half-width grows with the distance from zero: 0 gives 0.02 and ±1 gives
                // 0.5. Example: 0 gives stops 0.48, 0.49, 0.495, 0.505, 0.51, 0.52.
                var cdblInterval = 0.48 * Math.Abs(iValue) + 0.02;

                // Xamarin.Forms colour channels are doubles from 0 to 1, so they are scaled to
                // 0..255 integers.
                int cintRed = (int)(cenmStartColor.R * 255);
                int cintGreenFirst = (int)(cenmStartColor.G * 255);
                int cintBlueFirst = (int)(cenmStartColor.B * 255);

                // Green and blue move towards 255 as the value nears zero. Example: base green 100
                // and value 0 give 100 + 1 * 155 = 255; at ±1 they stay at 100.
                int cintGreenSecond = (int)((1 - Math.Abs(iValue)) * (255 - cintGreenFirst)) + cintGreenFirst, cintGreenThird = cintGreenSecond;
                int cintBlueSecond = (int)((1 - Math.Abs(iValue)) * (255 - cintBlueFirst)) + cintBlueFirst, cintBlueThird = cintBlueSecond;

                // Every generated colour is fully opaque.
                var cintAlpha = 255;

                // Six colours, one for each stop below: base, two mid tones, two identical middle
                // tones, then base again.
                cenmRoundedRectSettings.GradientColors = new global::System.Collections.Generic.List<Color>(
                    new[]
                    {
                        cenmStartColor,
                        Color.FromRgba(cintRed, cintGreenSecond, 0, cintAlpha),
                        Color.FromRgba(cintRed, cintGreenThird, cintBlueThird, cintAlpha),
                        Color.FromRgba(cintRed, cintGreenThird, cintBlueThird, cintAlpha),
                        Color.FromRgba(cintRed, cintGreenSecond, 0, cintAlpha),
                        cenmStartColor
                    });

                // At the ends, for example -1, the stops run from -0.5 to 0.5, so part of the band
                // falls outside 0..1.
                cenmRoundedRectSettings.GradientStops = new System.Collections.Generic.List<double>(new[] { cdblPosition - cdblInterval, cdblPosition - (cdblInterval / 2), cdblPosition - (cdblInterval / 4), cdblPosition + (cdblInterval / 4), cdblPosition + (cdblInterval / 2), cdblPosition + cdblInterval });

                // Start (0,0) and end (1,1) make the gradient run diagonally from the top-left to
                // the bottom-right corner.
                cenmRoundedRectSettings.XStart = 0;
                cenmRoundedRectSettings.YStart = 0;
                cenmRoundedRectSettings.XEnd = 1;
                cenmRoundedRectSettings.YEnd = 1;
                cenmRoundedRectSettings.HasGradient = true;

                // The gradient stays until InternalStateChange sets HasGradient back to false.
                mclsBackground.SettingsApply(cenmRoundedRectSettings);
            }
            // Обработка исключений.
            catch (Exception e)
            {
                clsMethodException = CExceptionService.MethodExceptionCreate(this, e);
            }
            CExceptionService.AfterBodyProcess(cenmMethodErrorHandleType, this, clsMethodException);
        }


        /// <summary>
        /// Действие, выполняемое при обработке события ошибки.
        /// </summary>
        /// <param name="iSender">Инициатор события.</param>
        /// <param name="iException">Объект исключения.</param>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            // Shared error handler for the background, icon, separator, label, timer and
            // animation; it passes their CException on as this control's own error.
            const MethodErrorHandleTypesEnum cenmMethodErrorHandleType = MethodErrorHandleTypesEnum.InternalEventHandler; // Тип обработки метода.

            // Обработка исключений.
            CException clsMethodException = null;
            CExceptionService.BeforeBodyProcess(cenmMethodErrorHandleType, this, GetType(), "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref clsMethodException);
            try
            {
                // Обеспечиваем формирование исключения.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            // Обработка исключений.
            catch (Exception e)
            {
                clsMethodException = CExceptionService.MethodExceptionCreate(this, e);
            }
            CExceptionService.AfterBodyProcess(cenmMethodErrorHandleType, this, clsMethodException);
        }


        /// <summary>
        /// Осуществляет освобождение памяти дочерних компонентов и подписок на события.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            // Releases the children and helpers. The fields are nulled, so a later SettingsApply
            // call would recreate them.
            const MethodErrorHandleTypesEnum cenmMethodErrorHandleType = MethodErrorHandleTypesEnum.ObjectDispose; // Тип обработки метода.

            // Обработка исключений.
            CException clsMethodException = null;
            CExceptionService.BeforeBodyProcess(cenmMethodErrorHandleType, this, GetType(), "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref clsMethodException);
            try
            {
                // Освобождаем память связанных объектов.
                CExceptionService.ObjectDispose(mclsTimer, true);
                mclsTimer = null;
                CExceptionService.ObjectDispose(mclsAnimation, true);
                mclsAnimation = null;
                CExceptionService.ObjectDispose(mclsBackground, true);
                mclsBackground = null;
                CExceptionService.ObjectDispose(mclsSvgView, true);
                mclsSvgView = null;
                CExceptionService.ObjectDispose(mclsSeparator, true);
                mclsSeparator = null;
                CExceptionService.ObjectDispose(mclsLabel, true);
                mclsLabel = null;
            }
            // Обработка исключений.
            catch (Exception e)
            {
                clsMethodException = CExceptionService.MethodExceptionCreate(this, e);
            }
            CExceptionService.AfterBodyProcess(cenmMethodErrorHandleType, this, clsMethodException);
        }
    }
}
