using System;
using System.Collections.Generic;
using Xamarin.Forms;
using GalroRio;
using AIPortableService2;
using PGStatisticsPage1;
using PGPortableUISettingsProvider2;
using XAGraph1;
using XAScrollViewer1;



namespace PGXamarinStatisticsPageSkin1
{
	///<summary>Скин статистики страницы статистики.</summary>
	///<creationDate>24 мая 2015 г.</creationDate>
	public class UCStatisticsSkin : AStatisticsSkin, IChildObjectsDisposeMethod
	{
		///<summary>Ссылка на контроллер ScrollViewer, который служит контейнером для графика.</summary>
		private UCScrollViewer mclsScrollViewer = null;

		///<summary>Ссылка на контроллер графика.</summary>
		private UCGraph mclsGraph = null;




		///<summary>Класс-скин статистики страницы статистики.</summary>
		///<exception cref="Exception">UCStatisticsSkin\UCStatisticsSkin;1 Ошибка при создании класса скина статистики страницы статистики.</exception>
		///<creationDate>24 мая 2015 г.</creationDate>     
		public UCStatisticsSkin() : base()
		{
			object[,] lArguments =  null;

			Exception lExceptionForAction = null;
			CException lException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicConstructorHandle, this, typeof(UCStatisticsSkin), "UCStatisticsSkin()", ref lException);

				// The graph must be created and configured before it is placed into the scroll
				// viewer at the end of the constructor.
				mclsGraph = new UCGraph();
				// Errors raised by the graph are forwarded through this skin's own error handler.
				mclsGraph.OnErrorOccurred += Handler_OnErrorOccurred;

				SGraphSettings lSettings = new SGraphSettings();
				// The graph skin is named by assembly and type name and resolved at run time, so
				// renaming that type breaks only at run time.
				lSettings.SkinManager = new SDynamicReference("PGXamarinGraphSkin1", "PGXamarinGraphSkin1.CSkinManager", null);
				// The legend is turned off, so the three series have no labels on screen.
				lSettings.ShowLegend = false;
				mclsGraph.SettingsApply(lSettings);


				mclsScrollViewer = new UCScrollViewer();
				mclsScrollViewer.OnErrorOccurred += Handler_OnErrorOccurred;
				// Only the scroll viewer is added as a child; the graph is reached through the
				// scroll viewer's content.
				ChildAppend(mclsScrollViewer);

				// Настройки контейнера.
				var lScrollSettings = new SScrollViewerSettings();
				var lGraphColors = CColorProvider.GraphColorsGet();
				var lScrollViewerSkinSettings = new PGXamarinScrollViewerSkin1.SScrollViewerSkinManagerSettings();
				// The scroll viewer background takes the graph background colour so the two blend
				// together.
				lScrollViewerSkinSettings.Background = Xamarin.Forms.Color.FromUint(lGraphColors.Background.Value);

				// The skin settings object is passed with the dynamic reference; the graph
				// reference above passes null.
				lScrollSettings.SkinManager = new SDynamicReference("PGXamarinScrollViewerSkin1", "PGXamarinScrollViewerSkin1.CSkinManager", lScrollViewerSkinSettings);
				mclsScrollViewer.SettingsApply(lScrollSettings);


				// The graph background colour, as a packed ARGB value, is assigned directly after
				// the skin settings were applied, so it is set later than the colour from the skin settings.
				mclsScrollViewer.Background = lGraphColors.Background.Value;

				// Поместить в ScrollViewer.
				mclsScrollViewer.ContentSet(mclsGraph);
			}
			catch (Exception lBodyException)
			{
				lExceptionForAction = lBodyException;
			}

			// Вызов основной функции и возврат результата.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicConstructorHandle, this, lExceptionForAction, lException, lArguments, null);
		}





		//================================================================
		// Открытые методы.
		//================================================================
		#region Открытые методы

		///<summary>Получить минимальную ширину.</summary>
		///<returns>Минимальная ширина в пикселах.</returns>
		///<exception cref="Exception">UCStatisticsSkin\MinWidthGet Ошибка получения минимальной ширины.</exception>
		///<creationDate>24 мая 2015 г.</creationDate>
		public override double MinWidthGet()
		{
			object[,] lArguments = null;

			Double lResult = default(Double);
			Exception lExceptionForAction = null;
			CException lException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, typeof(UCStatisticsSkin), "MinWidthGet()", ref lException);

				// The minimum size is taken from the graph alone; the scroll viewer adds nothing
				// to it.
				lResult = mclsGraph.MinWidthGet();
			}
			catch (Exception lBodyException)
			{
				lExceptionForAction = lBodyException;
			}

			// Вызов основной функции и возврат результата.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, lExceptionForAction, lException, lArguments, null);
			return lResult;
		}


		///<summary>Получить минимальную высоту.</summary>
		///<param name="iWidth">Ширина, которую должен занимать контрол, высота которого запрашивается.</param>
		///<returns>Минимальная высота в пикселах.</returns>
		///<exception cref="Exception">UCStatisticsSkin\MinHeightGet Ошибка получения минимальной высоты.</exception>
		///<creationDate>24 мая 2015 г.</creationDate>
		public override double MinHeightGet(double iWidth)
		{
			object[,] lArguments = { { "iWidth", iWidth } };

			Double lResult = default(Double);
			Exception lExceptionForAction = null;
			CException lException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, typeof(UCStatisticsSkin), "MinHeightGet(System.Double)", ref lException);

				// The requested width is passed to the graph unchanged.
				lResult = mclsGraph.MinHeightGet(iWidth);
			}
			catch (Exception lBodyException)
			{
				lExceptionForAction = lBodyException;
			}

			// Вызов основной функции и возврат результата.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, lExceptionForAction, lException, lArguments, null);
			return lResult;
		}


		///<summary>Изменить размеры.</summary>
		///<param name="iWidth">Ширина.</param>
		///<param name="iHeight">Высота.</param>
		///<exception cref="Exception">UCStatisticsSkin\Resize Ошибка изменения размеров.</exception>
		public override void Resize(double iWidth, double iHeight)
		{
			object[,] lArguments = { { "iWidth", iWidth }, { "iHeight", iHeight } };

			Exception lExceptionForAction = null;
			CException lException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, typeof(UCStatisticsSkin), "Resize(System.Double, System.Double)", ref lException);

				// The scroll viewer takes the whole skin; the graph is the document, as tall as its
				// rounds need, so a long history scrolls.
				Double lGraphHeight = mclsGraph.FixedHeightGet(iWidth);
				mclsScrollViewer.SizeAndPositionSet(0, 0, iWidth, iHeight);
				mclsScrollViewer.Resize(iWidth, iHeight);
				mclsScrollViewer.DocumentSizeSet(iWidth, lGraphHeight);
				mclsGraph.SizeAndPositionSet(0, 0, iWidth, lGraphHeight);
				mclsGraph.Resize(iWidth, lGraphHeight);
			}
			catch (Exception lBodyException)
			{
				lExceptionForAction = lBodyException;
			}

			// Вызов основной функции и возврат результата.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, lExceptionForAction, lException, lArguments, null);
		}


		///<summary>Обновить данные для отображения.</summary>
		///<param name="iData">Данные для отображения.</param>
		///<exception cref="Exception">UCStatisticsSkin\DataRefresh Ошибка обновдения данных для отображения.</exception>
		///<creationDate>24 мая 2015 г.</creationDate>
		public override void DataRefresh(SStatisticsSkinData iData)
		{
			object[,] lArguments = { { "iData", iData } };

			Exception lExceptionForAction = null;
			CException lException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, typeof(UCStatisticsSkin), "DataRefresh(PGStatisticsPage1.SStatisticsSkinData)", ref lException);

				List<SGraphItem> lGraphData = null;

				// If DataPrepare fails it can return null or a partly filled list, and that result
				// still reaches the graph.
				lGraphData = DataPrepare(iData);
				
				// The graph gets one item per round, each holding three values in a fixed order:
				// correct share, grammar-error share, word-error share.
				mclsGraph.DataRefresh(lGraphData);
			}
			catch (Exception lBodyException)
			{
				lExceptionForAction = lBodyException;
			}

			// Вызов основной функции и возврат результата.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, lExceptionForAction, lException, lArguments, null);
		}


		///<summary>Подготовить данные для отображения.</summary>
		///<param name="iData">Исходные данные.</param>
		///<returns>Список с подготовленными данными.</returns>
		///<exception cref="Exception">UCStatisticsSkin\DataPrepare Ошибка подготовки данных для отображения.</exception>
		///<creationDate>26 мая 2015 г.</creationDate>
		private List<SGraphItem> DataPrepare(SStatisticsSkinData iData)
		{
			object[,] lArguments = { { "iData", iData } };

			List<SGraphItem> lData = null;
			Exception lExceptionForAction = null;
			CException lException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateNotRecordMethodHandle, this, typeof(UCStatisticsSkin), "DataPrepare(PGStatisticsPage1.SStatisticsSkinData)", ref lException);

				lData = new List<SGraphItem>();

				// Если нет пройденных раундов, то
				// добавить один пустой элемент.
				// Поэтому на графике всегда DataCount >= 1.
				if (iData.Rounds.Count == 0)
				{
					// The item is added to the list before it is filled in; since it is a
					// reference, the later assignments still show up in the list.
					var lGraphItem = new SGraphItem();
					lData.Add(lGraphItem);

					lGraphItem.Position = 0;
					lGraphItem.Values = new List<double>();
					// NaN is used instead of zero so an empty history shows no points at all,
					// rather than a round with 0% for every share.
					lGraphItem.Values.Add(Double.NaN);
					lGraphItem.Values.Add(Double.NaN);
					lGraphItem.Values.Add(Double.NaN);
				}
				else
				{
					// Для каждого раунда получить:
					// % верных, % оибок в общем и % грамматических ошибок.
					foreach (SStatisticsRoundSkinData lSkinData in iData.Rounds)
					{
						var lGraphItem = new SGraphItem();
						lData.Add(lGraphItem);

						// The round's own Position is used as is; rounds are neither sorted nor
						// renumbered here.
						lGraphItem.Position = lSkinData.Position;
						lGraphItem.Values = new List<double>();

						// This is the correct share. Example: with 10 tasks, 2 grammar errors and
						// 3 word errors it is (10-2-3)/10 = 0.5. A round with zero tasks divides
						// by zero in floating point and gives NaN or infinity, not an exception.
						Double lValue = (Double)(lSkinData.TasksCount - lSkinData.GrammaticErrorsCount - lSkinData.WordErrorsCount) / (Double)lSkinData.TasksCount;
						lGraphItem.Values.Add(lValue);

						// Example: 2 grammar errors out of 10 tasks gives 0.2. The three values
						// sum to 1 only when a task is not counted under both error kinds.
						lValue = (Double)(lSkinData.GrammaticErrorsCount) / (Double)lSkinData.TasksCount;
						lGraphItem.Values.Add(lValue);

						// The order in which values are added is the series order the graph uses;
						// it must match the graph's colours.
						lValue = (Double)(lSkinData.WordErrorsCount) / (Double)lSkinData.TasksCount;
						lGraphItem.Values.Add(lValue);
					}
				}
			}
			catch (Exception lBodyException)
			{
				lExceptionForAction = lBodyException;
			}

			// Вызов основной функции и возврат результата.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateNotRecordMethodHandle, this, lExceptionForAction, lException, lArguments, null);
			return lData;
		}

		#endregion





		//================================================================
		// Закрытые методы.
		//================================================================
		#region Закрытые методы

		///<returns>Нет.</returns>
		///<exception cref="Exception">UCStatisticsSkin\Handler_OnErrorOccurred Ошибка обработки внутренней ошибки.</exception>
		///<creationDate>24 мая 2015 г.</creationDate>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			object[,] lArguments = { { "iSender", iSender }, { "iException", iException } };

			Exception lExceptionForAction = null;
			CException lException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodHandle, this, typeof(UCStatisticsSkin), "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref lException);

				// The child's error is passed on through this skin's own error chain, not handled
				// locally.
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch (Exception lBodyException)
			{
				lExceptionForAction = lBodyException;
			}

			// Вызов основной функции и возврат результата.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PrivateMethodHandle, this, lExceptionForAction, lException, lArguments, null);
		}

		#endregion





		//================================================================
		// Методы интерфейса IChildObjectsDisposeMethod.
		//================================================================

		///<summary>Освободить ресурсы, занятые дочерними управляющими объектами.</summary>
		///<exception cref="Exception">UCStatisticsSkin\IChildObjectsDisposeMethod.ChildObjectsDispose Ошибка освобождения ресурсов, занятых дочерними управляющими объектами.</exception>
		///<creationDate>24 мая 2015 г.</creationDate>
		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			object[,] lArguments = null;

			Exception lExceptionForAction = null;
			CException lException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.IChildObjectsDisposeHandle, this, typeof(UCStatisticsSkin), "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref lException);

				// The scroll viewer is disposed before the graph because it holds the graph as its
				// content.
				CExceptionService.ObjectDispose(mclsScrollViewer, true);
				// Fields are cleared after disposal, so any later call such as MinWidthGet fails
				// and goes through the error service.
				mclsScrollViewer = null;

				CExceptionService.ObjectDispose(mclsGraph, true);
				mclsGraph = null;
			}
			catch (Exception lBodyException)
			{
				lExceptionForAction = lBodyException;
			}

			// Вызов основной функции и возврат результата.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.IChildObjectsDisposeHandle, this, lExceptionForAction, lException, lArguments, null);
		}
	}
}
