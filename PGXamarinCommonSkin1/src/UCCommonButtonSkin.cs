/*
 * Renders a button as one centered, word-wrapped label whose caption, font and colors come from a
 * SCommonButtonSkinSettings object. SettingsApply stores the settings and creates the label on its
 * first call. It must therefore run before FixedHeightGet, Resize, StateChange or MinWidthGet,
 * because each of them dereferences the stored settings or the label. Resize and MinWidthGet
 * reapply the font before laying out or measuring. StateChange recolors the label for the given
 * button state, and errors raised by the label go through this skin's own error handling.
 */
using System;

using GalroRio;
using AIPortableService2;
using SolneDex;
using XAButton1;
using XALabel1;
using Xamarin.Forms;

namespace PGXamarinCommonSkin1
{
	/// <summary>
	/// Пользовательский элемент управления реализующий скин для common-кнопки.
	/// </summary>
	public class UCCommonButtonSkin : AButtonSkin, IChildObjectsDisposeMethod
	{	/// <summary>
		/// Метод для установки настроек скина кнопки.
		/// </summary>
		/// <param name="iSkinSettings">Настройки скина.</param>
		public override void SettingsApply (Object iSkinSettings)
		{	using (CExceptionService.ErrorHandleExecutionBlockCreate (this, new Object[,] { { "iSkinSettings", iSkinSettings } }))
			{	mclsSettings = (SCommonButtonSkinSettings)iSkinSettings;

				// The label is built only once. Later calls reuse it and only refresh the caption
				// below, so repeated settings changes never stack extra children.
				if(mclsText == null)
				{	mclsText = (UCLabel)CUserInterface.TextBlockCreate ();
					mclsText.OnErrorOccurred += Handler_OnErrorOccurred;
				
					mclsText.HorizontalTextAlignment = TextAlignment.Center;
					mclsText.VerticalTextAlignment = TextAlignment.Center;
					mclsText.LineBreakMode = Xamarin.Forms.LineBreakMode.WordWrap;
				
					base.ChildAppend(mclsText);
				}
			
				mclsText.Text = mclsSettings.Caption;
			}
		}
		
		/// <summary>
		/// No settings are handed back: the result is always null, even after SettingsApply has
		/// run.
		/// </summary>
		public override Object SettingsGet ()
		{	using (CExceptionService.ErrorHandleExecutionBlockCreate (this))
			{	Object result = null;
			
				return result;
			}
		}
		
		public override double FixedHeightGet ()
		{	using (CExceptionService.ErrorHandleExecutionBlockCreate (this))
			{	double result = 0;
			
				// Read from the stored settings, so this throws a null reference if SettingsApply
				// has not run yet.
				result = mclsSettings.FixedHeight;
			
				return result;
			}
		}
		
		public override void Resize (double iWidth, double iHeight)
		{	using (CExceptionService.ErrorHandleExecutionBlockCreate (this, new Object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } }))
			{	CFontManager.FontSettingsApply (mclsText, mclsSettings.FontSettings);

				// The label fills the whole area given to the skin from its top-left corner.
				// Centering inside that area comes from the text alignment set in SettingsApply.
				SRect allowedSpace = new SRect (0, 0, iWidth, iHeight);
				mclsText.SizeAndPositionSet (allowedSpace);
			}
		}
		
		public override void StateChange (ButtonStatesEnum iState, bool iIsToggled)
		{	using (CExceptionService.ErrorHandleExecutionBlockCreate (this, new Object[,] { { "iState", iState }, { "iIsToggled", iIsToggled } }))
			{	SColorSettings colorSettings = null;
			
				// Each of the five known states picks its matching entry from the settings' color
				// set. Any other value is reported through SystemExceptionThrow.
				switch (iState)
				{	case ButtonStatesEnum.Disabled:
						colorSettings = mclsSettings.ColorSettings.Disabled;
						break;
					case ButtonStatesEnum.Pressed:
						colorSettings = mclsSettings.ColorSettings.Pressed;
						break;
					case ButtonStatesEnum.HotPressed:
						colorSettings = mclsSettings.ColorSettings.HotPressed;
						break;
					case ButtonStatesEnum.Normal:
						colorSettings = mclsSettings.ColorSettings.Normal;
						break;
					case ButtonStatesEnum.Hot:
						colorSettings = mclsSettings.ColorSettings.Hot;
						break;
					default:
						CExceptionService.SystemExceptionThrow ("Указано нераспознанное значение нумератора ButtonStatesEnum.", "iState", iState);
						break;
				}

				CColorManager.ColorSettingsApply (mclsText, colorSettings);
			}
		}

		public override double MinWidthGet ()
		{	using (CExceptionService.ErrorHandleExecutionBlockCreate (this))
			{	double result = 0;

				// The font is applied before measuring so the width reflects the current font
				// settings, not whatever font the label last had.
				CFontManager.FontSettingsApply (mclsText, mclsSettings.FontSettings);
				result = mclsText.TextWidthGet ();
			
				return result;
			}
		}
		
		//  PRIVATE
		private void Handler_OnErrorOccurred (IExceptionHandle iSender, CException iException)

		{	using (CExceptionService.ErrorHandleExecutionBlockCreate (this, new Object[,] { { "iSender", iSender }, { "iException", iException } }))
			{	CExceptionService.OnErrorOccurredNotIsolationHandle (this, iException);
			}
		}

		/// <summary>
		/// Disposes the label and clears the field, so a later SettingsApply would create and
		/// append a fresh label.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose ()
		{	using (CExceptionService.ErrorHandleExecutionBlockCreate (this))
			{	CExceptionService.ObjectDispose (mclsText);
				mclsText = null;
			}
		}
		
		//  ATTRIBUTES
		private SCommonButtonSkinSettings mclsSettings;
		private UCLabel mclsText;
	}
	
	/// <summary>
	/// Класс, определяющий настройки скина common-кнопки.
	/// </summary>
	public class SCommonButtonSkinSettings
	{	/// <summary>
		/// Высота скина кнопки (для случая, когда кнопка не может менять высоту).
		/// </summary>
		public double FixedHeight;
		/// <summary>
		/// Заголовок кнопки.
		/// </summary>
		public String Caption;
		/// <summary>
		/// Цветовые настройки кнопоки.
		/// </summary>
		public SStateColors ColorSettings;
		/// <summary>
		/// Шрифтовые настройки кнопки.
		/// </summary>
		public SFontSettings FontSettings;
	}
}
