/*
 * Turns word-form data into dictionary page display parts. A helper formats extra word forms as a
 * numbered text list, and an indicator control shows one SVG marker per word form (up to three),
 * with the current form highlighted. The indicator keeps a list of element records: DataRefresh
 * grows that list and fills it in slot order, then Resize and FixedWidthGet lay out and measure
 * only the filled leading slots. In each try/finally method the exception service gathers errors,
 * and when a failure occurs the newly created object is disposed. A skin manager creates the
 * button skins used for letter variants.
 */
using GalroRio;
using PGDictionaryPage3;
using AIPortableService2;
using SolneDex;
using PGContentDataDecl1;
using System;
using PGUserDataDecl1;
using PGQuestionPage1;
using PGXamarinToolbarSkin4;
using System.Collections.Generic;
using PGLocalizationConstManager1;
using PGPortableUISettingsProvider2;
using XASvgView1;
using XARoundedRect1;
using XAButton1;
using Xamarin.Forms;
using XALabel1;
using PGXamarinCommonSkin1;

namespace PGXamarinDictionaryPageSkin4
{
	internal static class CCommon
	{
		/// <summary>
		/// Sorts the caller's list in place by Position. Each form whose Type differs from the main
		/// form's adds a line "N. label - OriginalValue", with N starting at 2. Example: main
		/// Singled, list [Plural pos 1, Past pos 0] gives "2. past - …", then a new line, then "3.
		/// plural - …".
		/// </summary>
		public static string WordFormsStringGet(SWordCardWordFormData iMainForm, List<SWordCardWordFormData> iAdditionalWordForms)
		{
			iAdditionalWordForms.Sort(
				delegate(SWordCardWordFormData iFirstValue,
					SWordCardWordFormData iSecondValue)
				{
					return iFirstValue.Position.CompareTo(iSecondValue.Position);
				}
			);
			
			string lstrResult = string.Empty;
			
			Int64 lintIndex = 0;
			foreach (SWordCardWordFormData lstruWordForm in iAdditionalWordForms)
			{
				// Forms with the main form's Type are skipped and do not advance the number.
				if (lstruWordForm.Type != iMainForm.Type)
				{
					string lstrValue = null;
					if (lstruWordForm.Type == WordFormTypesEnum.Past)
					{
						lstrValue = "past";
					}
					else if (lstruWordForm.Type == WordFormTypesEnum.Participle1 || lstruWordForm.Type == WordFormTypesEnum.Participle3)
					{
						lstrValue = "perf";
					}
					else if (lstruWordForm.Type == WordFormTypesEnum.Comparative)
					{
						lstrValue = "comp";
					}
					else if (lstruWordForm.Type == WordFormTypesEnum.Superlative)
					{
						lstrValue = "super";
					}
					else if (lstruWordForm.Type == WordFormTypesEnum.Singled)
					{
						lstrValue = "single";
					}
					else if (lstruWordForm.Type == WordFormTypesEnum.Plural)
					{
						lstrValue = "plural";
					}
					
					// A type with no label writes no line but still uses up a number at the
					// increment below, so numbers can skip.
					if (lstrValue != null) {
						if (lstrResult.Length > 0)
						{
							// The separator goes only between lines, so there is no trailing
							// newline; empty input returns an empty string.
							lstrResult += Environment.NewLine;
						}
						
						lstrResult += (lintIndex + 2).ToString() + ". " + lstrValue + " - " + lstruWordForm.OriginalValue;
					}
					
					lintIndex++;
				}
			}
			
			return lstrResult;
		}
	}

	/// <summary>
	/// Position is the slot index set by the last DataRefresh; a null WordFormData marks a hidden
	/// slot.
	/// </summary>
	internal class SWordFormIndicator2ElementData
	{
		public XASvgView1.UCSvgView Control;
		public Int32 Position;
		public PGDictionaryPage3.SWordCardWordFormData WordFormData;
	}

	/// <summary>
	/// Контрол, отображающий дополнительные формы для слова.
	/// </summary>
	public class UCWordFormIndicator2 : AIPortableService2.CContainer, GalroRio.IChildObjectsDisposeMethod, AIPortableService2.IControlSizeLogic
	{
		/// <summary>
		/// Grows to the largest form count ever passed and is never trimmed; extra slots are hidden
		/// instead.
		/// </summary>
		private List<SWordFormIndicator2ElementData> mlstWordFormElements;
		private int? mintCurrentWordFormPosition;

		public UCWordFormIndicator2() : base()
		{
			mlstWordFormElements = new List<SWordFormIndicator2ElementData>();
		}

		public void DataRefresh(
			List<PGDictionaryPage3.SWordCardWordFormData> iWordForms,
			PGDictionaryPage3.SWordCardWordFormData iCurrentWordForm)
		{
			SWordFormIndicator2ElementData lstruNewWordFormElement = null;
			CException lMethodCompositeException = null;
			try
			{
				CColorProvider.DictionaryPageColors2Get();
				
				// The limit is checked before any control is created, so no child is added for an
				// oversized list.
				if (iWordForms.Count > 3)
				{
					CExceptionService.SystemExceptionThrow("Контрол не поддерживает более 3 форм слов.");
				}
				
				// Creates only the missing slots, starting at the current count; each new control
				// is added as a child and wired to the error handler.
				for (int lintIndex = mlstWordFormElements.Count; lintIndex < iWordForms.Count; lintIndex++)
				{
					lstruNewWordFormElement = new SWordFormIndicator2ElementData();
					lstruNewWordFormElement.Control = new UCSvgView();
					lstruNewWordFormElement.Control.OnErrorOccurred += Handler_OnErrorOccurred;
					
					base.ChildAppend(lstruNewWordFormElement.Control);
					mlstWordFormElements.Add(lstruNewWordFormElement);
				}
				
				// Sorts the caller's list in place so that slot i receives the i-th form by
				// Position.
				iWordForms.Sort(
					delegate(SWordCardWordFormData iFirstValue,
						SWordCardWordFormData iSecondValue)
					{
						return iFirstValue.Position.CompareTo(iSecondValue.Position);
					}
				);
				
				for (int lintIndex = 0; lintIndex <= mlstWordFormElements.Count - 1; lintIndex++)
				{
					SWordFormIndicator2ElementData lstruWordFormElement = mlstWordFormElements[lintIndex];
					lstruWordFormElement.Position = lintIndex;
					
					if (lintIndex <= iWordForms.Count - 1)
					{
						lstruWordFormElement.WordFormData = iWordForms[lintIndex];
						
						SSvgViewSettings lstruSettings = new SSvgViewSettings();
						SSvgSettings lstruSvgSettings = null;
						// The slot index picks the first, second or third icon, and a match with
						// iCurrentWordForm via == picks current over inactive. Example: two forms,
						// current is second → slot 0 InactiveFirst, slot 1 CurrentSecond.
						if (lstruWordFormElement.Position == 0)
						{
							if (iWordForms[lintIndex] == iCurrentWordForm)
							{
								lstruSvgSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.WordFormIndicator2CurrentFirstElement);
							}
							else
							{
								lstruSvgSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.WordFormIndicator2InactiveFirstElement);
							}
						}
						else if (lstruWordFormElement.Position == 1)
						{
							if (iWordForms[lintIndex] == iCurrentWordForm)
							{
								lstruSvgSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.WordFormIndicator2CurrentSecondElement);
							}
							else
							{
								lstruSvgSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.WordFormIndicator2InactiveSecondElement);
							}
						}
						else if (lstruWordFormElement.Position == 2)
						{
							if (iWordForms[lintIndex] == iCurrentWordForm)
							{
								lstruSvgSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.WordFormIndicator2CurrentThirdElement);
							}
							else
							{
								lstruSvgSettings = CGraphicProvider.SvgSettingsGet(IconTypesEnum.WordFormIndicator2InactiveThirdElement);
							}
						}
						
						// The check above limits the forms to three, so filled slots are 0–2 and
						// one branch has set lstruSvgSettings.
						lstruSettings.Name = lstruSvgSettings.ResourceName;
						lstruWordFormElement.Control.SettingsApply(lstruSettings);
						lstruWordFormElement.Control.IsVisible = true;
						
						if (iWordForms[lintIndex] == iCurrentWordForm)
						{
							mintCurrentWordFormPosition = lintIndex;
						}
					}
					else
					{
						// Clearing the data here lets Resize and FixedWidthGet stop at or skip
						// these slots.
						lstruWordFormElement.WordFormData = null;
						lstruWordFormElement.Control.IsVisible = false;
					}
				}
			}
			catch(Exception lException)
			{
				lMethodCompositeException = CExceptionService.MethodExceptionCreate(this, lException);
			}
			finally
			{
				CException lExceptionContainer = CExceptionService.CompositeExceptionOpen();
				
				if (lMethodCompositeException != null)
				{
					// Only the element last created in the loop is disposed, because earlier ones
					// are already held by the list and the children.
					CExceptionService.ObjectDispose(lstruNewWordFormElement, true);
				}
				// The argument names and values are passed so the service can attach them to any
				// recorded error.
				CExceptionService.AfterFinalizerProcess(this, lMethodCompositeException, lExceptionContainer, new object[,] { { "iWordForms", iWordForms }, { "iCurrentWordForm", iCurrentWordForm } });
			}
		}

		/// <summary>
		/// Ignores the given size and places filled slots left to right at top 0, each of fixed
		/// size, separated by the offset. Example: width 20, offset 4 → lefts 0, 24, 48.
		/// </summary>
		public override void Resize(double iWidth, double iHeight)
		{
			SDictionaryPageSkinSizes lstruSizes = CSizeProvider.DictionaryPageSkinSizes2Get();

			// Ordering by Position makes list order match slot order before the lefts are chained.
			mlstWordFormElements.Sort(
				delegate(SWordFormIndicator2ElementData iFirstValue,
					SWordFormIndicator2ElementData iSecondValue)
				{
					return iFirstValue.Position.CompareTo(iSecondValue.Position);
				}
			);

			SRect lstruPrewRect = new SRect();
			for (int lintIndex = 0; lintIndex <= mlstWordFormElements.Count - 1; lintIndex++)
			{
				SWordFormIndicator2ElementData lstruWordFormElement = mlstWordFormElements[lintIndex];

				if (lstruWordFormElement.WordFormData == null)
				{
					// DataRefresh fills a prefix of the slots, so the first empty slot ends the
					// visible run.
					break;
				}

				SRect lstruCurrentRect = new SRect();
				lstruCurrentRect.Width = lstruSizes.WordCardIndicator2ElementSize.Width;
				lstruCurrentRect.Height = lstruSizes.WordCardIndicator2ElementSize.Height;

				if (lintIndex == 0)
				{
					lstruCurrentRect.Left = 0;
				}
				else
				{
					lstruCurrentRect.Left = lstruPrewRect.Left + lstruPrewRect.Width + lstruSizes.WordCardIndicator2BetweenElementOffset;
				}
				lstruCurrentRect.Top = 0;

				lstruWordFormElement.Control.SizeAndPositionSet(lstruCurrentRect);
				
				lstruPrewRect = lstruCurrentRect;
			}
		}

		/// <summary>
		/// Passes child control errors on to this control's error handling.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, GalroRio.CException iException)
		{
			CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
		}

		void GalroRio.IChildObjectsDisposeMethod.ChildObjectsDispose()
		{
			// After disposal the list is set to null, so members that read it cannot be called
			// afterwards.
			if (mlstWordFormElements != null)
			{
				foreach (SWordFormIndicator2ElementData lstruData in mlstWordFormElements)
				{
					CExceptionService.ObjectDispose(lstruData.Control, true);
				}
				mlstWordFormElements = null;
			}
		}

		bool AIPortableService2.IControlSizeLogic.IsFixedWidth()
		{
			return true;
		}

		bool AIPortableService2.IControlSizeLogic.IsFixedHeight()
		{
			return true;
		}

		/// <summary>
		/// Sums the widths of the filled slots and adds one offset between each pair, returning 0
		/// when none are filled. Example: three slots of width 20 with offset 4 → 68.
		/// </summary>
		double AIPortableService2.IControlSizeLogic.FixedWidthGet()
		{
			SDictionaryPageSkinSizes lstruSizes = CSizeProvider.DictionaryPageSkinSizes2Get();
			
			Double ldblResult = 0;
			
			for (int lintIndex = 0; lintIndex <= mlstWordFormElements.Count - 1; lintIndex++)
			{
				SWordFormIndicator2ElementData lstruElement = mlstWordFormElements[lintIndex];
				
				if (lstruElement.WordFormData != null)
				{
					if (ldblResult > 0)
					{
						ldblResult += lstruSizes.WordCardIndicator2BetweenElementOffset;
					}
					
					ldblResult += lstruSizes.WordCardIndicator2ElementSize.Width;
				}
			}
			
			return ldblResult;
		}

		double AIPortableService2.IControlSizeLogic.FixedHeightGet(double iWidth)
		{
			// Always the height of one element, whatever the width.
			return CSizeProvider.DictionaryPageSkinSizes2Get().WordCardIndicator2ElementSize.Height;
		}

		double AIPortableService2.IControlSizeLogic.MinWidthGet()
		{
			return 0;
		}

		double AIPortableService2.IControlSizeLogic.MinHeightGet(double iWidth)
		{
			return 0;
		}
	}

	internal class SWordFormIndicatorElementData
	{
		public XALabel1.UCLabel Control;
		public Int32 Position;
		public PGDictionaryPage3.SWordCardWordFormData WordFormData;
	}

	/// <summary>
	/// Groups one letter variant's button, its two border rectangles, an animation and its slot
	/// position.
	/// </summary>
	internal class SLetterVariantInfo
	{
		public PGDictionaryPage3.SLetterVariant Metadata;
		public XAButton1.UCButton Button;
		public XARoundedRect1.UCRoundedRect InactiveBorder;
		public XARoundedRect1.UCRoundedRect ActiveBorder;
		public CAnimation Animation;
		public Int32 Position;
	}
	
	public class CLetterVariantButtonSkinManager : XAButton1.AButtonSkinManager
	{
		/// <summary>
		/// Returns a new letter-variant skin. If construction throws, the service records the error
		/// and the method returns null.
		/// </summary>
		public override AButtonSkin ButtonSkinGet()
		{
			AButtonSkin lResult = null;
			CException lMethodCompositeException = null;
			try
			{
				lResult = new UCLetterVariantButtonSkin();
				return lResult;
			}
			catch (Exception lException)
			{
				lMethodCompositeException = CExceptionService.MethodExceptionCreate(this, lException);
				return lResult;
			}
			finally
			{
				CException lExceptionContainer = CExceptionService.CompositeExceptionOpen();
				try
				{
					// Disposal runs only after a failure; disposal errors are added to the
					// container, and closing the container handles them.
					if (lMethodCompositeException != null)
					{
						CExceptionService.ObjectDispose(lResult, true);
					}
				}
				catch(Exception lException)
				{
					CExceptionService.CompositeExceptionElementAdd(lExceptionContainer, lException);
				}
				CExceptionService.CompositeExceptionClose(ref lExceptionContainer);
			}
		}
	}
}
