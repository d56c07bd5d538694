using System;
using GalroRio;
using PGStatisticsPage1;
using GarviViaCommonLogic1;
using PGXamarinToolbarSkin3;
using PGXamarinCommonSkin1;
using PGPortableUISettingsProvider2;



namespace PGXamarinStatisticsPageSkin1
{
	///<summary>Класс-менеджер скина страницы статистики.</summary>
	///<creationDate>24 мая 2015 г.</creationDate>     
	public class CSkinManager : ASkinManager
	{
		///<summary>Настроить скин после его создания.</summary>
		///<param name="iSettings">Ссылка на структуру или класс с настройками.</param>
		///<exception cref="Exception">ASkinManager\SettingsApply Ошибка при настройке менеджера скинов страницы статистики.</exception>
		///<creationDate>24 мая 2015 г.</creationDate>
		public override void SettingsApply(object iSettings)
		{
			// The argument table goes to AfterBodyProcess, so the settings object is reported
			// together with any error raised here.
			object[,] lArguments = { { "iSettings", iSettings } };

			// Any exception from the body is caught into this variable rather than thrown, and is
			// handed to AfterBodyProcess, which decides what happens to it.
			Exception lExceptionForAction = null;
			CException lException = null;

			try
			{
				// SettingsApply only runs the BeforeBodyProcess/AfterBodyProcess pair and does
				// nothing with iSettings except pass it along in lArguments to AfterBodyProcess.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, typeof(CSkinManager), "SettingsApply(System.Object)", ref lException);
			}
			catch (Exception lBodyException)
			{
				lExceptionForAction = lBodyException;
			}

			// Вызов основной функции и возврат результата.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, lExceptionForAction, lException, lArguments, null);
		}


		///<summary>Получить ссылку на структуру с настройками фона.</summary>
		///<returns>Структура с настройками фона.</returns>
		///<exception cref="Exception">ASkinManager\BackgroundSkinGet Ошибка получения скина фона страницы статистики.</exception>
		///<creationDate>24 мая 2015 г.</creationDate>
		public override ABackgroundSkin BackgroundSkinGet()
		{
			object[,] lArguments = null;

			ABackgroundSkin lSkin = null;
			Exception lExceptionForAction = null;
			CException lException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, typeof(CSkinManager), "BackgroundSkinGet()", ref lException);

				// A new background skin instance is created on every call; callers get no shared
				// object from this manager.
				lSkin = new UCBackgroundSkin();
			}
			catch (Exception lBodyException)
			{
				lExceptionForAction = lBodyException;
			}

			// Вызов основной функции и возврат результата.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, lExceptionForAction, lException, lArguments, null);
			// If the body failed, lSkin is still null when it is returned, unless AfterBodyProcess
			// throws first.
			return lSkin;
		}


		///<summary>Получить ссылку на структуру с настройками скина заголовка страницы.</summary>
		///<returns>Настройки скина заголовка страницы.</returns>
		///<exception cref="Exception">ASkinManager\PageCaptionSkinGet Ошибка получения скина заголовка страницы.</exception>
		///<creationDate>24 мая 2015 г.</creationDate>
		public override APageCaptionSkin PageCaptionSkinGet()
		{
			object[,] lArguments = null;

			APageCaptionSkin lSkin = null;
			Exception lExceptionForAction = null;
			CException lException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, typeof(CSkinManager), "PageCaptionSkinGet()", ref lException);

				// As with the background, every call builds a fresh caption skin.
				lSkin = new UCPageCaptionSkin();
			}
			catch (Exception lBodyException)
			{
				lExceptionForAction = lBodyException;
			}

			// Вызов основной функции и возврат результата.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, lExceptionForAction, lException, lArguments, null);
			return lSkin;
		}


		///<summary>Получить ссылку на структуру с настройками скина панели инструментов.</summary>
		///<returns>Настройки скина панели инструментов.</returns>
		///<exception cref="Exception">ASkinManager\ToolbarSkinGet Ошибка получения скина панели инструментов страницы статистики.</exception>
		///<creationDate>24 мая 2015 г.</creationDate>
		public override AToolbarSkin ToolbarSkinGet()
		{
			object[,] lArguments = null;

			AToolbarSkin lToolbarSkin = null;
			Exception lExceptionForAction = null;
			CException lException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, typeof(CSkinManager), "ToolbarSkinGet()", ref lException);

				// Every call builds a fresh toolbar skin.
				lToolbarSkin = new UCToolbarSkin();
			}
			catch (Exception lBodyException)
			{
				lExceptionForAction = lBodyException;
			}

			// Вызов основной функции и возврат результата.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, lExceptionForAction, lException, lArguments, null);
			// Stays null if construction failed and AfterBodyProcess does not throw.
			return lToolbarSkin;
		}


		///<summary>Получить ссылку на структуру с отступами скина страницы статистики.</summary>
		///<returns>Структура SOffsets со смещениями.</returns>
		///<exception cref="Exception">ASkinManager\OffsetsGet Ошибка получения смещений курса страницы статистики.</exception>
		///<creationDate>24 мая 2015 г.</creationDate>
		public override SOffsets OffsetsGet()
		{
			object[,] lArguments = null;

			// Starts as null so that a failure before the object is built leaves null as the
			// result.
			SOffsets lOffsets = null;
			Exception lExceptionForAction = null;
			CException lException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, typeof(CSkinManager), "OffsetsGet()", ref lException);

				lOffsets = new SOffsets();
				// All offsets below are copied from this one sizes structure, so the page layout
				// changes only through the size provider.
				SStatisticsPageSkinSizes lSizes = CSizeProvider.StatisticsPageSkinSizesGet();
				
				// Размеры.
				lOffsets.MaxWidth = lSizes.MaxWidth;
				lOffsets.MaxHeight = lSizes.MaxHeight;

				// Отступы панели инструментов.
				lOffsets.LeftToolbarLeftOffset = lSizes.LeftToolbarOffsets.Offsets.Left.Value;
				// Only the left and top offsets of the left toolbar are copied; its right and
				// bottom values are not used here.
				lOffsets.LeftToolbarTopOffset = lSizes.LeftToolbarOffsets.Offsets.Top.Value;

				// Отступы заголовка страницы.
				lOffsets.PageCaptionLeftOffset = lSizes.PageCaptionOffsets.Offsets.Left.Value;
				lOffsets.PageCaptionRightOffset = lSizes.PageCaptionOffsets.Offsets.Right.Value;
				lOffsets.PageCaptionTopOffset = lSizes.PageCaptionOffsets.Offsets.Top.Value;

				// Отступы статистики.
				lOffsets.StatisticsLeftOffset = lSizes.StatisticsMargins.Left.Value;
				lOffsets.StatisticsRightOffset = lSizes.StatisticsMargins.Right.Value;
				// The top margin of the statistics block is measured from the page caption, not
				// from the top of the page.
				lOffsets.StatisticsFromPageCaptionOffset = lSizes.StatisticsMargins.Top.Value;
				lOffsets.StatisticsFromBottomOffset = lSizes.StatisticsMargins.Bottom.Value;
			}
			catch (Exception lBodyException)
			{
				lExceptionForAction = lBodyException;
			}

			// Вызов основной функции и возврат результата.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, lExceptionForAction, lException, lArguments, null);
			// If any .Value read threw, this returns an object whose remaining fields keep their
			// defaults.
			return lOffsets;
		}


		///<summary>Получить ссылку на структуру с настройками скина статистики.</summary>
		///<returns>Настройки скина статистики.</returns>
		///<exception cref="Exception">ASkinManager\StatisticsSkinGet Ошибка получения скина статистики страницы статистики.</exception>
		///<creationDate>07 июня 2015 г.</creationDate>
		public override AStatisticsSkin StatisticsSkinGet()
		{
			object[,] lArguments = null;

			AStatisticsSkin lStatsSkin = null;
			Exception lExceptionForAction = null;
			CException lException = null;

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, typeof(CSkinManager), "StatisticsSkinGet()", ref lException);

				// A fresh statistics skin, with its own graph and scroll viewer, is built on every
				// call.
				lStatsSkin = new UCStatisticsSkin();
			}
			catch (Exception lBodyException)
			{
				lExceptionForAction = lBodyException;
			}

			// Вызов основной функции и возврат результата.
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethodHandle, this, lExceptionForAction, lException, lArguments, null);
			return lStatsSkin;
		}
	}
}
