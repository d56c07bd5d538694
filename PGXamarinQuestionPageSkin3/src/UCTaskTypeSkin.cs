/*
 * Builds a hint strip for a question page: a centred hint label between a left and a right arrow
 * icon, with the left arrow lit for the past tense and the right one for the future tenses. The
 * constructor creates the three children from the icon provider and routes their errors to one
 * handler. TaskElementSet then picks the arrow colours and hint text from the current task part.
 * FixedWidthGet and Resize measure and place the children using the page sizes and the hint font,
 * and the layout is told that width and height are fixed and the minimums are zero. Each method
 * wraps its body between BeforeBodyProcess and AfterBodyProcess, handing any caught exception to
 * the latter, and ChildObjectsDispose releases the children and nulls their fields.
 */
using System;
using System.Collections.Generic;

using AIPortableService2;
using GalroRio;
using SolneDex;
using PGQuestionPage1;
using PGContentDataDecl1;

using Xamarin.Forms;
using XALabel1;
using XARoundedRect1;
using XASvgView1;
using PGPortableUISettingsProvider2;
using PGLocalizationConstManager1;

namespace PGXamarinQuestionPageSkin3 {
  /// <summary>
  /// Hint strip showing the sentence kind to build, centred between two arrows that are coloured by
  /// tense.
  /// </summary>
  public  class UCTaskTypeSkin : ATaskTypeSkin, IChildObjectsDisposeMethod {

    #region Поля

        /// <summary>
        /// Arrow on the left edge; Resize pins it at X = 0 and TaskElementSet recolours it for the
        /// past tense.
        /// </summary>
        private UCSvgView mclsLeftArrow;

        /// <summary>
        /// Arrow flush with the right edge; TaskElementSet recolours it for Future and
        /// FutureInThePast.
        /// </summary>
        private UCSvgView mclsRightArrow;

        /// <summary>
        /// Centred hint label; TaskElementSet sets its text, and its colour only for the
        /// sentence-kind captions, and its measured width drives FixedWidthGet.
        /// </summary>
        private UCLabel mclsText;

        /// <summary>
        /// Время в котором в сформированног вопросе работает данная подсказка.
        /// </summary>
        private TensesEnum? menmTense;

        #endregion

        #region Конструкторы

    /// <summary>
    /// Creates the label and both arrows and appends them as children; the arrows keep the
    /// provider's own colour mapping until TaskElementSet first runs.
    /// </summary>
    public UCTaskTypeSkin() {

      // The control itself is handed to the exception service as the context for this call; every
      // method here repeats the same pattern.
      IExceptionHandle lintThis = this;

        #region Параметры-константы метода

        Type lType = typeof(UCTaskTypeSkin);

        string lstrMethodName = "UCTaskTypeSkin()";

        #endregion // Параметры-константы метода
        // An exception from the body is stored here instead of propagating, so AfterBodyProcess
        // runs and receives it together with the nested exception filled in by BeforeBodyProcess.
        Exception lclsProcessingException = null;
      CException lclsNestedException = null;

      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, lintThis, 
                                            lType, lstrMethodName, ref lclsNestedException
                                           );

        // The text is added first, then the arrows, so the arrows are appended after it among the
        // children.
        this.mclsText = (UCLabel)CUserInterface.TextBlockCreate();
        // Errors raised inside the label go to Handler_OnErrorOccurred; the same handler is
        // attached to both arrows below.
        this.mclsText.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
        // Word wrap lets a long caption take several lines; Resize asks the label for its height
        // at the available width, so the wrapped height is the one that gets centred.
        this.mclsText.LineBreakMode = LineBreakMode.WordWrap;
        this.mclsText.HorizontalTextAlignment=TextAlignment.Center;
        this.mclsText.VerticalTextAlignment = TextAlignment.Center;
        this.ChildAppend(this.mclsText);

        // Arrow settings come from the shared icon provider; TaskElementSet later replaces their
        // colour mapping.
        SSvgViewSettings lstrSvgViewSettings = SvgSettingsGet(IconTypesEnum.LeftArrow);
        this.mclsLeftArrow = new UCSvgView();
        this.mclsLeftArrow.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
        this.mclsLeftArrow.SettingsApply(lstrSvgViewSettings);
        this.ChildAppend(this.mclsLeftArrow);
       
        // The same local is reused for the right arrow, since the left arrow has already received
        // its settings through SettingsApply.
        lstrSvgViewSettings = SvgSettingsGet(IconTypesEnum.RightArrow);

        this.mclsRightArrow = new UCSvgView();
        this.mclsRightArrow.OnErrorOccurred += new OnErrorOccurredDelegate(this.Handler_OnErrorOccurred);
        this.mclsRightArrow.SettingsApply(lstrSvgViewSettings);
        this.ChildAppend(this.mclsRightArrow);
      }
      catch (Exception lclsException) {
        lclsProcessingException=lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, lintThis, 
                                         lclsProcessingException,
                                         lclsNestedException, null, null
                                        );
    }

    #endregion Конструкторы

    #region Методы

    #region Реализация интерфейса ATaskTypeSkin

    /// <summary>
    /// Width the layout should give this strip when it reports fixed width.
    /// </summary>
    public override double FixedWidthGet() {

      IExceptionHandle lintThis = this;

        #region Параметры-константы метода
        Type lType = typeof(UCTaskTypeSkin);

        string lstrMethodName = "FixedWidthGet()";
        #endregion

        // Stays 0 if the body fails before the width is computed.
        double ldblRet = 0.0D;
      Exception lclsProcessingException = null;
      CException lclsNestedException = null;

      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                            lType, lstrMethodName, ref lclsNestedException
                                           );

        // Sizes and fonts are fetched on each call, and the width is measured for whatever text
        // the label holds now, so the result depends on TaskElementSet having run first; with
        // empty text it is only the two arrows and their gaps.
        SQuestionPageSkinSizes lstrSizes = CSizeProvider.QuestionPageSkinSizes2Get();
        SQuestionPageFonts lstrFonts = CFontProvider.QuestionPageFonts2Get();
        // The hint font is applied before measuring because the measured width depends on it; the
        // same is done in Resize.
        CFontManager.FontSettingsApply(this.mclsText, lstrFonts.HintFont);

        // The text plus an arrow and its gap on each side. Example: text 120, arrow 16, offset 4
        // gives 120 + 2*(16 + 4) = 160.
        ldblRet = this.mclsText.TextWidthGet() + 2.0D*(lstrSizes.TaskTypeImageSize.Width + lstrSizes.TaskTypeImageOffset);
      }
      catch (Exception lclsException) {
        lclsProcessingException = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                         lclsProcessingException,
                                         lclsNestedException, null, null
                                        );
      return ldblRet;
    }

    /// <summary>
    /// Lays out the text between the two arrows inside the given width and height.
    /// </summary>
    public override void Resize(double iWidth, double iHeight) {

      IExceptionHandle lintThis = this;

        #region Параметры-константы метода

        Type lType = typeof(UCTaskTypeSkin);

        string lstrMethodName = "Resize(System.Double, System.Double)";

        #region Параметры-константы метода

        // These parameters are only collected for AfterBodyProcess, which receives them along with
        // any caught exception.
        object[,] larrMethodParameters = new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } };

        #endregion

        #endregion

        Exception lclsProcessingException = null;
      CException lclsNestedException = null;

      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                            lType, lstrMethodName, ref lclsNestedException
                                           );

        // Uses the same arrow size and gap as FixedWidthGet; the two formulas must stay in step,
        // or the width the layout reserves no longer matches the room left for the text.
        SQuestionPageSkinSizes lstrSizes = CSizeProvider.QuestionPageSkinSizes2Get();
        SQuestionPageFonts lstrFonts = CFontProvider.QuestionPageFonts2Get();
        CFontManager.FontSettingsApply(this.mclsText, lstrFonts.HintFont);

        // Text gets the width left after both arrows and gaps. Example: width 200, arrow 16,
        // offset 4 gives 160 at X = 20.
        double ldblTextWidth = iWidth - 2.0D*(lstrSizes.TaskTypeImageSize.Width + lstrSizes.TaskTypeImageOffset);
        // Height is measured at the reduced width, so with word wrap a narrower strip gives a
        // taller label; when iWidth is under twice the arrow plus gap, the text width goes
        // negative and is passed on unchanged.
        double ldblTextHeight = this.mclsText.TextHeightGet(ldblTextWidth);
        // Text starts right after the left arrow and its gap. It is centred vertically, rounded up
        // and raised by 2: height 40 and text height 17 give ceil(11.5) - 2 = 10. The arrows are
        // centred the same way without the shift, so arrow height 16 gives 12. The right arrow
        // sits at iWidth minus its width, 200 - 16 = 184, which leaves a 4-unit gap after text
        // that ends at 180.
        double ldblTextX = lstrSizes.TaskTypeImageSize.Width + lstrSizes.TaskTypeImageOffset;

        //Контрол расположенный по центру(подсказка).
        this.mclsText.SizeAndPositionSet(new SRect(ldblTextX, Math.Ceiling((iHeight - ldblTextHeight) / 2.0D) - 2.0D,
                                                   ldblTextWidth, ldblTextHeight
                                                  ));

        //Левая стрелка.
        this.mclsLeftArrow.SizeAndPositionSet(0.0D, Math.Ceiling((iHeight - lstrSizes.TaskTypeImageSize.Height) / 2.0D),
                                              lstrSizes.TaskTypeImageSize.Width, lstrSizes.TaskTypeImageSize.Height
                                             );

        //Правая стрелка.
        this.mclsRightArrow.SizeAndPositionSet(iWidth - lstrSizes.TaskTypeImageSize.Width, Math.Ceiling((iHeight - lstrSizes.TaskTypeImageSize.Height) / 2.0D),
                                               lstrSizes.TaskTypeImageSize.Width, lstrSizes.TaskTypeImageSize.Height
                                              );
      }
      catch (Exception lclsException) {
        lclsProcessingException = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                         lclsProcessingException,
                                         lclsNestedException, larrMethodParameters, null
                                        );
    }

    /// <summary>
    /// Sets the arrow colours and hint text from the task part the page found for the current
    /// element; iTaskPart may be null, which leaves no tense and an empty hint.
    /// </summary>
    public override void TaskElementSet(STaskPartInfo iTaskPart) {

      IExceptionHandle lintThis = this;

        #region Параметры-константы метода
        Type lType = typeof(UCTaskTypeSkin);

        string lstrMethodName = "TaskElementSet(PGQuestionPage1.STaskPartInfo)";

        #region Параметры-константы метода

        object[,] larrMethodParameters = new object[,] { { "iTaskPart", iTaskPart }
                                                       };

        #endregion

        #endregion

        Exception lclsProcessingException = null;
      CException lclsNestedException = null;

      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                            lType, lstrMethodName, ref lclsNestedException
                                           );

        // Colours are read on each call; DefaultTaskType is the colour key that both arrows are
        // remapped from.
        SQuestionPageColors lstrColors = CColorProvider.QuestionPageColors2Get();

        // Without a part the tense is cleared, so a tense from the previous element is not kept.
        this.menmTense = (iTaskPart != null) ? iTaskPart.Tense : null;

        // Task type and construction come from the same part; a null part makes both null, which
        // sends the hint to the empty-text branch below.
        TaskTypesEnum? lenmTaskType = (iTaskPart != null) ? iTaskPart.TaskType : null;

        GrammaticConstructionTypesEnum? lenmGrammaticConstruction = (iTaskPart != null) ? iTaskPart.GrammaticConstructionType : null;

        // The current settings of each arrow are read so that only their colour mapping changes;
        // the name and alignment set in the constructor are applied back as they are.
        SSvgViewSettings lstrLeftArrowSettings = this.mclsLeftArrow.SettingsGet();
        SSvgViewSettings lstrRightArrowSettings = this.mclsRightArrow.SettingsGet();

        //Меняю цвета элементов-стрелок в зависимости от заполняемой формы.

        lstrLeftArrowSettings.ColorMapping = new Dictionary<uint, uint>();
        // Each call starts from a fresh mapping of DefaultTaskType onto itself, so a colour chosen
        // for the previous element does not carry over; other entries from the provider's mapping
        // are not in the new dictionary.
        lstrLeftArrowSettings.ColorMapping.Add(lstrColors.DefaultTaskType, lstrColors.DefaultTaskType);

        lstrRightArrowSettings.ColorMapping = new Dictionary<uint, uint>();
        lstrRightArrowSettings.ColorMapping.Add(lstrColors.DefaultTaskType, lstrColors.DefaultTaskType);

        // Past recolours the left arrow and the future tenses the right one; present leaves both
        // default, and no tense leaves both default too.
        if (this.menmTense.HasValue) {
          // A tense outside the four cases is reported to the exception service as an unrecognised
          // TensesEnum value.
          switch (this.menmTense) {
            case TensesEnum.Present: break;
            case TensesEnum.Past: {
                // Past maps the default colour to SelectedTaskType on the left arrow only.
                lstrLeftArrowSettings.ColorMapping[lstrColors.DefaultTaskType] = lstrColors.SelectedTaskType;
                break;
              }
            case TensesEnum.Future:
            // Both future tenses light the right arrow; FutureInThePast also gets its own caption
            // below.
            case TensesEnum.FutureInThePast: {
                lstrRightArrowSettings.ColorMapping[lstrColors.DefaultTaskType] = lstrColors.SelectedTaskType;
                break;
              }
            default: {
                CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора TensesEnum", "Значение", this.menmTense);
                break;
              }
          }
        }

        // Settings are applied only after both mappings are built, so each arrow gets a single
        // update per call.
        this.mclsLeftArrow.SettingsApply(lstrLeftArrowSettings);
        this.mclsRightArrow.SettingsApply(lstrRightArrowSettings);

        //Обрабатываем подсказку.
        if (!lenmTaskType.HasValue) {
          // No task type, including a null part, clears the text regardless of tense or
          // construction; the text colour stays as it was.
          this.mclsText.Text = string.Empty;
        }
        else if (this.menmTense.HasValue && (this.menmTense.Value == TensesEnum.FutureInThePast)) {
          // FutureInThePast comes before the construction and sentence kind, so its caption is
          // shown whatever construction the part has.
          this.mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_FUTURE_IN_THE_PAST_CAPTION;
        }
        else if (lenmGrammaticConstruction.HasValue) {
          // With a construction set, its caption replaces the sentence-kind captions and those
          // branches are skipped; the text colour is not changed here, and a construction outside
          // these four leaves the previous text in place.
          switch (lenmGrammaticConstruction.Value) {
            case GrammaticConstructionTypesEnum.Simple: {
                this.mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_SIMPLE_CAPTION;
                break;
              }
            case GrammaticConstructionTypesEnum.Continious: {
                this.mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_CONTINIOUS_CAPTION;
                break;
              }
            case GrammaticConstructionTypesEnum.Perfect: {
                this.mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_PERFECT_CAPTION;
                break;
              }
            case GrammaticConstructionTypesEnum.PerfectContinious: {
                this.mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_PERFECT_CONTINIOUS_CAPTION;
                break;
              }
          }
        }
        else if (lenmTaskType == TaskTypesEnum.Affirmative) {
          // Only the sentence-kind captions also set the text colour. Example: tense Past, task
          // Interrogative and no construction light the left arrow and show the interrogative
          // caption in HintInterrogative.
          this.mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_AFFIRMATIVE_CAPTION;
          this.mclsText.TextColor = Color.FromUint(lstrColors.HintAffirmative);
        }
        else if (lenmTaskType == TaskTypesEnum.Interrogative) {
          this.mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_INTERROGATIVE_CAPTION;
          this.mclsText.TextColor = Color.FromUint(lstrColors.HintInterrogative);
        }
        else if (lenmTaskType == TaskTypesEnum.Negative) {
          this.mclsText.Text = CConstManager.QuestionPageSkin.TASKTYPE_NEGATIVE_CAPTION;
          this.mclsText.TextColor = Color.FromUint(lstrColors.HintNegative);
        }
        else {
          // Reached when a task type is set but is none of the three kinds and no earlier branch
          // applied; the text is left as it was.
          CExceptionService.SystemExceptionThrow("Тип подсказки не определен");
        }
      }
      catch (Exception lclsException) {
        lclsProcessingException = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                         lclsProcessingException,
                                         lclsNestedException, larrMethodParameters, null
                                        );
    }

    /// <summary>
    /// Width and height are both reported as fixed, so the layout uses FixedWidthGet and
    /// FixedHeightGet; the minimum sizes stay 0.
    /// </summary>
    public override bool IsFixedWidth() {

      IExceptionHandle lintThis = this;

        #region Параметры-константы метода
        Type lType = typeof(UCTaskTypeSkin);

        string lstrMethodName = "IsFixedWidth()";
        #endregion

        // The false initial value comes back only if the body fails before the assignment.
        bool lblnRet = false;
      Exception lclsProcessingException = null;
      CException lclsNestedException = null;

      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                            lType, lstrMethodName, ref lclsNestedException
                                           );

        lblnRet = true;
      }
      catch (Exception lclsException) {
        lclsProcessingException = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                         lclsProcessingException,
                                         lclsNestedException, null, null
                                        );
      return lblnRet;
    }

    /// <summary>
    /// Same as IsFixedWidth: true unless the body fails first.
    /// </summary>
    public override bool IsFixedHeight() {

      IExceptionHandle lintThis = this;

        #region Параметры-константы метода
        Type lType = typeof(UCTaskTypeSkin);

        string lstrMethodName = "IsFixedHeight()";
        #endregion

        bool lblnRet = false;
      Exception lclsProcessingException = null;
      CException lclsNestedException = null;

      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                            lType, lstrMethodName, ref lclsNestedException
                                           );

        lblnRet = true;
      }
      catch (Exception lclsException) {
        lclsProcessingException = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                         lclsProcessingException,
                                         lclsNestedException, null, null
                                        );
      return lblnRet;
    }

    /// <summary>
    /// The height is the same for every width and comes from the page size settings.
    /// </summary>
    public override double FixedHeightGet(double iWidth) {

      IExceptionHandle lintThis = this;

        #region Параметры-константы метода
        Type lType = typeof(UCTaskTypeSkin);

        string lstrMethodName = "FixedHeightGet(System.Double)";

        #region Параметры-константы метода

        object[,] larrMethodParameters = new object[,] { { "iWidth", iWidth} };
        #endregion

        #endregion

        double ldblRet = 0.0D;
      Exception lclsProcessingException = null;
      CException lclsNestedException = null;

      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                            lType, lstrMethodName, ref lclsNestedException
                                           );

        // Read from the page sizes on each call; iWidth only goes into the logged parameters.
        ldblRet = CSizeProvider.QuestionPageSkinSizes2Get().TaskTypeHeignt;
      }
      catch (Exception lclsException) {
        lclsProcessingException = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                         lclsProcessingException,
                                         lclsNestedException, larrMethodParameters, null
                                        );
      return ldblRet;
    }

    /// <summary>
    /// Always returns 0 when no error is raised.
    /// </summary>
    public override double MinWidthGet() {

      IExceptionHandle lintThis = this;

        #region Параметры-константы метода
        Type lType = typeof(UCTaskTypeSkin);

        string lstrMethodName = "MinWidthGet()";
        #endregion

        // The body holds only the BeforeBodyProcess call, so the value stays at its initial 0.
        double ldblRet = 0.0D;
      Exception lclsProcessingException = null;
      CException lclsNestedException = null;

      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                            lType, lstrMethodName, ref lclsNestedException
                                           );
      }
      catch (Exception lclsException) {
        lclsProcessingException = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                         lclsProcessingException,
                                         lclsNestedException, null, null
                                        );
      return ldblRet;
    }

    /// <summary>
    /// Like MinWidthGet, returns its initial 0; iWidth only goes into the logged parameters.
    /// </summary>
    public override double MinHeightGet(double iWidth) {

      IExceptionHandle lintThis = this;

        #region Параметры-константы метода
        Type lType = typeof(UCTaskTypeSkin);

        string lstrMethodName = "MinHeightGet(System.Double)";

        #region Параметры-константы метода

        object[,] larrMethodParameters = new object[,] { { "iWidth", iWidth } };
        #endregion

        #endregion

        double ldblRet = 0.0D;
      Exception lclsProcessingException = null;
      CException lclsNestedException = null;

      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                            lType, lstrMethodName, ref lclsNestedException
                                           );
      }
      catch (Exception lclsException) {
        lclsProcessingException = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Internal, lintThis, 
                                         lclsProcessingException,
                                         lclsNestedException, larrMethodParameters, null
                                        );
      return ldblRet;
    }

    #endregion
    #region Вспомогательные методы

    /// <summary>
    /// Converts icon settings from the provider into view settings, mapping Left, Center and Right
    /// to Start, Center and End; any other value is reported as an error.
    /// </summary>
    private SSvgViewSettings SvgSettingsGet(IconTypesEnum iIconType) {
      IExceptionHandle lintThis = this;

        #region Параметры-константы метода
        Type lType = typeof(UCTaskTypeSkin);

        string lstrMethodName = "SvgSettingsGet(PGPortableUISettingsProvider2.IconTypesEnum)";

        #region Параметры-константы метода.

        object[,] larrMethodParameters = new object[,] {
          { "iIconType", iIconType }
        };
        #endregion

        #endregion

        // Returns null if the body fails before the settings object is created.
        SSvgViewSettings lstrRet = null;
      Exception lclsProcessingException = null;
      CException lclsNestedException = null;

      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Property, lintThis, 
                                            lType, lstrMethodName, ref lclsNestedException
                                           );

        lstrRet = new SSvgViewSettings();
        // The resource name and colour mapping are taken as they stand; only the alignments are
        // translated.
        SSvgSettings lstrSvgSettings = CGraphicProvider.SvgSettingsGet(iIconType);
        lstrRet.Name = lstrSvgSettings.ResourceName;
        // This is the mapping the arrows start with, and TaskElementSet later replaces it with its
        // own dictionary.
        lstrRet.ColorMapping=lstrSvgSettings.ColorMapping;
        switch (lstrSvgSettings.XAlign) {
          // Example: XAlign Right from the provider becomes TextAlignment.End.
          case AlignmentsEnum.Left:lstrRet.XAlign=TextAlignment.Start; break;
          case AlignmentsEnum.Center: lstrRet.XAlign = TextAlignment.Center; break;
          case AlignmentsEnum.Right: lstrRet.XAlign = TextAlignment.End; break;
          default: CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора AlignmentsEnum.", "Значение нумератора", lstrSvgSettings.XAlign); break;
        }
                                    // The Y axis uses the same Left, Center and Right values as
                                    // the X axis to mean start, centre and end.
                                    switch (lstrSvgSettings.YAlign) {
                                      case AlignmentsEnum.Left: lstrRet.YAlign = TextAlignment.Start; break;
                                      case AlignmentsEnum.Center: lstrRet.YAlign = TextAlignment.Center; break;
                                      case AlignmentsEnum.Right: lstrRet.YAlign = TextAlignment.End; break;
                                      default: CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора AlignmentsEnum.", "Значение нумератора", lstrSvgSettings.XAlign); break;
                                    }
      }
      catch (Exception lclsException) {
        lclsProcessingException = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Property, lintThis, 
                                         lclsProcessingException,
                                         lclsNestedException, larrMethodParameters, null
                                        );
      return lstrRet;
    }

    /// <summary>
    /// Child errors are passed on through this control's own error handling rather than handled
    /// here.
    /// </summary>
    private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException) {
      IExceptionHandle lintThis = this;

        #region Параметры-константы метода
        Type lType = typeof(UCTaskTypeSkin);

        string lstrMethodName = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";

        #region Параметры-константы метода.

        object[,] larrMethodParameters = new object[,] {
          { "iSender", iSender }, 
          { "iException", iException }
        };
        #endregion

        #endregion

        Exception lclsProcessingException = null;
      CException lclsNestedException = null;

      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lintThis, 
                                            lType, lstrMethodName, ref lclsNestedException
                                           );

        // The child's exception is forwarded with this control as the sender; iSender only goes
        // into the logged parameters.
        CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);

      }
      catch (Exception lclsException) {
        lclsProcessingException = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EventHandler, lintThis, 
                                         lclsProcessingException,
                                         lclsNestedException, larrMethodParameters, null
                                        );
    }
    #endregion
    #region Реализация методов интерфейсов.

    /// <summary>
    /// Each child is disposed and its field cleared, so calls after this one find null fields.
    /// </summary>
    void IChildObjectsDisposeMethod.ChildObjectsDispose() {
      IExceptionHandle lintThis = this;

        #region Параметры-константы метода

        Type lType = typeof(UCTaskTypeSkin);

        string lstrMethodName = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

        #endregion

        Exception lclsProcessingException = null;
      CException lclsNestedException = null;

      try {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Deactivate, lintThis, 
                                            lType, lstrMethodName, ref lclsNestedException
                                           );

        // The arrows are disposed first, then the label, and each field is nulled right after its
        // disposal. Resize or TaskElementSet called afterwards dereference null, and that error
        // goes to AfterBodyProcess.
        CExceptionService.ObjectDispose(this.mclsLeftArrow, true);
        this.mclsLeftArrow=null;

        CExceptionService.ObjectDispose(this.mclsRightArrow, true);
        this.mclsRightArrow = null;

        CExceptionService.ObjectDispose(this.mclsText, true);
        this.mclsText = null;
      }
      catch (Exception lclsException) {
        lclsProcessingException = lclsException;
      }

      CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Deactivate, lintThis, 
                                         lclsProcessingException,
                                         lclsNestedException, null, null
                                        );
    }
    #endregion // Реализация методов интерфейсов.

    #endregion // Методы

  }
}
