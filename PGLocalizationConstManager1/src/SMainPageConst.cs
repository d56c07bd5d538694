/*
 * Builds the main page's localized message-box texts, exam name and buy-button caption in a single
 * pass of the constructor. The language picks one of four branches in an if/else chain, and each
 * of those branches assigns all seventeen public fields. The runtime type matters only for the
 * buy-to-access message, where an iPhone gets a longer text about restoring an earlier purchase.
 * Several texts end in a space or a colon and space, so a list or a version number can be appended
 * to them directly. Any other language is handed to CExceptionService.SystemExceptionThrow.
 */
using GalroRio;

namespace PGLocalizationConstManager1
{

  /// <summary>
  /// The class never changes these fields after construction, so picking up another language or
  /// runtime needs a new instance.
  /// </summary>
  public class SMainPageConst
  {

    public string EXAM_NAME;

    /// <summary>
    /// The _LATER text says the full version will reach the store later. The plain text asks the
    /// user to buy now, and on iPhone it also says the buy button restores an earlier purchase.
    /// </summary>
    public string MESSAGEBOX_DESCRIPTION_FOR_LESSON_ACCESS_NEED_PAY_LATER;
    public string MESSAGEBOX_DESCRIPTION_FOR_LESSON_ACCESS_NEED_PAY;

    public string MESSAGEBOX_DESCRIPTION_FOR_LESSON_NEED_PREVIOUS_LESSON;

    /// <summary>
    /// NEED_ALL_LESSON is a full sentence. NEED_LESSONS, NEED_WITHOUT_LESSONS and
    /// LESSONS_NOT_FINISHED are open-ended prefixes that end in a space or ": " and expect the
    /// lessons to be appended. EXAM_LATER says the exam is coming soon.
    /// </summary>
    public string MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_ALL_LESSON;
    public string MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_LESSONS;
    public string MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_WITHOUT_LESSONS;
    public string MESSAGEBOX_DESCRIPTION_FOR_EXAM_LESSONS_NOT_FINISHED;
    public string MESSAGEBOX_DESCRIPTION_FOR_EXAM_LATER;

    /// <summary>
    /// Both PAY_SERVICE_UNAVAILABLE texts ask the user to check the internet connection. Only the
    /// first also says the full version must be bought; the second is the same notice without that
    /// lead-in.
    /// </summary>
    public string MESSAGEBOX_DESCRIPTION_LESSON_CONTENT_ABSENCE;
    public string MESSAGEBOX_DESCRIPTION_PAY_SERVICE_UNAVAILABLE;
    public string MESSAGEBOX_DESCRIPTION_PAY_SERVICE_UNAVAILABLE2;
    /// <summary>
    /// APPLICATION_NAME and PRICE are short labels with no trailing punctuation, so any separator
    /// before a value has to come from the code that uses them.
    /// </summary>
    public string MESSAGEBOX_DESCRIPTION_APPLICATION_NAME;
    public string MESSAGEBOX_DESCRIPTION_PRICE;
    /// <summary>
    /// The Russian, Ukrainian and Spanish texts end with a space, so a version string can follow
    /// directly.
    /// </summary>
    public string MESSAGEBOX_DESCRIPTION_NOT_LAST_VERSION;

    public string MESSAGEBOX_DESCRIPTION_WRITE_REVIEW;

    /// <summary>
    /// Written in capitals inside the language branches rather than converted when shown.
    /// </summary>
    public string BUY_CONTROL_CAPTION;

    /// <summary>
    /// Only iLanguage chooses the branch. iRuntimeType is read inside a branch solely to choose
    /// between the two versions of FOR_LESSON_ACCESS_NEED_PAY. For example, Spanish on a non-iPhone
    /// runtime enters the Spanish branch, takes the else at its runtime check and gets the short
    /// buy message.
    /// </summary>
    public SMainPageConst( LanguagesEnum iLanguage
                         , RuntimeTypesEnum iRuntimeType
                         )
    {
      if( iLanguage == LanguagesEnum.Russian )
      {
        EXAM_NAME = "Экзамен";

        MESSAGEBOX_DESCRIPTION_FOR_LESSON_ACCESS_NEED_PAY_LATER = "Для доступа к уроку необходимо купить полную версию. Полная версия появится в магазине позднее.";
        // Equality with IPhone is the only check, so every other runtime value falls through to
        // the shorter text without the purchase-restore sentence.
        if( iRuntimeType == RuntimeTypesEnum.IPhone )
        {
          MESSAGEBOX_DESCRIPTION_FOR_LESSON_ACCESS_NEED_PAY = "Для доступа к уроку необходимо купить полную версию. Если вы ранее уже купили полную версию, то при нажатии кнопки 'Купить' будет восстановлена ранее сделанная покупка.";
        }
        else
        {
          MESSAGEBOX_DESCRIPTION_FOR_LESSON_ACCESS_NEED_PAY = "Для доступа к уроку необходимо купить полную версию.";
        }

        MESSAGEBOX_DESCRIPTION_FOR_LESSON_NEED_PREVIOUS_LESSON = "Для доступа к уроку нужно пройти все предыдущие уроки.";

        MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_ALL_LESSON = "Для допуска к экзамену необходимо пройти все уроки.";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_LESSONS = "Для допуска к экзамену необходимо пройти уроки ";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_WITHOUT_LESSONS = "Для допуска к экзамену необходимо пройти все уроки, кроме ";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_LESSONS_NOT_FINISHED = "До конца не пройдены уроки: ";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_LATER = "Экзамен скоро появится.";

        MESSAGEBOX_DESCRIPTION_LESSON_CONTENT_ABSENCE = "Этого урока пока нет, но он скоро появится.";
        MESSAGEBOX_DESCRIPTION_PAY_SERVICE_UNAVAILABLE = "Для доступа к уроку необходимо купить полную версию. Сервис покупки сейчас недоступен. Проверьте, что ваше устройство подключено к интернету.";
        MESSAGEBOX_DESCRIPTION_PAY_SERVICE_UNAVAILABLE2 = "Сервис покупки сейчас недоступен. Проверьте, что ваше устройство подключено к интернету.";
        MESSAGEBOX_DESCRIPTION_APPLICATION_NAME = "Название приложения";
        MESSAGEBOX_DESCRIPTION_PRICE = "Цена";
        MESSAGEBOX_DESCRIPTION_NOT_LAST_VERSION = "Доступно обновление приложения до версии ";

        MESSAGEBOX_DESCRIPTION_WRITE_REVIEW = "Если приложение понравилось - поставьте оценку! Другие пользователи будут Вам благодарны!";
        BUY_CONTROL_CAPTION = "КУПИТЬ КУРС";
      }
      else if( iLanguage == LanguagesEnum.Ukrainian )
      {
        EXAM_NAME = "Іспит";

        MESSAGEBOX_DESCRIPTION_FOR_LESSON_ACCESS_NEED_PAY_LATER = "Для доступу до уроку необхідно купити повну версію. Повна версія з'явиться в магазині пізніше.";
        // This is the same runtime split as the Russian branch; the IPhone text likewise says the
        // 'Купити' button restores an earlier purchase.
        if( iRuntimeType == RuntimeTypesEnum.IPhone )
        {
          MESSAGEBOX_DESCRIPTION_FOR_LESSON_ACCESS_NEED_PAY = "Для доступу до уроку необхідно купити повну версію. Якщо ви раніше вже купили повну версію, то при нажимі кнопки 'Купити' буде відновлена раніше зроблена покупка.";
        }
        else
        {
          MESSAGEBOX_DESCRIPTION_FOR_LESSON_ACCESS_NEED_PAY = "Для доступу до уроку необхідно купити повну версію.";
        }

        MESSAGEBOX_DESCRIPTION_FOR_LESSON_NEED_PREVIOUS_LESSON = "Для допуску до уроку потрібно пройти всі попередні уроки.";

        MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_ALL_LESSON = "Для допуску до іспиту необхідно пройти всі уроки.";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_LESSONS = "Для допуску до іспиту необхідно пройти уроки ";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_WITHOUT_LESSONS = "Для допуску до іспиту необхідно пройти  всі уроки, крім ";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_LESSONS_NOT_FINISHED = "До кінця не пройдені уроки: ";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_LATER = "Іспит незабаром з'явиться.";

        MESSAGEBOX_DESCRIPTION_LESSON_CONTENT_ABSENCE = "Решта уроків незабаром з'являться.";
        MESSAGEBOX_DESCRIPTION_PAY_SERVICE_UNAVAILABLE = "Для доступу до уроку необхідно купити повну версію. Сервіс покупки зараз недоступний. Перевірте, що ваш пристрій підключено до інтернету.";
        MESSAGEBOX_DESCRIPTION_PAY_SERVICE_UNAVAILABLE2 = "Сервіс покупки зараз недоступний. Перевірте, що ваш пристрій підключено до інтернету.";
        MESSAGEBOX_DESCRIPTION_APPLICATION_NAME = "Назва додатку";
        MESSAGEBOX_DESCRIPTION_PRICE = "Ціна";
        MESSAGEBOX_DESCRIPTION_NOT_LAST_VERSION = "Доступно оновлення додатка до версії ";

        MESSAGEBOX_DESCRIPTION_WRITE_REVIEW = "Користувачі і компанія-розробник були б вдячні Вам за оцінку додатки";
        BUY_CONTROL_CAPTION = "КУПИТИ КУРС";
      }
      else if( iLanguage == LanguagesEnum.Spanish )
      {
        EXAM_NAME = "Examen";

        MESSAGEBOX_DESCRIPTION_FOR_LESSON_ACCESS_NEED_PAY_LATER = "Para acceder a la lección, necesita comprar la versión completa. La versión completa aparecerá en la tienda más adelante.";
        // This is the same runtime split, with the IPhone text naming the 'Comprar' button.
        if( iRuntimeType == RuntimeTypesEnum.IPhone )
        {
          MESSAGEBOX_DESCRIPTION_FOR_LESSON_ACCESS_NEED_PAY = "Para acceder a la lección, necesita comprar la versión completa. Si ya compró la versión completa, entonces, al hacer clic en el botón 'Comprar', se restaurará la compra realizada anteriormente.";
        }
        else
        {
          MESSAGEBOX_DESCRIPTION_FOR_LESSON_ACCESS_NEED_PAY = "Para acceder a la lección, necesita comprar la versión completa.";
        }

        MESSAGEBOX_DESCRIPTION_FOR_LESSON_NEED_PREVIOUS_LESSON = "Para acceder a la lección, debe aprobar todas las lecciones anteriores.";

        MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_ALL_LESSON = "Para la admisión al examen, debe aprobar todas las lecciones.";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_LESSONS = "Para la admisión al examen debe aprobar las lecciones ";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_WITHOUT_LESSONS = "Para la admisión al examen, debe aprobar todas las lecciones, excepto ";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_LESSONS_NOT_FINISHED = "La lección (№) no esta terminada: ";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_LATER = "El examen estará disponible pronto.";

        MESSAGEBOX_DESCRIPTION_LESSON_CONTENT_ABSENCE = "Otras lecciones estarán disponibles pronto.";
        MESSAGEBOX_DESCRIPTION_PAY_SERVICE_UNAVAILABLE = "Para acceder a la lección, necesita comprar la versión completa. El servicio de compra no está disponible actualmente. Verifique que su dispositivo está conectado a Internet.";
        MESSAGEBOX_DESCRIPTION_PAY_SERVICE_UNAVAILABLE2 = "El servicio de compra no está disponible actualmente. Verifique que su dispositivo está conectado a Internet.";
        MESSAGEBOX_DESCRIPTION_APPLICATION_NAME = "Nombre de la aplicación";
        MESSAGEBOX_DESCRIPTION_PRICE = "Precio";
        MESSAGEBOX_DESCRIPTION_NOT_LAST_VERSION = "Puede actualizar la aplicación a la versión ";

        MESSAGEBOX_DESCRIPTION_WRITE_REVIEW = "Los usuarios y desarrolladores le agradecerán por la evaluación de la aplicación";
        BUY_CONTROL_CAPTION = "COMPRAR CURSO";
      }
      else if( iLanguage == LanguagesEnum.Italian )
      {
        EXAM_NAME = "Esame";

        MESSAGEBOX_DESCRIPTION_FOR_LESSON_ACCESS_NEED_PAY_LATER = "Per accedere alla lezione è necessario acquistare la versione a pagamento. La versione completa sarà a breve in vendita nello shop.";
        if( iRuntimeType == RuntimeTypesEnum.IPhone )
        {
          MESSAGEBOX_DESCRIPTION_FOR_LESSON_ACCESS_NEED_PAY = "???";
        }
        else
        {
          MESSAGEBOX_DESCRIPTION_FOR_LESSON_ACCESS_NEED_PAY = "Per accedere alla lezione è necessario acquistare la versione a pagamento.";
        }

        MESSAGEBOX_DESCRIPTION_FOR_LESSON_NEED_PREVIOUS_LESSON = "Per accedere alla lezione è necessario aver completato le precedenti lezioni";

        MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_ALL_LESSON = "Per accedere all’esame è necessario superare tutte le lezioni";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_LESSONS = "?????";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_WITHOUT_LESSONS = "?????";
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_LESSONS_NOT_FINISHED = "???";
        MESSAGEBOX_DESCRIPTION_LESSON_CONTENT_ABSENCE = "Presto saranno";
        MESSAGEBOX_DESCRIPTION_PAY_SERVICE_UNAVAILABLE = "?????";
        MESSAGEBOX_DESCRIPTION_PAY_SERVICE_UNAVAILABLE2 = "?????";
        MESSAGEBOX_DESCRIPTION_APPLICATION_NAME = "?????";
        MESSAGEBOX_DESCRIPTION_PRICE = "?????";
        // Copies the value already assigned to FOR_EXAM_NEED_ALL_LESSON in this branch, so this
        // line must stay after that assignment; if it were moved above it, the field would get
        // null.
        MESSAGEBOX_DESCRIPTION_FOR_EXAM_LATER = MESSAGEBOX_DESCRIPTION_FOR_EXAM_NEED_ALL_LESSON;
        MESSAGEBOX_DESCRIPTION_NOT_LAST_VERSION = "?????";

        MESSAGEBOX_DESCRIPTION_WRITE_REVIEW = "?????";
        BUY_CONTROL_CAPTION = "???";
      }
      else
      {
        // Reached for any language outside the four branches. The unsupported value goes to
        // CExceptionService with a fixed Russian message meaning "language not supported" and the
        // label "language".
        CExceptionService.SystemExceptionThrow( "Язык не поддерживается"
                                              , "Язык"
                                              , iLanguage
                                              );
      }
    }

  }

}
