/*
 * Shows a countdown to an end time as four round indicators for the days, hours, minutes and
 * seconds left. SettingsApply stores the start and end times and builds the indicators and a
 * one-second timer on its first call only. It then draws the current values and starts the timer.
 * Each tick redraws through CounterUpdate, or, once the current time has passed the end, stops the
 * timer and raises OnCounterEnded. CounterUpdate and Resize both lead to InternalResize, which
 * lays out the shown indicators as a centred row once Resize has supplied a positive size.
 */
#region Using Directives

using GalroRio;
using AIPortableService2;
using AIPortableTimer1;
using SolneDex;
using PGLocalizationConstManager1;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPortableUISettingsProvider2;
using PGXamarinNavigatorIndicatorSkin1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

#endregion

namespace PGXamarinPurchasePageSkin4
    {
    /// <summary>
    /// The four indicators are appended as children of this container and released again in
    /// ChildObjectsDispose.
    /// </summary>
    class UCCounter : CContainer, IChildObjectsDisposeMethod
        {
        #region Fields

        /// <summary>
        /// Fixed order that CounterUpdate and InternalResize rely on: index 0 days, 1 hours, 2
        /// minutes, 3 seconds. Null before the first SettingsApply and after disposal.
        /// </summary>
        private List<UCNavigatorIndicatorSkin> mlstCounters;
        /// <summary>
        /// Used only to scale the day indicator's arc; the countdown itself runs against
        /// mdtDateEnd.
        /// </summary>
        private DateTime mdtDateStart;
        private DateTime mdtDateEnd;
        private CPortableTimer mclsTimer;
        /// <summary>
        /// Set once the indicators and timer exist, so repeated SettingsApply calls reuse them
        /// instead of appending four more children.
        /// </summary>
        private bool mblnControlsCreated;
        /// <summary>
        /// Null until Resize is first called; InternalResize does nothing while it is null or has a
        /// non-positive side.
        /// </summary>
        private SSize mclsSize;

        #endregion

        #region Events

        public delegate void CounterEndedDelegate(UCCounter iSender);
        /// <summary>
        /// Raised from the timer tick once the current time passes the end, after the timer has
        /// been stopped.
        /// </summary>
        public event CounterEndedDelegate OnCounterEnded;

        #endregion

        #region Methods

        /// <summary>
        /// Can be called again with new dates: later calls only replace the dates, redraw and call
        /// Start on the existing timer.
        /// </summary>
        public void SettingsApply(DateTime iDateStart, DateTime iDateEnd)
            {
            try
                {
                mdtDateStart = iDateStart;
                mdtDateEnd = iDateEnd;

                #region Create controls

                if (!mblnControlsCreated)
                    {
                    mlstCounters = new List<UCNavigatorIndicatorSkin>();

                    // Each indicator gets a fresh settings object from CounterSettingsGet, so no
                    // two indicators share one instance.
                    SNavigatorIndicatorSkinSettings lclsIndicatorSettings = null;

                    UCNavigatorIndicatorSkin lclsDayCounterSkin = new UCNavigatorIndicatorSkin();
                    lclsDayCounterSkin.OnErrorOccurred += Handler_OnErrorOccurred;
                    ChildAppend(lclsDayCounterSkin);
                    mlstCounters.Add(lclsDayCounterSkin);
                    lclsIndicatorSettings = CounterSettingsGet();
                    lclsDayCounterSkin.SettingsApply(lclsIndicatorSettings);

                    UCNavigatorIndicatorSkin lclsHourCounterSkin = new UCNavigatorIndicatorSkin();
                    lclsHourCounterSkin.OnErrorOccurred += Handler_OnErrorOccurred;
                    ChildAppend(lclsHourCounterSkin);
                    mlstCounters.Add(lclsHourCounterSkin);
                    lclsIndicatorSettings = CounterSettingsGet();
                    lclsHourCounterSkin.SettingsApply(lclsIndicatorSettings);

                    UCNavigatorIndicatorSkin lclsMinCounterSkin = new UCNavigatorIndicatorSkin();
                    lclsMinCounterSkin.OnErrorOccurred += Handler_OnErrorOccurred;
                    ChildAppend(lclsMinCounterSkin);
                    mlstCounters.Add(lclsMinCounterSkin);
                    lclsIndicatorSettings = CounterSettingsGet();
                    lclsMinCounterSkin.SettingsApply(lclsIndicatorSettings);

                    UCNavigatorIndicatorSkin lclsSecCounterSkin = new UCNavigatorIndicatorSkin();
                    lclsSecCounterSkin.OnErrorOccurred += Handler_OnErrorOccurred;
                    ChildAppend(lclsSecCounterSkin);
                    mlstCounters.Add(lclsSecCounterSkin);
                    lclsIndicatorSettings = CounterSettingsGet();
                    lclsSecCounterSkin.SettingsApply(lclsIndicatorSettings);

                    // The colour state is set only after all four indicators have received their
                    // settings.
                    foreach (UCNavigatorIndicatorSkin item in mlstCounters)
                        item.ColorsSet(ButtonStatesEnum.NORMAL_THEME);

                    // Both handlers are attached here, before the first Start below.
                    mclsTimer = new CPortableTimer(TimeSpan.FromSeconds(1), false, PortableTimerEventThreadingTypesEnum.BACK_THREAD_INVOKE);
                    mclsTimer.OnErrorOccurred += Handler_OnErrorOccurred;
                    mclsTimer.OnTimeoutElapsed += Timer_OnTimeoutElapsed;

                    mblnControlsCreated = true;
                    }

                #endregion

                // Draws the values immediately so they appear without waiting a full second for
                // the first tick.
                CounterUpdate();
                mclsTimer.Start();
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PUBLIC_METHOD_BODY, this,
                    new object[,] { { "iDateStart", iDateStart }, { "iDateEnd", iDateEnd } }, MethodBase.GetCurrentMethod(), ex);
                }
            }

        private void Timer_OnTimeoutElapsed(CPortableTimer iSender)
            {
            try
                {
                // The test is strict, so a tick that lands exactly on the end time still redraws
                // instead of ending.
                if (DateTime.Now > mdtDateEnd)
                    {
                    mclsTimer.Stop();
                    OnCounterEndedInvoke();
                    }
                else
                    CounterUpdate();
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.COMMON_EVENT_HANDLER_BODY, this,
                    new object[,] { { "iSender", iSender } }, MethodBase.GetCurrentMethod(), ex);
                }
            }

        private void CounterUpdate()
            {
            try
                {
                // Negative once the end has passed. Days, Hours, Minutes and Seconds are the
                // truncated parts of the span, e.g. 1 day 5:07:09 left gives 1, 5, 7 and 9.
                TimeSpan lclsTimeSpan = mdtDateEnd - DateTime.Now;

                // Counted before any visibility change, so the layout is rebuilt only when the set
                // of shown indicators changes.
                int lintBeforeVisibleCounters = mlstCounters.Count(x => x.Visible);

                // The visibility cascades: hours and minutes stay shown whenever a larger unit is
                // shown. The seconds indicator is never hidden here.
                mlstCounters[0].Visible = lclsTimeSpan.Days >= 0;
                mlstCounters[1].Visible = mlstCounters[0].Visible || lclsTimeSpan.Hours >= 0;
                mlstCounters[2].Visible = mlstCounters[1].Visible || lclsTimeSpan.Minutes >= 0;

                SNavigatorIndicatorSkinSettings lclsIndicatorSkinSettings = null;
                if (mlstCounters[0].Visible)
                    {
                    lclsIndicatorSkinSettings = mlstCounters[0].SettingsGet();
                    // Spans over 60 days scale the arc by the whole span, shorter ones by a fixed
                    // 60 days. For example, 45 of 90 days left gives -0.5, and 15 days left of a
                    // 30-day span gives -15/60 = -0.25.
                    if ((mdtDateEnd - mdtDateStart).Days > 60)
                        lclsIndicatorSkinSettings.Sector = -((double)lclsTimeSpan.Days / (mdtDateEnd - mdtDateStart).Days);
                    else
                        lclsIndicatorSkinSettings.Sector = -((double)lclsTimeSpan.Days / 60);
                    lclsIndicatorSkinSettings.Text = CConstManager.Common.DAYS;
                    // D2 pads to at least two digits: 7 becomes "07", while 120 stays "120".
                    lclsIndicatorSkinSettings.IconText = lclsTimeSpan.Days.ToString("D2");
                    mlstCounters[0].SettingsApply(lclsIndicatorSkinSettings);
                    }
                if (mlstCounters[1].Visible)
                    {
                    lclsIndicatorSkinSettings = mlstCounters[1].SettingsGet();
                    // Hours are scaled over 24 and minutes and seconds over 60, negated like the
                    // day value; 6 hours left gives -0.25.
                    lclsIndicatorSkinSettings.Sector = -((double)lclsTimeSpan.Hours / 24);
                    lclsIndicatorSkinSettings.Text = CConstManager.Common.HOURS;
                    lclsIndicatorSkinSettings.IconText = lclsTimeSpan.Hours.ToString("D2");
                    mlstCounters[1].SettingsApply(lclsIndicatorSkinSettings);
                    }
                if (mlstCounters[2].Visible)
                    {
                    lclsIndicatorSkinSettings = mlstCounters[2].SettingsGet();
                    lclsIndicatorSkinSettings.Sector = -((double)lclsTimeSpan.Minutes / 60);
                    lclsIndicatorSkinSettings.Text = CConstManager.Common.MINUTES;
                    lclsIndicatorSkinSettings.IconText = lclsTimeSpan.Minutes.ToString("D2");
                    mlstCounters[2].SettingsApply(lclsIndicatorSkinSettings);
                    }

                // Seconds are updated on every call with no visibility check.
                lclsIndicatorSkinSettings = mlstCounters[3].SettingsGet();
                lclsIndicatorSkinSettings.Sector = -((double)lclsTimeSpan.Seconds / 60);
                lclsIndicatorSkinSettings.Text = CConstManager.Common.SECONDS;
                lclsIndicatorSkinSettings.IconText = lclsTimeSpan.Seconds.ToString("D2");
                mlstCounters[3].SettingsApply(lclsIndicatorSkinSettings);

                int lintAfterVisibleCounters = mlstCounters.Count(x => x.Visible);
                if (lintBeforeVisibleCounters != lintAfterVisibleCounters)
                    InternalResize();
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PRIVATE_METHOD_BODY, this,
                    null, MethodBase.GetCurrentMethod(), ex);
                }
            }

        /// <summary>
        /// Counts all four circles and three gaps whatever is shown: with a 60-wide circle and a 10
        /// gap this gives 4*60 + 3*10 = 270.
        /// </summary>
        public Double MinWidthGet()
            {
            Double ldblReturn = 0;

            try
                {
                SPurchasePageSizes2 lclsPurchasePageElementSizes = CSizeProvider.PurchasePageSkinSizesGet4();
                SNavigatorSkinSizes lclsNavigatorSkinSizes = CSizeProvider.NavigatorSkinSizes2Get();
                ldblReturn = (4 * lclsNavigatorSkinSizes.CircleSize.Width) + (3 * lclsPurchasePageElementSizes.CountersInterval);
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PUBLIC_METHOD_BODY, this,
                    null, MethodBase.GetCurrentMethod(), ex);
                }

            return ldblReturn;
            }

        /// <summary>
        /// One circle's height, since the indicators sit in a single row.
        /// </summary>
        public Double MinHeightGet()
            {
            Double ldblReturn = 0;

            try
                {
                SNavigatorSkinSizes lclsNavigatorSkinSizes = CSizeProvider.NavigatorSkinSizes2Get();
                ldblReturn = lclsNavigatorSkinSizes.CircleSize.Height;
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PUBLIC_METHOD_BODY, this,
                    null, MethodBase.GetCurrentMethod(), ex);
                }

            return ldblReturn;
            }

        /// <summary>
        /// The size is kept so that later visibility changes from CounterUpdate can lay out again
        /// without a new Resize call.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
            {
            try
                {
                mclsSize = new SSize(iWidth, iHeight);
                InternalResize();
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PUBLIC_METHOD_BODY, this,
                    new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } }, MethodBase.GetCurrentMethod(), ex);
                }
            }

        private void InternalResize()
            {
            try
                {
                // The first CounterUpdate from SettingsApply can run before any Resize, and it is
                // skipped here.
                if (mclsSize != null && mclsSize.Width > 0 && mclsSize.Height > 0)
                    {
                    SPurchasePageSizes2 lclsPurchasePageElementSizes = CSizeProvider.PurchasePageSkinSizesGet4();
                    SNavigatorSkinSizes lclsNavigatorSkinSizes = CSizeProvider.NavigatorSkinSizes2Get();

                    Int32 lintVisibleCounters = mlstCounters.Count(x => x.Visible);

                    // Width of the shown row only. With 3 shown, a 60 circle and a 10 gap, this
                    // gives 3*60 + 2*10 = 200, and in a 400-wide control the left edge is
                    // floor(100) = 100.
                    Double ldblCountersWidth = lintVisibleCounters * lclsNavigatorSkinSizes.CircleSize.Width +
                        ((lintVisibleCounters - 1) * lclsPurchasePageElementSizes.CountersInterval);
                    Double ldblLeft = Math.Floor((mclsSize.Width - ldblCountersWidth) / 2);
                    Double ldblTop = Math.Floor((mclsSize.Height - lclsNavigatorSkinSizes.CircleSize.Height) / 2);

                    SRect lclsCountersRect = new SRect(ldblLeft, ldblTop,
                        lclsNavigatorSkinSizes.CircleSize.Width, lclsNavigatorSkinSizes.CircleSize.Height);

                    foreach (UCNavigatorIndicatorSkin item in mlstCounters)
                        {
                        if (item.Visible)
                            {
                            item.SizeAndPositionSet(lclsCountersRect);
                            item.Resize(lclsCountersRect.Width, lclsCountersRect.Height);
                            }
                        // The offset advances by one slot for every indicator, shown or hidden, so
                        // each keeps its own slot in the row.
                        lclsCountersRect.Left += lclsCountersRect.Width + lclsPurchasePageElementSizes.CountersInterval;
                        }
                    }
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PRIVATE_METHOD_BODY, this,
                    null, MethodBase.GetCurrentMethod(), ex);
                }
            }

        /// <summary>
        /// Builds a new settings object on each call, with arc, border, text-style icon and text
        /// all on and the indicator in the selected state.
        /// </summary>
        private SNavigatorIndicatorSkinSettings CounterSettingsGet()
            {
            SNavigatorIndicatorSkinSettings lclsReturn = null;

            try
                {
                lclsReturn = new SNavigatorIndicatorSkinSettings();
                lclsReturn.HasArc = true;
                lclsReturn.HasBorder = true;
                lclsReturn.HasIcon = true;
                lclsReturn.IconAsText = true;
                lclsReturn.HasText = true;
                lclsReturn.IndicatorState = NavigatorItemStatesEnum.SELECTED;
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PRIVATE_METHOD_BODY, this,
                    null, MethodBase.GetCurrentMethod(), ex);
                }

            return lclsReturn;
            }

        private void OnCounterEndedInvoke()
            {
            try
                {
                // The event is raised only when it has subscribers.
                if (OnCounterEnded != null)
                    CExceptionService.CodeInCompositeErrorExecute(() => OnCounterEnded.Invoke(this));
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.PRIVATE_METHOD_BODY, this,
                    null, MethodBase.GetCurrentMethod(), ex);
                }
            }



        /// <summary>
        /// Routes errors raised by the indicators and the timer into this control's own error
        /// handling.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
            {
            try
                {
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.COMMON_EVENT_HANDLER_BODY, this,
                    new object[,] { { "iSender", iSender }, { "iException", iException } }, MethodBase.GetCurrentMethod(), ex);
                }
            }

        /// <summary>
        /// Disposes the indicators first, then the timer, and nulls both fields.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
            {
            try
                {
                CExceptionService.ObjectDispose(mlstCounters);
                mlstCounters = null;
                CExceptionService.ObjectDispose(mclsTimer);
                mclsTimer = null;
                }
            catch (Exception ex)
                {
                CExceptionService.CheckErrorHandleAndThrow(MethodErrorHandleTypesEnum.DISPOSE_CHILD_OBJECTS_METHOD_BODY, this,
                    null, MethodBase.GetCurrentMethod(), ex);
                }
            }

        #endregion

        #region Constructors

        #endregion
        }
    }
