/*
 * Turns a logical font size into an SFontSettings for the running platform. Six family getters
 * switch on CExceptionService.RuntimeType: Android gets one string, iOS another, and UWP and WPF
 * share a third. Any other runtime value goes to SystemExceptionThrow and leaves the result null.
 * Each size helper calls one family getter and multiplies the requested size by the device scale
 * factor. It also sets stretch to Normal, Bold to false and line stacking to MaxHeight. The
 * one-argument overloads either forward to a two-argument one with italic false or set Italic
 * themselves.
 */
using System;

using GalroRio;
using AIPortableService2;


namespace PGPortableUISettingsProvider2
{
	public static partial class CFontProvider
	{
		#region Подготовка значении шрифтов по умолчанию для приложения
		/// <summary>
		/// Returns the regular family string for the current runtime. The Android and UWP/WPF
		/// strings each hold a file path, a '#' and a face name, while the iOS string is a face
		/// name only. DefaultFontGet(double, bool) uses this value.
		/// </summary>
		private static string DefaultFontFamilyGet()
		{
			string Result = default(string);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "DefaultFontFamilyGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				// The family getters and most size helpers here pass UseParentHandle. The public
				// getters and the internal entry points pass EntranceCall. Handle is left at its
				// default in both cases.
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Type, Method, ref ThrowedException);

				// The runtime comes from CExceptionService rather than from device information. A
				// new RuntimeTypesEnum value needs a case in each of the six family getters, or it
				// reaches the default branch.
				switch (CExceptionService.RuntimeType)
				{
					case RuntimeTypesEnum.Android:
						{
							Result = "Fonts/Museo Sans Cyrl 500.ttf#MuseoSansCyrl-500";
							break;
						}
					case RuntimeTypesEnum.iOS:
						{
							Result = "MuseoSansCyrl-500";
							break;
						}
					// UWP and WPF share one block, so both runtimes receive the same path string.
					case RuntimeTypesEnum.UWP:
					case RuntimeTypesEnum.WPF:
						{
							Result = "Assets/Fonts/Museo Sans Cyrl 500.ttf#Museo Sans Cyrl 500";
							break;
						}
					default:
						{
							// On this path Result stays null. If the call returns, a size helper
							// built on this getter stores a null FontFamily.
							CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается.", "CExceptionService.RuntimeType", CExceptionService.RuntimeType);
							break;
						}
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Mirrors DefaultFontFamilyGet with different file and face strings.
		/// DefaultBoldFontGet(double, bool) reads it, and those strings are all that makes a bold
		/// font differ from a regular one.
		/// </summary>
		private static string DefaultBoldFontFamilyGet()
		{
			string Result = default(string);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "DefaultBoldFontFamilyGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Type, Method, ref ThrowedException);

				switch (CExceptionService.RuntimeType)
				{
					case RuntimeTypesEnum.Android:
						{
							Result = "Fonts/Museo Sans Cyrl 900.ttf#MuseoSansCyrl-900";
							break;
						}
					case RuntimeTypesEnum.iOS:
						{
							Result = "MuseoSansCyrl-900";
							break;
						}
					case RuntimeTypesEnum.UWP:
					case RuntimeTypesEnum.WPF:
						{
							Result = "Assets/Fonts/Museo Sans Cyrl 900.ttf#Museo Sans Cyrl 900";
							break;
						}
					default:
						{
							CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается.", "CExceptionService.RuntimeType", CExceptionService.RuntimeType);
							break;
						}
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Same switch as the other family getters, with its own file and face strings. It feeds
		/// DefaultSemiboldFontGet(double, bool).
		/// </summary>
		private static string DefaultSemiboldFontFamilyGet()
		{
			string Result = default(string);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "DefaultSemiboldFontFamilyGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Type, Method, ref ThrowedException);

				switch (CExceptionService.RuntimeType)
				{
					case RuntimeTypesEnum.Android:
						{
							Result = "Fonts/Museo Sans Cyrl 700.ttf#MuseoSansCyrl-700";
							break;
						}
					case RuntimeTypesEnum.iOS:
						{
							Result = "MuseoSansCyrl-700";
							break;
						}
					case RuntimeTypesEnum.UWP:
					case RuntimeTypesEnum.WPF:
						{
							Result = "Assets/Fonts/Museo Sans Cyrl 700.ttf#Museo Sans Cyrl 700";
							break;
						}
					default:
						{
							CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается.", "CExceptionService.RuntimeType", CExceptionService.RuntimeType);
							break;
						}
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Same switch again, with strings for the light family. DefaultLightFontGet reads it.
		/// </summary>
		private static string DefaultLightFontFamilyGet()
		{
			string Result = default(string);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "DefaultLightFontFamilyGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Type, Method, ref ThrowedException);

				switch (CExceptionService.RuntimeType)
				{
					case RuntimeTypesEnum.Android:
						{
							Result = "Fonts/Museo Sans Cyrl 100.ttf#MuseoSansCyrl-100";
							break;
						}
					case RuntimeTypesEnum.iOS:
						{
							Result = "MuseoSansCyrl-100";
							break;
						}
					case RuntimeTypesEnum.UWP:
					case RuntimeTypesEnum.WPF:
						{
							Result = "Assets/Fonts/Museo Sans Cyrl 100.ttf#Museo Sans Cyrl 100";
							break;
						}
					default:
						{
							CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается.", "CExceptionService.RuntimeType", CExceptionService.RuntimeType);
							break;
						}
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Same switch, with strings for the medium family. DefaultMediumFontGet(double, bool)
		/// reads it.
		/// </summary>
		private static string DefaultMediumFontFamilyGet()
		{
			string Result = default(string);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "DefaultMediumFontFamilyGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Type, Method, ref ThrowedException);

				switch (CExceptionService.RuntimeType)
				{
					case RuntimeTypesEnum.Android:
						{
							Result = "Fonts/Museo Sans Cyrl 300.ttf#MuseoSansCyrl-300";
							break;
						}
					case RuntimeTypesEnum.iOS:
						{
							Result = "MuseoSansCyrl-300";
							break;
						}
					case RuntimeTypesEnum.UWP:
					case RuntimeTypesEnum.WPF:
						{
							Result = "Assets/Fonts/Museo Sans Cyrl 300.ttf#Museo Sans Cyrl 300";
							break;
						}
					default:
						{
							CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается.", "CExceptionService.RuntimeType", CExceptionService.RuntimeType);
							break;
						}
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Returns the alternative family string. Unlike the other five getters, only the Android
		/// string here holds a path and '#'; the iOS and UWP/WPF values are plain face names.
		/// </summary>
		private static string AlternativeFontFamilyGet()
		{
			string Result = default(string);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = null;
			Type Type = typeof(CFontProvider);
			string Method = "AlternativeFontFamilyGet()";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Type, Method, ref ThrowedException);

				switch (CExceptionService.RuntimeType)
				{
					case RuntimeTypesEnum.Android:
						{
							Result = "Fonts/segoeui.ttf#Segoe UI";
							break;
						}
					case RuntimeTypesEnum.iOS:
						{
							Result = "Segoe UI";
							break;
						}
					case RuntimeTypesEnum.UWP:
					case RuntimeTypesEnum.WPF:
						{
							Result = "Segoe UI Regular";
							break;
						}
					default:
						{
							CExceptionService.SystemExceptionThrow("Значение нумератора не поддерживается.", "CExceptionService.RuntimeType", CExceptionService.RuntimeType);
							break;
						}
				}
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Internal entry point for the regular family. It forwards to the two-argument overload
		/// with italic false, so DefaultFontGet(40) and DefaultFontGet(40, false) produce the same
		/// settings. Unlike that overload, it runs in EntranceCall mode.
		/// </summary>
		internal static SFontSettings DefaultFontGet(double iSize)
		{
			SFontSettings Result = default(SFontSettings);

			IExceptionHandle Handle = default(IExceptionHandle);
			// MethodArguments holds one row per parameter, pairing its name with its value, so
			// that AfterBodyProcess receives the input that was passed in.
			object[,] MethodArguments = new object[,] { { "iSize", iSize } };
			Type Type = typeof(CFontProvider);
			string Method = "DefaultFontGet(System.Double)";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = DefaultFontGet(iSize, false);
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Internal entry point for the medium family. It forwards with italic false in
		/// EntranceCall mode, so DefaultMediumFontGet(34) matches DefaultMediumFontGet(34, false).
		/// </summary>
		internal static SFontSettings DefaultMediumFontGet(double iSize)
		{
			SFontSettings Result = default(SFontSettings);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = new object[,] { { "iSize", iSize } };
			Type Type = typeof(CFontProvider);
			string Method = "DefaultMediumFontGet(System.Double)";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = DefaultMediumFontGet(iSize, false);
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Private one-argument bold overload. It forwards with italic false but, unlike the
		/// internal entry points, passes UseParentHandle to CExceptionService.
		/// </summary>
		private static SFontSettings DefaultBoldFontGet(double iSize)
		{
			SFontSettings Result = default(SFontSettings);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = new object[,] { { "iSize", iSize } };
			Type Type = typeof(CFontProvider);
			string Method = "DefaultBoldFontGet(System.Double)";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Type, Method, ref ThrowedException);

				Result = DefaultBoldFontGet(iSize, false);
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Private one-argument semibold overload. It forwards with italic false and runs in
		/// UseParentHandle mode, like the bold overload above.
		/// </summary>
		private static SFontSettings DefaultSemiboldFontGet(double iSize)
		{
			SFontSettings Result = default(SFontSettings);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = new object[,] { { "iSize", iSize } };
			Type Type = typeof(CFontProvider);
			string Method = "DefaultSemiboldFontGet(System.Double)";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Type, Method, ref ThrowedException);

				Result = DefaultSemiboldFontGet(iSize, false);
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Builds a regular-family font from a logical size and an italic flag. The family string
		/// is fetched first, then the size is scaled and the fixed properties are set.
		/// </summary>
		private static SFontSettings DefaultFontGet(double iSize, bool iItalic)
		{
			SFontSettings Result = default(SFontSettings);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = new object[,] { { "iSize", iSize }, { "iItalic", iItalic } };
			Type Type = typeof(CFontProvider);
			string Method = "DefaultFontGet(System.Double, System.Boolean)";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Type, Method, ref ThrowedException);

				Result = new SFontSettings();
				Result.FontFamily = DefaultFontFamilyGet();
				// FontSize is the logical size times the device scale factor: 30 with a factor of
				// 1.5 gives 45, and 40 with a factor of 2 gives 80. If reading the factor throws,
				// the catch stores the error and Result keeps the family already assigned.
				Result.FontSize = iSize * CDeviceInformation.DeviceInformation.ScaleFactor.Value;
				Result.FontStretch = FontStretchTypesEnum.Normal;
				Result.Italic = iItalic;
				// Bold stays false for every size helper; the weight variants differ only in the
				// family string they fetch.
				Result.Bold = false;
				Result.LineStackingStrategy = LineStackingStrategyTypesEnum.MaxHeight;
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Same steps as DefaultFontGet(double, bool) except for the family getter it calls. For
		/// example, a size of 60 with a factor of 1.5 gives FontSize 90.
		/// </summary>
		private static SFontSettings DefaultBoldFontGet(double iSize, bool iItalic)
		{
			SFontSettings Result = default(SFontSettings);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = new object[,] { { "iSize", iSize }, { "iItalic", iItalic } };
			Type Type = typeof(CFontProvider);
			string Method = "DefaultBoldFontGet(System.Double, System.Boolean)";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Type, Method, ref ThrowedException);

				Result = new SFontSettings();
				Result.FontFamily = DefaultBoldFontFamilyGet();
				Result.FontSize = iSize * CDeviceInformation.DeviceInformation.ScaleFactor.Value;
				Result.FontStretch = FontStretchTypesEnum.Normal;
				Result.Italic = iItalic;
				// Bold is false here as well; this helper produces a bold result only through the
				// family string from DefaultBoldFontFamilyGet.
				Result.Bold = false;
				Result.LineStackingStrategy = LineStackingStrategyTypesEnum.MaxHeight;
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Builds a semibold-family font from a size and an italic flag. Apart from the family
		/// getter called, its steps match the other two-argument helpers.
		/// </summary>
		private static SFontSettings DefaultSemiboldFontGet(double iSize, bool iItalic)
		{
			SFontSettings Result = default(SFontSettings);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = new object[,] { { "iSize", iSize }, { "iItalic", iItalic } };
			Type Type = typeof(CFontProvider);
			string Method = "DefaultSemiboldFontGet(System.Double, System.Boolean)";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Type, Method, ref ThrowedException);

				Result = new SFontSettings();
				Result.FontFamily = DefaultSemiboldFontFamilyGet();
				Result.FontSize = iSize * CDeviceInformation.DeviceInformation.ScaleFactor.Value;
				Result.FontStretch = FontStretchTypesEnum.Normal;
				Result.Italic = iItalic;
				Result.Bold = false;
				Result.LineStackingStrategy = LineStackingStrategyTypesEnum.MaxHeight;
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Builds a light-family font. It takes no italic flag and always sets Italic to false; for
		/// example, a size of 26 with a factor of 2 becomes 52.
		/// </summary>
		private static SFontSettings DefaultLightFontGet(double iSize)
		{
			SFontSettings Result = default(SFontSettings);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = new object[,] { { "iSize", iSize } };
			Type Type = typeof(CFontProvider);
			string Method = "DefaultLightFontGet(System.Double)";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Type, Method, ref ThrowedException);

				Result = new SFontSettings();
				Result.FontFamily = DefaultLightFontFamilyGet();
				Result.FontSize = iSize * CDeviceInformation.DeviceInformation.ScaleFactor.Value;
				Result.FontStretch = FontStretchTypesEnum.Normal;
				Result.Italic = false;
				Result.Bold = false;
				Result.LineStackingStrategy = LineStackingStrategyTypesEnum.MaxHeight;
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Builds a medium-family font. It is the only medium helper whose italic flag can be true,
		/// which is how DictionaryPageFontsGet gets its italic word-forms font.
		/// </summary>
		private static SFontSettings DefaultMediumFontGet(double iSize, bool iItalic)
		{
			SFontSettings Result = default(SFontSettings);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = new object[,] { { "iSize", iSize }, { "iItalic", iItalic } };
			Type Type = typeof(CFontProvider);
			string Method = "DefaultMediumFontGet(System.Double, System.Boolean)";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Type, Method, ref ThrowedException);

				Result = new SFontSettings();
				Result.FontFamily = DefaultMediumFontFamilyGet();
				Result.FontSize = iSize * CDeviceInformation.DeviceInformation.ScaleFactor.Value;
				Result.FontStretch = FontStretchTypesEnum.Normal;
				Result.Italic = iItalic;
				Result.Bold = false;
				Result.LineStackingStrategy = LineStackingStrategyTypesEnum.MaxHeight;
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.UseParentHandle, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}

		/// <summary>
		/// Internal entry point for the alternative family, built directly without a two-argument
		/// overload, so it cannot produce italics. It runs in EntranceCall mode; a size of 20 with
		/// a factor of 2 gives FontSize 40.
		/// </summary>
		internal static SFontSettings AlternativeFontGet(double iSize)
		{
			SFontSettings Result = default(SFontSettings);

			IExceptionHandle Handle = default(IExceptionHandle);
			object[,] MethodArguments = new object[,] { { "iSize", iSize } };
			Type Type = typeof(CFontProvider);
			string Method = "AlternativeFontGet(System.Double)";
			Exception Error = default(Exception);
			CException Signal = default(CException);
			CException ThrowedException = default(CException);

			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Type, Method, ref ThrowedException);

				Result = new SFontSettings();
				Result.FontFamily = AlternativeFontFamilyGet();
				Result.FontSize = iSize * CDeviceInformation.DeviceInformation.ScaleFactor.Value;
				Result.FontStretch = FontStretchTypesEnum.Normal;
				Result.Italic = false;
				Result.Bold = false;
				Result.LineStackingStrategy = LineStackingStrategyTypesEnum.MaxHeight;
			}
			catch (Exception Error1)
			{
				Error = Error1;
			}

			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EntranceCall, Handle, Error, ThrowedException, MethodArguments, Signal);
			return Result;
		}
		#endregion
	}
}
