/*
 * Paints the startup page background in the startup color and, on request, fills it with a privacy
 * policy view whose accept and decline buttons reach OnButtonClickInvoke as true or false. Size is
 * shared state: Resize stores the last width and height in mclsSize and sizes the view only if one
 * exists, and PrivacyPolicyShow applies that stored size when it creates the view, so the two can
 * be called in either order. The size-policy overrides report no fixed size and zero minimums.
 * Every method runs inside the exception-service wrapper, recording any named parameters in
 * local_1.
 */
using System;
using PGStartupPage1;
using XAPPView1;
using GalroRio;
using PGPortableUISettingsProvider2;
using Xamarin.Forms;
using AIPortableService2;
using SolneDex;
using PGLocalizationConstManager1;

namespace PGXamarinStartupPageSkin2
{
	public class UCBackgroundSkin : AStartupBackgroundSkin
	{		
		/// <summary>
		/// Null until PrivacyPolicyShow runs; InternalResize tests it, so resizing before then only
		/// records the size.
		/// </summary>
		private UCPPView mclsPPView;
		/// <summary>
		/// Null until the first Resize; while null, PrivacyPolicyShow leaves sizing and layout of
		/// the new view to a later Resize.
		/// </summary>
		private SSize? mclsSize;

		/// <summary>
		/// Sets Background from the startup page colors; PrivacyPolicyShow later resets it to
		/// Color.Default, so this color applies only until the policy view is shown.
		/// </summary>
		public UCBackgroundSkin()
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = null;
			Type local_2 = typeof(UCBackgroundSkin);
			string local_3 = "UCBackgroundSkin()";
			Exception local_4 = null;
			CException local_5 = null;
			CException local_6 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CONSTRUCTOR, local_0, local_2, local_3, ref local_6);
				SStartupPageColors local_7 = CColorProvider.StartupPageColorsGet();
				Background = local_7.Background;
			}
			catch(Exception local_8)
			{
				local_4 = local_8;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CONSTRUCTOR, local_0, local_4, local_6, local_1, local_5);
		}

		/// <summary>
		/// Each call builds a new UCPPView, wires its accept and decline events, and appends it as
		/// a child; mclsPPView then refers to the newest view.
		/// </summary>
		public override void PrivacyPolicyShow()
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = null;
			Type local_2 = typeof(UCBackgroundSkin);
			string local_3 = "PrivacyPolicyShow()";
			Exception local_4 = null;
			CException local_5 = null;
			CException local_6 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_6);
				Background = Color.Default;
				mclsPPView = new UCPPView();
				mclsPPView.OnAccept += MclsPPView_OnAccept;
				mclsPPView.OnDecline += MclsPPView_OnDecline;
				ChildAppend(mclsPPView);
				// The policy page is an installed file, served to the view by its own name.
				SPPViewSettings local_9 = new SPPViewSettings();
				local_9.Content.StartPage = CConstManager.Messagebox.PRIVACY_POLICY_MAIN_PAGE;
				local_9.Content.StaticRelatedFiles.Add(local_9.Content.StartPage, CFileSystem.FileDataRead(StorageTypesEnum.Installed, local_9.Content.StartPage));
				// Settings are applied only after the start page's data has been added, so the
				// view receives its content in one step.
				mclsPPView.SettingsApply(local_9);
				// Example: Resize(360, 640) before this call stored (360, 640) but sized nothing,
				// because mclsPPView was null. Here the new view is placed at 0,0 with size 360 by
				// 640 and LayoutUpdate runs. With no earlier Resize, this block is skipped.
				if (mclsSize is SSize local_7)
				{
					InternalResize(local_7.Width, local_7.Height);
					LayoutUpdate();
				}
			}
			catch (Exception local_8)
			{
				local_4 = local_8;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_4, local_6, local_1, local_5);
		}

		/// <summary>
		/// Decline maps to OnButtonClickInvoke(false) and accept below maps to true, so the base
		/// class receives the user's choice as a bool.
		/// </summary>
		private void MclsPPView_OnDecline(object sender, EventArgs e)
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = new object[,]
			{
				{
					"sender", sender
				},
				{
					"e", e
				}
			};
			Type local_2 = typeof(UCBackgroundSkin);
			string local_3 = "MclsPPView_OnDecline(System.Object, System.EventArgs)";
			Exception local_4 = null;
			CException local_5 = null;
			CException local_6 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, local_0, local_2, local_3, ref local_6);
				OnButtonClickInvoke(false);
			}
			catch(Exception local_7)
			{
				local_4 = local_7;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, local_0, local_4, local_6, local_1, local_5);
		}

		private void MclsPPView_OnAccept(object sender, EventArgs e)
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = new object[,]
			{
				{
					"sender", sender
				},
				{
					"e", e
				}
			};
			Type local_2 = typeof(UCBackgroundSkin);
			string local_3 = "MclsPPView_OnAccept(System.Object, System.EventArgs)";
			Exception local_4 = null;
			CException local_5 = null;
			CException local_6 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, local_0, local_2, local_3, ref local_6);
				OnButtonClickInvoke(true);
			}
			catch(Exception local_7)
			{
				local_4 = local_7;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.EVENT_HANDLER, local_0, local_4, local_6, local_1, local_5);
		}
		/// <summary>
		/// Stores the size before InternalResize so that a view created later by PrivacyPolicyShow
		/// can be sized to it. Unlike that method, this one does not call LayoutUpdate.
		/// </summary>
		public override void Resize(double iWidth, double iHeight)
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = new object[,]
			{
				{
					"iWidth", iWidth
				},
				{
					"iHeight", iHeight
				}
			};
			Type local_2 = typeof(UCBackgroundSkin);
			string local_3 = "Resize(System.Double, System.Double)";
			Exception local_4 = null;
			CException local_5 = null;
			CException local_6 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_6);
				mclsSize = new SSize(iWidth, iHeight);
				InternalResize(iWidth, iHeight);
			}
			catch(Exception local_7)
			{
				local_4 = local_7;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_4, local_6, local_1, local_5);
		}

		/// <summary>
		/// Places the policy view at the origin, filling the full width and height; with no view
		/// yet it does nothing.
		/// </summary>
		private void InternalResize(double iWidth, double iHeight)
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = new object[,]
			{
				{
					"iWidth", iWidth
				},
				{
					"iHeight", iHeight
				}
			};
			Type local_2 = typeof(UCBackgroundSkin);
			string local_3 = "InternalResize(System.Double, System.Double)";
			Exception local_4 = null;
			CException local_5 = null;
			CException local_6 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE, local_0, local_2, local_3, ref local_6);
				if (mclsPPView is UCPPView local_7)
				{
					local_7.SizeAndPositionSet(0, 0, iWidth, iHeight);
				}
			}
			catch(Exception local_8)
			{
				local_4 = local_8;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE, local_0, local_4, local_6, local_1, local_5);
		}

		/// <summary>
		/// local_4 is never assigned in the body, so the result is 0 for any iWidth.
		/// </summary>
		public override double FixedHeightGet(double iWidth)
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = new object[,]
			{
				{
					"iWidth", iWidth
				}
			};
			Type local_2 = typeof(UCBackgroundSkin);
			string local_3 = "FixedHeightGet(System.Double)";
			double local_4 = 0d;
			Exception local_5 = null;
			CException local_6 = null;
			CException local_7 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_7);
			}
			catch(Exception local_8)
			{
				local_5 = local_8;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_5, local_7, local_1, local_6);
			return local_4;
		}

		/// <summary>
		/// Returns 0 in the same way as FixedHeightGet.
		/// </summary>
		public override double FixedWidthGet()
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = null;
			Type local_2 = typeof(UCBackgroundSkin);
			string local_3 = "FixedWidthGet()";
			double local_4 = 0d;
			Exception local_5 = null;
			CException local_6 = null;
			CException local_7 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_7);
			}
			catch(Exception local_8)
			{
				local_5 = local_8;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_5, local_7, local_1, local_6);
			return local_4;
		}

		/// <summary>
		/// Height is reported as not fixed; with IsFixedWidth also false and both minimums 0, the
		/// background places no size constraint.
		/// </summary>
		public override bool IsFixedHeight()
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = null;
			Type local_2 = typeof(UCBackgroundSkin);
			string local_3 = "IsFixedHeight()";
			bool local_4 = false;
			Exception local_5 = null;
			CException local_6 = null;
			CException local_7 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_7);
				local_4 = false;
			}
			catch(Exception local_8)
			{
				local_5 = local_8;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_5, local_7, local_1, local_6);
			return local_4;
		}

		public override bool IsFixedWidth()
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = null;
			Type local_2 = typeof(UCBackgroundSkin);
			string local_3 = "IsFixedWidth()";
			bool local_4 = false;
			Exception local_5 = null;
			CException local_6 = null;
			CException local_7 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_7);
				local_4 = false;
			}
			catch(Exception local_8)
			{
				local_5 = local_8;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_5, local_7, local_1, local_6);
			return local_4;
		}

		/// <summary>
		/// The minimum height is 0 for every iWidth.
		/// </summary>
		public override double MinHeightGet(double iWidth)
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = new object[,]
			{
				{
					"iWidth", iWidth
				}
			};
			Type local_2 = typeof(UCBackgroundSkin);
			string local_3 = "MinHeightGet(System.Double)";
			double local_4 = 0d;
			Exception local_5 = null;
			CException local_6 = null;
			CException local_7 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_7);
				local_4 = 0d;
			}
			catch(Exception local_8)
			{
				local_5 = local_8;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_5, local_7, local_1, local_6);
			return local_4;
		}

		public override double MinWidthGet()
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = null;
			Type local_2 = typeof(UCBackgroundSkin);
			string local_3 = "MinWidthGet()";
			double local_4 = 0d;
			Exception local_5 = null;
			CException local_6 = null;
			CException local_7 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_2, local_3, ref local_7);
				local_4 = 0d;
			}
			catch(Exception local_8)
			{
				local_5 = local_8;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PUBLIC, local_0, local_5, local_7, local_1, local_6);
			return local_4;
		}
		/// <summary>
		/// Forwards an error reported by another IExceptionHandle to
		/// OnErrorOccurredNotIsolationHandle, with this skin rather than iSender as the source.
		/// </summary>
		private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
		{
			IExceptionHandle local_0 = this;
			object[,] local_1 = new object[,]
			{
				{
					"iSender", iSender
				},
				{
					"iException", iException
				}
			};
			Type local_2 = typeof(UCBackgroundSkin);
			string local_3 = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";
			Exception local_4 = null;
			CException local_5 = null;
			CException local_6 = null;
			try
			{
				CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PRIVATE, local_0, local_2, local_3, ref local_6);
				CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
			}
			catch(Exception local_7)
			{
				local_4 = local_7;
			}
			CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PRIVATE, local_0, local_4, local_6, local_1, local_5);
		}
	}
}
