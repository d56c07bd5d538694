/*
 * Draws a horizontal progress bar from two colored boxes, a filled part and an unfilled part, with
 * a centered percentage label between them. The constructor builds all three children with colors
 * from CColorProvider. ProgressValueSet only stores the fraction and updates the label text.
 * Resize reads that stored fraction and the sizes from CSizeProvider to decide which children are
 * visible and where each one goes. Height is fixed by the size provider and width stretches; the
 * minimum width is the room the label and its margins need.
 */
using System;

using GalroRio;
using AIPortableService2;
using SolneDex;
using GarviViaCommonLogic1;
using PGPortableUISettingsProvider2;
using XALabel1;
using Xamarin.Forms;

namespace PGXamarinCommonSkin1
{
	/// <summary>
	/// Пользовательский элемент управления реализующий скин для пользовательского элемента управления ProgressView.
	/// </summary>
	public class UCProgressSkin : AProgressSkin, IChildObjectsDisposeMethod
	{	/// <summary>
		/// Конструктор.
		/// </summary>
		public UCProgressSkin ()
		{	using (CExceptionService.ErrorHandleExecutionBlockCreate (this))
			{	SProgressColors progressColors = CColorProvider.ProgressColorsGet ();
			
				mclsInactiveProgress = new BoxView ();
				base.ChildAppend (mclsInactiveProgress);
				mclsInactiveProgress.BackgroundColor = Xamarin.Forms.Color.FromUint (progressColors.ProgressInactiveBarColorSettings.Background.Value);
				mclsActiveProgress = new BoxView ();
				base.ChildAppend (mclsActiveProgress);
				mclsActiveProgress.BackgroundColor = Xamarin.Forms.Color.FromUint (progressColors.ProgressActiveBarColorSettings.Background.Value);
				mclsProgressText = (UCLabel)(CUserInterface.TextBlockCreate ());
				mclsProgressText.OnErrorOccurred += Handler_OnErrorOccurred;
				base.ChildAppend (mclsProgressText);
				CColorManager.ColorSettingsApply (mclsProgressText, progressColors.ProgressTextColorSettings);
				mclsProgressText.HorizontalTextAlignment = TextAlignment.Center;
				mclsProgressText.VerticalTextAlignment = TextAlignment.Center;
			}
		}

		/// <summary>
		/// Does not relayout: the bar widths change only on the next Resize, which reads the stored
		/// value.
		/// </summary>
		public override void ProgressValueSet (double iProgressValue)
		{	using (CExceptionService.ErrorHandleExecutionBlockCreate (this, new Object[,] { { "iProgressValue", iProgressValue } }))
			{	mdblProgressValue = iProgressValue;
				// The percentage is truncated, not rounded: 0.427 gives "42%" and 0.999 gives
				// "99%".
				String progressText = ((int)Math.Floor (mdblProgressValue * 100)).ToString () + "%";
				if (progressText == mclsProgressText.Text)
				{	mclsProgressText.Text = (progressText + progressText);//оптимизация! На android текст не обновлялся при указании такого же текста, как уже был актуален.
					mclsProgressText.Text = progressText;
				}
				else
				{	mclsProgressText.Text =  progressText;
				}
				mclsProgressText.HorizontalTextAlignment = TextAlignment.Center;//оптимизация! На android текст не обновлялся при указании нового текста в первый раз (при этом метод, вызванный с первым новым текстом Resize, связанный со сменой выравнивания "подбивал всё"!...
			}
		}

		public override void Resize (double iWidth, double iHeight)
		{	using (CExceptionService.ErrorHandleExecutionBlockCreate (this, new Object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } }))
			{	SProgressFonts psettings = CFontProvider.ProgressFontsGet ();
				CFontManager.FontSettingsApply (mclsProgressText, psettings.ProgressTextFont);
			
				SProgressSkinSizes progressSkinSizes = CSizeProvider.ProgressSkinSizesGet ();
			
				// The same truncation as the label picks the case. Any fraction below 0.01 counts
				// as empty, which hides the label and the filled bar. The full-bar case is taken
				// only when the truncated percentage is exactly 100.
				int progress = (int)Math.Floor (mdblProgressValue * 100);
			
				Double tw;
				Double aw;
				Double iw;
				if (progress == 0)
				{	mclsProgressText.IsVisible = false;
					mclsActiveProgress.IsVisible = false;
					mclsInactiveProgress.IsVisible = true;
					tw = 0;
					aw = 0;
					// In the empty case the unfilled bar spans the width minus the left and right
					// bar offsets.
					iw = (iWidth - progressSkinSizes.ProgressBarOffset.Offsets.Left.Value - progressSkinSizes.ProgressBarOffset.Offsets.Right.Value);
				}
				else if (progress == 100)
				{	mclsProgressText.IsVisible = false;
					mclsActiveProgress.IsVisible = true;
					mclsInactiveProgress.IsVisible = false;
					tw = 0;
					aw = (iWidth - progressSkinSizes.ProgressBarOffset.Offsets.Left.Value - progressSkinSizes.ProgressBarOffset.Offsets.Right.Value);
					iw = 0;
				}
				else
				{	mclsProgressText.IsVisible = true;
					mclsActiveProgress.IsVisible = true;
					mclsInactiveProgress.IsVisible = true;
					tw = progressSkinSizes.ProgressTextWidth;
					// The filled part is the fraction of the width left after the label, its two
					// margins and the two bar offsets, rounded up. The unfilled part takes the
					// exact remainder, so the pieces add back up to iWidth. Example: width 300,
					// label 40, label margins 4 and 4, bar offsets 2 and 2, fraction 0.5. That
					// leaves 248, so aw = 124 and iw = 124, and the unfilled bar ends at 298,
					// leaving the right offset.
					aw = Math.Ceiling (mdblProgressValue * (iWidth - tw - progressSkinSizes.ProgressTextOffset.Offsets.Left.Value - progressSkinSizes.ProgressTextOffset.Offsets.Right.Value - progressSkinSizes.ProgressBarOffset.Offsets.Left.Value - progressSkinSizes.ProgressBarOffset.Offsets.Right.Value));
					iw = iWidth - tw - aw - progressSkinSizes.ProgressTextOffset.Offsets.Left.Value - progressSkinSizes.ProgressTextOffset.Offsets.Right.Value - progressSkinSizes.ProgressBarOffset.Offsets.Left.Value - progressSkinSizes.ProgressBarOffset.Offsets.Right.Value;
				}			
			
				SRect activeProgressRect = new SRect ();
				if (mclsActiveProgress.IsVisible)
				{	activeProgressRect.Left = progressSkinSizes.ProgressBarOffset.Offsets.Left.Value;
					// The bar is centered vertically and rounded up: height 20 with bar height 5
					// gives top 8.
					activeProgressRect.Top = Math.Ceiling (0.5 * (iHeight - progressSkinSizes.ProgressBarHeight));
					activeProgressRect.Width = aw;
					activeProgressRect.Height = progressSkinSizes.ProgressBarHeight;
					mclsActiveProgress.SizeAndPositionSet (activeProgressRect);
				}
				SRect progressRect = new SRect ();
				if (mclsProgressText.IsVisible)
				{	Double progressTextHeight = mclsProgressText.TextHeightGet (tw);
					progressRect.Left = activeProgressRect.Left + activeProgressRect.Width + progressSkinSizes.ProgressTextOffset.Offsets.Left.Value;
					progressRect.Top = Math.Ceiling ((iHeight - progressTextHeight) * 0.5);
					progressRect.Width = tw;
					progressRect.Height = progressTextHeight;
					mclsProgressText.SizeAndPositionSet (progressRect);
				}
				SRect inactiveProgressRect = new SRect ();
				if (mclsInactiveProgress.IsVisible)
				{	inactiveProgressRect.Left = mclsProgressText.IsVisible ? (progressRect.Left + progressRect.Width + progressSkinSizes.ProgressTextOffset.Offsets.Right.Value) : progressSkinSizes.ProgressBarOffset.Offsets.Left.Value;
					inactiveProgressRect.Top = Math.Ceiling (0.5 * (iHeight - progressSkinSizes.ProgressBarHeight));
					inactiveProgressRect.Width = iw;
					inactiveProgressRect.Height = progressSkinSizes.ProgressBarHeight;
					mclsInactiveProgress.SizeAndPositionSet (inactiveProgressRect);
				}
			}
		}

		//  PRIVATE
		private void Handler_OnErrorOccurred (IExceptionHandle iSender, CException iException)

		{	using (CExceptionService.ErrorHandleExecutionBlockCreate (this, new Object[,] { { "iSender", iSender }, { "iException", iException } }))
			{	CExceptionService.OnErrorOccurredNotIsolationHandle (this, iException);
			}
		}

		/// <summary>
		/// Disposes the label and clears its reference.
		/// </summary>
		void IChildObjectsDisposeMethod.ChildObjectsDispose ()
		{	using (CExceptionService.ErrorHandleExecutionBlockCreate (this))
			{	CExceptionService.ObjectDispose (mclsProgressText);
				mclsProgressText = null;
			}
		}
		
		/// <summary>
		/// The height comes from the size provider and does not depend on iWidth.
		/// </summary>
		public override double FixedHeightGet (Double iWidth)
		{	double result = 0;
		
			using (CExceptionService.ErrorHandleExecutionBlockCreate (this, new Object[,] { { "iWidth", iWidth } }))
			{	SProgressSkinSizes progressSkinSizes = CSizeProvider.ProgressSkinSizesGet ();
			
				result = progressSkinSizes.ProgressHeight;
			}
			
			return result;
		}

		public override double FixedWidthGet ()
		{	double result = 0;
		
			using (CExceptionService.ErrorHandleExecutionBlockCreate (this))
			{	
			}
			
			return result;
		}
		
		/// <summary>
		/// Paired with FixedHeightGet: height is always fixed and width never is, so FixedWidthGet
		/// and MinHeightGet return 0.
		/// </summary>
		public override bool IsFixedHeight ()
		{	bool result = false;
		
			using (CExceptionService.ErrorHandleExecutionBlockCreate (this))
			{	result = true;
			}
			
			return result;
		}

		public override bool IsFixedWidth()
		{	bool result = false;
		
			using (CExceptionService.ErrorHandleExecutionBlockCreate (this))
			{	result = false;
			}
			
			return result;
		}

		public override Double MinHeightGet (Double iWidth)
		{	Double result = 0;
		
			using (CExceptionService.ErrorHandleExecutionBlockCreate (this, new Object[,] { { "iWidth", iWidth } }))
			{	
			}
		
			return result;
		}
		
		public override Double MinWidthGet ()
		{	Double result = 0;
		
			using (CExceptionService.ErrorHandleExecutionBlockCreate (this))
			{	SProgressSkinSizes progressSkinSizes = CSizeProvider.ProgressSkinSizesGet ();
			
				// This is the width at which the middle layout leaves zero for both bars: the
				// label width plus both label margins and both bar offsets. With the example
				// numbers that is 40 + 8 + 4 = 52.
				result = progressSkinSizes.ProgressTextWidth + progressSkinSizes.ProgressBarOffset.Offsets.Left.Value + progressSkinSizes.ProgressBarOffset.Offsets.Right.Value + progressSkinSizes.ProgressTextOffset.Offsets.Left.Value + progressSkinSizes.ProgressTextOffset.Offsets.Right.Value;
			}
			
			return result;
		}
		//  ATTRIBUTES
		private BoxView mclsActiveProgress;
		private BoxView mclsInactiveProgress;
		private UCLabel mclsProgressText;
		/// <summary>
		/// Completed fraction, where 1 means full. ProgressValueSet sets it and Resize reads it.
		/// </summary>
		private Double mdblProgressValue;
	}
}
