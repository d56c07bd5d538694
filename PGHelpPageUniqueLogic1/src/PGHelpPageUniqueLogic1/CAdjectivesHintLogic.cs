using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;
using PGHelpPage1;
using GarviViaCommonLogic1;

namespace PGHelpPageUniqueLogic1
{
  /// <summary>
  /// Представляет логику контентной страницы подсказки к заданиям "ADJECTIVES".
  /// </summary>
  public class CAdjectivesHintLogic : AHelpPageUniqueLogic
  {
    //==========================================================================
    // Открытые статические поля.
    //==========================================================================

    /// <summary>
    /// Формат тега, обозначающий первую форму прилагательного к замене.
    /// </summary>
    public static string TAG_FORM1_TO_REPLACE = "<!--FORM1-->";

    /// <summary>
    /// Формат тега, обозначающий вторую форму прилагательного к замене.
    /// </summary>
    public static string TAG_FORM2_TO_REPLACE = "<!--FORM2-->";

    /// <summary>
    /// Формат тега, обозначающий третью форму прилагательного к замене.
    /// </summary>
    public static string TAG_FORM3_TO_REPLACE = "<!--FORM3-->";

    /// <summary>
    /// Формат тега, обозначающий третье лицо третьей формы глагола к замене.
    /// </summary>
    public static string TAG_FORM3RDPERSON_TO_REPLACE = "<!--FORM3RDPERSON-->";

    /// <summary>
    /// Стиль подсвеченного инфинитива.
    /// </summary>
    public static string HIGHLIGHTED_STYLE = "{background:#e6e6e6;}";

    //==========================================================================
    // Закрытые поля.
    //==========================================================================

    /// <summary>
    /// Параметры страницы подсказки.
    /// </summary>
    private SHelpPageSettings mclsSettings;

    //==========================================================================
    // Открытые методы.
    //==========================================================================

    /// <summary>
    /// Настраивает объект для дальнейшей работы.
    /// </summary>
    /// <param name="iSettings">Параметры для настройки объекта.</param>
    public override void SettingsApply(object iSettings)
    {
      this.ExceptionHandleBegin(MethodErrorHandleTypesEnum.None, new object[,] { { nameof(iSettings), iSettings } });

      // The cast throws if anything other than SHelpPageSettings is passed; ContentGet relies on
      // this field being set first.
      mclsSettings = (SHelpPageSettings)iSettings;

      this.ExceptionHandleEnd();
    }

    /// <summary>
    /// Возвращает контент страницы.
    /// </summary>
    public override SWebContent ContentGet()
    {
      this.ExceptionHandleBegin(MethodErrorHandleTypesEnum.None);

      SWebContent rclsWebContent = new SWebContent();

      // Получаем подсказку.
      SHint lclsHint = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.Hints[mclsSettings.TaskSettings.HintID];

      // Получаем кодировщик.
      UTF8Encoding lclsTextEncoder = new UTF8Encoding();

      // Получаем элемент задания по показываемому примеру.
      STaskElement lclsTaskElement = null;
      // The example tag is optional; without it, or when no element has that ID, the root document
      // is sent with its placeholders untouched.
      if (mclsSettings.TaskSettings.Tags.TryGetValue(TagTypesEnum.AdjectiveExampleTaskElementID, out STag lclsExampleTaskElementIDTag) == true)
      {
        Guid lenmExampleTaskElementID = CConverter.StringValueConvert<Guid>(lclsExampleTaskElementIDTag.Value);
        foreach (STaskElement llclsTaskElement in mclsSettings.TaskSettings.TaskElements)
        {
          if (llclsTaskElement.ID.Value == lenmExampleTaskElementID)
          {
            lclsTaskElement = llclsTaskElement;
            break;
          }
        }
      }

      // Получаем времена и вид задания.
      TensesEnum lenmExampleTense = CConverter.StringValueConvert<TensesEnum>(mclsSettings.TaskSettings.Tags[TagTypesEnum.LessonFacts].Value.Split(' ')[1]);
      TaskTypesEnum lenmExampleTaskType = CConverter.StringValueConvert<TaskTypesEnum>(mclsSettings.TaskSettings.Tags[TagTypesEnum.TaskType].Value);

      // Добавляем связанные css-файлы.
      foreach (string llstrRelatedFileName in mclsSettings.ApplicationData.ContentBinaries.Keys.Where(x => x.EndsWith(".css", StringComparison.CurrentCultureIgnoreCase)).ToList())
      {
        // Добавляем шаблонный файл.
        Byte[] llbytRelatedFile = mclsSettings.ApplicationData.ContentBinaries[llstrRelatedFileName];

        // Преобразовываем стили.
        string llstrRelatedFile = lclsTextEncoder.GetString(llbytRelatedFile, 0, llbytRelatedFile.Length);

        // Every .css file in the content binaries gets the same highlight rule appended, not only
        // the hint's own stylesheet.
        llstrRelatedFile = StyleConvert(llstrRelatedFile, lenmExampleTense, lenmExampleTaskType);

        // Получаем бинарник html-файла.
        llbytRelatedFile = lclsTextEncoder.GetBytes(llstrRelatedFile);

        // Добавляем текущий файл.
        rclsWebContent.DynamicRelatedFiles.Add(llstrRelatedFileName, llbytRelatedFile);
      }

      // Добавляем связанные js-файлы.
      foreach (string llstrRelatedFileName in mclsSettings.ApplicationData.ContentBinaries.Keys.Where(x => x.EndsWith(".js", StringComparison.CurrentCultureIgnoreCase) || x.EndsWith(".ttf", StringComparison.CurrentCultureIgnoreCase)).ToList())
      {
        // Добавляем шаблонный файл.
        rclsWebContent.StaticRelatedFiles.Add(llstrRelatedFileName, mclsSettings.ApplicationData.ContentBinaries[llstrRelatedFileName]);
      }

      // Получаем корневой документ.
      Byte[] lbytRootDocument = mclsSettings.ApplicationData.ContentBinaries[lclsHint.Metadata.RootDocumentName];

      // Word forms are substituted only when an example element was found; otherwise the template
      // bytes are passed through as loaded.
      if (lclsTaskElement is not null)
      {
        // Placeholders are replaced on decoded text, so the document must be UTF-8; re-encoding
        // writes no byte order mark because the default UTF8Encoding constructor omits it.
        string lstrRootDocument = lclsTextEncoder.GetString(lbytRootDocument, 0, lbytRootDocument.Length);

        List<SWordForm> llstWordForms = WordFormsGet(
          lclsTaskElement,
          mclsSettings.UserAnswer.TaskElements,
          mclsSettings.ApplicationData);

        // HtmlConvert throws when the word-form list is null, so a found example element must
        // resolve to a word with forms.
        lstrRootDocument = HtmlConvert(lstrRootDocument, llstWordForms);

        lbytRootDocument = lclsTextEncoder.GetBytes(lstrRootDocument);
      }

      // Добавляем игровые файлы.
      rclsWebContent.DynamicRelatedFiles.Add(lclsHint.Metadata.RootDocumentName, lbytRootDocument);

      // The start page is the same key just added to the dynamic files, so the client opens the
      // substituted version.
      rclsWebContent.StartPage = lclsHint.Metadata.RootDocumentName;

      this.ExceptionHandleEnd();

      return rclsWebContent;
    }

    //==========================================================================
    // Закрытые методы.
    //==========================================================================

    /// <summary>
    /// Получает список вариантов словоформ по переданному элементу задания.
    /// </summary>
    /// <param name="iTaskElement">Элемент задания.</param>
    /// <param name="iUserAnswerTaskElements">Все элементы задания с данными об ответе пользователя.</param>
    /// <param name="iApplicationData">Данные приложения (контент, стили, бинарники).</param>
    private List<SWordForm> WordFormsGet(
      STaskElement iTaskElement,
      Dictionary<SGuid, SUserAnswerTaskElementData> iUserAnswerTaskElements,
      SApplicationData iApplicationData)
    {
      this.ExceptionHandleBegin(MethodErrorHandleTypesEnum.ReturnValue, new object[,] { { nameof(iTaskElement), iTaskElement }, { nameof(iUserAnswerTaskElements), iUserAnswerTaskElements }, { nameof(iApplicationData), iApplicationData } });

      List<SWordForm> rlstWordForms = null;

      if (iTaskElement != null)
      {
        SGuid lclsWordFormID = null;
        // A word form fixed on the task element wins; only when it is absent is the user's chosen
        // form used, which requires an answer entry keyed by this element's ID.
        if (iTaskElement.WordFormID != null)
        {
          lclsWordFormID = iTaskElement.WordFormID;
        }
        else
        {
          // Получаем ID глагола из настроек пользователя.
          lclsWordFormID = new SGuid(iUserAnswerTaskElements[iTaskElement.ID].WordFormID);
        }

        // Получаем варианты словоформ.
        rlstWordForms = iApplicationData.ContentLessons[mclsSettings.ContentShortID].ContentMainData.WordsByWordFormID[lclsWordFormID].WordForms;
      }

      this.ExceptionHandleEnd();

      return rlstWordForms;
    }

    /// <summary>
    /// Производит замену атрибутов тегов в шаблоне.
    /// </summary>
    /// <param name="iTemplate">Шаблонный текст.</param>
    /// <param name="iWordForms">Варианты словоформ.</param>
    private string HtmlConvert(string iTemplate, List<SWordForm> iWordForms)
    {
      this.ExceptionHandleBegin(MethodErrorHandleTypesEnum.ReturnValue, new object[,] { { nameof(iTemplate), iTemplate }, { nameof(iWordForms), iWordForms } });

      string rstrConvertedHtml = iTemplate;

      if (iWordForms != null)
      {
        foreach (SWordForm llclsWordForm in iWordForms)
        {
          // Forms without a type are skipped silently, while a typed form outside the three
          // adjective degrees aborts the whole page.
          if (llclsWordForm.FormType != null)
          {
            switch (llclsWordForm.FormType.Value)
            {
              case WordFormTypesEnum.Positive:

                // Заменяем заглушку в шаблоне.
                rstrConvertedHtml = rstrConvertedHtml.Replace(TAG_FORM1_TO_REPLACE, llclsWordForm.Value);
                break;

              case WordFormTypesEnum.Comparative:

                // Заменяем заглушку в шаблоне.
                rstrConvertedHtml = rstrConvertedHtml.Replace(TAG_FORM2_TO_REPLACE, llclsWordForm.Value);
                break;

              case WordFormTypesEnum.Superlative:

                // Заменяем заглушку в шаблоне.
                rstrConvertedHtml = rstrConvertedHtml.Replace(TAG_FORM3_TO_REPLACE, llclsWordForm.Value);
                break;

              default:

                // Verb-only types such as Form1 or FormING land here, so a verb word attached to
                // an adjective task fails rather than rendering.
                CExceptionService.SystemExceptionThrow("Неожиданное значение формы прилагательного.");
                break;
            }
          }
        }
      }
      else
      {
        // A null list means the word lookup failed; an empty list passes and leaves all
        // placeholders in place.
        CExceptionService.SystemExceptionThrow("Не заданы формы прилагательного.");
      }

      this.ExceptionHandleEnd();

      return rstrConvertedHtml;
    }

    /// <summary>
    /// Преобразует стили шаблона.
    /// </summary>
    /// <param name="iTemplate">Шаблонный текст.</param>
    /// <param name="iTense">Время.</param>
    /// <param name="iTaskType">Вид задания.</param>
    private string StyleConvert(string iTemplate, TensesEnum iTense, TaskTypesEnum iTaskType)
    {
      this.ExceptionHandleBegin(MethodErrorHandleTypesEnum.ReturnValue, new object[,] { { nameof(iTemplate), iTemplate }, { nameof(iTense), iTense }, { nameof(iTaskType), iTaskType } });

      string rstrConvertedHtml = "";

      string lstrDefaultStyle = null;

      // Получаем имя стиля по умолчанию.
      if (iTense == TensesEnum.Future)
      {
        if (iTaskType == TaskTypesEnum.Affirmative)
        {
          // Each name must match an element ID in the stylesheet, since the rule is appended as an
          // ID selector.
          lstrDefaultStyle = "AffirmativeFuture";
        }
        else if (iTaskType == TaskTypesEnum.Interrogative)
        {
          lstrDefaultStyle = "InterrogativeFuture";
        }
        else
        {
          lstrDefaultStyle = "NegativeFuture";
        }
      }
      else if (iTense == TensesEnum.Past)
      {
        if (iTaskType == TaskTypesEnum.Affirmative)
        {
          lstrDefaultStyle = "AffirmativePast";
        }
        else if (iTaskType == TaskTypesEnum.Interrogative)
        {
          lstrDefaultStyle = "InterrogativePast";
        }
        else
        {
          lstrDefaultStyle = "NegativePast";
        }
      }
      else
      {
        if (iTaskType == TaskTypesEnum.Affirmative)
        {
          lstrDefaultStyle = "AffirmativePresent";
        }
        else if (iTaskType == TaskTypesEnum.Interrogative)
        {
          lstrDefaultStyle = "InterrogativePresent";
        }
        else
        {
          lstrDefaultStyle = "NegativePresent";
        }
      }

      // Формируем стили: подсвечиваем блок по умолчанию.
      rstrConvertedHtml += iTemplate + "#" + lstrDefaultStyle + " " + HIGHLIGHTED_STYLE;

      this.ExceptionHandleEnd();

      return rstrConvertedHtml;
    }
  }
}
