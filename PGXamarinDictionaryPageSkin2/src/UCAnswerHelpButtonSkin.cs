/*
 * Draws the answer-help icon inside a button and recolours it as the button changes state.
 * SettingsApply must run first: it reads the skin settings, keeps their state colours in
 * mclsColors, sets the Normal background, and creates the SVG icon view once as a child, reusing
 * it on later calls. Resize centres the icon using the answer-help icon size from CSizeProvider,
 * and StateChange swaps the icon's Normal foreground colour for the colour of the new state. Each
 * member wraps its body between CExceptionService.BeforeBodyProcess and AfterBodyProcess, handing
 * any caught exception to AfterBodyProcess.
 */
using System.Collections.Generic;
using Xamarin.Forms;

using GalroRio;
using AIPortableService2;
using SolneDex;
using PGPortableUISettingsProvider2;
using XASvgView1;
using XAButton1;

using static PGPortableUISettingsProvider2.CColorProvider;
using static PGPortableUISettingsProvider2.CGraphicProvider;
using static PGPortableUISettingsProvider2.CSizeProvider;

namespace PGXamarinDictionaryPageSkin2
{
	public class UCAnswerHelpButtonSkin : AButtonSkin, IChildObjectsDisposeMethod
	{
		/// <summary>
		/// Icon view created by the first SettingsApply, positioned by Resize and recoloured by
		/// StateChange; ChildObjectsDispose sets it back to null, so a later SettingsApply builds a
		/// new one.
		/// </summary>
		private UCSvgView mclsPath;
		/// <summary>
		/// Colours for each button state, stored by SettingsApply; StateChange reads both the
		/// state's entry and Normal.Foreground, which is the key of the icon colour mapping.
		/// </summary>
		private SStateColors mclsColors;

		public override void SettingsApply(object iSkinSettings)
		{
			const string METHODNAME = "SettingsApply(System.Object)";
			object[,] larrParameters = new object[,] { { nameof(iSkinSettings), iSkinSettings } };
			System.Exception lclsError = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCAnswerHelpButtonSkin), METHODNAME, ref lclsBodyException);

				// The cast requires an SAnswerHelpButtonSkinSettings; any other type throws here,
				// and the exception goes to AfterBodyProcess before the icon is touched.
				mclsColors = ((SAnswerHelpButtonSkinSettings)iSkinSettings).Colors;

				Background = mclsColors.Normal.Background.Value;

                SSvgViewSettings lclsPathSettings = null;
				// The first call creates the icon view with fresh settings; later calls reload the
				// existing settings. Each call sets the icon resource and colour mapping for
				// IconType from CGraphicProvider.
				if (mclsPath == null)
				{
                    mclsPath = new UCSvgView();
					lclsPathSettings = new SSvgViewSettings();

					ChildAppend(mclsPath);
				}
				else
				{
					lclsPathSettings = mclsPath.SettingsGet();
				}
				var lclsSvgSettings = CGraphicProvider.SvgSettingsGet(((SAnswerHelpButtonSkinSettings)iSkinSettings).IconType);

				// Name and colour mapping come from the provider on every call, so a reapply
				// replaces any mapping StateChange left in the existing settings.
				lclsPathSettings.Name = lclsSvgSettings.ResourceName;
				lclsPathSettings.ColorMapping = lclsSvgSettings.ColorMapping;

				mclsPath.SettingsApply(lclsPathSettings);
			}
			catch (System.Exception lclsException)
			{
				lclsError = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, lclsError, lclsBodyException, larrParameters, null);
		}

		/// <summary>
		/// The body holds only the entry processing, so the result stays at its initial null.
		/// </summary>
		public override object SettingsGet()
		{
			const string METHODNAME = "SettingsGet()";
			object lclsResult = null;
			System.Exception lclsError = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCAnswerHelpButtonSkin), METHODNAME, ref lclsBodyException);
			}
			catch (System.Exception lclsException)
			{
				lclsError = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, lclsError, lclsBodyException, null, null);
			return lclsResult;
		}

		public override double FixedHeightGet()
		{
			const string METHODNAME = "FixedHeightGet()";
			double ldblResult = 0;
			System.Exception lclsError = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCAnswerHelpButtonSkin), METHODNAME, ref lclsBodyException);

				// Height and width both come from AnswerHelpButtonSize in the question page sizes,
				// so the button's dimensions are set by the provider, not by its content.
				ldblResult = CSizeProvider.QuestionPageSkinSizesGet().AnswerHelpButtonSize.Height;
			}
			catch (System.Exception lclsException)
			{
				lclsError = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, lclsError, lclsBodyException, null, null);
			return ldblResult;
		}

		public override double MinWidthGet()
		{
			const string METHODNAME = "MinWidthGet()";
			double ldblResult = 0;
			System.Exception lclsError = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCAnswerHelpButtonSkin), METHODNAME, ref lclsBodyException);

				ldblResult = CSizeProvider.QuestionPageSkinSizesGet().AnswerHelpButtonSize.Width;
			}
			catch (System.Exception lclsException)
			{
				lclsError = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, lclsError, lclsBodyException, null, null);
			return ldblResult;
		}

		public override void Resize(double iWidth, double iHeight)
		{
			const string METHODNAME = "Resize(System.Double, System.Double)";
			object[,] larrParameters = new object[,] { { nameof(iWidth), iWidth }, { nameof(iHeight), iHeight } };
			System.Exception lclsError = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCAnswerHelpButtonSkin), METHODNAME, ref lclsBodyException);

                // Needs SettingsApply to have created mclsPath; before that, the call below throws
                // and the exception goes to AfterBodyProcess.
                var lclsSizes = CSizeProvider.QuestionPageSkinSizesGet();

                // Centres the icon: the offset is half the spare space, rounded up. For a 41-wide
                // area and a 24-wide icon, (41 - 24) / 2 = 8.5, which becomes 9. When the area is
                // smaller than the icon, the offset is negative: a 20-wide area gives -2. The size
                // always comes from the AnswerHelp entry, whatever IconType SettingsApply used.
                mclsPath.SizeAndPositionSet(
                    System.Math.Ceiling((iWidth - lclsSizes.IconSizes[IconTypesEnum.AnswerHelp].Width) / 2), System.Math.Ceiling((iHeight - lclsSizes.IconSizes[IconTypesEnum.AnswerHelp].Height) / 2),
                    lclsSizes.IconSizes[IconTypesEnum.AnswerHelp].Width, lclsSizes.IconSizes[IconTypesEnum.AnswerHelp].Height);
			}
			catch (System.Exception lclsException)
			{
				lclsError = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, lclsError, lclsBodyException, larrParameters, null);
		}

		public override void StateChange(ButtonStatesEnum iState, bool iIsToggled)
		{
			const string METHODNAME = "StateChange(AIPortableService2.ButtonStatesEnum, System.Boolean)";
			object[,] larrParameters = new object[,] { { nameof(iState), iState }, { nameof(iIsToggled), iIsToggled } };
			System.Exception lclsError = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(UCAnswerHelpButtonSkin), METHODNAME, ref lclsBodyException);

                // Picks the colour set for the new state; the toggled flag plays no part in the
                // choice.
                SColorSettings lclsColors = null;
                switch (iState)
                {
                    case ButtonStatesEnum.Disabled:
                        lclsColors = mclsColors.Disabled;
                        break;
                    case ButtonStatesEnum.Pressed:
                        lclsColors = mclsColors.Pressed;
                        break;
                    case ButtonStatesEnum.HotPressed:
                        lclsColors = mclsColors.HotPressed;
                        break;
                    case ButtonStatesEnum.Normal:
                        lclsColors = mclsColors.Normal;
                        break;
                    case ButtonStatesEnum.Hot:
                        lclsColors = mclsColors.Hot;
                        break;
                    default:
                        // An unlisted state value raises a system exception through the exception
                        // service, so no recolouring happens.
                        CExceptionService.SystemExceptionThrow("Указано нераспознанное значение нумератора " + nameof(ButtonStatesEnum) + ".",
                            nameof(iState), iState);
                        break;
                }

                var lclsPathSettings = mclsPath.SettingsGet();

                // The mapping can be null when the icon provider supplied none; a new dictionary
                // is created with the Normal foreground as its key, and the next line fills in the
                // value.
                if (lclsPathSettings.ColorMapping == null)
                {
                    lclsPathSettings.ColorMapping = new Dictionary<uint, uint>();
                    lclsPathSettings.ColorMapping.Add(mclsColors.Normal.Foreground.Value, 0);
                }

                // The key is always the Normal foreground, so each state replaces only that colour
                // in the SVG. For example, if Normal is A and Pressed is B, pressing maps A to B,
                // and returning to Normal maps A back to A.
                lclsPathSettings.ColorMapping[mclsColors.Normal.Foreground.Value] = lclsColors.Foreground.Value;

                // The settings are applied again because changing the mapping alone does not
                // redraw the icon.
                mclsPath.SettingsApply(lclsPathSettings);
            }
			catch (System.Exception lclsException)
			{
				lclsError = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, lclsError, lclsBodyException, larrParameters, null);
		}

		void IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			const string METHODNAME = "IChildObjectsDisposeMethod.ChildObjectsDispose()";
			System.Exception lclsError = null;
			CException lclsBodyException = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InterfaceMethod, this, typeof(UCAnswerHelpButtonSkin), METHODNAME, ref lclsBodyException);

				// Disposes the icon view and clears the field, which makes SettingsApply create
				// and append a fresh view if it is called again.
				CExceptionService.ObjectDispose(mclsPath, true);
				mclsPath = null;
			}
			catch (System.Exception lclsException)
			{
				lclsError = lclsException;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InterfaceMethod, this, lclsError, lclsBodyException, null, null);
		}

    }
}
