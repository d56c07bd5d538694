using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;
using AIThreadingManager1;
using SolneDex;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AIXamarinApplicationService1
{
	/// <summary>
	/// Класс для обработки исключений и отображения соответствующего сообщения пользователю.
	/// </summary>
	public static class CExceptionHandler
	{
		//================================================================================
		// Константы.
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Максимальное количество сохраняемых ошибок.
		/// </summary>
		private const long ERRORS_MAXCOUNT = 5;

		/// <summary>
		/// Параметр количества ошибок, которые не сохранились, так как их количество было слишком большим.
		/// </summary>
		private const string ERROR_SKIPPED_PARAMETER_KEY = "отброшено данных ошибок";
		//================================================================================
		// Закрытые cтатические переменные.
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Состояние обработчика исключений.
		/// </summary>
		private static SExceptionHandlerState mclsState;

		/// <summary>
		/// Приложение, в котором это исключение возникло.
		/// </summary>
		private static IApplication mclsApplication;

		/// <summary>
		/// Страница, показывающая ошибку и предлагающая её отправить.
		/// </summary>
		private static ContentPage mclsPage;

		/// <summary>
		/// Надпись заголовка страницы.
		/// </summary>
		private static Label mclsCaption;

		/// <summary>
		/// Кнопка для отправки отчёта.
		/// </summary>
		private static Button mclsButton;

		/// <summary>
		/// Надпись сообщения об ошибке.
		/// </summary>
		private static Label mclsMessage;
		//================================================================================
		// Статические методы.
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Отображает исключение iException пользователю.
		/// </summary>
		/// <param name="iException">Исключение для отображения.</param>
		public static void ExceptionShow(Exception iException)
		{
			InternalExceptionShow(iException);
		} // ExceptionShow
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Обработчик необработанных исключений.
		/// </summary>
		/// <param name="iSender">Источник, вызвавший данное исключение.</param>
		/// <param name="iException">Данные об исключении.</param>
		public static void OnErrorOccurredHandler(object iSender, Exception iException)
		{
			InternalExceptionShow(iException);
		} // OnErrorOccurredHandler
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Отображает исключение об ошибке инициализации.
		/// </summary>
		/// <param name="iException">Исключение для отображения.</param>
		public static void InitializationExceptionShow(Exception iException)
		{
			// Everything here is wrapped, because a failure while showing a startup error must not
			// throw a second error out of the handler.
			try
			{
				// Подготовка текста ошибки для отображения.
				string errorText;
				if (iException is CException)
				{
					// Составление общего сообщения из сообщений внутренних ошибок.
					List<CException> remainTranslations = ((CException)iException).LeafExceptionsGet();
					errorText = string.Empty;
					// Version may be null at startup. Then the text starts with the first message
					// and has no leading blank line.
					if (CApplication.Version != null)
					{
						// Отображение текущей версии приложения.
						errorText += CApplication.Version.ToString();
					} // if
					// Вывод подробных сообщений об ошибках.
					foreach (CException remainTranslation in remainTranslations)
					{
						// A separating newline is added only between entries, never before the
						// first one.
						if (errorText.Length > 0)
						{
							// Добавление разделяющих строк.
							errorText += Environment.NewLine;
						} // if
						errorText += remainTranslation.Message;
						errorText += Environment.NewLine + remainTranslation.Source + Environment.NewLine;
						if (remainTranslation.Parameters != null)
						{
							foreach (KeyValuePair<string, object> parameter in remainTranslation.Parameters)
							{
								string parameterText = parameter.Key + ": ";
								if (parameter.Value != null)
								{
									// A parameter value's ToString may throw. The error message is
									// written in its place so the rest of the report still
									// appears.
									try
									{
										parameterText += parameter.Value.ToString();
									} // try
									catch (Exception exception)
									{
										parameterText += "error: " + exception.Message;
									} // catch
								} // if
								else
								{
									parameterText += "<null>";
								} // else
								errorText += Environment.NewLine + parameterText;
							} // foreach
						} // if
					} // foreach
				} // if
				else
				{
					// ToString of the exception may itself throw. Message is the fallback.
					try
					{
						errorText = iException.ToString();
					} // try
					catch
					{
						errorText = iException.Message;
					} // catch
				} // else

				// Создание страницы для отображения ошибки.
				ContentPage contentPage = new ContentPage();
				// The background is set explicitly because this page is built before any app
				// styling is in place.
				contentPage.BackgroundColor = Xamarin.Forms.Color.White;
				contentPage.Content = new StackLayout();
				StackLayout layout = (StackLayout)contentPage.Content;

				// Добавление элемента ошибки.
				Label caption = new Label();
				caption.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
				caption.HorizontalTextAlignment = TextAlignment.Center;
				caption.HorizontalOptions = LayoutOptions.CenterAndExpand;
				layout.Children.Add(caption);

				Label message = new Label();
				message.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
				message.HorizontalTextAlignment = TextAlignment.Start;
				message.HorizontalOptions = LayoutOptions.StartAndExpand;
				layout.Children.Add(message);

				// Добавление текста ошибки.
				caption.Text = "Initialization exception";
				message.Text = errorText;

				// Отображение страницы.
				Application.Current.MainPage = contentPage;
				// The layout is forced right after the page is set, so the text appears without
				// waiting for a later layout pass.
				contentPage.ForceLayout();
			} // try
			catch
			{
				// Игнорирование исключения, повторные ошибки при обработке.
			} // catch
		} // InitializationExceptionShow
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Отображает исключение iException пользователю.
		/// </summary>
		/// <param name="iException">Исключение для отображения.</param>
		private static void InternalExceptionShow(Exception iException)
		{
			// Once an error is on screen, later errors are not shown again. They are merged into
			// the stored exception, and the page keeps the text of the first one.
			if (mclsState.IsExceptionShown)
			{
				// Были исключения повторно. Дозаписываем новые ошибки.
				Exception stateException = mclsState.Exception;
				// Only a System-type CException gathers children here. Up to ERRORS_MAXCOUNT (5)
				// children are kept; after that only a count of dropped errors is stored.
				if ((stateException is CException) && ((CException)stateException).Type == ExceptionTypesEnum.System)
				{
					CException systemStateException = (CException)stateException;
					if (systemStateException.ChildExceptions.Count < ERRORS_MAXCOUNT)
					{
						systemStateException.ChildExceptionAdd(iException);
					} // if
					else
					{
						// Слишком много ошибок, сохраняем только количество ошибок, которые не сохранились.
						object skippedErrorsCount;
						// The dropped-error count is stored as a long, starting at 1L. For
						// example, the sixth error sets it to 1 and the seventh to 2.
						if (systemStateException.Parameters.TryGetValue(ERROR_SKIPPED_PARAMETER_KEY, out skippedErrorsCount))
						{
							// The cast relies on the value always being written as long, both here
							// and in ParameterAdd below.
							skippedErrorsCount = (long)skippedErrorsCount + 1;
							systemStateException.Parameters[ERROR_SKIPPED_PARAMETER_KEY] = skippedErrorsCount;
						} // if
						else
						{
							systemStateException.ParameterAdd(ERROR_SKIPPED_PARAMETER_KEY, 1L);
						} // else
					} // else
				} // if
				else
				{
					// Если исключение изначально не было в виде гиперкуба (т.е. в состоянии обработчика только одно исключение),
					// создаём гиперкуб и записываем в него два текущих исключения.
					mclsState.Exception =
						CExceptionService.ExceptionsUnite(
							new Exception[] { stateException, iException });
				} // else
			} // if
			else
			{
				// Исключений не было, выводим на экран.
				mclsState.IsExceptionShown = true;
				// The state flags are set before any UI work. An error thrown while the page is
				// being built then takes the merge branch above instead of starting a second page.
				mclsState.IsExceptionSent = false;
				mclsState.Exception = iException;

				// Подготовка текста ошибки для отображения.
				string strMessage;
				if (iException is CException)
				{
					// Составление общего сообщения из сообщений внутренних ошибок.
					List<CException> remainTranslations = ((CException)iException).LeafExceptionsGet();
					strMessage = string.Empty;
					// Вывод подробных сообщений об ошибках.
					foreach (CException remainTranslation in remainTranslations)
					{
						if (strMessage.Length > 0)
						{
							// Добавление разделяющих строк.
							strMessage += Environment.NewLine;
						} // if
						strMessage += remainTranslation.Message;
						strMessage += Environment.NewLine + remainTranslation.Source + Environment.NewLine;
					} // foreach
				} // if
				else
				{
					// Only Message is used for plain exceptions, unlike the initialization page,
					// which shows the full ToString text.
					strMessage = iException.Message;
				} // else

				// Отображение ошибки в потоке пользовательского интерфейса.
				CThreadingManager.AsyncMainThreadCodeExecute(null, true, () =>
				{
					// The page and its controls are built once per Init/Reset cycle. Later errors
					// reuse them and only change the texts.
					if (!mclsState.IsExceptionUIPrepared)
					{
						// Формирование элементов пользовательского интерфейса страницы.
						mclsPage = new ContentPage();
						mclsPage.BackgroundColor = Xamarin.Forms.Color.Default;
						mclsPage.SizeChanged += mclsPage_SizeChanged;

						AbsoluteLayout layout = new AbsoluteLayout();
						mclsPage.Content = layout;

						mclsCaption = new Label();
						mclsCaption.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
						mclsCaption.HorizontalTextAlignment = TextAlignment.Center;
						layout.Children.Add(mclsCaption);

						mclsMessage = new Label();
						mclsMessage.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
						layout.Children.Add(mclsMessage);

						mclsButton = new Button();
						mclsButton.FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Button));
						mclsButton.Clicked += mclsButton_Clicked;
						layout.Children.Add(mclsButton);

						mclsState.IsExceptionUIPrepared = true;
					} // if
					// Установка текстов пользовательского интерфейса.
					mclsCaption.Text = CApplicationConstManager.ApplicationService.PAGE_CAPTION;
					mclsMessage.Text = strMessage;
					mclsButton.Text = CApplicationConstManager.ApplicationService.SEND_BUTTON_CAPTION;

					// Переход к странице.
					DelayedExecute(TimeSpan.FromMilliseconds(100), () =>
					{
						// This runs 100 ms later through DelayedExecute, which swallows any
						// exception, so a failure to switch pages is silent.
						ExceptionPageShow();
					}); // DelayedExecute
				}); // CThreadingManager.AsyncMainThreadCodeExecute
			} // else
		} // InternalExceptionShow
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Переходит к отображению страницы с ошибкой.
		/// </summary>
		private static void ExceptionPageShow()
		{
			// MainPage is replaced only when the page is not attached yet. This avoids resetting a
			// page that is already on screen.
			if (mclsPage.Parent == null)
			{
				Application.Current.MainPage = mclsPage;
			} // if
			// Обновление данных.
			mclsPage.ForceLayout();
			// A default rect means the page size is not known yet. Layout is then left to the
			// SizeChanged handler.
			if (CDeviceInformation.DeviceInformation.PageRectLogicalPixels != default(SRect))
			{
				InternalResize(CUnitConverter.LogToPhysicalPixelsConvert(CDeviceInformation.DeviceInformation.PageRectLogicalPixels));
			} // if
		} // ExceptionPageShow
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Обработчик события нажатия на кнопку передачи ошибки.
		/// </summary>
		/// <param name="iSender">Источник, вызвавший данное исключение.</param>
		/// <param name="iArgs">Параметры события.</param>
		private static void mclsButton_Clicked(object iSender, EventArgs iArgs)
		{
			// The button works in two stages. The first press sends the report and the second
			// press restarts the app through BackButtonPressed.
			if (!mclsState.IsExceptionSent)
			{
				try
				{
					try
					{
						// Получение данных об исключении.
						CException exception =
							mclsState.Exception is CException ?
							(CException)mclsState.Exception :
							CExceptionService.SystemExceptionCreate("Ошибка в приложении.");
						// A plain exception is wrapped as the child of a new system exception,
						// because sending needs a CException.
						if (!(mclsState.Exception is CException))
						{
							exception.ChildExceptionAdd(mclsState.Exception);
						} // if

						// Подготовка и отправка данных об ошибке.
						string applicationVersion = CApplication.Version.ToString();

						// The texts change before sending starts, so the user sees progress even
						// if the send takes long.
						mclsCaption.Text = CApplicationConstManager.ApplicationService.SEND_PROGRESS_CAPTION;
						mclsMessage.Text = CApplicationConstManager.ApplicationService.UPDATE_SUGGESTION + applicationVersion;
						ExceptionDataSend(
							exception,
							(iSendException) =>
							{
								// The completion callback may run off the UI thread, so label
								// updates are marshalled to it. The null check covers a Reset that
								// ran in between.
								if (iSendException == null)
								{
									// Успех.
									CThreadingManager.AsyncMainThreadCodeExecute(null, true, () =>
									{
										if (mclsCaption != null)
										{
											mclsCaption.Text = CApplicationConstManager.ApplicationService.SEND_FINISH_CAPTION;
										} // if
									}); // CThreadingManager.AsyncMainThreadCodeExecute
								} // if
								else
								{
									// Ошибка.
									CThreadingManager.AsyncMainThreadCodeExecute(null, true, () =>
									{
										if (mclsCaption != null)
										{
											mclsCaption.Text = CApplicationConstManager.ApplicationService.SEND_ERROR_CAPTION;
										} // if
									}); // CThreadingManager.AsyncMainThreadCodeExecute
								} // else
							}); // ExceptionDataSend
					} // try
					catch
					{
						// Ни один чёртов телефон в этой стране не позволяет нормально обрабаывать исключения.
						try
						{
							if (mclsCaption != null)
							{
								mclsCaption.Text = CApplicationConstManager.ApplicationService.SEND_ERROR_CAPTION;
							} // if
						} // try
						catch
						{
							// Чёрт с вами, ребята!
						} // catch
					} // catch
				} // try
				finally
				{
					// The button switches to reload even when sending failed, so the user is never
					// stuck on the send step.
					try
					{
						mclsButton.Text = CApplicationConstManager.ApplicationService.RELOAD_BUTTON_CAPTION;
						// This flag is set after the text. If assigning the text throws, the flag
						// stays false and the next press tries to send again.
						mclsState.IsExceptionSent = true;
					} // try
					catch
					{
						// Безвыходная ситуация с телефонами в этой стране :-)
					} // catch
				} // finally
			} // if
			else
			{
				// Кнопка была нажата повторно - перезагружаем приложение.
				CApplicationService.Current.BackButtonPressed(false, null);
			} // else
		} // mclsButton_Clicked
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Обрабатывает исключение в реализованном проекте.
		/// </summary>
		/// <param name="iException">Исключение для отправки.</param>
		/// <param name="iCompleteDelegate">Делегат, который надо вызвать по завершению действия.</param>
		public static void ExceptionDataSend(CException iException, Action<Exception> iCompleteDelegate)
		{
			// Отправка данных об ошибке.
			CExceptionLogic.ExceptionDataSend(mclsApplication, iException, iCompleteDelegate);
		} // ExceptionDataSend
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Performs exception handler initialization.
		/// </summary>
		/// <param name="iApplication">Application instance.</param>
		public static void Init(IApplication iApplication)
		{
			// Подготовка состояния.
			mclsState = new SExceptionHandlerState();
			// The application is kept for ExceptionDataSend, which passes it on when a report is
			// sent.
			mclsApplication = iApplication;

			// Установка корневого обработчика ошибок для приложения.
			CExceptionService.UnhandledExceptionCallbackSet(ExceptionServiceUnhandledException);
		} // Init
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Performs exception handler state reset from previous initialization.
		/// </summary>
		public static void Reset()
		{
			// The reset runs synchronously on the main thread, so queued UI callbacks never see
			// half-cleared fields.
			CThreadingManager.SyncMainThreadCodeExecute(() =>
			{
				// Подготовка состояния.
				mclsState.IsExceptionUIPrepared = false;

				// Сброс элементов пользовательского интерфейса.
				mclsCaption = null;
				mclsMessage = null;

				// Подготовка состояния.
				mclsState.IsExceptionShown = false;
				mclsState.IsExceptionSent = false;
				mclsState.Exception = null;

				// Сброс элементов пользовательского интерфейса.
				if (mclsButton != null)
				{
					// The handlers are detached so the old button and page no longer call into the
					// static handler after a Reset.
					mclsButton.Clicked -= mclsButton_Clicked;
					mclsButton = null;
				} // if

				if (mclsPage != null)
				{
					mclsPage.SizeChanged -= mclsPage_SizeChanged;
					mclsPage = null;
				} // if
			}); // SyncMainThreadCodeExecute
		} // Reset
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Обработчик события изменения размеров страницы.
		/// </summary>
		/// <param name="iSender">Источник, вызвавший данное исключение.</param>
		/// <param name="iArgs">Параметры события.</param>
		private static void mclsPage_SizeChanged(object iSender, EventArgs iArgs)
		{
			// The size is recomputed on the UI thread after refreshing device information, because
			// the event's own values are not used.
			CThreadingManager.AsyncMainThreadCodeExecute(null, true, () =>
			{
				CDeviceInformation.DeviceInformationRefresh();
				InternalResize(CUnitConverter.LogToPhysicalPixelsConvert(CDeviceInformation.DeviceInformation.PageRectLogicalPixels));
			}); // CThreadingManager.AsyncMainThreadCodeExecute
		} // mclsPage_SizeChanged
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Внутренняя обработка событий изменения размеров страницы для выполнения в потоке пользовательского интерфейса.
		/// </summary>
		/// <param name="iNewRect">Координаты страницы.</param>
		private static void InternalResize(SRect iNewRect)
		{
			// Обработка при корректном состоянии.
			if (mclsState.IsExceptionUIPrepared)
			{
				// Размещение страницы.
				mclsPage.Content.SizeAndPositionSet(iNewRect);

				// Размещение элементов пользовательского интерфейса страницы.

				// Предварительный расчёт размеров заголовка.
				double captionHeight = mclsCaption.TextHeightGet(iNewRect.Width - 40);

				// Предварительный расчёт размеры кнопки.
				const double buttonWidthSpase = 50;
				// The button may use the page width minus 50 on each side. For a width of 400, the
				// maximum is 300.
				double buttonMaxWidth = iNewRect.Width - buttonWidthSpase * 2;
				SSize sizeRequest = CUnitConverter.PhysicalToLogPixelsConvert(
					new SSize(buttonMaxWidth, double.PositiveInfinity));

				SizeRequest buttonSize = mclsButton.Measure(sizeRequest.Width, sizeRequest.Height, MeasureFlags.None);
				SSize buttonRealSize = CUnitConverter.LogToPhysicalPixelsConvert(buttonSize.Request.Convert()); 
				// The measured size is enlarged by 1.5 and rounded, with the width capped at the
				// maximum. For example, 120x40 becomes 180x60, and a measured width of 250 becomes
				// 300 instead of 375.
				buttonRealSize.Width = Math.Min(buttonMaxWidth, Math.Round(buttonRealSize.Width * 1.5));
				buttonRealSize.Height = Math.Round(buttonRealSize.Height * 1.5);

				// Размещение заголовка.
				const double horizontalMargin = 20;
				SRect captionRect = new SRect(
					0, 50, // В iOS неимоверно много пустоты в верхней части, зафиксированный фон.
					iNewRect.Width - horizontalMargin * 2, captionHeight);
				mclsCaption.SizeAndPositionSet(captionRect);

				// Размещение кнопки.
				SRect buttonRect = new SRect(
					Math.Ceiling((iNewRect.Width - buttonRealSize.Width) / 2), iNewRect.Height - 50 - buttonRealSize.Height,
					buttonRealSize.Width, buttonRealSize.Height);
				mclsButton.SizeAndPositionSet(buttonRect);

				// Размещение текста ошибки.
				const double spaseSize = 50;
				const double horizontalBorderSize = 20;
				// The message fills the gap between caption and button, with 50 on each side. For
				// a height of 800, a 60-high button sits at 690. A caption 30 high ends at 80, so
				// the message starts at 130 and is 560 high. A tall caption can make this height
				// negative.
				SRect messageRect = new SRect(
					horizontalBorderSize, captionRect.Bottom + spaseSize, 
					iNewRect.Width - horizontalBorderSize * 2, buttonRect.Top - captionRect.Bottom - spaseSize - spaseSize);
				mclsMessage.SizeAndPositionSet(messageRect);
			} // if
		} // InternalResize
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Выполнение кода с задержкой.
		/// </summary>
		/// <param name="iDelay">Величина задержки.</param>
		/// <param name="iAction">Выполняемый код.</param>
		private static async void DelayedExecute(TimeSpan iDelay, Action iAction)
		{
			// This is async void, so the caller is never told about the delay or a failure. Any
			// exception from the action is dropped.
			await Task.Delay(iDelay);
			try
			{
				iAction();
			} // try
			catch
			{
				// Ошибка игнорируется.
			} // catch
		} // DelayedExecute
		//================================================================================
		// Открытые свойства.
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Ошибка присутствовала.
		/// </summary>
		public static bool IsExceptionShown
		{
			get
			{
				// The state exists only after Init, so this property must not be read before Init
				// has run.
				return mclsState.IsExceptionShown;
			} // get
		} // IsExceptionShown
		//================================================================================
		// Закрытые обработчики событий.
		//--------------------------------------------------------------------------------
		/// <summary>
		/// Обработчик необработанных исключений (ошибок отработавших делегатов, но не остановивших службу
		/// обработки ошибок по каким-либо причинам).
		/// </summary>
		/// <param name="iUnhandledException">Необработанное исключение при работе службы обработки ошибок.</param>
		private static void ExceptionServiceUnhandledException(CException iUnhandledException)
		{
			// The UI-thread call exists only while a debugger is attached. It gives a place for a
			// breakpoint on the UI thread and has no other effect.
			if (Debugger.IsAttached)
			{
				CThreadingManager.SyncMainThreadCodeExecute(() =>
				{
					// Выполнение точки останова в UI потоке.
					iUnhandledException.ToString();
				}); // CThreadingManager.SyncMainThreadCodeExecute
			} // if

			// Wrapping the error in a System-type exception lets later errors collect as its
			// children in InternalExceptionShow.
			CException totalException = CExceptionService.SystemExceptionCreate("Необработанное исключение из службы обработки ошибок.");
			totalException.ChildExceptionAdd(iUnhandledException);
			InternalExceptionShow(totalException);
		} // ExceptionServiceUnhandledException
		//================================================================================
	} // CExceptionHandler
} // AIXamarinApplicationService1
