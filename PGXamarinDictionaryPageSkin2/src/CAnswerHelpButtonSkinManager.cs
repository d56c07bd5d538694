using System;

using GalroRio;

using XAButton1;

namespace PGXamarinDictionaryPageSkin2
{
	/// <summary>
	/// Менеджер скина кнопки подсказки ответа (UCAnswerHelpSkin names it for its button).
	/// </summary>
	public class CAnswerHelpButtonSkinManager : AButtonSkinManager
	{
		public override AButtonSkin ButtonSkinGet()
		{
			const string METHODNAME = "ButtonSkinGet()";
			AButtonSkin lclsResult = null;
			CException lclsMethodException = null;
			CException lclsCompositeException = null;
			System.Exception lclsError = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicMethod, this, typeof(CAnswerHelpButtonSkinManager), METHODNAME, ref lclsCompositeException);

				// A new skin on each call: no skin is shared between buttons.
				lclsResult = new UCAnswerHelpButtonSkin();
			}
			catch (System.Exception lclsException)
			{
				lclsMethodException = CExceptionService.MethodExceptionCreate(this, lclsException);
			}
			finally
			{
				try
				{
					lclsCompositeException = CExceptionService.CompositeExceptionOpen();
					try
					{
						// The skin is disposed only when creation failed.
						if (lclsMethodException != null)
							CExceptionService.ObjectDispose(lclsResult, true);
					}
					catch (System.Exception lclsException)
					{
						CExceptionService.CompositeExceptionElementAdd(lclsCompositeException, lclsException);
					}
				}
				catch (System.Exception lclsException)
				{
					lclsError = lclsException;
				}
				CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicMethod, this, lclsMethodException, lclsCompositeException, lclsError, null);
			}
			return lclsResult;
		}
	}
}
