/*
 * Shows the result of an answered question: up to five star icons for the grade, a centred reward
 * label and two image buttons, one to hear the answer and one to move on. The constructor builds
 * every child once, DataRefresh decides which stars, reward text and buttons are shown, and Resize
 * lays out only what DataRefresh left visible, so DataRefresh must run before Resize for the
 * layout to match the data. AnimatedShow fades the control in by driving Opacity from the
 * animation's progress and raises the show-finished event when it ends. Button taps and child
 * errors are forwarded outward through invoke methods and CExceptionService. Every method runs its
 * body in a try, stores any exception and passes it to AfterBodyProcess in finally, at the error
 * level named in that call.
 */
using AIPortableService2;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using XALabel1;
using PGPortableUISettingsProvider2;
using System.Collections.Generic;
using XASvgView1;
using PGXamarinCommonSkin1;
using XAButton1;
using Xamarin.Forms;
using GalroRio;
using SolneDex;
using System;
namespace PGXamarinQuestionPageSkin3
{
/// <summary>
/// Skin for the answer-result area; it also disposes its own child controls through
/// IChildObjectsDisposeMethod.
/// </summary>
public class UCAnswerResultSkin : AAnswerResultSkin, IChildObjectsDisposeMethod
    {
    #region Construction and destruction
    /// <summary>
    /// Builds all children up front with colours and sizes read once from the providers; later
    /// calls only change visibility, text and position.
    /// </summary>
    public UCAnswerResultSkin()
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "UCAnswerResultSkin()";
        #endregion
        object[,] _ExceptionDumpParams = null;
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LevelFourError, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            // Colours and skin sizes are read once here; later changes in the providers do not
            // recolour the reward label or resize the icons already set up on the two buttons.
            SQuestionPageColors _QuestionPageColors = CColorProvider.QuestionPageColors2Get();
            SQuestionPageSkinSizes _QuestionPageSkinSizes = CSizeProvider.QuestionPageSkinSizes2Get();

            // Exactly five stars are created, which caps the grade DataRefresh can show at five.
            mlstStars = new List<UCSvgView>();
            for (int _I = 0; _I < 5; _I++)
                    {
                    UCSvgView _Star = new UCSvgView();
                    // Each child's errors are routed to Handler_OnErrorOccurred so they reach this
                    // skin's own error handling.
                    _Star.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                    ChildAppend(_Star);
                    mlstStars.Add(_Star);
                    };

            // The cast assumes TextBlockCreate returns a UCLabel; if it does not, the
            // InvalidCastException ends the constructor here and AfterBodyProcess gets it.
            mclsReward = (UCLabel)CUserInterface.TextBlockCreate();
            mclsReward.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
            mclsReward.TextColor = Color.FromUint(_QuestionPageColors.Reward);
            mclsReward.LineBreakMode = LineBreakMode.WordWrap;
            mclsReward.HorizontalTextAlignment = TextAlignment.Center;
            ChildAppend(mclsReward);

            // The speaker button takes its colours, its Speaker icon and that icon's size from the
            // question page settings.
            SImageButtonSkinSettings _ImageButtonSkinSettings = new SImageButtonSkinSettings();
            _ImageButtonSkinSettings.Colors = _QuestionPageColors.SpeakButtonColorSettings;
            _ImageButtonSkinSettings.IconType = IconTypesEnum.Speaker;
            _ImageButtonSkinSettings.IconSize = _QuestionPageSkinSizes.IconSizes[IconTypesEnum.Speaker];
            SButtonSettings _ButtonSettings = new SButtonSettings();
            _ButtonSettings.ButtonType = ButtonTypesEnum.Image;
            _ButtonSettings.IsEnabled = true;
            // The skin manager is named by assembly and type strings, resolving to
            // CImageButtonSkinManager; the icon settings travel with the reference.
            _ButtonSettings.SkinManager = new SDynamicReference("PGXamarinQuestionPageSkin3", "PGXamarinQuestionPageSkin3.CImageButtonSkinManager", _ImageButtonSkinSettings);
            mclsSpeakButton = new UCButton();
            mclsSpeakButton.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
            mclsSpeakButton.OnButtonTap += new UCButton.OnButtonTapDelegate(SpeakButton_OnButtonTap);
            // Settings are applied before the control is appended, so the skin exists when the
            // control joins the child list.
            mclsSpeakButton.SettingsApply(_ButtonSettings);
            ChildAppend(mclsSpeakButton.Control);

            // Fresh settings objects are created for the next button rather than reusing the
            // speaker's, so the two buttons share no settings instance.
            _ImageButtonSkinSettings = new SImageButtonSkinSettings();
            _ImageButtonSkinSettings.Colors = _QuestionPageColors.NextQuestionButtonColorSettings;
            _ImageButtonSkinSettings.IconType = IconTypesEnum.Circle;
            _ImageButtonSkinSettings.IconSize = _QuestionPageSkinSizes.IconSizes[IconTypesEnum.Circle];
            _ButtonSettings = new SButtonSettings();
            _ButtonSettings.ButtonType = ButtonTypesEnum.Image;
            _ButtonSettings.IsEnabled = true;
            _ButtonSettings.SkinManager = new SDynamicReference("PGXamarinQuestionPageSkin3", "PGXamarinQuestionPageSkin3.CImageButtonSkinManager", _ImageButtonSkinSettings);
            mclsNextButton = new UCButton();
            mclsNextButton.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
            mclsNextButton.OnButtonTap += new UCButton.OnButtonTapDelegate(NextButton_OnButtonTap);
            mclsNextButton.SettingsApply(_ButtonSettings);
            ChildAppend(mclsNextButton.Control);

            // The animation is only wired here; AnimatedShow starts it, and its process and finish
            // events drive Opacity and the show-finished notification.
            mclsShowAnimation = new CAnimation();
            mclsShowAnimation.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
            mclsShowAnimation.OnAnimationProcess += new CAnimation.AnimationProcessDelegate(ShowAnimation_OnAnimationProcess);
            mclsShowAnimation.OnAnimationFinish += new CAnimation.AnimationFinishDelegate(ShowAnimation_OnAnimationFinish);
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            // The exception is kept and handed to AfterBodyProcess at LevelFourError; this handler
            // does not rethrow it.
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.LevelFourError,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        }
    #endregion

    #region Event handlers
    /// <summary>
    /// Runs when the show animation ends and passes that moment on through
    /// OnShowAnimationFinishInvoke, so the owner learns the fade-in is complete.
    /// </summary>
    private void ShowAnimation_OnAnimationFinish(CAnimation iSender, IAnimatable iOwner)
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "ShowAnimation_OnAnimationFinish(SolneDex.CAnimation, Xamarin.Forms.IAnimatable)";
        #endregion
        object[,] _ExceptionDumpParams = new object[,] {  {"iSender", iSender}, {"iOwner", iOwner} };
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            OnShowAnimationFinishInvoke();
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        }
    /// <summary>
    /// Called on each show-animation step; the progress value becomes Opacity, so AnimatedShow's 0
    /// to 1 range fades the control from invisible to opaque.
    /// </summary>
    private void ShowAnimation_OnAnimationProcess(CAnimation iSender, IAnimatable iOwner, double iPercentValue, TimeSpan iElapsedTime, bool iIsReverse, long iCurrentRepeatCount)
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "ShowAnimation_OnAnimationProcess(SolneDex.CAnimation, Xamarin.Forms.IAnimatable, System.Double, System.TimeSpan, System.Boolean, System.Int64)";
        #endregion
        object[,] _ExceptionDumpParams = new object[,] {  {"iSender", iSender}, {"iOwner", iOwner}, {"iPercentValue", iPercentValue}, {"iElapsedTime", iElapsedTime}, {"iIsReverse", iIsReverse}, {"iCurrentRepeatCount", iCurrentRepeatCount} };
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            // A value of 0.25 on a step gives Opacity 0.25, and the last step at 1 leaves it fully
            // opaque.
            Opacity = iPercentValue;
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        }
    /// <summary>
    /// Copies the animation value straight into Opacity, like the show handler, but reports errors
    /// at LevelTwoError rather than as an event handler.
    /// </summary>
    private void Animation_OnAnimationProcess(CAnimation iSender, IAnimatable iOwner, double iValue, TimeSpan iElapsedTime, bool iIsReverse, long iCurrentRepeatCount)
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "Animation_OnAnimationProcess(SolneDex.CAnimation, Xamarin.Forms.IAnimatable, System.Double, System.TimeSpan, System.Boolean, System.Int64)";
        #endregion
        object[,] _ExceptionDumpParams = new object[,] {  {"iSender", iSender}, {"iOwner", iOwner}, {"iValue", iValue}, {"iElapsedTime", iElapsedTime}, {"iIsReverse", iIsReverse}, {"iCurrentRepeatCount", iCurrentRepeatCount} };
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LevelTwoError, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            Opacity = iValue;
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.LevelTwoError,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        }
    /// <summary>
    /// A tap on the next button is forwarded as a request to go to the next question.
    /// </summary>
    private void NextButton_OnButtonTap(UCButton iSender)
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "NextButton_OnButtonTap(XAButton1.UCButton)";
        #endregion
        object[,] _ExceptionDumpParams = new object[,] {  {"iSender", iSender} };
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            OnGotoNextQuestionClickInvoke();
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        }
    /// <summary>
    /// A tap on the speaker button is forwarded as a request to have the answer spoken.
    /// </summary>
    private void SpeakButton_OnButtonTap(UCButton iSender)
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "SpeakButton_OnButtonTap(XAButton1.UCButton)";
        #endregion
        object[,] _ExceptionDumpParams = new object[,] {  {"iSender", iSender} };
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            OnSayAnswerClickInvoke();
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        }
    #endregion
    #region AAnswerResultSkin members
    /// <summary>
    /// Stores the data, turns the grade into a star count, sets the reward text and sets the
    /// buttons' visibility; call Resize afterwards so the layout follows these changes.
    /// </summary>
    public override void DataRefresh(SAnswerResultSkinData iData)
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "DataRefresh(GarviViaCommonLogicDecl1.SAnswerResultSkinData)";
        #endregion
        object[,] _ExceptionDumpParams = new object[,] {  {"iData", iData} };
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LevelOneError, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            // The data is stored in mclsData, but the rest of this method reads from iData and
            // mclsData interchangeably as the same object.
            mclsData = iData;
            // Starts at 0, so a missing grade or any grade type not listed below hides every star.
            int _Grade = 0;
            if (mclsData.GradeType.HasValue)
                {
                // The mapping is WithoutMistakesGrade to 5 stars, LittleMistakesGrade to 4 and
                // WithMistakesGrade to 3.
                if (mclsData.GradeType.Value == GradeTypesEnum.WithoutMistakesGrade)
                    {
                    _Grade = 5;
                    }
                else if (mclsData.GradeType.Value == GradeTypesEnum.LittleMistakesGrade)
                    {
                    _Grade = 4;
                    }
                else if (mclsData.GradeType.Value == GradeTypesEnum.WithMistakesGrade)
                    {
                    _Grade = 3;
                    };
                };
            // With grade 4, stars 0 to 3 get the star icon and are shown and star 4 is hidden;
            // Resize later centres only the shown ones.
            for (int _I = 0; _I < mlstStars.Count; _I++)
                {
                UCSvgView _Star = mlstStars[_I];
                if (_I < _Grade)
                    {
                    SSvgViewSettings _SvgViewSettings = new SSvgViewSettings();
                    // The icon is looked up and applied again on every refresh, even for stars
                    // that already had it.
                    SSvgSettings _SvgSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.Star);
                    _SvgViewSettings.Name = _SvgSettings.ResourceName;
                    _Star.SettingsApply(_SvgViewSettings);
                    _Star.IsVisible = true;
                    }
                else
                    {
                    _Star.IsVisible = false;
                    };
                };
            // A reward of 15 shows "+15"; zero or a negative value clears the text, since only
            // positive rewards are displayed.
            if (mclsData.InternalCurrencyReward > 0)
                {
                mclsReward.Text = "+" + mclsData.InternalCurrencyReward.ToString();
                }
            else
                {
                mclsReward.Text = null;
                };
            // Button visibility comes straight from the data, and Resize positions only visible
            // buttons.
            mclsSpeakButton.Visible = iData.SayAnswerButtonVisible;
            mclsNextButton.Visible = iData.GoToNextTaskButtonVisible;
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.LevelOneError,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        }
    /// <summary>
    /// Lays out children inside the given width and height: buttons in the bottom corners, visible
    /// stars in a centred row at the top, and the reward label centred under the stars.
    /// </summary>
    public override void Resize(double iWidth, double iHeight)
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "Resize(System.Double, System.Double)";
        #endregion
        object[,] _ExceptionDumpParams = new object[,] {  {"iWidth", iWidth}, {"iHeight", iHeight} };
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LevelOneError, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            // The result of this call is not used; the sizes used below come from the question
            // page providers.
            CSizeProvider.CommonSkinSizesGet();
            SQuestionPageSkinSizes _QuestionPageSkinSizes = CSizeProvider.QuestionPageSkinSizes2Get();
            SQuestionPageFonts _QuestionPageFonts = CFontProvider.QuestionPageFonts2Get();

            // Both rectangles start with Top at the bottom edge so each button's offset and height
            // can be subtracted to lift it into place.
            SRect _RectSpeakButton = new SRect() { Top = iHeight };
            SRect _RectNextButton = new SRect() { Top = iHeight };
            // Each button is positioned only when it is visible.
            if (mclsSpeakButton.Visible)
                {
                // The speaker button sits at a fixed left offset in the bottom-left corner.
                _RectSpeakButton.Width = _QuestionPageSkinSizes.SpeakButtonSize.Width;
                _RectSpeakButton.Left = _QuestionPageSkinSizes.SpeakerButtonOffsetLeft;
                _RectSpeakButton.Height = _QuestionPageSkinSizes.SpeakButtonSize.Height;
                // With iHeight 400, an offset of 20 and a height of 60, Top becomes 400 - (20 +
                // 60) = 320, leaving the button 20 units above the bottom.
                _RectSpeakButton.Top -= _QuestionPageSkinSizes.SpeakerButtonOffsetBottom + _QuestionPageSkinSizes.SpeakButtonSize.Height;
                mclsSpeakButton.SizeAndPositionSet(_RectSpeakButton);
                // Position and inner size are both set so the button lays out its own content at
                // the new size.
                mclsSpeakButton.Resize(_RectSpeakButton.Width, _RectSpeakButton.Height);
                };
            if (mclsNextButton.Visible)
                {
                _RectNextButton.Width = _QuestionPageSkinSizes.NextButtonSize.Width;
                // The next button is right-aligned: with iWidth 300, width 60 and right offset 16,
                // Left is 300 - 60 - 16 = 224.
                _RectNextButton.Left = iWidth - _QuestionPageSkinSizes.NextButtonSize.Width - _QuestionPageSkinSizes.NextQuestionButtonOffsetRight;
                _RectNextButton.Height = _QuestionPageSkinSizes.NextButtonSize.Height;
                // Uses the same bottom-anchoring as the speaker button, with the next button's own
                // offset and height.
                _RectNextButton.Top -= _QuestionPageSkinSizes.NextQuestionButtonOffsetBottom + _QuestionPageSkinSizes.NextButtonSize.Height;
                mclsNextButton.SizeAndPositionSet(_RectNextButton);
                mclsNextButton.Resize(_RectNextButton.Width, _RectNextButton.Height);
                };
            double _OffsetTop = 0;
            // Only stars that DataRefresh made visible take part in centring; hidden stars keep
            // their old rectangles.
            List<UCSvgView> _lstStars = new List<UCSvgView>();
            foreach (UCSvgView _Star in mlstStars)
                {
                if (_Star.IsVisible)
                    {
                    _lstStars.Add(_Star);
                    };
                };

            SSize _TargetSize = _QuestionPageSkinSizes.IconSizes[IconTypesEnum.Star];
            // Centres the row: with iWidth 300, three stars of width 40 and an interval of 10, the
            // offset is floor(0.5 * (300 - 120 - 20)) = 80, so stars sit at 80, 130 and 180; with
            // no visible stars the loop below places nothing.
            double _OffsetLeft = Math.Floor((0.5f * (iWidth - _lstStars.Count * _TargetSize.Width - (_lstStars.Count - 1) * _QuestionPageSkinSizes.AnswerResultGradeStarsInterval)));
            double _Top = 0;
            _OffsetTop = _Top;
            // Each star is one width plus one interval to the right of the previous one and all
            // are top-aligned at 0.
            for (int _I = 0; _I < _lstStars.Count; _I++)
                {
                _lstStars[_I].SizeAndPositionSet(new SRect()
                    {
                    Left = _OffsetLeft + _I * (_TargetSize.Width + _QuestionPageSkinSizes.AnswerResultGradeStarsInterval),
                    Top = _Top,
                    Width = _TargetSize.Width,
                    Height = _TargetSize.Height
                    });
                };
            // The reward row starts below the stars by one star height, even when no star is
            // visible.
            _OffsetTop += _TargetSize.Height;

            // The font is applied before measuring so the measured width matches the text as it
            // will be drawn.
            mclsReward.FontSettingsApply(_QuestionPageFonts.RewardFont);
            double _Width = mclsReward.TextWidthGet();
            mclsReward.TextHeightGet(_Width);
            // The label is centred horizontally and placed a configured gap below the stars; the
            // measured width is used for both the width and the height of the rectangle, and the
            // result of TextHeightGet above is not used.
            SRect _Rect = new SRect(Math.Floor((iWidth - _Width) / 2f), _OffsetTop + _QuestionPageSkinSizes.RewardOffsets.Offsets.Top.Value, _Width, _Width);
            mclsReward.SizeAndPositionSet(_Rect);
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.LevelOneError,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        }
    /// <summary>
    /// Fades the control in from Opacity 0 to 1 over ANSWER_BUTTONS_CHANGE_ANIMATION_DURATION,
    /// restarting if a fade is already running.
    /// </summary>
    public override void AnimatedShow()
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "AnimatedShow()";
        #endregion
        object[,] _ExceptionDumpParams = null;
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LevelOneError, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            // Stopping first lets a repeated call restart the fade from 0 instead of overlapping a
            // running one.
            if (mclsShowAnimation.IsStarted)
                {
                mclsShowAnimation.Stop();
                };
            // The control itself is the animation's target, and 0 and 1 set the range of the
            // progress values that become Opacity in the process handler.
            mclsShowAnimation.Start((IAnimatable)Control, CConst.ANSWER_BUTTONS_CHANGE_ANIMATION_DURATION, 0, 1, false, 1);
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.LevelOneError,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        }
    /// <summary>
    /// Returns false, so this skin does not declare a fixed width.
    /// </summary>
    public override bool IsFixedWidth()
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "IsFixedWidth()";
        #endregion
        object[,] _ExceptionDumpParams = null;
        bool RetValue = default(bool);
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LevelOneError, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            RetValue = false;
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.LevelOneError,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        return RetValue;
        }

    /// <summary>
    /// Returns false, so this skin does not declare a fixed height.
    /// </summary>
    public override bool IsFixedHeight()
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "IsFixedHeight()";
        #endregion
        object[,] _ExceptionDumpParams = null;
        bool RetValue = default(bool);
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LevelOneError, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            RetValue = false;
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.LevelOneError,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        return RetValue;
        }

    /// <summary>
    /// The body sets nothing, so the result is the default 0.
    /// </summary>
    public override double FixedWidthGet()
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "FixedWidthGet()";
        #endregion
        object[,] _ExceptionDumpParams = null;
        double RetValue = default(double);
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LevelOneError, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.LevelOneError,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        return RetValue;
        }

    /// <summary>
    /// The body sets nothing, so the result is the default 0 whatever iWidth is.
    /// </summary>
    public override double FixedHeightGet(double iWidth)
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "FixedHeightGet(System.Double)";
        #endregion
        object[,] _ExceptionDumpParams = new object[,] { { "iWidth", iWidth } };
        double RetValue = default(double);
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LevelOneError, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.LevelOneError,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        return RetValue;
        }

    /// <summary>
    /// Returns 0, placing no lower bound on the width.
    /// </summary>
    public override double MinWidthGet()
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "MinWidthGet()";
        #endregion
        object[,] _ExceptionDumpParams = null;
        double RetValue = default(double);
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LevelOneError, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            RetValue = 0;
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.LevelOneError,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        return RetValue;
        }

    /// <summary>
    /// Returns 0 for every width, placing no lower bound on the height.
    /// </summary>
    public override double MinHeightGet(double iWidth)
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "MinHeightGet(System.Double)";
        #endregion
        object[,] _ExceptionDumpParams = new object[,] { { "iWidth", iWidth } };
        double RetValue = default(double);
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LevelOneError, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            RetValue = 0;
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.LevelOneError,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        return RetValue;
        }
    #endregion

    #region Service functions
    #endregion
    #region Exception
    /// <summary>
    /// Shared error sink for all children; their exception is passed on with this skin as the
    /// sender, so it reaches this skin's own error handling.
    /// </summary>
    private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
        #endregion
        object[,] _ExceptionDumpParams = new object[,] {  {"iSender", iSender}, {"iException", iException} };
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        }
    /// <summary>
    /// Releases the animation and all child controls and clears the fields; after this,
    /// DataRefresh, Resize and AnimatedShow would hit null fields, so none may be called
    /// afterwards.
    /// </summary>
    void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
        #region Variables
        IExceptionHandle _IExceptionMethodHandleHost = this;
        CException _CException = null;
        System.Type _Type = typeof(UCAnswerResultSkin);
        System.String _Method = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
        #endregion
        object[,] _ExceptionDumpParams = null;
        System.Exception _Exception = null;
        CException _CPreviousException = null;
        try
            {
            #region Before Method Body Process Call
            CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.LevelFiveError, _IExceptionMethodHandleHost,
                    _Type, _Method, out _CPreviousException);
            #endregion
            // The animation is disposed first, before the controls it animates.
            CExceptionService.ObjectDispose(mclsShowAnimation);
            mclsShowAnimation = null;
            CExceptionService.ObjectDispose(mlstStars);
            mlstStars = null;
            CExceptionService.ObjectDispose(mclsReward);
            mclsReward = null;
            CExceptionService.ObjectDispose(mclsNextButton);
            mclsNextButton = null;
            CExceptionService.ObjectDispose(mclsSpeakButton);
            mclsSpeakButton = null;
            #region Methods body
            #endregion
            }
        catch (System.Exception e)
            {
            _Exception = e;
            }
        finally
            {
            #region After Method Body Process Call
            CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.LevelFiveError,
                    _IExceptionMethodHandleHost, _Exception, _CPreviousException, _ExceptionDumpParams, _CException);
            #endregion
            };
        // End method body
        }
    #endregion
    #region Variables
    /// <summary>
    /// The five star icons made in the constructor; DataRefresh shows the first ones according to
    /// the grade.
    /// </summary>
    private List<UCSvgView> mlstStars;
    /// <summary>
    /// Reward label, showing "+N" for a positive reward and empty otherwise.
    /// </summary>
    private UCLabel mclsReward;
    /// <summary>
    /// Speaker button; a tap raises the say-answer request.
    /// </summary>
    private UCButton mclsSpeakButton;
    /// <summary>
    /// Next-question button; a tap raises the go-to-next-question request.
    /// </summary>
    private UCButton mclsNextButton;
    /// <summary>
    /// Last data passed to DataRefresh.
    /// </summary>
    private SAnswerResultSkinData mclsData;
    /// <summary>
    /// Fade-in animation started by AnimatedShow, whose progress drives Opacity.
    /// </summary>
    private CAnimation mclsShowAnimation;
    #endregion
    }
}
