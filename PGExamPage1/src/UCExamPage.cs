/*
 * Drives the exam screen for one content item. SettingsApply stores the page settings and marks
 * the exam as the user's last work. It also builds a skin manager from the assembly and class
 * names in those settings and takes each child skin from it once. OnNavigatedTo loads the exam
 * records and pushes their state into the statistics indicator and the navigator; Resize lays the
 * children out again only when the size differs from the cached one or the cache was cleared. The
 * layout puts a header row of caption and toolbars above a stacked, centred column, and the page
 * never drops below the children's combined minimum size. Toolbar and navigator clicks build
 * settings for another page from the stored settings and the same skin manager, then navigate
 * there. SettingsApply has to run before the other entry points, because all of them read the
 * fields it fills, and every method runs inside the same exception service frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GalroRio;
using AIPortableService2;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGQuestionPage1;
using PGLocalizationConstManager1;
using PGMainPageDecl1;
using PGCabinetPage1;
using PGStatisticsPage1;
using PGSettingsPage1;
using PGSettingsLogic1;

namespace PGExamPage1
{
    /// <summary>
    /// The exam page. It creates its skins once through a skin manager named in the settings, and
    /// lays them out as a header row (caption and three toolbars) above a stacked column
    /// (description, statistics indicator, navigator).
    /// </summary>
    public class UCExamPage : AIPortableApplicationService1.APageContent, IChildObjectsDisposeMethod
    {
        #region Constants

        /// <summary>
        /// Drawing levels for the child skins, all given as offsets from the background level.
        /// Raising BACKGROUND_ZINDEX therefore moves the whole stack while keeping the spacing.
        /// With the background at 0, the caption and content blocks end up at 1 and the toolbars at
        /// 2.
        /// </summary>
        const int BACKGROUND_ZINDEX = 0;
        const int PAGECAPTION_ZINDEX = BACKGROUND_ZINDEX + 1;
        const int LEFTTOOLBAR_ZINDEX = BACKGROUND_ZINDEX + 2;
        /// <summary>
        /// The left, center and right toolbars all share level 2, one above the caption they sit
        /// next to in the header row.
        /// </summary>
        const int CENTERTOOLBAR_ZINDEX = BACKGROUND_ZINDEX + 2;
        const int RIGHTTOOLBAR_ZINDEX = BACKGROUND_ZINDEX + 2;
        /// <summary>
        /// QUESTIONS_ZINDEX is the level SettingsApply gives to the navigator skin, whose exam item
        /// opens the question page.
        /// </summary>
        const int QUESTIONS_ZINDEX = BACKGROUND_ZINDEX + 1;
        const int EXAMDESCRIPTION_ZINDEX = BACKGROUND_ZINDEX + 1;
        const int STATISTICSINDICATOR_ZINDEX = BACKGROUND_ZINDEX + 1;

        #endregion



        #region Fields

        /// <summary>
        /// The settings object from the last SettingsApply call. ApplicationData, ContentShortID,
        /// MainStoreProductList and the skin manager description are all read through it. Every
        /// refresh, layout and navigation method depends on this field, so none of them can run
        /// before SettingsApply has stored it.
        /// </summary>
        SExamPageSettings mclsSettings;
        /// <summary>
        /// Built in SettingsApply from the assembly and class names in the settings, and only while
        /// this field is null. It supplies every skin of this page and the skin sets passed to the
        /// pages this page opens. ChildObjectsDispose releases it after all the skins.
        /// </summary>
        ASkinManager mclsSkinManager;

        /// <summary>
        /// Child skins, each requested from the skin manager in SettingsApply only while its field
        /// is null, so a repeated SettingsApply keeps the existing skins. The caption and the
        /// statistics indicator can come back null, and every use of those two fields checks for
        /// that first.
        /// </summary>
        ABackgroundSkin mclsBackground;
        APageCaptionSkin mclsPageCaption;
        AToolbarSkin mclsLeftToolbar;
        AToolbarSkin mclsCenterToolbar;
        AToolbarSkin mclsRightToolbar;
        AExamDescriptionSkin mclsExamDescription;
        AStatisticsIndicatorSkin mclsStatisticsIndicator;
        ANavigatorSkin mclsNavigator;

        /// <summary>
        /// The last size laid out. Null means the next Resize must lay out again.
        /// </summary>
        SSize? mclsSize = null;

        #endregion



        #region IChildObjectsDisposeMethod Members

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an
        /// IChildObjectsDisposeMethod reference. It disposes every child skin and the skin manager
        /// through CExceptionService.ObjectDispose and nulls each field. After that, a new
        /// SettingsApply would find every field null and build a fresh manager and fresh skins.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            #region Prolog

            // This method takes no arguments, so the frame reports a null parameter table instead
            // of name and value rows.
            const Object[,] PARAMETERS = null;

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            // The member text is written by hand to match the signature. A rename or a signature
            // change needs this string updated too, or error reports will name the wrong member.
            String PROCESS_OWNER_MEMBER = "IChildObjectsDisposeMethod.ChildObjectsDispose()";

            // lclsdlException receives whatever the body throws. lclsChildException is filled by
            // BeforeBodyProcess and lclsException by AfterBodyProcess, both through out
            // parameters.
            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                // Every method follows the same frame. BeforeBodyProcess starts it, the catch
                // keeps the exception, and AfterBodyProcess in finally reports it with the method
                // kind, owner and parameters.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDispose, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // Each child is disposed and its field cleared. The skin manager goes last,
                // because the skins above were obtained from it.
                CExceptionService.ObjectDispose(mclsBackground, true);
                // Nulling the field right after disposal means the null checks in SettingsApply
                // will request a new skin instead of reusing the disposed one.
                mclsBackground = null;

                CExceptionService.ObjectDispose(mclsPageCaption, true);
                mclsPageCaption = null;

                CExceptionService.ObjectDispose(mclsLeftToolbar, true);
                mclsLeftToolbar = null;

                CExceptionService.ObjectDispose(mclsCenterToolbar, true);
                mclsCenterToolbar = null;

                CExceptionService.ObjectDispose(mclsRightToolbar, true);
                mclsRightToolbar = null;

                CExceptionService.ObjectDispose(mclsExamDescription, true);
                mclsExamDescription = null;

                CExceptionService.ObjectDispose(mclsStatisticsIndicator, true);
                mclsStatisticsIndicator = null;

                CExceptionService.ObjectDispose(mclsNavigator, true);
                mclsNavigator = null;

                CExceptionService.ObjectDispose(mclsSkinManager, true);
                mclsSkinManager = null;



                #endregion
            }
            catch (Exception exception)
            {
                // The catch only stores the exception and does not rethrow. What happens to it
                // next is decided by AfterBodyProcess in the finally block.
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                // Runs on both the success path and the failure path. The service therefore always
                // gets the method kind, the kept exception, the child exception from
                // BeforeBodyProcess and the parameter table in one place.
                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ChildObjectsDispose, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
        }

        #endregion



        #region Control members

        /// <summary>
        /// Subscribed in SettingsApply to the error event of the skin manager and of every skin
        /// created there, so one method gathers the errors of all children. The sender is only
        /// recorded in the parameter table; the exception itself is what gets forwarded.
        /// </summary>
        void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            #region Prolog

            // Each row pairs a parameter name with its value. AfterBodyProcess receives the table
            // so a report can show the arguments of the failing call.
            Object[,] PARAMETERS = new Object[,]            
            { 
                { "iSender", iSender},
                {"iException", iException}
            };

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            // The member text spells out the parameter types with their namespaces, matching the
            // style of every other method in this class.
            String PROCESS_OWNER_MEMBER = "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                // ControlMethod is the kind used by the three event handlers of this page: this
                // one, Navigator_OnClick and Toolbar_OnButtonClick.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ControlMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // Errors raised by child skins are passed on to this page's own error handling.
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
                    


                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ControlMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
        }

        #endregion



        #region APageContent Members

        /// <summary>
        /// Size change entry point of the page base class. It compares the requested size with the
        /// cached one and calls InternalResize only when they differ or no size is cached. Example:
        /// a first call with 800 by 600 lays out; a second identical call does nothing; a call with
        /// 800 by 640 lays out again.
        /// </summary>
        public override void Resize(Double iWidth, Double iHeight)
        {
            #region Prolog

            // Width and height are recorded so a failing layout is reported with the size that
            // caused it.
            Object[,] PARAMETERS = new Object[,] 
            {
                {"iWidth", iWidth},
                {"iHeight", iHeight}
            };

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "Resize(System.Double, System.Double)";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                // CallBackInterfaceMethod is the kind used by the overrides of the base page:
                // Resize, BackStepForbiddenGet, SettingsApply and OnNavigatedTo.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CallBackInterfaceMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // Both values are wrapped in one SSize so a single inequality test covers width
                // and height together.
                SSize Size = new SSize(iWidth, iHeight);

                // !!!
                if ((mclsSize.HasValue == false) || (mclsSize.Value != Size))
                {
                    // The size is cached before the layout runs. If InternalResize fails partway,
                    // the same size is still treated as laid out until SettingsApply or
                    // OnNavigatedTo clears the cache.
                    mclsSize = Size;

                    // ***
                    InternalResize(mclsSize.Value.Width, mclsSize.Value.Height);
                }



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CallBackInterfaceMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
        }

	    /// <summary>
	    /// Places every child. Takes the given size, enlarged to the minimum size if needed.
	    /// </summary>
	    void InternalResize(Double iWidth, Double iHeight)
	    {
            #region Prolog

            // Receives the size exactly as Resize got it; any enlargement to the minimum happens
            // inside this method.
            Object[,] PARAMETERS = new Object[,] 
            {
                {"iWidth", iWidth},
                {"iHeight", iHeight}
            };

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "InternalResize(System.Double, System.Double)";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                // InternalCommonMethod is the kind used by the private helpers of this page, such
                // as layout, measurement, refresh and navigation.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // Top is the next free vertical position and Left the horizontal start of the
                // header row. Height becomes the bottom edge of the area still to fill. All three
                // start at the page origin.
                Double Top = 0;
                Double Left = 0;
                Double Height = 0;

                // Offsets come from the skin manager, so SettingsApply must have run before any
                // resize.
                SOffsets Offsets = mclsSkinManager.OffsetsGet();

                // The minimum width is the larger of the background's own minimum and what the
                // header row and the stacked blocks need, as InternalMinWidthGet computes.
                Double MinWidth = InternalMinWidthGet(Offsets);
                // The minimum height depends on the given width, not on DrawWidth, because
                // wrapping children report height per width.
                Double MinHeight = InternalMinHeightGet(iWidth, Offsets);

                // The page never lays out smaller than its children's combined minimums. If the
                // window is smaller, the drawing is larger than the window rather than squeezed.
                Double DrawWidth = Math.Max(iWidth, MinWidth);
                Double DrawHeight = Math.Max(iHeight, MinHeight);

                // Height starts as the full drawing height. After the header row it is moved to
                // the bottom of the centred content block.
                Height = DrawHeight;



                // !!!
                SRect BackgroundRect = CPolyglotCommonLogic.ControlPositionGet(0, 0, DrawWidth, Height - Top, Offsets.BackgroundOffsets, mclsBackground);

                // background
                mclsBackground.SizeAndPositionSet(BackgroundRect);
                // Every child is first placed with SizeAndPositionSet and then given its own size
                // through Resize. The same two steps repeat for each child below, always in that
                // order. The background always spans the whole drawing area from the origin,
                // whatever the ad mode.
                mclsBackground.Resize(BackgroundRect.Width, BackgroundRect.Height);

                // ***
                Double MaxWidth = Math.Min(DrawWidth, (Offsets.MaxContentWidth != null ? Offsets.MaxContentWidth.Value : DrawWidth));
                // Centres the capped column. Example: (1200 - 800) / 2 gives DrawLeft 200. Floor
                // keeps the edge on a whole unit.
                Double DrawLeft = Math.Floor((DrawWidth - MaxWidth) / 2);

                // ???
                if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.No)
                {
                    // Without ads, the header row is confined to the capped, centred column; in ad
                    // mode it keeps the full drawing width from 0. Example: with a drawing width
                    // of 1200 and a cap of 800, the header is 800 wide at 200 without ads, but
                    // 1200 wide at 0 in ad mode.
                    DrawWidth = MaxWidth;
                    // Left is only ever shifted here, so in ad mode the header row starts at the
                    // left edge of the page.
                    Left = DrawLeft;
                }

                // !!!
                SRect PageCaptionRect = default(SRect);
                // The header children share one origin, width and remaining height, and differ
                // only in the offsets passed to ControlPositionGet.
                if (mclsPageCaption != null)
                {
                    // When there is no caption skin, PageCaptionRect keeps its default value. That
                    // default still takes part in the Max that finds the header bottom.
                    PageCaptionRect = CPolyglotCommonLogic.ControlPositionGet(Left, Top, DrawWidth, Height - Top, Offsets.PageCaptionOffsets, mclsPageCaption);

                    // page caption
                    mclsPageCaption.SizeAndPositionSet(PageCaptionRect);
                    mclsPageCaption.Resize(PageCaptionRect.Width, PageCaptionRect.Height);
                }

                // !!!
                SRect LeftToolbarRect = CPolyglotCommonLogic.ControlPositionGet(Left, Top, DrawWidth, Height - Top, Offsets.LeftToolbarOffsets, mclsLeftToolbar);

                // left toolbar
                mclsLeftToolbar.SizeAndPositionSet(LeftToolbarRect);
                // The left and right toolbars are placed without a null check, because
                // SettingsApply attaches them as soon as they are requested.
                mclsLeftToolbar.Resize(LeftToolbarRect.Width, LeftToolbarRect.Height);

                // !!!
                SRect CenterToolbarRect = default(SRect);
                // CenterToolbarRect also stays at its default value when the center toolbar is
                // absent, and enters the same Max for the header bottom.
                if (mclsCenterToolbar != null)
                {
                    CenterToolbarRect = CPolyglotCommonLogic.ControlPositionGet(Left, Top, DrawWidth, Height - Top, Offsets.CenterToolbarOffsets, mclsCenterToolbar);

                    // center toolbar
                    mclsCenterToolbar.SizeAndPositionSet(CenterToolbarRect);
                    mclsCenterToolbar.Resize(CenterToolbarRect.Width, CenterToolbarRect.Height);
                }

                // !!!
                SRect RightToolbarRect = CPolyglotCommonLogic.ControlPositionGet(Left, Top, DrawWidth, Height - Top, Offsets.RightToolbarOffsets, mclsRightToolbar);

                // right toolbar
                mclsRightToolbar.SizeAndPositionSet(RightToolbarRect);
                // Once the right toolbar is placed, every header child has a rectangle. The header
                // bottom is then the lowest bottom among the four.
                mclsRightToolbar.Resize(RightToolbarRect.Width, RightToolbarRect.Height);

                // ***
                Top = Math.Max(PageCaptionRect.Bottom, Math.Max(LeftToolbarRect.Bottom, Math.Max(CenterToolbarRect.Bottom, RightToolbarRect.Bottom)));

                // !!!
                Double ContentHeight = Math.Min(Height - Top, (Offsets.MaxContentHeight != null ? Offsets.MaxContentHeight.Value : Height - Top));

                // Centres the capped block vertically. Example: 600 left and a cap of 400 move Top
                // down by 100.
                Top = Top + Math.Floor((Height - Top - ContentHeight) / 2);
                // From here on, Height marks the bottom of the content block rather than of the
                // page. Example: with a header bottom of 60, a page height of 700 and a cap of
                // 400, Top becomes 60 + floor(240 / 2) = 180 and Height becomes 580. Without a
                // cap, the block fills 640 and Top stays 60.
                Height = Top + ContentHeight;

                // !!!
                SRect ExamDescriptionRect = CPolyglotCommonLogic.ControlPositionGet(DrawLeft, Top, MaxWidth, Height - Top, Offsets.ExamDescriptionOffsets, mclsExamDescription);

                // exam description
                mclsExamDescription.SizeAndPositionSet(ExamDescriptionRect);
                // The content blocks always use the capped, centred column from DrawLeft with
                // width MaxWidth, whatever the ad mode. That is unlike the header row.
                mclsExamDescription.Resize(ExamDescriptionRect.Width, ExamDescriptionRect.Height);

                // ***
                Top = ExamDescriptionRect.Bottom;

                // !!!
                if (mclsStatisticsIndicator != null)
                {
                    SRect StatisticsIndicatorRect = CPolyglotCommonLogic.ControlPositionGet(DrawLeft, Top, MaxWidth, Height - Top, Offsets.StatisticsIndicatorOffsets, mclsStatisticsIndicator);

                    // statistics indicator
                    mclsStatisticsIndicator.SizeAndPositionSet(StatisticsIndicatorRect);
                    // Only when the indicator exists does Top move down; otherwise the navigator
                    // starts right under the description.
                    mclsStatisticsIndicator.Resize(StatisticsIndicatorRect.Width, StatisticsIndicatorRect.Height);

                    // ***
                    Top = StatisticsIndicatorRect.Bottom;
                }

                // !!!
                SRect NavigatorRect = CPolyglotCommonLogic.ControlPositionGet(DrawLeft, Top, MaxWidth, Height - Top, Offsets.NavigatorOffsets, mclsNavigator);

                // navigator
                mclsNavigator.SizeAndPositionSet(NavigatorRect);
                // Each block starts at the bottom of the one above and is offered the rest of the
                // content height. The navigator therefore gets whatever the description and the
                // indicator leave over.
                mclsNavigator.Resize(NavigatorRect.Width, NavigatorRect.Height);

                // ***
                Top = NavigatorRect.Bottom;



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
	    }

        /// <summary>
        /// The smallest height at which every child fits at the given width.
        /// </summary>
        Double InternalMinHeightGet(Double iWidth, SOffsets iOffsets)
        {
            #region Prolog

            // The width goes into the parameter table along with the offsets, because every
            // child's minimum height is asked for at that width.
            Object[,] PARAMETERS = new Object[,] 
            {
                {"iWidth", iWidth},
                {"iOffsets", iOffsets}
            };

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "InternalMinHeightGet(System.Double, PGExamPage1.SOffsets)";

            // Result starts at 0 and is returned as it stands if the body throws before assigning
            // it and the frame does not rethrow.
            Double Result = 0;
            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                Double BackgroundHeight = mclsBackground.MinHeightGet(iWidth);

                // !!!
                Double PageCaptionHeight = 0;
                // Every child's figure comes from its skin's MinHeightGet at the given width,
                // passed together with its offsets through ControlMinHeightGet.
                if (mclsPageCaption != null)
                {
                    // The caption and center toolbar are optional skins. When absent they add
                    // zero, so they never raise the minimum.
                    PageCaptionHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsPageCaption.MinHeightGet(iWidth), iOffsets.PageCaptionOffsets);
                }

                // !!!
                Double LeftToolbarHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsLeftToolbar.MinHeightGet(iWidth), iOffsets.LeftToolbarOffsets);

                // !!!
                Double RightToolbarHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsRightToolbar.MinHeightGet(iWidth), iOffsets.RightToolbarOffsets);

                // !!!
                Double CenterToolbarHeight = 0;
                // The caption and the three toolbars share the header row, so only the tallest of
                // them counts; the blocks below are stacked, so their heights add. Example:
                // caption 40 and toolbars 48, 0 and 48 give a header of 48. Adding description
                // 200, indicator 30 and navigator 120 gives 398, unless the background asks for
                // more.
                if (mclsCenterToolbar != null)
                {
                    CenterToolbarHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsCenterToolbar.MinHeightGet(iWidth), iOffsets.CenterToolbarOffsets);
                }

                // !!!
                Double ExamDescriptionHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsExamDescription.MinHeightGet(iWidth), iOffsets.ExamDescriptionOffsets);

                // !!!
                Double StatisticsIndicatorHeight = 0;
                // A missing statistics indicator adds nothing, so the stack is then just the
                // description and the navigator.
                if (mclsStatisticsIndicator != null)
                {
                    StatisticsIndicatorHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsStatisticsIndicator.MinHeightGet(iWidth), iOffsets.StatisticsIndicatorOffsets);
                }

                // !!!
                Double NavigatorHeight = CPolyglotCommonLogic.ControlMinHeightGet(mclsNavigator.MinHeightGet(iWidth), iOffsets.NavigatorOffsets);



                // !!!
                Result = Math.Max(PageCaptionHeight, Math.Max(LeftToolbarHeight, Math.Max(CenterToolbarHeight, RightToolbarHeight))) + ExamDescriptionHeight + StatisticsIndicatorHeight + NavigatorHeight;
                // The background's own minimum height can exceed the stacked content and then
                // wins.
                Result = Math.Max(Result, BackgroundHeight);



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);



                #endregion
            }



            return Result;
        }

        /// <summary>
        /// The smallest width at which every child fits.
        /// </summary>
        Double InternalMinWidthGet(SOffsets iOffsets)
        {
            #region Prolog

            // Only the offsets are needed, because the minimum widths asked of the skins do not
            // depend on any given size.
            Object[,] PARAMETERS = new Object[,] 
            {
                {"iOffsets", iOffsets}
            };

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "InternalMinWidthGet(PGExamPage1.SOffsets)";

            // Result starts at 0 and every step below takes a Max against it, so the returned
            // width is never negative.
            Double Result = 0;
            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                Double BackgroundMinWidth = mclsBackground.MinWidthGet();

                // !!!
                Double PageCaptionMinWidth = 0;
                // As with heights, each figure comes from the skin's own MinWidthGet passed with
                // its offsets through ControlMinWidthGet.
                if (mclsPageCaption != null)
                {
                    // A missing caption contributes no width.
                    PageCaptionMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsPageCaption.MinWidthGet(), iOffsets.PageCaptionOffsets);
                }

                // !!!
                Double LeftToolbarMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsLeftToolbar.MinWidthGet(), iOffsets.LeftToolbarOffsets);

                // !!!
                Double CenterToolbarMinWidth = 0;
                // A missing center toolbar contributes 0 to the sum of the header row, leaving
                // just the left and right toolbars side by side.
                if (mclsCenterToolbar != null)
                {
                    CenterToolbarMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsCenterToolbar.MinWidthGet(), iOffsets.CenterToolbarOffsets);
                }

                // !!!
                Double RightToolbarMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsRightToolbar.MinWidthGet(), iOffsets.RightToolbarOffsets);

                // !!!
                Double ExamDescriptionMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsExamDescription.MinWidthGet(), iOffsets.ExamDescriptionOffsets);

                // !!!
                Double StatisticsIndicatorMinWidth = 0;
                if (mclsStatisticsIndicator != null)
                {
                    StatisticsIndicatorMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsStatisticsIndicator.MinWidthGet(), iOffsets.StatisticsIndicatorOffsets);
                }

                // !!!
                Double NavigatorMinWidth = CPolyglotCommonLogic.ControlMinWidthGet(mclsNavigator.MinWidthGet(), iOffsets.NavigatorOffsets);



                // !!!
                Result = Math.Max(Result, BackgroundMinWidth);
                // Unlike the toolbars, the caption is compared on its own rather than added to
                // them, even though all four share the header row.
                Result = Math.Max(Result, PageCaptionMinWidth);
                // The three toolbars sit side by side, so their widths add up. The other blocks
                // are stacked and only the widest of them counts. Example: 50 + 200 + 50 = 300
                // against a description of 280 gives 300.
                Result = Math.Max(Result, LeftToolbarMinWidth + CenterToolbarMinWidth + RightToolbarMinWidth);
                // The stacked content blocks lie under one another, so each is only compared with
                // the running maximum.
                Result = Math.Max(Result, ExamDescriptionMinWidth);
                Result = Math.Max(Result, StatisticsIndicatorMinWidth);
                Result = Math.Max(Result, NavigatorMinWidth);



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }



            return Result;
        }

        /// <summary>
        /// Override of the page base class that reports whether the back step is forbidden. It
        /// returns true in ad mode and false otherwise, matching the Back or LessonsList button
        /// chosen for the left toolbar in SettingsApply.
        /// </summary>
        public override Boolean BackStepForbiddenGet()
        {
            #region Prolog

            Object[,] PARAMETERS = null;

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "BackStepForbiddenGet()";

            // Result starts at false, which is also the value returned if the body throws before
            // assigning it and the frame does not rethrow.
            Boolean Result = false;
            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CallBackInterfaceMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // In ad mode the back step is reported as forbidden, so leaving goes through the
                // toolbar's lesson list button instead.
                if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.No)
                {
                    // !!!
                    Result = false;
                }
                else
                {
                    // !!!
                    Result = true;
                }
        


                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CallBackInterfaceMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }



            return Result;
        }


        // !!!
        void CenterToolbarRefresh()
        {
            #region Prolog

            Object[,] PARAMETERS = null;

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "CenterToolbarRefresh()";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                // Builds a fresh button list for the center toolbar on each call and applies it.
                // In ad mode the list stays empty, and the toolbar gets a settings object with no
                // buttons at all.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                SPageCaptionToolbarSkinSettings lclsCaptionToolbarSettings = new SPageCaptionToolbarSkinSettings();



                // !!!
                if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.No)
                {
                    // !!!
                    Int64 TotalCurrencyValue = CPolyglotCommonLogic.TotalCurrencyGet(mclsSettings.ApplicationData);

                    // lock open
                    SPageCaptionToolbarButtonSkinSettings lclsLockOpenSettings = new SPageCaptionToolbarButtonSkinSettings();
                    // Positions follow the list count, so the buttons are numbered 0 to 3 in the
                    // order they are added.
                    lclsLockOpenSettings.Position = lclsCaptionToolbarSettings.Buttons.Count;
                    // With the list still empty, Count is 0, so lock open takes position 0, reward
                    // video 1, total currency 2 and purchase products 3.
                    lclsLockOpenSettings.Type = PageCaptionToolbarButtonTypesEnum.LockOpen;
                    // The currency total is read once above and shared by the lock open, reward
                    // video and total currency buttons, so all three reflect the same value within
                    // one refresh.
                    lclsLockOpenSettings.IsDisabled = CPolyglotCommonLogic.LockOpenedIsDisabledGet(mclsSettings.ApplicationData, mclsSettings.ContentShortID, TotalCurrencyValue);
                    lclsCaptionToolbarSettings.Buttons.Add(lclsLockOpenSettings);

                    // reward video
                    SPageCaptionToolbarButtonSkinSettings lclsRewardVideoSettings = new SPageCaptionToolbarButtonSkinSettings() 
                        {
                            Position = lclsCaptionToolbarSettings.Buttons.Count,
                            Type = PageCaptionToolbarButtonTypesEnum.RewardVideo,
                            IsDisabled = CPolyglotCommonLogic.RewardVideoIsDisabledGet(mclsSettings.ApplicationData, mclsSettings.ContentShortID, TotalCurrencyValue),
                            HasText = true,
                            Text = CPolyglotCommonLogic.RewardVideoPriceGet(mclsSettings.ApplicationData).ToString()
                        };
                    // HasText and Text are set only on the two buttons that carry a value: the
                    // reward video price and the currency total. Lock open and purchase products
                    // carry no text.
                    lclsCaptionToolbarSettings.Buttons.Add(lclsRewardVideoSettings);

                    // total currency
                    lclsCaptionToolbarSettings.Buttons.Add(new SPageCaptionToolbarButtonSkinSettings()
                    {
                        Position = lclsCaptionToolbarSettings.Buttons.Count,
                        Type = PageCaptionToolbarButtonTypesEnum.TotalCurrency,
                        HasText = true,
                        Text = TotalCurrencyValue.ToString()
                    });

                    // purchase products
                    lclsCaptionToolbarSettings.Buttons.Add(new SPageCaptionToolbarButtonSkinSettings()
                    {
                        Position = lclsCaptionToolbarSettings.Buttons.Count,
                        Type = PageCaptionToolbarButtonTypesEnum.PurchaseProducts
                    });
                }

                // !!!
                mclsCenterToolbar.SettingsApply(lclsCaptionToolbarSettings);

                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
        }


        /// <summary>
        /// Must run before OnNavigatedTo, Resize and any click, since those read the settings and
        /// skins stored here. The size cache is cleared first, so even a failing call forces the
        /// next Resize to lay out. A null argument throws through the exception service before
        /// anything else changes, and an argument of another type fails at the cast.
        /// </summary>
        public override void SettingsApply(Object iSettings)
        {
            #region Prolog

            Object[,] PARAMETERS = new Object[,] 
                {
                    {"iSettings", iSettings}
                };

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "SettingsApply(System.Object)";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                // Everything after this point sits inside the try, so a failure at any step leaves
                // the fields filled so far in place.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CallBackInterfaceMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // The cached size is cleared so that the next Resize lays out again with the newly
                // applied settings and any newly created skins.
                mclsSize = null;

                // !!!
                if (iSettings == null)
                {
                    // !!!
                    CExceptionService.SystemExceptionThrow("Настройки не заданы.");
                }

                // !!!
                mclsSettings = (SExamPageSettings)iSettings;

                // !!!
                mclsSettings.ApplicationData.CurrentUser.LastWorkContentShortID = mclsSettings.ContentShortID;

                // !!!
                mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].LastWorkExam = true;
                // LastWorkLessonID is cleared while LastWorkExam is set, so the user record points
                // at the exam of this content and at no lesson. Both writes go through the
                // ContentLessons indexer of the current user, which needs ContentShortID to be
                // present there.
                mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].LastWorkLessonID = null;



                // !!!
                if (mclsSettings.SkinManager.AssemblyName == null || mclsSettings.SkinManager.ClassName == null)
                {
                    // !!!
                    CExceptionService.SystemExceptionThrow("Менеджер скинов не задан.");
                }

                // !!!
                if (mclsSkinManager == null)
                {
                    // Created by assembly and class name, so the concrete skin set is chosen by
                    // the settings.
                    mclsSkinManager = CActivator.ObjectCreate<ASkinManager>(mclsSettings.SkinManager.AssemblyName, mclsSettings.SkinManager.ClassName);
                    // The manager's own errors reach the same handler as the errors of the skins.
                    mclsSkinManager.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                    // Settings are applied before any skin is requested, because the skins come
                    // from this manager.
                    mclsSkinManager.SettingsApply(mclsSettings.SkinManager.Settings);
                };

                // !!!
                if ((mclsBackground == null))
                {
                    // The background is requested and attached without a null check, unlike the
                    // caption, the description and the indicator.
                    mclsBackground = mclsSkinManager.BackgroundSkinGet();
                    // Each skin is added as a child before its ZIndex is set and its handlers are
                    // attached.
                    ChildAppend(mclsBackground);
                    // The background is at 0, the caption and content blocks at 1, and the
                    // toolbars at 2, so the toolbars draw over the caption that shares their row.
                    mclsBackground.ZIndex = BACKGROUND_ZINDEX;
                    // Each error subscription is made once, inside the creation block, so a second
                    // SettingsApply does not attach a duplicate handler.
                    mclsBackground.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                };

                // !!!
                if ((mclsPageCaption == null))
                {
                    // The caption text is set only when the skin is first created, unlike the exam
                    // name of the description, which is set on every apply.
                    mclsPageCaption = mclsSkinManager.PageCaptionSkinGet();
                    // The skin manager may supply no page caption. Every later use checks for
                    // null.
                    if (mclsPageCaption != null)
                    {
                        ChildAppend(mclsPageCaption);
                        mclsPageCaption.ZIndex = PAGECAPTION_ZINDEX;
                        mclsPageCaption.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                        // The caption is shown in upper case.
                        mclsPageCaption.CaptionSet(CConstManager.ExamPage.PAGE_CAPTION.ToUpper());
                    }
                };

                // !!!
                if ((mclsLeftToolbar == null))
                {
                    // The left and right toolbars are two separate skins from the same
                    // ToolbarSkinGet call, each given its own one button list.
                    mclsLeftToolbar = mclsSkinManager.ToolbarSkinGet();
                    ChildAppend(mclsLeftToolbar);
                    mclsLeftToolbar.ZIndex = LEFTTOOLBAR_ZINDEX;
                    mclsLeftToolbar.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                    // The click subscription lives inside the creation block, so a repeated
                    // SettingsApply does not add a second handler.
                    mclsLeftToolbar.OnButtonClick += new AToolbarSkin.ButtonClickDelegate(Toolbar_OnButtonClick);

                    // !!!
                    SPageCaptionToolbarSkinSettings lclsCaptionToolbarSettings = new SPageCaptionToolbarSkinSettings();

                    // !!!
                    SPageCaptionToolbarButtonSkinSettings lclsLeftButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
                    // The list is new and empty, so Count gives position 0 to the only button.
                    lclsLeftButtonSettings.Position = lclsCaptionToolbarSettings.Buttons.Count;
                    // Without ads, the left button goes back. In ad mode it opens the lesson list,
                    // matching BackStepForbiddenGet.
                    if (CPolyglotCommonLogic.AdModeGet() == AdModesEnum.No)
                    {
                        lclsLeftButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.Back;
                    }
                    else
                    {
                        lclsLeftButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.LessonsList;
                    }
                    // The ad mode is read only when the toolbar is first created. A later switch
                    // of the mode does not change the button unless the toolbar is created again.
                    lclsCaptionToolbarSettings.Buttons.Add(lclsLeftButtonSettings);

                    // !!!
                    mclsLeftToolbar.SettingsApply(lclsCaptionToolbarSettings);
                }

                // !!!
                if ((mclsRightToolbar == null))
                {
                    mclsRightToolbar = mclsSkinManager.ToolbarSkinGet();
                    ChildAppend(mclsRightToolbar);
                    mclsRightToolbar.ZIndex = RIGHTTOOLBAR_ZINDEX;
                    mclsRightToolbar.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                    // Both side toolbars share one click handler, which dispatches on the button
                    // type.
                    mclsRightToolbar.OnButtonClick += new AToolbarSkin.ButtonClickDelegate(Toolbar_OnButtonClick);

                    // !!!
                    SPageCaptionToolbarSkinSettings lclsCaptionToolbarSettings = new SPageCaptionToolbarSkinSettings();

                    // !!!
                    SPageCaptionToolbarButtonSkinSettings lclsLeftButtonSettings = new SPageCaptionToolbarButtonSkinSettings();
                    // Although the variable name speaks of a left button, here it configures the
                    // single Settings button of the right toolbar at position 0.
                    lclsLeftButtonSettings.Position = lclsCaptionToolbarSettings.Buttons.Count;
                    lclsLeftButtonSettings.Type = PageCaptionToolbarButtonTypesEnum.Settings;
                    lclsCaptionToolbarSettings.Buttons.Add(lclsLeftButtonSettings);

                    // !!!
                    mclsRightToolbar.SettingsApply(lclsCaptionToolbarSettings);
                };

                // !!!
                if ((mclsExamDescription == null))
                {
                    // The description may come back null, so it is attached and subscribed only
                    // when present.
                    mclsExamDescription = mclsSkinManager.ExamDescriptionSkinGet();
                    if (mclsExamDescription != null)
                    {
                        ChildAppend(mclsExamDescription);
                        mclsExamDescription.ZIndex = EXAMDESCRIPTION_ZINDEX;
                        mclsExamDescription.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                    }
                };
                // The exam name is set on every apply, not only when the skin is first created.
                if (mclsExamDescription != null)
                {
                    // Setting the name outside the creation block means every SettingsApply writes
                    // it again, even when the skin already existed.
                    mclsExamDescription.CaptionSet(CConstManager.ExamPage.EXAM_NAME);
                }

                // !!!
                if ((mclsStatisticsIndicator == null))
                {
                    // A null indicator is allowed. Layout, measurement and ControlsDataRefresh all
                    // check for it before use.
                    mclsStatisticsIndicator = mclsSkinManager.StatisticsIndicatorSkinGet();
                    if (mclsStatisticsIndicator != null)
                    {
                        ChildAppend(mclsStatisticsIndicator);
                        mclsStatisticsIndicator.ZIndex = STATISTICSINDICATOR_ZINDEX;
                        mclsStatisticsIndicator.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                    }
                };

                // ***
                if ((mclsNavigator == null))
                {
                    // The navigator is requested and attached without a null check, and layout and
                    // refresh use it directly.
                    mclsNavigator = mclsSkinManager.NavigatorSkinGet();
                    ChildAppend(mclsNavigator);
                    mclsNavigator.ZIndex = QUESTIONS_ZINDEX;
                    mclsNavigator.OnErrorOccurred += new OnErrorOccurredDelegate(Handler_OnErrorOccurred);
                    // The navigator's two items lead to the exam questions and the statistics
                    // page.
                    mclsNavigator.OnClick += new ANavigatorSkin.ClickDelegate(Navigator_OnClick);
                };



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CallBackInterfaceMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
        }

        /// <summary>
        /// Handles the navigator's click event, subscribed in SettingsApply. The item's Type
        /// selects the question page or the statistics page, and any other type falls through and
        /// does nothing.
        /// </summary>
        void Navigator_OnClick(SNavigatorSkinItemData iItem)
        {
            #region Prolog

            Object[,] PARAMETERS = new Object[,] 
            {
                {"iItem", iItem}
            };

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "Navigator_OnClick(GarviViaCommonLogicDecl1.SNavigatorSkinItemData)";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                // Only Type is read from the clicked item; its position and state play no part in
                // the choice.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ControlMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                if (iItem.Type == NavigatorItemTypesEnum.Exam)
                {
                    // !!!
                    QuestionsPageShow();
                }

                    // !!!
                else if (iItem.Type == NavigatorItemTypesEnum.Statistic)
                {
                    // !!!
                    StatisticsPageShow();
                }


                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ControlMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
        }

        /// <summary>
        /// Passes the application data to CSettingsLogic.Current.SettingsUpdate before leaving,
        /// then navigates to the question page with settings from QuestionPageSettingsGet.
        /// </summary>
        void QuestionsPageShow()
        {
            #region Prolog

            Object[,] PARAMETERS = null;

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "QuestionsPageShow()";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                // SettingsUpdate runs before the settings for the next page are built, so a
                // failure there stops the navigation, because the rest of the body is skipped.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);



                // !!!
                SQuestionPageSettings lclsSettings = QuestionPageSettingsGet();

                // !!!
                SDynamicReference lclsSDR = new SDynamicReference("PGQuestionPage1", "PGQuestionPage1.UCQuestionPage", lclsSettings);
                // Pages are named by assembly and type, so a rename must change these strings too.
                Callbacks.Navigate(lclsSDR, true);
                


                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
        }

        /// <summary>
        /// Builds the settings for the question page from this page's stored settings. Its skin set
        /// comes from this page's skin manager.
        /// </summary>
        SQuestionPageSettings QuestionPageSettingsGet()
        {
            #region Prolog

            Object[,] PARAMETERS = null;

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "QuestionPageSettingsGet()";

            SQuestionPageSettings Result = null;
            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                Result = new SQuestionPageSettings();
                // The application data object is handed on as is, so the question page works on
                // the same object this page holds.
                Result.ApplicationData = mclsSettings.ApplicationData;
                Result.ContentShortID = mclsSettings.ContentShortID;
                Result.MainStoreProductList = mclsSettings.MainStoreProductList;
                // The skin set for the next page comes from the manager this page built, so it
                // follows the same settings-chosen manager class.
                Result.SkinManager = mclsSkinManager.QuestionPageSkinGet();
                // Exam mode: IsExam is set and a task is not repeated after an error.
                Result.RepeatTaskAfterError = false;
                // The indexer requires ContentShortID to be present in the application's
                // ContentLessons.
                Result.ContentData = mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID].ExamContentData;
                // IsExam and the false repeat flag together put the question page into exam
                // behaviour for the exam content data of this content.
                Result.IsExam = true;



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);



                #endregion
            }



            return Result;
        }

        // !!!
        public override void OnNavigatedTo(Object iUserData)
        {
            #region Prolog

            // iUserData is only recorded for error reports; the body never reads it.
            Object[,] PARAMETERS = new Object[,] 
                {
                    {"iUserData", iUserData}
                };

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "OnNavigatedTo(System.Object)";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                // Each time the page is shown, the exam data of this content is loaded before the
                // children are refreshed, because ControlsDataRefresh and
                // StatisticsIndicatorRefresh read the user's exam records. Clearing mclsSize
                // afterwards makes the next Resize measure and place the refreshed children anew,
                // even at an unchanged size.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CallBackInterfaceMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                CSettingsLogic.Current.ContentLessonsExamsDataLoad(mclsSettings.ApplicationData, mclsSettings.ContentShortID);



                // !!!
                ControlsDataRefresh();

                // !!!
                mclsSize = null;



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CallBackInterfaceMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
        }

        /// <summary>
        /// Pushes the current exam data into the statistics indicator, the center toolbar and the
        /// navigator.
        /// </summary>
        void ControlsDataRefresh()
        {
            #region Prolog

            Object[,] PARAMETERS = null;

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "ControlsDataRefresh()";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                // The statistics indicator, the exam state, the center toolbar and the navigator
                // are refreshed in that order. All of them read the exams of the current user for
                // ContentShortID.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                if (mclsStatisticsIndicator != null)
                {
                    // The statistics indicator is optional, so it is refreshed only when the skin
                    // exists.
                    StatisticsIndicatorRefresh();
                }



                // ***
                NavigatorItemStatesEnum ExamState;
                // Three navigator states come from the exam history. No exams at all gives Empty.
                // Exams exist but none has an end date gives NotDone. At least one has an end date
                // gives Done.
                if (mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Exams.Count == 0)
                {
                    // Empty is chosen before the scan, so an empty exam dictionary never enters
                    // the loop.
                    ExamState = NavigatorItemStatesEnum.Empty;
                }
                else
                {
                    // !!!
                    SUserExamData lclsEndedUserExam = null;
                    // This scan looks only for whether some exam has ended. The exam it keeps is
                    // the one with the latest EndDate, but only its presence is used afterwards.
                    foreach (SUserExamData lprsUserExam in mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Exams.Values)
                    {
                        // !!!
                        if (lprsUserExam.EndDate != null)
                        {
                            // !!!
                            if (lclsEndedUserExam != null && !(lclsEndedUserExam.EndDate < lprsUserExam.EndDate))
                            {
                                // An ended exam is skipped unless its EndDate is later than the
                                // one already kept. With equal dates, the first one met stays. The
                                // kept EndDate is never null here, because only exams with an
                                // EndDate are kept.
                                continue;
                            }

                            // !!!
                            lclsEndedUserExam = lprsUserExam;
                        }
                    }

                    // !!!
                    if (lclsEndedUserExam == null)
                    {
                        // Example: two exams, neither with an EndDate, give NotDone; if one of
                        // them has an EndDate, the result is Done.
                        ExamState = NavigatorItemStatesEnum.NotDone;
                    }
                    else
                    {
                        ExamState = NavigatorItemStatesEnum.Done;
                    }
                }



                // !!!
                if (mclsCenterToolbar != null)
                {
                    // The center toolbar is never created in SettingsApply, so it stays null and
                    // this refresh is skipped.
                    CenterToolbarRefresh();
                }



                // !!!
                SNavigatorSkinData lclsNavigatorSettings = new SNavigatorSkinData();
                // Two fixed items: the exam at position 0 and statistics next. The statistics item
                // is always in the Done state.
                lclsNavigatorSettings.HasFiller = true;

                // !!!
                SNavigatorSkinItemData lclsQuestionsSettings = new SNavigatorSkinItemData();
                // The exam item always sits at position 0, and its state is the one worked out
                // above.
                lclsQuestionsSettings.Position = 0;
                lclsQuestionsSettings.Type = NavigatorItemTypesEnum.Exam;
                SNavigatorSkinItemButtonData lclsQuestionsCustomSettings = new SNavigatorSkinItemButtonData();
                lclsQuestionsSettings.CustomSkinItemData = lclsQuestionsCustomSettings;
                lclsQuestionsCustomSettings.State = ExamState;
                // The custom button data is attached to the item before its State is set, so it is
                // the same object that the navigator receives.
                lclsNavigatorSettings.Items.Add(lclsQuestionsSettings);

                // !!!
                SNavigatorSkinItemData lclsStatisticsSettings = new SNavigatorSkinItemData();
                // Position follows the current item count, so it is 1 here.
                lclsStatisticsSettings.Position = lclsNavigatorSettings.Items.Count;
                lclsStatisticsSettings.Type = NavigatorItemTypesEnum.Statistic;
                SNavigatorSkinItemButtonData lclsStatisticsCustomSettings = new SNavigatorSkinItemButtonData();
                lclsStatisticsSettings.CustomSkinItemData = lclsStatisticsCustomSettings;
                // The statistics item is fixed to Done whatever the exam history holds.
                lclsStatisticsCustomSettings.State = NavigatorItemStatesEnum.Done;
                lclsNavigatorSettings.Items.Add(lclsStatisticsSettings);

                // !!!
                lclsNavigatorSettings.HasFillerBorder = false;

                // !!!
                mclsNavigator.DataRefresh(lclsNavigatorSettings);



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
        }

        /// <summary>
        /// Shows the counts of the newest exam that has tasks.
        /// </summary>
        void StatisticsIndicatorRefresh()
        {
            #region Prolog

            Object[,] PARAMETERS = null;

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "StatisticsIndicatorRefresh()";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                // Reads the exam dictionary of the current user for ContentShortID. An empty
                // dictionary gives an empty sorted list, and the default data goes to the
                // indicator.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // The exams are copied into a list so they can be sorted without touching the
                // user's dictionary.
                List<SUserExamData> lclsSortedUserExamList = new List<SUserExamData>(mclsSettings.ApplicationData.CurrentUser.ContentLessons[mclsSettings.ContentShortID].Exams.Values);
                // The sort is newest first by BeginDate; negating CompareTo reverses the order.
                // Both sides are converted to UTC so that values stored with different kinds
                // compare on one time scale.
                lclsSortedUserExamList.Sort(delegate(SUserExamData iFirstValue, SUserExamData iSecondValue) { return -1 * iFirstValue.BeginDate.ToUniversalTime().CompareTo(iSecondValue.BeginDate.ToUniversalTime()); });

                // !!!
                SUserExamData lclsEndedUserExam = null;
                // Walks the newest-first list and keeps the first exam with at least one task.
                // Example: if the most recently begun exam has 0 tasks and the one begun before it
                // has 12, the earlier one is shown.
                foreach (SUserExamData lprsUserExam in lclsSortedUserExamList)
                {
                    // !!!
                    if (lprsUserExam.Statistics.TasksCount > 0)
                    {
                        // The break ends the scan at the first match, so older exams are never
                        // looked at once one is found.
                        lclsEndedUserExam = lprsUserExam;
                        break;
                    }
                }

                // !!!
                SStatisticsIndicatorSkinData lclsStatisticsIndicatorData = new SStatisticsIndicatorSkinData();
                // When no exam has tasks, the indicator still gets a refresh, using a freshly
                // created data object with its default counts.
                if (lclsEndedUserExam != null)
                {
                    // !!!
                    lclsStatisticsIndicatorData.TasksCount = lclsEndedUserExam.Statistics.TasksCount;
                    // Only these three counts are copied; the rest of the exam's statistics are
                    // not passed to the indicator.
                    lclsStatisticsIndicatorData.WordErrorsCount = lclsEndedUserExam.Statistics.WordErrorsCount;
                    lclsStatisticsIndicatorData.GrammaticErrorsCount = lclsEndedUserExam.Statistics.GrammaticErrorsCount;
                }

                // !!!
                mclsStatisticsIndicator.DataRefresh(lclsStatisticsIndicatorData);



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
        }

        /// <summary>
        /// Handles clicks from both side toolbars. Back passes the application data to
        /// SettingsUpdate and then steps back with null, Settings and LessonsList open their pages,
        /// and Lock and Purchase open the cabinet. Any other button type does nothing.
        /// </summary>
        void Toolbar_OnButtonClick(PageCaptionToolbarButtonTypesEnum iButton)
        {
            #region Prolog

            Object[,] PARAMETERS = new Object[,] 
            {
                {"iButton", iButton}
            };

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "Toolbar_OnButtonClick(GarviViaCommonLogicDecl1.PageCaptionToolbarButtonTypesEnum)";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                // The button type is the only input, so which toolbar raised the click makes no
                // difference.
                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.ControlMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                if (iButton == PageCaptionToolbarButtonTypesEnum.Back)
                {
                    // !!!
                    CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);

                    // !!!
                    Callbacks.Back(null);
                }
                    
                // !!!
                else if (iButton == PageCaptionToolbarButtonTypesEnum.Settings)
                {
                    // SettingsPageShow itself calls SettingsUpdate before navigating, just like
                    // the Back branch above.
                    SettingsPageShow();
                }

                    // !!!
                else if (iButton == PageCaptionToolbarButtonTypesEnum.LessonsList)
                {
                    // !!!
                    LessonListPageShow();
                }

                    // !!!
                else if (iButton == PageCaptionToolbarButtonTypesEnum.Lock || iButton == PageCaptionToolbarButtonTypesEnum.Purchase)
                {
                    // Lock and Purchase both lead to the cabinet page with the same settings.
                    CabinetPageShow();
                }


                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.ControlMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
        }

        /// <summary>
        /// Opens the lesson list page, reached from the LessonsList button that the left toolbar
        /// shows in ad mode.
        /// </summary>
        void LessonListPageShow()
    	{
            #region Prolog

            Object[,] PARAMETERS = null;

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "LessonListPageShow()";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                SMainPageSettings lclsSettings = LessonListPageSettingsGet();

                // !!!
                SDynamicReference lclsSDR = new SDynamicReference("PGMainPage1", "PGMainPage1.UCMainPage", lclsSettings);
                // The page is named by assembly and type text, so renaming the main page type
                // requires this string to change as well.
                Callbacks.Navigate(lclsSDR, true);
                



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
    	}

        /// <summary>
        /// Passes the same application data, content id and product list that the question page
        /// gets, plus the lesson list skin set from this page's manager.
        /// </summary>
        SMainPageSettings LessonListPageSettingsGet()
        {
            #region Prolog

            Object[,] PARAMETERS = null;

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "LessonListPageSettingsGet()";

            SMainPageSettings Result = null;
            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                Result = new SMainPageSettings();
                Result.ApplicationData = mclsSettings.ApplicationData;
                Result.ContentShortID = mclsSettings.ContentShortID;
                Result.MainStoreProductList = mclsSettings.MainStoreProductList;
                // The skin set for the lesson list page is asked of the manager on each call, not
                // cached in this page.
                Result.SkinManager = mclsSkinManager.LessonListPageSkinGet();



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);



                #endregion
            }



            return Result;
        }


        /// <summary>
        /// Opens the cabinet page with settings from CabinetPageSettingsGet.
        /// </summary>
        void CabinetPageShow()
        {
            #region Prolog

            Object[,] PARAMETERS = null;

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "CabinetPageShow()";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                SCabinetPageSettings lclsSettings = CabinetPageSettingsGet();

                // !!!
                SDynamicReference lclsSDR = new SDynamicReference("PGCabinetPage1", "PGCabinetPage1.UCCabinetPage", lclsSettings);
                Callbacks.Navigate(lclsSDR, true);
                



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
        }

        /// <summary>
        /// The cabinet page receives only the application data and its skin set, with no content id
        /// or product list.
        /// </summary>
        SCabinetPageSettings CabinetPageSettingsGet()
        {
            #region Prolog

            Object[,] PARAMETERS = null;

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "CabinetPageSettingsGet()";

            SCabinetPageSettings Result = null;
            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                Result = new SCabinetPageSettings();
                Result.ApplicationData = mclsSettings.ApplicationData;
                Result.SkinManager = mclsSkinManager.CabinetPageSkinGet();



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);



                #endregion
            }



            return Result;
        }

        /// <summary>
        /// Opens the statistics page, reached through the navigator's statistics item, with
        /// settings from StatisticsPageSettingsGet.
        /// </summary>
        void StatisticsPageShow()
        {
            #region Prolog

            Object[,] PARAMETERS = null;

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "StatisticsPageShow()";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                SStatisticsPageSettings lclsSettings = StatisticsPageSettingsGet();

                // !!!
                SDynamicReference lclsSDR = new SDynamicReference("PGStatisticsPage1", "PGStatisticsPage1.UCStatisticsPage", lclsSettings);
                Callbacks.Navigate(lclsSDR, true);
                



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
        }

        /// <summary>
        /// Builds settings for the exam statistics of this content, with the skin set taken from
        /// this page's manager.
        /// </summary>
        SStatisticsPageSettings StatisticsPageSettingsGet()
        {
            #region Prolog

            Object[,] PARAMETERS = null;

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "StatisticsPageSettingsGet()";

            SStatisticsPageSettings Result = null;
            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                Result = new SStatisticsPageSettings();
                Result.ApplicationData = mclsSettings.ApplicationData;
                Result.ContentShortID = mclsSettings.ContentShortID;
                // No lesson is given, so the statistics cover the whole exam of this content.
                Result.LessonExamID = null;
                // The Exam statistics type, together with the null lesson id, selects the
                // statistics of the exam rather than of a lesson.
                Result.StatisticsType = StatisticsTypesEnum.Exam;
                Result.SkinManager = mclsSkinManager.StatisticsPageSkinGet();



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);



                #endregion
            }



            return Result;
        }


        /// <summary>
        /// Passes the application data to SettingsUpdate before building the settings page
        /// settings, so the settings page starts from the state just handed over.
        /// </summary>
        void SettingsPageShow()
        {
            #region Prolog

            Object[,] PARAMETERS = null;

            Type PROCESS_OWNER_TYPE = typeof(UCExamPage);
            String PROCESS_OWNER_MEMBER = "SettingsPageShow()";

            Exception lclsdlException = null;
            CException lclsException = null;
            CException lclsChildException = null;

            #endregion




            try
            {
                #region Process body

                CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER, out lclsChildException);



                // !!!
                CSettingsLogic.Current.SettingsUpdate(mclsSettings.ApplicationData);



                // !!!
                SSettingsPageSettings lclsSettings = new SSettingsPageSettings();
                // The settings page takes the main store product list under the name
                // StoreProductList.
                lclsSettings.StoreProductList = mclsSettings.MainStoreProductList;
                // The settings page receives the current user directly as well as the whole
                // application data.
                lclsSettings.UserData = mclsSettings.ApplicationData.CurrentUser;
                // As with the other pages, the skin set is requested from this page's manager at
                // the moment of navigation.
                lclsSettings.SkinManager = mclsSkinManager.SettingsPageSkinGet();
                lclsSettings.ApplicationData = mclsSettings.ApplicationData;

                // !!!
                SDynamicReference lclsSDR = new SDynamicReference("PGSettingsPage1", "PGSettingsPage1.UCSettingsPage", lclsSettings);
                // Navigation is the last step, after every field of the settings object has been
                // filled.
                Callbacks.Navigate(lclsSDR, true);



                #endregion
            }
            catch (Exception exception)
            {
                lclsdlException = exception;
            }
            finally
            {
                #region Epilog

                CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.InternalCommonMethod, this, lclsdlException, lclsChildException,
                    PARAMETERS, out lclsException, PROCESS_OWNER_TYPE, PROCESS_OWNER_MEMBER);

                #endregion
            }
        }

        #endregion
    }
}
