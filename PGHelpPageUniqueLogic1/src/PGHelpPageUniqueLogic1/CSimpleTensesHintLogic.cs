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
  /// Представляет логику контентной страницы подсказки к заданиям "Simple tenses".
  /// </summary>
  public class CSimpleTensesHintLogic : AHelpPageUniqueLogic
  {
    //==========================================================================
    // Открытые статические поля.
    //==========================================================================

    /// <summary>
    /// Формат тега, обозначающий первую форму глагола к замене.
    /// </summary>
    public static string TAG_FORM1_TO_REPLACE = "<!--FORM1-->";

    /// <summary>
    /// Формат тега, обозначающий вторую форму глагола к замене.
    /// </summary>
    public static string TAG_FORM2_TO_REPLACE = "<!--FORM2-->";

    /// <summary>
    /// Формат тега, обозначающий третью форму глагола к замене.
    /// </summary>
    public static string TAG_FORM3_TO_REPLACE = "<!--FORM3-->";

    /// <summary>
    /// Формат тега, обозначающий третье лицо третьей формы глагола к замене.
    /// </summary>
    public static string TAG_FORM3RDPERSON_TO_REPLACE = "<!--FORM3RDPERSON-->";

    /// <summary>
    /// Формат тега, обозначающий причастие настоящего времени к замене.
    /// </summary>
    public static string TAG_FORM_ING_TO_REPLACE = "<!--FORM_ING-->";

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
      // The example tag is optional; without it, or when no element matches its ID, the root
      // document keeps its placeholders.
      if (mclsSettings.TaskSettings.Tags.TryGetValue(TagTypesEnum.ExampleTaskElementID, out STag lclsExampleTaskElementIDTag) == true)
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

        // The same highlight rule is appended to every .css file in the content binaries.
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
      // bytes are sent unchanged.
      if (lclsTaskElement is not null)
      {
        // Decoding assumes the template is UTF-8; re-encoding writes no byte order mark.
        string lstrRootDocument = lclsTextEncoder.GetString(lbytRootDocument, 0, lbytRootDocument.Length);

        List<SWordForm> llstWordForms = WordFormsGet(
          lclsTaskElement,
          mclsSettings.UserAnswer.TaskElements,
          mclsSettings.ApplicationData);

        lstrRootDocument = HtmlConvert(lstrRootDocument, llstWordForms);

        lbytRootDocument = lclsTextEncoder.GetBytes(lstrRootDocument);
      }

      // Добавляем игровые файлы.
      rclsWebContent.DynamicRelatedFiles.Add(lclsHint.Metadata.RootDocumentName, lbytRootDocument);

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
        // A word form fixed on the task element wins; otherwise the user's answer must contain an
        // entry keyed by this element's ID or the lookup throws.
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

      // Производим замену форм глагола.
      if (iWordForms != null)
      {
        // Находим первую форму переданного элемента задания.
        SWordForm lclsForm1 = iWordForms.Find(delegate (SWordForm iWordForm)
        {
          // Find returns the first match, so with duplicate Form1 entries only the earliest in the
          // list is used.
          if (iWordForm.FormType != null && iWordForm.FormType.Value == WordFormTypesEnum.Form1)
          {
            return true;
          }

          return false;
        });

        if (lclsForm1 != null)
        {
          // Заменяем заглушку в шаблоне.
          rstrConvertedHtml = rstrConvertedHtml.Replace(TAG_FORM1_TO_REPLACE, lclsForm1.Value);
        }

        // Находим форму для третьего лица единственного числа.
        SWordForm lclsForm3RdPerson = iWordForms.Find(delegate (SWordForm iWordForm)
        {
          // The third-person form is looked up separately from Form1 and has its own placeholder;
          // a word lacking it leaves that placeholder in the page.
          if (iWordForm.FormType != null && iWordForm.FormType.Value == WordFormTypesEnum.Form3RdPerson)
          {
            return true;
          }

          return false;
        });

        if (lclsForm3RdPerson != null)
        {
          // Заменяем заглушку в шаблоне.
          rstrConvertedHtml = rstrConvertedHtml.Replace(TAG_FORM3RDPERSON_TO_REPLACE, lclsForm3RdPerson.Value);
        }

        // Находим вторую форму переданного элемента задания.
        SWordForm lclsForm2 = iWordForms.Find(delegate (SWordForm iWordForm)
        {
          if (iWordForm.FormType != null && iWordForm.FormType.Value == WordFormTypesEnum.Form2)
          {
            return true;
          }

          return false;
        });

        if (lclsForm2 != null)
        {
          // Заменяем заглушку в шаблоне.
          rstrConvertedHtml = rstrConvertedHtml.Replace(TAG_FORM2_TO_REPLACE, lclsForm2.Value);
        }

        // Находим третью форму переданного элемента задания.
        SWordForm lclsForm3 = iWordForms.Find(delegate (SWordForm iWordForm)
        {
          // A Coupling form is accepted as the third form as well; whichever of Form3 or Coupling
          // comes first in the list is taken.
          if (iWordForm.FormType != null && (iWordForm.FormType.Value == WordFormTypesEnum.Form3 || iWordForm.FormType.Value == WordFormTypesEnum.Coupling))
          {
            return true;
          }

          return false;
        });

        if (lclsForm3 != null)
        {
          // Заменяем заглушку в шаблоне.
          rstrConvertedHtml = rstrConvertedHtml.Replace(TAG_FORM3_TO_REPLACE, lclsForm3.Value);
        }
        else if (lclsForm2 != null)
        {
          // Заменяем заглушку в шаблоне.
          rstrConvertedHtml = rstrConvertedHtml.Replace(TAG_FORM3_TO_REPLACE, lclsForm2.Value);
        }

        // Находим форму ING переданного элемента задания.
        SWordForm lclsFormING = iWordForms.Find(delegate (SWordForm iWordForm)
        {
          // Missing forms are skipped without error, unlike a null list, which throws below.
          if (iWordForm.FormType != null && iWordForm.FormType.Value == WordFormTypesEnum.FormING)
          {
            return true;
          }

          return false;
        });

        if (lclsFormING != null)
        {
          // Заменяем заглушку в шаблоне.
          rstrConvertedHtml = rstrConvertedHtml.Replace(TAG_FORM_ING_TO_REPLACE, lclsFormING.Value);
        }
      }
      else
      {
        // A null list means the word lookup failed; an empty list passes and leaves all
        // placeholders in place.
        CExceptionService.SystemExceptionThrow("Не заданы формы глагола.");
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
          // Each name must match an element ID in the stylesheet, because the rule is appended as
          // an ID selector.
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
