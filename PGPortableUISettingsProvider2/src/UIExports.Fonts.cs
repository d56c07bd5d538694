/*
 * Declares the font bundles that style individual pages and controls. Each class groups, as public
 * fields, the SFontSettings (and sometimes SButtonFonts) that one screen needs. Every constructor
 * gives each field its own new instance, so no field starts out null and no two fields or bundles
 * share a settings object. One font can therefore be adjusted without touching the others. Several
 * classes with a 2 suffix sit beside an unsuffixed class of similar name but with a different set
 * of fields, so the two are not interchangeable.
 */
using AIPortableService2;

namespace PGPortableUISettingsProvider2
{
  public class SCabinetPageFonts2
  {
    public SFontSettings Line1Font;
    public SFontSettings Line2Font;

    public SCabinetPageFonts2()
    {
      this.Line1Font = new SFontSettings();
      this.Line2Font = new SFontSettings();
    }
  }
  /// <summary>
  /// Unlike SLessonPageFonts, which holds only LessonDescriptionFont, this variant adds
  /// LessonNumberFont.
  /// </summary>
  public class SLessonPageFonts2
  {
    public SFontSettings LessonDescriptionFont;
    public SFontSettings LessonNumberFont;

    public SLessonPageFonts2()
    {
      this.LessonDescriptionFont = new SFontSettings();
      this.LessonNumberFont = new SFontSettings();
    }
  }
  /// <summary>
  /// Shares only the CounterFont field name with SNavigatorFonts. Its caption fonts come in a
  /// normal and a small size.
  /// </summary>
  public class SNavigatorFonts2
  {
    public SFontSettings CaptionFont;
    public SFontSettings CaptionFontSmall;
    public SFontSettings CounterFont;

    public SNavigatorFonts2()
    {
      this.CaptionFont = new SFontSettings();
      this.CaptionFontSmall = new SFontSettings();
      this.CounterFont = new SFontSettings();
    }
  }
  /// <summary>
  /// A smaller counterpart of SPurchasePageFonts: it has the price, button and description fonts
  /// but no caption, input or NoDiscountPriceFonts. ButtonFonts is an SButtonFonts bundle, not a
  /// single font.
  /// </summary>
  public class SPurchasePageFonts2
  {
    public SFontSettings PriceFonts;
    public SButtonFonts ButtonFonts;
    public SFontSettings DescriptionFonts;

    public SPurchasePageFonts2()
    {
      this.PriceFonts = new SFontSettings();
      this.ButtonFonts = new SButtonFonts();
      this.DescriptionFonts = new SFontSettings();
    }
  }
  /// <summary>
  /// Holds only ReviewFont, whereas SSettingsPageFonts also carries the item and info fonts.
  /// </summary>
  public class SSettingsPageFonts2
  {
    public SFontSettings ReviewFont;

    public SSettingsPageFonts2()
    {
      this.ReviewFont = new SFontSettings();
    }
  }
  public class SVariantButtonFonts
  {
    public SFontSettings CaptionFont;

    public SVariantButtonFonts()
    {
      this.CaptionFont = new SFontSettings();
    }
  }
  public class SLessonListPageFonts
  {
    public SFontSettings Number;
    public SFontSettings ItemCaption;
    public SFontSettings ItemGrade;

    public SLessonListPageFonts()
    {
      this.Number = new SFontSettings();
      this.ItemCaption = new SFontSettings();
      this.ItemGrade = new SFontSettings();
    }
  }
  public class SLessonPageFonts
  {
    public SFontSettings LessonDescriptionFont;

    public SLessonPageFonts()
    {
      this.LessonDescriptionFont = new SFontSettings();
    }
  }
  /// <summary>
  /// Mixes single fonts for the caption and text with an SButtonFonts bundle for the buttons. All
  /// three are created here, so a message box bundle is ready to use once constructed.
  /// </summary>
  public class SMessageBoxFonts
  {
    public SFontSettings CaptionFonts;
    public SFontSettings TextFonts;
    public SButtonFonts ButtonFonts;

    public SMessageBoxFonts()
    {
      this.CaptionFonts = new SFontSettings();
      this.TextFonts = new SFontSettings();
      this.ButtonFonts = new SButtonFonts();
    }
  }
  public class SMessagesPageFonts
  {
    public SFontSettings CaptionFont;
    public SFontSettings TextFont;
    public SFontSettings DateFont;

    public SMessagesPageFonts()
    {
      this.CaptionFont = new SFontSettings();
      this.TextFont = new SFontSettings();
      this.DateFont = new SFontSettings();
    }
  }
  public class SNavigatorFonts
  {
    public SFontSettings DefaultButtonFont;
    public SFontSettings NotFinishButtonFont;
    public SFontSettings CounterFont;
    public SFontSettings IconDefaultTextFont;
    public SFontSettings IconBigTextFont;
    public SFontSettings IconMediumTextFont;
    public SFontSettings IconSmallTextFont;
    public SFontSettings IconSmallestTextFont;

    /// <summary>
    /// Assigns the fields in a different order from their declaration, with IconDefaultTextFont
    /// last. Each assignment is independent, so the order has no effect. A new field needs its own
    /// line here, or it stays at its default.
    /// </summary>
    public SNavigatorFonts()
    {
      this.DefaultButtonFont = new SFontSettings();
      this.NotFinishButtonFont = new SFontSettings();
      this.CounterFont = new SFontSettings();
      this.IconBigTextFont = new SFontSettings();
      this.IconMediumTextFont = new SFontSettings();
      this.IconSmallTextFont = new SFontSettings();
      this.IconSmallestTextFont = new SFontSettings();
      this.IconDefaultTextFont = new SFontSettings();
    }
  }
  public class SPageCaptionFonts
  {
    public SFontSettings FormCaption;

    public SPageCaptionFonts()
    {
      this.FormCaption = new SFontSettings();
    }
  }
  /// <summary>
  /// Holds the progress indicator font. The constructor assigns ProgressTextFont.
  /// </summary>
  public class SProgressFonts
  {
    public SFontSettings ProgressTextFont;

    public SProgressFonts()
    {
      this.ProgressTextFont = new SFontSettings();
    }
  }
  /// <summary>
  /// The fuller purchase page set: besides the price, button and description fonts it has caption
  /// and input fonts and NoDiscountPriceFonts, each its own instance.
  /// </summary>
  public class SPurchasePageFonts
  {
    public SFontSettings CaptionFonts;
    public SFontSettings PriceFonts;
    public SButtonFonts ButtonFonts;
    public SFontSettings InputFonts;
    public SFontSettings DescriptionFonts;
    public SFontSettings NoDiscountPriceFonts;

    public SPurchasePageFonts()
    {
      this.CaptionFonts = new SFontSettings();
      this.PriceFonts = new SFontSettings();
      this.ButtonFonts = new SButtonFonts();
      this.InputFonts = new SFontSettings();
      this.DescriptionFonts = new SFontSettings();
      this.NoDiscountPriceFonts = new SFontSettings();
    }
  }
  public class SQuestionPageFonts
  {
    public SFontSettings LongQuestionFont;
    public SFontSettings QuestionFont;
    public SFontSettings AnswerFont;
    public SFontSettings EvveVoExamFont;
    public SFontSettings PhoneticsFont;
    public SFontSettings AnswerButtonFont;
    public SFontSettings NextQuestionButtonFont;
    public SFontSettings PercentFont;
    public SFontSettings HintFont;
    public SFontSettings RewardFont;
    public SFontSettings CheerUpFont;

    /// <summary>
    /// As in SNavigatorFonts, the assignment order (PhoneticsFont before AnswerFont) differs from
    /// the declaration order. All eleven fields are still created.
    /// </summary>
    public SQuestionPageFonts()
    {
      this.LongQuestionFont = new SFontSettings();
      this.QuestionFont = new SFontSettings();
      this.PhoneticsFont = new SFontSettings();
      this.AnswerFont = new SFontSettings();
      this.EvveVoExamFont = new SFontSettings();
      this.AnswerButtonFont = new SFontSettings();
      this.NextQuestionButtonFont = new SFontSettings();
      this.PercentFont = new SFontSettings();
      this.HintFont = new SFontSettings();
      this.RewardFont = new SFontSettings();
      this.CheerUpFont = new SFontSettings();
    }
  }
  public class SRootPageFonts
  {
    public SFontSettings ButtonCaption;

    public SRootPageFonts()
    {
      this.ButtonCaption = new SFontSettings();
    }
  }
  /// <summary>
  /// Holds the settings page fonts. The constructor assigns the item and info fonts and
  /// ReviewFont.
  /// </summary>
  public class SSettingsPageFonts
  {
    public SFontSettings SettingsItemFont;
    public SFontSettings InfoItemCaptionFont;
    public SFontSettings InfoItemValueFont;
    public SFontSettings ReviewFont;

    public SSettingsPageFonts()
    {
      this.SettingsItemFont = new SFontSettings();
      this.InfoItemCaptionFont = new SFontSettings();
      this.InfoItemValueFont = new SFontSettings();
      this.ReviewFont = new SFontSettings();
    }
  }
  public class SStartupPageFonts
  {
    public SFontSettings CaptionFont;

    public SStartupPageFonts()
    {
      this.CaptionFont = new SFontSettings();
    }
  }
  /// <summary>
  /// ButtonCaption here is a separate field from SRootPageFonts.ButtonCaption, and the two bundles
  /// never share an instance.
  /// </summary>
  public class SToolbarFonts
  {
    public SFontSettings ButtonCaption;
    public SFontSettings OverlayCaption;

    public SToolbarFonts()
    {
      this.ButtonCaption = new SFontSettings();
      this.OverlayCaption = new SFontSettings();
    }
  }
}
