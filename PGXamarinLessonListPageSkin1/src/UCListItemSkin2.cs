/*
 * Renders one row of the lesson list. A row holds a caption with an optional number, a colored
 * rounded state marker, an optional grade label and a bottom line, and its colors follow the
 * button state. The list fills the row from lesson data through SettingsApply or DataSet, sizes it
 * with MinWidthGet and FixedHeightGet, and calls StateSet as the press or hover state changes.
 * StateSet either paints palette colors at once or starts a CAnimation whose per-frame handler
 * blends from the colors kept in the mint fields toward the Normal palette. Those fields and
 * menmState link StateSet, AnimationStart and the handler, and child errors are reported to the
 * exception service with this skin as owner.
 */
using PGMainPage1;
using System;
using Xamarin.Forms;
using SolneDex;
using XAListView1;
using PGPortableUISettingsProvider2;
using GarviViaCommonLogicDecl1;
using AIPortableService2;
using GalroRio;
using XALabel1;
using XARoundedRect1;
using PGXamarinScrollViewerSkin1;

namespace PGXamarinLessonListPageSkin1
{
    /**
    <summary>Скин элементов списка уроков.</summary>
    */
    public class UCListItemSkin2 : AListItemSkin, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Caption label. It wraps by word and shows "N. caption" for numbered lessons, as built in
        /// InternalDataSet.
        /// </summary>
        private UCLabel mclsCaption;
        /// <summary>
        /// Colored marker whose fill and border come from the grade or, when there is no grade,
        /// from the lesson state.
        /// </summary>
        private UCRoundedRect mclsStateImage;
        /// <summary>
        /// InternalDataSet creates this label only when the first item with a grade arrives, and
        /// afterwards only hides it. It stays null until then, so every use checks for null.
        /// </summary>
        private UCLabel mclsGrade;
        private BoxView mclsBottomBorder;
        /// <summary>
        /// Holds the caption, the state marker and the grade label. The bottom line is appended to
        /// the skin itself, outside this container.
        /// </summary>
        private CContainer mclsContainer;
        /// <summary>
        /// Drives the highlight fade. It is created and wired in the constructor but bound to the
        /// control only in AnimationStart.
        /// </summary>
        private CAnimation mclsAnimation;
        /// <summary>
        /// State passed to the previous StateSet call. It decides whether a move to Normal or Hot
        /// is painted at once or animated.
        /// </summary>
        private ButtonStatesEnum menmState;
        //Начальные для анимации цвета анимируемых элементов
        private uint mintCaptionColor;
        private uint mintContainerBackground;
        private uint mintBottomBorderColor;
        private uint mintGradeColor;

        /**
        <summary>Конструктор.</summary>
        */
        public UCListItemSkin2() : base()
        {
            try
            {
                //Контейнер
                mclsContainer = new CContainer();
                // The container goes in first. The bottom line is appended after it, directly to
                // the skin.
                ChildAppend(mclsContainer);

                //Текст
                mclsCaption = (UCLabel)CUserInterface.TextBlockCreate();
                // Each child's errors go to one handler, which reports them with this skin as
                // owner.
                mclsCaption.OnErrorOccurred += Handler_OnErrorOccurred;
                mclsCaption.LineBreakMode = global::Xamarin.Forms.LineBreakMode.WordWrap;
                mclsContainer.ChildAppend(mclsCaption);

                //Изображение состояния
                {
                    SRoundedRectSettings theSettings = new SRoundedRectSettings();
                    mclsStateImage = new UCRoundedRect();
                    // Default settings give the marker an initial look. InternalDataSet later
                    // reads these settings back and edits their colors.
                    mclsStateImage.SettingsApply(theSettings);
                    mclsStateImage.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsContainer.ChildAppend(mclsStateImage);
                }

                //Нижняя линия
                mclsBottomBorder = new BoxView();
                ChildAppend(mclsBottomBorder);

                //Анимация
                mclsAnimation = new CAnimation();
                // Per-frame work happens in Animation_OnAnimationProcess. Nothing runs until
                // AnimationStart calls Start.
                mclsAnimation.OnErrorOccurred += Handler_OnErrorOccurred;
                mclsAnimation.OnAnimationProcess += Animation_OnAnimationProcess;

                // Starting at Normal means a first StateSet(Normal) paints directly instead of
                // fading.
                menmState = ButtonStatesEnum.Normal;
            }
            catch (Exception exc)
            {
                // Rethrows the caught exception unchanged with its stack. The catch blocks
                // throughout this class add no handling of their own.
                throw;
            }
        }

        /**
        <summary>Обработчик события обработки анимации.</summary>
        */
        private void Animation_OnAnimationProcess(
            global::SolneDex.CAnimation iSender
            , global::Xamarin.Forms.IAnimatable iOwner
            , double iValue
            , TimeSpan iElapsedTime
            , bool iIsReverse
            , long iCurrentRepeatCount
            )
        {
            try
            {
                // The palette is fetched on every frame. iValue, each start color from the mint
                // fields and the matching Normal palette color go to the color manager, so
                // whatever state triggered the fade, it heads toward the Normal palette colors.
                // The mint fields are not written here, so every frame blends from the same start.
                SLessonListPageColors theLessonListPageColors = CColorProvider.LessonListPageColorsGet();
                mclsCaption.TextColor = CColorManager.IntermediateColorGet(iValue, mintCaptionColor, theLessonListPageColors.ListItemCaption.Normal.Foreground.Value);
                // The container's Background takes a uint, so it uses the value variant of the
                // blend call, while the labels and the BoxView take a Color.
                mclsContainer.Background = CColorManager.IntermediateColorValueGet(iValue, mintContainerBackground, theLessonListPageColors.ListItem.Normal.Background.Value);
                mclsBottomBorder.BackgroundColor = CColorManager.IntermediateColorGet(iValue, mintBottomBorderColor, theLessonListPageColors.BottomBorder.Normal.Background.Value);
                // The grade label exists only after graded data has been shown.
                if (mclsGrade != null)
                {
                    mclsGrade.TextColor = CColorManager.IntermediateColorGet(iValue, mintGradeColor, theLessonListPageColors.ListItemGrade.Normal.Foreground.Value);
                }
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /**
        <summary>Минимальная ширина скина.</summary>
        */
        public override double MinWidthGet()
        {
            double ldblResult = 0;
            try
            {
                SLessonListPageSkinSizes theLessonListPageSkinSizes = CSizeProvider.LessonListPageSkinSizesGet2();//Получаем размеры скина страницы сиписка уроков
                // Two fixed fields plus three offsets. For example, NumberFieldWidth 40,
                // StateFieldWidth 20 and CommonOffset 8 give 40 + 20 + 24 = 84.
                ldblResult = theLessonListPageSkinSizes.NumberFieldWidth + theLessonListPageSkinSizes.StateFieldWidth + 3 * theLessonListPageSkinSizes.CommonOffset;
            }
            catch (Exception exc)
            {
                throw;
            }
            return ldblResult;
        }

        public override double FixedHeightGet()
        {
            double ldblResult = 0;
            try
            {
                // Rows have one fixed height, read from the size provider on each call.
                ldblResult = CSizeProvider.LessonListPageSkinSizesGet2().RowHeight;//Получаем размеры скина страницы сиписка уроков
            }
            catch (Exception exc)
            {
                throw;
            }
            return ldblResult;
        }

        public override void SettingsApply(
            SItemData iSettings
            )
        {
            try
            {
                // Both data entry points lead into InternalDataSet. Here the lesson data is taken
                // from the item's SkinData.
                InternalDataSet(iSettings.SkinData);
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        public override void DataSet(object iData)
        {
            try
            {
                // Raw lesson data takes the same path as SettingsApply.
                InternalDataSet(iData);
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        public override void StateSet(
            ButtonStatesEnum iState
            , Boolean iIsSelected
            )
        {
            try
            {
                SLessonListPageColors theLessonListPageColors = CColorProvider.LessonListPageColorsGet();
                // Set on every call, before the state is handled. The skin under the container
                // therefore keeps the Normal background in every state, and only the container's
                // own background changes.
                Background = theLessonListPageColors.ListItem.Normal.Background.Value;//Позволит анимировать не только сам объект, но и подложку
                Boolean blnIsSetColors = true;

                // Example on Android: Pressed then Normal finds the mint fields still holding the
                // Pressed colors, so AnimationStart fades from Pressed toward Normal. Hot then
                // Normal, a repeated Normal, or any change on iOS repaints at once.
                switch (iState)
                {
                    case ButtonStatesEnum.Normal:
                        //Проверим, что не идёт переход в иной цвет
                        if (
                            (iState == menmState)
                            || (Device.RuntimePlatform == Device.iOS)
                            || (menmState == ButtonStatesEnum.Hot)
                            )
                        {//Цвета устанавливаются непосредственно
                            mintCaptionColor = theLessonListPageColors.ListItemCaption.Normal.Foreground.Value;
                            mintContainerBackground = theLessonListPageColors.ListItem.Normal.Background.Value;
                            mintBottomBorderColor = theLessonListPageColors.BottomBorder.Normal.Background.Value;
                            mintGradeColor = theLessonListPageColors.ListItemGrade.Normal.Foreground.Value;
                        }
                        else
                        {//Во всех других галишках
                            AnimationStart();
                            // Skipping the direct paint leaves the mint fields holding the
                            // previous state's colors, which the handler uses as start points.
                            blnIsSetColors = false;
                        }
                        break;

                    case ButtonStatesEnum.Pressed:
                        mintCaptionColor = theLessonListPageColors.ListItemCaption.Pressed.Foreground.Value;
                        mintContainerBackground = theLessonListPageColors.ListItem.Pressed.Background.Value;
                        mintBottomBorderColor = theLessonListPageColors.BottomBorder.Pressed.Background.Value;
                        mintGradeColor = theLessonListPageColors.ListItemGrade.Pressed.Foreground.Value;
                        break;

                    case ButtonStatesEnum.Hot:
                        // Only a move from HotPressed to Hot starts a fade. The handler blends
                        // toward the Normal palette, not toward the Hot colors that the direct
                        // path sets.
                        if (menmState != ButtonStatesEnum.HotPressed)
                        {//Переход не из состояния нажатия происходит непосредственно
                            mintCaptionColor = theLessonListPageColors.ListItemCaption.Hot.Foreground.Value;
                            mintContainerBackground = theLessonListPageColors.ListItem.Hot.Background.Value;
                            mintBottomBorderColor = theLessonListPageColors.BottomBorder.Hot.Background.Value;
                            mintGradeColor = theLessonListPageColors.ListItemGrade.Hot.Foreground.Value;
                        }
                        else
                        {//Во всех других галишках
                            AnimationStart();
                            blnIsSetColors = false;
                        }
                        break;

                    case ButtonStatesEnum.HotPressed:
                        mintCaptionColor = theLessonListPageColors.ListItemCaption.HotPressed.Foreground.Value;
                        mintContainerBackground = theLessonListPageColors.ListItem.HotPressed.Background.Value;
                        mintBottomBorderColor = theLessonListPageColors.BottomBorder.HotPressed.Background.Value;
                        mintGradeColor = theLessonListPageColors.ListItemGrade.HotPressed.Foreground.Value;
                        break;

                    case ButtonStatesEnum.Disabled:
                        mintCaptionColor = theLessonListPageColors.ListItemCaption.Disabled.Foreground.Value;
                        mintContainerBackground = theLessonListPageColors.ListItem.Disabled.Background.Value;
                        mintBottomBorderColor = theLessonListPageColors.BottomBorder.Disabled.Background.Value;
                        mintGradeColor = theLessonListPageColors.ListItemGrade.Disabled.Foreground.Value;
                        break;

                    default:
                        // Any other ButtonStatesEnum value is reported through the exception
                        // service, together with the argument name and its value.
                        CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора ButtonStatesEnum.", "iState", iState);
                        break;
                }

                if (blnIsSetColors)
                {//Устанавливаем цвета, если не запущена анимация. если идёт анимация, то она сама установить соответствующие цвета
                    // Stopping first keeps a running fade from overwriting, on its next frame, the
                    // colors painted below.
                    mclsAnimation.Stop();

                    //Установим цвета для следующего перехода
                    mclsCaption.TextColor = global::Xamarin.Forms.Color.FromUint(mintCaptionColor);
                    mclsContainer.Background = mintContainerBackground;
                    mclsBottomBorder.BackgroundColor = global::Xamarin.Forms.Color.FromUint(mintBottomBorderColor);
                    if (mclsGrade != null)
                    {
                        // The grade color is stored in the mint field even while the label is
                        // absent, so a label created later can still take part in a fade.
                        mclsGrade.TextColor = global::Xamarin.Forms.Color.FromUint(mintGradeColor);
                    }
                }

                //Сохраняем состояние
                menmState = iState;
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /**
        <summary>Запуск анимации перехода в следующее состояние.</summary>
        */
        private void AnimationStart()
        {
            try
            {
                //Остановим анимацию, если необходимо
                if (mclsAnimation.IsStarted)
                {
                    // Stopping a running fade makes the new one restart from its first bound with
                    // the current start colors in the mint fields.
                    mclsAnimation.Stop();
                }

                // Bound to the skin's Control, cast to IAnimatable. It passes 0 and 1 as bounds
                // and false as the last flag, and its duration is the shared highlight fade
                // constant.
                mclsAnimation.Start((IAnimatable)Control, CConst.HIGHLIGHT_FADE_ANIMATION_DURATION, 0, 1, false);
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /**
        <summary>Установить последние данные в уроки</summary>
        */
        private void InternalDataSet(
            object iData
            )
        {
            try
            {
                //Получим ссылку на палитру
                SLessonListPageColors theLessonListPageColors = CColorProvider.LessonListPageColorsGet();

                //Получим данные поля состояния
                SRoundedRectSettings theStateImageSettings = mclsStateImage.SettingsGet();

                // iData must be an SLessonSkinData. For any other type the as cast yields null and
                // the first member access below throws.
                SLessonSkinData clsData = iData as SLessonSkinData;

                //Приведём наименование к нужному формату
                String dtsCaption;
                // The number prefix needs both a number and the Lesson type. For example, Number 3
                // with Caption "Intro" gives "3. Intro", while a non-lesson item with a number
                // shows only its caption.
                if (
                    (clsData.Number != null)
                    && (clsData.Type == NavigatorItemTypesEnum.Lesson)
                    )
                {//Присутствует позиция
                    dtsCaption = clsData.Number.Value.ToString() + ". " + clsData.Caption;
                }
                else
                {//Позиции нет
                    dtsCaption = clsData.Caption;
                }

                //Установим текст, если он изменился
                if (dtsCaption != mclsCaption.Text)
                {//Текст изменился
                    // Assigning only on change leaves the label untouched when the same data is
                    // applied again.
                    mclsCaption.Text = dtsCaption;
                }

                //Обработаем отметку об уровне понятности
                if (clsData.Grade != null)
                {//Имеется отметка об уровне понятности
                 //Работаем с компонентом отметки
                 //Установим, что компонент видимый
                    if (mclsGrade == null)
                    {//Отсутствует компонент отметки
                        // Created with NoWrap and appended after the caption and marker, so it is
                        // the container's last child.
                        mclsGrade = (UCLabel)CUserInterface.TextBlockCreate();
                        mclsGrade.OnErrorOccurred += Handler_OnErrorOccurred;
                        mclsGrade.LineBreakMode = LineBreakMode.NoWrap;
                        mclsContainer.ChildAppend(mclsGrade);
                    }
                    else
                    {
                        // A label hidden by an earlier item without a grade is shown again here.
                        mclsGrade.IsVisible = true;
                    }

                    #region Контроль указанного уровня понятности
                    // Each grade sets the label text and picks the marker's fill and border from a
                    // pass palette entry shared by its grade group. An unknown value is reported
                    // through the exception service.
                    switch (clsData.Grade.Value)
                    {
                        case GradesEnum.ExcellentMinus:
                            mclsGrade.Text = "5+";
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedExcellent.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedExcellent.Border.Value);
                            break;

                        case GradesEnum.Excellent:
                            mclsGrade.Text = "5";
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedExcellent.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedExcellent.Border.Value);
                            break;

                        case GradesEnum.ExcellentPlus:
                            mclsGrade.Text = "5-";
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedExcellent.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedExcellent.Border.Value);
                            break;

                        case GradesEnum.GoodMinus:
                            mclsGrade.Text = "4+";
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedGood.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedGood.Border.Value);
                            break;

                        case GradesEnum.Good:
                            mclsGrade.Text = "4";
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedGood.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedGood.Border.Value);
                            break;

                        case GradesEnum.GoodPlus:
                            mclsGrade.Text = "4-";
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedGood.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedGood.Border.Value);
                            break;

                        case GradesEnum.NormalMinus:
                            mclsGrade.Text = "3+";
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedNormal.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedNormal.Border.Value);
                            break;

                        case GradesEnum.Normal:
                            mclsGrade.Text = "3";
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedNormal.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedNormal.Border.Value);
                            break;

                        case GradesEnum.NormalPlus:
                            mclsGrade.Text = "3-";
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedNormal.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedNormal.Border.Value);
                            break;

                        case GradesEnum.BadMinus:
                            mclsGrade.Text = "2+";
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedBad.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedBad.Border.Value);
                            break;

                        case GradesEnum.Bad:
                            mclsGrade.Text = "2";
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedBad.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedBad.Border.Value);
                            break;

                        case GradesEnum.BadPlus:
                            mclsGrade.Text = "2-";
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedAwful.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedAwful.Border.Value);
                            break;

                        case GradesEnum.AwfulMinus:
                            mclsGrade.Text = "1+";
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedAwful.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedAwful.Border.Value);
                            break;

                        case GradesEnum.Awful:
                            mclsGrade.Text = "1";
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedAwful.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedAwful.Border.Value);
                            break;

                        default:
                            CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора GradesEnum.", "clsData.Grade.Value", clsData.Grade);
                            break;
                    }
                    #endregion
                }
                else
                {//Отметки нет, компонент не отображается
                    if (mclsGrade != null)
                    {
                        // The label is hidden rather than removed, so it can be shown again for a
                        // later graded item.
                        mclsGrade.IsVisible = false;
                    }

                    #region Контроль состояния элемента каталога
                    // Without a grade, the marker color follows the lesson state instead. Each of
                    // the four handled states picks one palette entry for both fill and border,
                    // and any other state is reported as an error.
                    switch (clsData.LessonState)
                    {
                        case NavigatorItemStatesEnum.AvailableNotPassed:
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.ImageNotYetAvailable.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.ImageNotYetAvailable.Border.Value);
                            break;

                        case NavigatorItemStatesEnum.Submitted:
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.AvailableNotPassed.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.AvailableNotPassed.Border.Value);
                            break;

                        case NavigatorItemStatesEnum.Passed:
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedGood.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedGood.Border.Value);
                            break;

                        case NavigatorItemStatesEnum.Prompted:
                            theStateImageSettings.FillColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedNormal.Background.Value);
                            theStateImageSettings.BorderColor = global::Xamarin.Forms.Color.FromUint(theLessonListPageColors.PassedNormal.Border.Value);
                            break;

                        default:
                            CExceptionService.SystemExceptionThrow("Недопустимое значение поля State.");
                            break;
                    }
                    #endregion
                }

                //Установим свойства стилистики для UCRoundedRect
                mclsStateImage.SettingsApply(theStateImageSettings);
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /**
        <summary>Обработчик события: произошло исключение</summary>
        */
        void Handler_OnErrorOccurred(
            IExceptionHandle iSender
            , CException iException
            )
        {
            try
            {
                //Таким образом обеспечивается освобождение объекта, из которого возникла ошибка
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception exc)
            {
                throw;
            }
        }

        /**
        <summary>Вызов метода освобождения дочерних объектов.</summary>
        */
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            try
            {
                // The animation is released first, before the labels its handler writes to. Then
                // the grade label, the state image, the caption and finally the container that
                // held them are released, each field set to null afterwards.
                CExceptionService.ObjectDispose(mclsAnimation);
                mclsAnimation = null;
                CExceptionService.ObjectDispose(mclsGrade);
                mclsGrade = null;
                CExceptionService.ObjectDispose(mclsStateImage);
                mclsStateImage = null;
                CExceptionService.ObjectDispose(mclsCaption);
                mclsCaption = null;
                CExceptionService.ObjectDispose(mclsContainer);
                mclsContainer = null;
            }
            catch (Exception exc)
            {
                throw;
            }
        }
    }
}
