/*
 * Shows a grid of answer buttons in two overlapping containers, so that a new answer set can
 * cross-fade over the old one. DataRefresh swaps the roles of the containers and fills the
 * now-current set, reusing or creating entries. An answer whose caption was already shown keeps
 * its grid slot, and the other answers get random free slots. Resize then works out how many
 * columns and rows fit and lays out both sets, showing only the entries whose slot fits.
 * DataRefreshAnimate and AnimatedHide drive opacity through whole-control animations, and each
 * button has its own border animation that is found through two lookup dictionaries. Taps and
 * state changes are acted on only for buttons of the current set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalroRio;
using AIPortableService2;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPortableUISettingsProvider2;
using Xamarin.Forms;
using XAButton1;
using SolneDex;
using XARoundedRect1;

namespace PGXamarinQuestionPageSkin3
{
    public class UCAnswerButtonsSkin : AAnswerButtonsSkin, IChildObjectsDisposeMethod
    {
        /// <summary>
        /// Data from the latest DataRefresh. When it is null, the new current set is left with
        /// every entry reset and none filled.
        /// </summary>
        private SAnswerButtonsData mclsData;
        /// <summary>
        /// Cross-fade from the previous container to the current one. It is started by
        /// DataRefreshAnimate, and its handlers set the opacity of both containers.
        /// </summary>
        private CAnimation mclsAnimation;
        /// <summary>
        /// Set by Resize to the last size it was given. It stays null until the first Resize.
        /// </summary>
        private Size? mclsSize;

        /// <summary>
        /// Container for the set built from the latest data. It trades places with the previous
        /// container on every DataRefresh.
        /// </summary>
        private CContainer mclsCurrentButtonsContainer;
        /// <summary>
        /// Entries of the current container. The list is swapped together with its container, so
        /// each entry in a list is always a child of the container paired with that list.
        /// </summary>
        private List<SButtonInfo> mlstCurrentButtons;
        /// <summary>
        /// Container for the set shown before the latest DataRefresh. It stays visible only while a
        /// cross-fade runs.
        /// </summary>
        private CContainer mclsPreviousButtonsContainer;
        private List<SButtonInfo> mlstPreviousButtons;
        /// <summary>
        /// Maps each button made in DataRefresh to its entry, for the tap and state handlers.
        /// Entries of both sets stay in this map across swaps.
        /// </summary>
        private Dictionary<UCButton, SButtonInfo> mdicButtonInfoByButton;
        /// <summary>
        /// Maps each live per-button animation to its entry. An entry's animation is removed from
        /// the map before the entry gets a new one.
        /// </summary>
        private Dictionary<CAnimation, SButtonInfo> mdicButtonInfoByAnimation;
        /// <summary>
        /// Random source for placing new answers in free slots, and for choosing swap partners in
        /// ButtonsPrepare.
        /// </summary>
        private Random mclsRandom;
        /// <summary>
        /// Fades the whole control out for AnimatedHide.
        /// </summary>
        private CAnimation mclsHideAnimation;

        /// <summary>
        /// One answer button of a container: the button, its border frame, its highlight
        /// animation (null until the button gets an answer), the answer it shows and its grid slot
        /// (null while not placed).
        /// </summary>
        private class SButtonInfo
        {
            public UCButton Button;
            public UCRoundedRect Border;
            public CAnimation Animation;
            /// <summary>
            /// Null marks an entry that is unused for the current data. ButtonsPrepare hides such
            /// entries and never places them.
            /// </summary>
            public SAnswerButtonData Metadata;
            /// <summary>
            /// Index in a row-major grid, where 0 is the top-left slot. The value outlives a
            /// refresh: DataRefresh copies it to an answer with the same caption, and
            /// ButtonsPrepare may rewrite it.
            /// </summary>
            public int? Position;
        }

        /// <summary>
        /// Creates both containers as children of this control, with empty entry lists, the two
        /// whole-control animations and both lookup maps. An exception is handled in isolation
        /// instead of being rethrown, so fields set after the failing step may remain null.
        /// </summary>
        public UCAnswerButtonsSkin()
        {
            try
            {
                mclsRandom = new Random();

                mclsCurrentButtonsContainer = new CContainer();
                mclsCurrentButtonsContainer.OnErrorOccurred += Handler_OnErrorOccurred;
                ChildAppend(mclsCurrentButtonsContainer);
                mlstCurrentButtons = new List<SButtonInfo>();

                mclsPreviousButtonsContainer = new CContainer();
                mclsPreviousButtonsContainer.OnErrorOccurred += Handler_OnErrorOccurred;
                ChildAppend(mclsPreviousButtonsContainer);
                mlstPreviousButtons = new List<SButtonInfo>();

                mclsAnimation = new CAnimation();
                mclsAnimation.OnErrorOccurred += Handler_OnErrorOccurred;
                mclsAnimation.OnAnimationProcess += Animation_OnAnimationProcess;
                mclsAnimation.OnAnimationFinish += Animation_OnAnimationFinish;

                mclsHideAnimation = new CAnimation();
                mclsHideAnimation.OnErrorOccurred += Handler_OnErrorOccurred;
                mclsHideAnimation.OnAnimationProcess += MclsHideAnimation_OnAnimationProcess;
                mclsHideAnimation.OnAnimationFinish += MclsHideAnimation_OnAnimationFinish;

                mdicButtonInfoByButton = new Dictionary<UCButton, SButtonInfo>();
                mdicButtonInfoByAnimation = new Dictionary<CAnimation, SButtonInfo>();
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandleIsolated(this, exc);
            }
        }

        /// <summary>
        /// Tells the owner that the hide fade has run to its end.
        /// </summary>
        private void MclsHideAnimation_OnAnimationFinish(CAnimation iSender, IAnimatable iOwner)
        {
            try
            {
                OnHideAnimationFinishInvoke();
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// AnimatedHide runs the value from 0 to 1, so opacity falls from 1 to 0. For example, a
        /// value of 0.25 gives an opacity of 0.75.
        /// </summary>
        private void MclsHideAnimation_OnAnimationProcess(CAnimation iSender, IAnimatable iOwner, double iPercentValue,
            TimeSpan iElapsedTime, bool iIsReverse, long iCurrentRepeatCount)
        {
            try
            {
                Opacity = 1-iPercentValue;
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// Ends the cross-fade. The current container is enabled only here in the animated case, so
        /// the new buttons take no input until the fade is complete.
        /// </summary>
        private void Animation_OnAnimationFinish(CAnimation iSender, IAnimatable iOwner)
        {
            try
            {
                mclsPreviousButtonsContainer.Opacity = 0;
                mclsPreviousButtonsContainer.Visible = false;

                mclsCurrentButtonsContainer.Opacity = 1;
                mclsCurrentButtonsContainer.Enabled = true;

                OnDataRefreshAnimationFinishInvoke();
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// DataRefreshAnimate runs the value from 0 to 1, and the two opacities always add up to 1.
        /// For example, a value of 0.3 gives 0.3 for the current container and 0.7 for the previous
        /// one.
        /// </summary>
        private void Animation_OnAnimationProcess(CAnimation iSender, IAnimatable iOwner, double iValue, TimeSpan iElapsedTime,
            bool iIsReverse, long iCurrentRepeatCount)
        {
            try
            {
                mclsCurrentButtonsContainer.Opacity = iValue;
                mclsPreviousButtonsContainer.Opacity = 1 - iValue;
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// Finds the entry that owns the finished animation and reports its answer to listeners.
        /// </summary>
        private void ButtonAnimation_OnAnimationFinish(CAnimation iSender, IAnimatable iOwner)
        {
            try
            {
                var vclsButtonInfo = mdicButtonInfoByAnimation[iSender];
                OnButtonAnimationFinishInvoke(vclsButtonInfo.Metadata);
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// The border opacity follows the animation value. Highlights start at 0 and go toward 1,
        /// while fades from Button_OnStateChange start at 1 and go toward 0.
        /// </summary>
        private void ButtonAnimation_OnAnimationProcess(CAnimation iSender, IAnimatable iOwner, double iValue, TimeSpan iElapsedTime,
            bool iIsReverse, long iCurrentRepeatCount)
        {
            try
            {
                var vclsButtonInfo = mdicButtonInfoByAnimation[iSender];
                vclsButtonInfo.Border.Opacity = iValue;
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// Builds one entry, with a hidden border and a hidden button, and appends both to the
        /// given container. The border is appended first and the button after it. Position,
        /// Metadata and Animation are left null. The caller adds the entry to the button map and to
        /// the list. On failure, whatever was built is disposed and a wrapped exception is thrown.
        /// </summary>
        private SButtonInfo ButtonCreate(CContainer iContainer)
        {
            SButtonInfo outSButtonInfo = null;
            CException vclsFinalizerException = null;

            try
            {
                var vclsQuestionPageSkinSizes = CSizeProvider.QuestionPageSkinSizes2Get();

                outSButtonInfo = new SButtonInfo();

                outSButtonInfo.Border = new UCRoundedRect();
                outSButtonInfo.Border.OnErrorOccurred += Handler_OnErrorOccurred;
                // The border starts invisible. Its opacity is later driven by animations and
                // button states, and its visibility by ButtonsPrepare.
                outSButtonInfo.Border.Opacity = 0;
                outSButtonInfo.Border.IsVisible = false;
                // Marks the border input-transparent.
                outSButtonInfo.Border.InputTransparentSet(true);
                var vclsSettings = new SRoundedRectSettings();
                outSButtonInfo.Border.SettingsApply(vclsSettings);
                iContainer.ChildAppend(outSButtonInfo.Border);

                var vclsButtonSettings = new SButtonSettings();
                vclsButtonSettings.ButtonType = ButtonTypesEnum.Text;
                vclsButtonSettings.IsEnabled = true;
                vclsButtonSettings.SkinManager = new SDynamicReference("PGXamarinQuestionPageSkin3", "PGXamarinQuestionPageSkin3.CAnswerButtonSkinManager");
                outSButtonInfo.Button = new UCButton();
                outSButtonInfo.Button.Visible = false;
                outSButtonInfo.Button.OnErrorOccurred += Handler_OnErrorOccurred;
                outSButtonInfo.Button.OnButtonTap += Button_OnButtonTap;
                outSButtonInfo.Button.OnStateChange += Button_OnStateChange;
                outSButtonInfo.Button.SettingsApply(vclsButtonSettings);
                iContainer.ChildAppend(outSButtonInfo.Button.Control);
            }
            catch (Exception exc)
            {
                // The wrapped exception is kept so that the finally block knows a cleanup is
                // needed before the exception propagates.
                vclsFinalizerException = CExceptionService.MethodExceptionCreate(this, exc);
                throw vclsFinalizerException;
            }
            finally
            {
                try
                {
                    var vclsFinalizerCompositeException = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // Cleanup runs only on failure. On success the finished entry is returned
                        // intact.
                        if (vclsFinalizerException != null && outSButtonInfo != null)
                        {
                            CExceptionService.ObjectDispose(outSButtonInfo.Button, true);
                            CExceptionService.ObjectDispose(outSButtonInfo.Border, true);
                        }
                    }
                    catch (Exception exc)
                    {
                        CExceptionService.CompositeExceptionElementAdd(vclsFinalizerCompositeException, exc);
                    }
                    CExceptionService.CompositeExceptionClose(ref vclsFinalizerCompositeException);
                }
                catch (Exception exc)
                {
                    CExceptionService.MethodExceptionHandle(this, exc);
                }
            }

            return outSButtonInfo;
        }

        /// <summary>
        /// Sets the border of a current-set button from its visual state. Focused and Highlighted
        /// show the border at full opacity at once. Disabled, Pressed and Unpressed start a fade
        /// over BORDER_FADE_ANIMATION_DURATION. Buttons of the previous set are ignored, so their
        /// borders do not change while they fade out.
        /// </summary>
        private void Button_OnStateChange(UCButton iSender, ButtonStatesEnum iState, bool iIsToggled)
        {
            try
            {
                SButtonInfo vclsButtonInfo = mdicButtonInfoByButton[iSender];
                if (mlstCurrentButtons.Contains(vclsButtonInfo))
                {
                    switch (iState)
                    {
                        case ButtonStatesEnum.Disabled:
                        case ButtonStatesEnum.Pressed:
                        case ButtonStatesEnum.Unpressed:
                        {
                            // Animation is null for entries that hold no answer, so those get no
                            // fade.
                            if (vclsButtonInfo.Animation != null)
                            {
                                if (vclsButtonInfo.Animation.IsStarted)
                                {
                                    vclsButtonInfo.Animation.Stop();
                                }

                                // The fade always runs from 1 to 0, whatever the current opacity.
                                // It is started only when some border is visible, so an already
                                // hidden border does not flash.
                                if (vclsButtonInfo.Border.Opacity > 0)
                                {
                                    vclsButtonInfo.Animation.Start(vclsButtonInfo.Border,
                                        CConst.BORDER_FADE_ANIMATION_DURATION, 1, 0, false, 1);
                                }
                            }
                            break;
                        }

                        case ButtonStatesEnum.Focused:
                        case ButtonStatesEnum.Highlighted:
                        {
                            // Any running highlight or fade is stopped first, so that it cannot
                            // overwrite the full opacity set just below.
                            if (vclsButtonInfo.Animation != null)
                            {
                                if (vclsButtonInfo.Animation.IsStarted)
                                {
                                    vclsButtonInfo.Animation.Stop();
                                }
                            }

                            vclsButtonInfo.Border.Opacity = 1;
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// Reports the tapped answer. Taps on buttons of the previous set are dropped.
        /// </summary>
        private void Button_OnButtonTap(UCButton iSender)
        {
            try
            {
                SButtonInfo vclsButtonInfo = mdicButtonInfoByButton[iSender];
                if (mlstCurrentButtons.Contains(vclsButtonInfo))
                {
                    OnButtonClickInvoke(vclsButtonInfo.Metadata);
                }
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// Fills the button set for new data without laying it out; slots and visibility take
        /// effect on the next Resize. The method swaps the containers, resets every entry of the
        /// now-current set, then fills entries in order across all groups. It reuses entries by
        /// index and creates more when there are more answers than entries. Entries whose caption
        /// appeared in the previous set keep their slot, and every other slot from 0 to count-1 is
        /// filled at random. With iWithAnimation, both sets stay visible and the new one stays
        /// disabled until the cross-fade ends. Otherwise the switch is immediate.
        /// </summary>
        public override void DataRefresh(SAnswerButtonsData iData, bool iWithAnimation)
        {
            SButtonInfo vclsButtonInfo = null;
            CException vclsFinalizerException = null;

            try
            {
                mclsData = iData;

                // Three-way swap: the entries that were shown two refreshes ago are the ones
                // reused for the new data.
                var vclsTempButtonsContainer = mclsPreviousButtonsContainer;
                var vlstTempButtons = mlstPreviousButtons;

                mclsPreviousButtonsContainer = mclsCurrentButtonsContainer;
                mlstPreviousButtons = mlstCurrentButtons;

                mclsCurrentButtonsContainer = vclsTempButtonsContainer;
                mlstCurrentButtons = vlstTempButtons;

                // Resets each entry of the new current set: its highlight animation is disposed
                // and unmapped, its button is disabled, its answer and slot are cleared, and its
                // border is made transparent. The list only grows. Entries left without an answer
                // stay in the list and are hidden by ButtonsPrepare on the next Resize.
                foreach (var vclsCurrentButtonInfo in mlstCurrentButtons)
                {
                    if (vclsCurrentButtonInfo.Animation != null)
                    {
                        CExceptionService.ObjectDispose(vclsCurrentButtonInfo.Animation, false);
                        mdicButtonInfoByAnimation.Remove(vclsCurrentButtonInfo.Animation);
                        vclsCurrentButtonInfo.Animation = null;
                    }

                    vclsCurrentButtonInfo.Button.Enabled = false;
                    vclsCurrentButtonInfo.Metadata = null;
                    vclsCurrentButtonInfo.Position = null;
                    vclsCurrentButtonInfo.Border.Opacity = 0;
                }

                if (mclsData != null)
                {
                    var vclsQuestionPageColors = CColorProvider.QuestionPageColors2Get();

                    // One counter indexes the entry list across all groups, so the groups are
                    // flattened into a single grid in data order.
                    int vintButtonsCounter = 0;
                    HashSet<int> vhstUsedPositions = new HashSet<int>();
                    List<SButtonInfo> vlstUnpositionedButtons = new List<SButtonInfo>();
                    List<SButtonInfo> vlstArrangedButtons = new List<SButtonInfo>();

                    foreach (var vclsGroup in mclsData.Groups)
                    {
                        foreach (var vclsButton in vclsGroup.Buttons)
                        {
                            // Creates entries once the existing ones run out. For example, with 3
                            // entries and 5 answers, counters 3 and 4 create new entries in the
                            // current container.
                            if (vintButtonsCounter > mlstCurrentButtons.Count - 1)
                            {
                                vclsButtonInfo = ButtonCreate(mclsCurrentButtonsContainer);
                                mdicButtonInfoByButton.Add(vclsButtonInfo.Button, vclsButtonInfo);
                                mlstCurrentButtons.Add(vclsButtonInfo);
                            }
                            else
                            {
                                vclsButtonInfo = mlstCurrentButtons[vintButtonsCounter];
                            }

                            vintButtonsCounter++;

                            // Matches by caption against the previous set, so an answer shown
                            // again keeps its slot instead of jumping. Find returns the first
                            // match, and entries of the previous set that hold no answer never
                            // match.
                            var vclsPreviousButtonInfo = ButtonInfoSearch(mlstPreviousButtons, vclsButton.Caption);
                            if (vclsPreviousButtonInfo == null)
                            {
                                vlstUnpositionedButtons.Add(vclsButtonInfo);
                            }
                            else
                            {
                                vclsButtonInfo.Position = vclsPreviousButtonInfo.Position;
                                vhstUsedPositions.Add(vclsButtonInfo.Position.Value);
                            }

                            vclsButtonInfo.Metadata = vclsButton;

                            vclsButtonInfo.Button.ContentRefresh(vclsButtonInfo.Metadata.Caption);

                            var vclsBorderSettings = vclsButtonInfo.Border.SettingsGet();
                            UInt32 vintColorValue;
                            // Border colour by answer type: GrammarError, LexicError and Correct
                            // each have their own colour, and any other type falls back to
                            // UnknownAnswerButtonBorder.
                            if (vclsButtonInfo.Metadata.ButtonType == AnswerButtonTypesEnum.GrammarError)
                            {
                                vintColorValue = vclsQuestionPageColors.GrammarErrorAnswerButtonBorder;
                            }
                            else if (vclsButtonInfo.Metadata.ButtonType == AnswerButtonTypesEnum.LexicError)
                            {
                                vintColorValue = vclsQuestionPageColors.LexicErrorAnswerButtonBorder;
                            }
                            else if (vclsButtonInfo.Metadata.ButtonType == AnswerButtonTypesEnum.Correct)
                            {
                                vintColorValue = vclsQuestionPageColors.EvveVoButtonBorder;
                            }
                            else
                            {
                                vintColorValue = vclsQuestionPageColors.UnknownAnswerButtonBorder;
                            }
                            // Settings are applied again only when the colour actually changes.
                            if (vclsBorderSettings.BorderColor.ToUint() != vintColorValue)
                            {
                                vclsBorderSettings.BorderColor = Color.FromUint(vintColorValue);
                                vclsButtonInfo.Border.SettingsApply(vclsBorderSettings);
                            }

                            // Each filled entry gets a new highlight animation, registered so that
                            // the process and finish handlers can find the entry from the sender.
                            vclsButtonInfo.Animation = new CAnimation();
                            vclsButtonInfo.Animation.OnErrorOccurred += Handler_OnErrorOccurred;
                            vclsButtonInfo.Animation.OnAnimationProcess += ButtonAnimation_OnAnimationProcess;
                            vclsButtonInfo.Animation.OnAnimationFinish += ButtonAnimation_OnAnimationFinish;
                            mdicButtonInfoByAnimation.Add(vclsButtonInfo.Animation, vclsButtonInfo);

                            // This list holds every filled entry in data order. Its count is the
                            // number of slots to fill, from 0 to Count-1.
                            vlstArrangedButtons.Add(vclsButtonInfo);
                        }
                    }

                    // A repeated answer whose old slot lies past the new answer count is placed
                    // again like a new answer.
                    foreach (var vclsArrangedButtonInfo in vlstArrangedButtons)
                    {
                        // A lifted comparison with a null Position is false, so only entries that
                        // kept an old slot are checked. For example, if 6 answers were shown
                        // before and 4 now, an answer that kept slot 5 joins the entries still to
                        // be placed.
                        if (vclsArrangedButtonInfo.Position >= vlstArrangedButtons.Count)
                        {
                            vhstUsedPositions.Remove(vclsArrangedButtonInfo.Position.Value);
                            vlstUnpositionedButtons.Add(vclsArrangedButtonInfo);
                        }
                    }

                    // Each slot not kept by a repeated answer takes a random entry from those
                    // still to be placed. For example, with 4 answers where slots 0 and 2 were
                    // kept, slots 1 and 3 each draw from the two remaining entries.
                    for (int vintCurrentPositionIndex = 0; vintCurrentPositionIndex < vlstArrangedButtons.Count; vintCurrentPositionIndex++)
                    {
                        if (!vhstUsedPositions.Contains(vintCurrentPositionIndex))
                        {
                            int vintNextButtonIndex = mclsRandom.Next(0, vlstUnpositionedButtons.Count);
                            var vclsNextButtonInfo = vlstUnpositionedButtons[vintNextButtonIndex];
                            vclsNextButtonInfo.Position = vintCurrentPositionIndex;
                            vlstUnpositionedButtons.RemoveAt(vintNextButtonIndex);
                        }
                    }
                }

                // The previous set never takes input once it has been replaced, whether it fades
                // out or is hidden at once.
                mclsPreviousButtonsContainer.Enabled = false;

                // Both containers stay visible so that they can cross-fade. Their opacities are
                // left for Animation_OnAnimationProcess, and the current container is enabled only
                // by Animation_OnAnimationFinish.
                if (iWithAnimation)
                {
                    mclsCurrentButtonsContainer.Enabled = false;
                    mclsPreviousButtonsContainer.Visible = true;
                    mclsCurrentButtonsContainer.Visible = true;
                }
                else
                {
                    // Without animation, the previous set is hidden and the new set is shown fully
                    // and enabled at once.
                    mclsPreviousButtonsContainer.Opacity = 0;
                    mclsPreviousButtonsContainer.Visible = false;

                    mclsCurrentButtonsContainer.Opacity = 1;
                    mclsCurrentButtonsContainer.Enabled = true;
                    mclsCurrentButtonsContainer.Visible = true;
                }
            }
            catch (Exception exc)
            {
                // The wrapped exception is kept so that the finally block undoes the half-filled
                // entry.
                vclsFinalizerException = CExceptionService.MethodExceptionCreate(this, exc);
                throw vclsFinalizerException;
            }
            finally
            {
                try
                {
                    var vclsFinalizerCompositeException = CExceptionService.CompositeExceptionOpen();
                    try
                    {
                        // On failure, undoes the last entry handled, whether new or reused. Its
                        // animation, border and button are taken out of the maps, the container
                        // and the list, and then disposed.
                        if (vclsFinalizerException != null && vclsButtonInfo != null)
                        {
                            if (vclsButtonInfo.Animation != null)
                            {
                                mdicButtonInfoByAnimation.Remove(vclsButtonInfo.Animation);
                                vclsButtonInfo.Animation.Dispose();
                            }
                            if (vclsButtonInfo.Border != null)
                            {
                                mclsCurrentButtonsContainer.ChildRemove(vclsButtonInfo.Border);
                                vclsButtonInfo.Border.Dispose();
                            }
                            if (vclsButtonInfo.Button != null)
                            {
                                mclsCurrentButtonsContainer.ChildRemove(vclsButtonInfo.Button);
                                mdicButtonInfoByButton.Remove(vclsButtonInfo.Button);
                                mlstCurrentButtons.Remove(vclsButtonInfo);
                                vclsButtonInfo.Button.Dispose();
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        CExceptionService.CompositeExceptionElementAdd(vclsFinalizerCompositeException, exc);
                    }
                    CExceptionService.CompositeExceptionClose(ref vclsFinalizerCompositeException);
                }
                catch (Exception exc)
                {
                    CExceptionService.MethodExceptionHandle(this, exc);
                }
            }
        }

        /// <summary>
        /// Returns the first entry in the list whose answer caption equals the given one. Entries
        /// without an answer are skipped. It returns null when nothing matches, or after an error
        /// has been handled.
        /// </summary>
        private SButtonInfo ButtonInfoSearch(List<SButtonInfo> iButtons, string iButtonCaption)
        {
            SButtonInfo outSButtonInfo = null;

            try
            {
                outSButtonInfo = iButtons.Find(delegate(SButtonInfo iButtonInfo) { return iButtonInfo.Metadata != null && iButtonInfo.Metadata.Caption == iButtonCaption; });
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }

            return outSButtonInfo;
        }

        /// <summary>
        /// Both containers cover the whole area. Both sets are laid out on the same grid, so the
        /// previous set still looks right during a cross-fade. The column and row counts are
        /// computed once and used for both sets.
        /// </summary>
        public override void Resize(double iWidth, double iHeight)
        {
            try
            {
                var vclsQuestionPageSkinSizes = CSizeProvider.QuestionPageSkinSizes2Get();

                mclsSize = new Size(iWidth, iHeight);
                mclsCurrentButtonsContainer.SizeAndPositionSet(0, 0, iWidth, iHeight);
                mclsPreviousButtonsContainer.SizeAndPositionSet(0, 0, iWidth, iHeight);

                // The grid slot count, columns times rows, decides which slots ButtonsPrepare
                // shows.
                int vintMaxColumnsCount = MaxColumnsGet(iWidth, vclsQuestionPageSkinSizes);
                int vintMaxRowsCount = MaxRowsGet(iHeight, vclsQuestionPageSkinSizes);
                ButtonsResize(vclsQuestionPageSkinSizes, iWidth, iHeight, vintMaxColumnsCount, vintMaxRowsCount, mlstCurrentButtons);
                ButtonsResize(vclsQuestionPageSkinSizes, iWidth, iHeight, vintMaxColumnsCount, vintMaxRowsCount, mlstPreviousButtons);
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// Finds the current entry with the same caption and plays its border animation from 0 to
        /// 1. A running animation is stopped first, so repeated calls restart it instead of
        /// overlapping. ButtonAnimation_OnAnimationFinish reports when it ends.
        /// </summary>
        public override void ButtonHighlight(SAnswerButtonData iButton)
        {
            try
            {
                var vclsButtonInfo = ButtonInfoSearch(mlstCurrentButtons, iButton.Caption);

                if (vclsButtonInfo.Animation.IsStarted)
                {
                    vclsButtonInfo.Animation.Stop();
                }

                vclsButtonInfo.Animation.Start(vclsButtonInfo.Border, CConst.BUTTON_HIGHLIGHT_ANIMATION_DURATION, 0, 1, true, 3);
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// Runs the cross-fade over ANSWER_BUTTONS_CHANGE_ANIMATION_DURATION and restarts it if it
        /// is already running. It belongs after DataRefresh with iWithAnimation set, because only
        /// its finish handler enables the new set.
        /// </summary>
        public override void DataRefreshAnimate()
        {
            try
            {
                if (mclsAnimation.IsStarted)
                {
                    mclsAnimation.Stop();
                }
                mclsAnimation.Start((IAnimatable)Control, CConst.ANSWER_BUTTONS_CHANGE_ANIMATION_DURATION, 0, 1, false, 1);
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// n buttons with n-1 gaps need n*(size+gap)-gap pixels, so n = (width+gap)/(size+gap),
        /// rounded up. The extra column is kept only when the overshoot in pixels is no more than
        /// the column count, and ButtonsArrange later takes that overshoot back 1 px at a time. For
        /// example, with size 100, gap 0 and width 398: ceil(3.98) gives 4, the overshoot is 2,
        /// which is not more than 4, so 4 columns are kept. With gap 10 and width 325, 4 columns
        /// would overshoot by 105, so the result drops to 3. The result is capped by
        /// AnswerButtonsMaxColumnCount.
        /// </summary>
        private int MaxColumnsGet(double iWidth, SQuestionPageSkinSizes iQuestionPageSkinSizes)
        {
            int outValue = 0;

            try
            {
                double vdblSize = iQuestionPageSkinSizes.AnswerButtonSize.Width;
                double vdblMinDistance = iQuestionPageSkinSizes.AnswerButtonMinDistance.Width;
                double vdblSizeAndMinDistance = vdblSize + vdblMinDistance;

                outValue = (int)Math.Ceiling((iWidth + vdblMinDistance)/vdblSizeAndMinDistance);
                if (vdblSizeAndMinDistance * outValue - vdblMinDistance - iWidth > outValue)
                {
                    outValue--;
                }

                outValue = Math.Min(outValue, iQuestionPageSkinSizes.AnswerButtonsMaxColumnCount);
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }

            return outValue;
        }

        /// <summary>
        /// Same rule as MaxColumnsGet, applied to heights, and capped by AnswerButtonsMaxRowCount.
        /// </summary>
        private int MaxRowsGet(double iHeight, SQuestionPageSkinSizes iQuestionPageSkinSizes)
        {
            int outValue = 0;

            try
            {
                double vdblSize = iQuestionPageSkinSizes.AnswerButtonSize.Height;
                double vdblMinDistance = iQuestionPageSkinSizes.AnswerButtonMinDistance.Height;
                double vdblSizeAndMinDistance = vdblSize + vdblMinDistance;

                outValue = (int) Math.Ceiling((iHeight + vdblMinDistance)/vdblSizeAndMinDistance);
                if (vdblSizeAndMinDistance*outValue - vdblMinDistance - iHeight > outValue)
                {
                    outValue--;
                }

                outValue = Math.Min(outValue, iQuestionPageSkinSizes.AnswerButtonsMaxRowCount);
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }

            return outValue;
        }

        /// <summary>
        /// Picks which entries fit in columns times rows slots and shows them. It then places them
        /// on the grid in slot order.
        /// </summary>
        private void ButtonsResize(SQuestionPageSkinSizes iQuestionPageSkinSizes, double iWidth, double iHeight, int iMaxColumnsCount, int iMaxRowsCount,
            List<SButtonInfo> iButtons)
        {
            try
            {
                var vlstArrangedButtons = ButtonsPrepare(iMaxColumnsCount*iMaxRowsCount, iButtons);
                ButtonsArrange(iQuestionPageSkinSizes, iWidth, iHeight, iMaxRowsCount, iMaxColumnsCount, vlstArrangedButtons);
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// Places buttons in row-major order, with index = column + row*columns, so list item k
        /// sits at row k/columns and column k%columns. The spacing is the leftover space shared
        /// among the gaps, rounded down, then limited to between 0 and AnswerButtonMaxDistance. The
        /// grid is centred across using the full column count, and down using only the rows in use.
        /// For example, with width 428, 4 columns and size 100, the gap is floor(28/3) = 9, the
        /// grid is 427 wide and the margin is 0.
        /// </summary>
        private void ButtonsArrange(SQuestionPageSkinSizes iQuestionPageSkinSizes, double iWidth, double iHeight,
            int iMaxRowsCount, int iMaxColumnsCount, List<SButtonInfo> iButtons)
        {
            try
            {
                var vlstUnarrangedButtons = new List<SButtonInfo>(iButtons);

                // Rows actually used, needed only for vertical centring. For example, 5 buttons in
                // 3 columns with at most 4 rows use 2 rows.
                int vintRowsCount = Math.Min(iMaxRowsCount, (int)Math.Ceiling((double)iButtons.Count/iMaxColumnsCount));

                SSize vstYDistance;
                vstYDistance = new SSize();
                if (iMaxColumnsCount > 1)
                {
                    vstYDistance.Width = Math.Max(0, Math.Floor((iWidth - (iMaxColumnsCount*iQuestionPageSkinSizes.AnswerButtonSize.Width))/(iMaxColumnsCount - 1)));
                }
                else
                {
                    vstYDistance.Width = 0;
                }
                vstYDistance.Width = Math.Min(vstYDistance.Width, iQuestionPageSkinSizes.AnswerButtonMaxDistance.Width);
                
                if (iMaxRowsCount > 1)
                {
                    vstYDistance.Height = Math.Max(0, Math.Floor((iHeight - (iMaxRowsCount*iQuestionPageSkinSizes.AnswerButtonSize.Height))/(iMaxRowsCount - 1)));
                }
                else
                {
                    vstYDistance.Height = 0;
                }
                vstYDistance.Height = Math.Min(vstYDistance.Height, iQuestionPageSkinSizes.AnswerButtonMaxDistance.Height);

                var vstPeriod = new SSize(iQuestionPageSkinSizes.AnswerButtonSize.Width + vstYDistance.Width, iQuestionPageSkinSizes.AnswerButtonSize.Height + vstYDistance.Height);
                var vstMargin = new SSize(Math.Floor((iWidth - (vstPeriod.Width*iMaxColumnsCount - vstYDistance.Width))/2), Math.Floor((iHeight - (vstPeriod.Height*vintRowsCount - vstYDistance.Height))/2));
                // With AlignOnTop the grid starts at the top edge. Horizontal centring still
                // applies.
                if (iQuestionPageSkinSizes.AlignOnTop)
                {
                    vstMargin.Height = 0;
                }

                // Pixels by which the full grid is larger than the area, positive only when the
                // buttons do not fit with the computed spacing. Each pixel is taken back by making
                // one button, or one gap, 1 px smaller. For example, 4 buttons of 100 in 398 px
                // with no gap give an overshoot of 2, so 2 buttons become 99 px wide.
                int vintHeightTeleCount = (int)(vstPeriod.Height*iMaxRowsCount - vstYDistance.Height - iHeight);
                int vintWidthTeleCount = (int)(vstPeriod.Width*iMaxColumnsCount - vstYDistance.Width - iWidth);

                double vdblTop = 0;
                int vintIndex = 0;

                for (int vintRowIndex = 0; vintRowIndex < iMaxRowsCount; vintRowIndex++)
                {
                    double vdblLeft = 0;
                    double vdblCurrentHeight = iQuestionPageSkinSizes.AnswerButtonSize.Height;
                    if (vintHeightTeleCount > 0)
                    {
                        if (vstYDistance.Height==0)
                        {
                            vdblCurrentHeight --;
                        }
                        vintHeightTeleCount--;
                    }

                    for (int vintColumnIndex = 0; vintColumnIndex < iMaxColumnsCount; vintColumnIndex++)
                    {
                        vintIndex = vintColumnIndex + vintRowIndex*iMaxColumnsCount;
                        // Stops at the last button. Because vintIndex is then at or past the
                        // count, the row loop ends too.
                        if (vintIndex >= iButtons.Count)
                        {
                            break;
                        }

                        double vdblCurrentWidth = iQuestionPageSkinSizes.AnswerButtonSize.Width;
                        // The width counter is not reset for each row. It runs down once for each
                        // button it shortens, across the whole grid.
                        if (vintWidthTeleCount > 0)
                        {
                            if (vstYDistance.Width == 0)
                            {
                                vdblCurrentWidth--;
                            }
                            vintWidthTeleCount--;
                        }

                        SRect vstRect = new SRect(vstMargin.Width + vdblLeft, vstMargin.Height + vdblTop, vdblCurrentWidth, vdblCurrentHeight);

                        var vclsButtonInfo = iButtons[vintIndex];
                        vlstUnarrangedButtons.Remove(vclsButtonInfo);
                        vclsButtonInfo.Button.SizeAndPositionSet(vstRect);
                        vclsButtonInfo.Button.Resize(vstRect.Width, vstRect.Height);
                        // Placing a button enables it again after DataRefresh disabled it. The
                        // container's own Enabled flag is set separately.
                        vclsButtonInfo.Button.Enabled = true;

                        // Border width and corner radii are applied again on every layout from the
                        // current sizes, so size changes reach existing borders.
                        var vclsBorderSettings = vclsButtonInfo.Border.SettingsGet();
                        vclsBorderSettings.BorderWidth = iQuestionPageSkinSizes.AnswerButtonBorderThickness;
                        vclsBorderSettings.RadiusX = iQuestionPageSkinSizes.AnswerButtonCornerRadius.Width;
                        vclsBorderSettings.RadiusY = iQuestionPageSkinSizes.AnswerButtonCornerRadius.Height;
                        vclsButtonInfo.Border.SettingsApply(vclsBorderSettings);

                        vclsButtonInfo.Border.SizeAndPositionSet(vstRect);

                        vdblLeft += vdblCurrentWidth + vstYDistance.Width;
                        // When gaps are non-zero, the overshoot is taken from the gap after a
                        // button instead of from the button's width.
                        if (vintWidthTeleCount > 0 && vstYDistance.Width > 0)
                        {
                            vdblLeft --;
                            vintWidthTeleCount --;
                        }
                    }

                    if (vintIndex >= iButtons.Count)
                    {
                        break;
                    }

                    vdblTop += vdblCurrentHeight + vstYDistance.Height;
                    if (vintHeightTeleCount > 0 && vstYDistance.Height > 0)
                    {
                        vdblTop--;
                        vintHeightTeleCount--;
                    }
                }

                // Any entry in the list that the loops did not reach gets no rectangle and is
                // hidden.
                foreach (var vclsButtonInfo in vlstUnarrangedButtons)
                {
                    vclsButtonInfo.Button.Visible = false;
                    vclsButtonInfo.Border.IsVisible = false;
                }
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// iCount is the number of grid slots. Entries without an answer are hidden. The rest are
        /// sorted by slot, and each required answer whose slot is iCount or more trades slots with
        /// a random non-required answer that is visible, each such answer used at most once. For
        /// example, with iCount 6, a required answer at slot 8 and optional answers at 1 and 4:
        /// picking 4 moves the required answer to 4 and the optional one to 8, where it is hidden.
        /// These swaps rewrite Position, so they carry into the next DataRefresh.
        /// </summary>
        private List<SButtonInfo> ButtonsPrepare(int iCount, List<SButtonInfo> iButtons)
        {
            List<SButtonInfo> outValue = null;

            try
            {
                outValue = new List<SButtonInfo>();

                List<SButtonInfo> vlstUnpositionedButtons = new List<SButtonInfo>();
                foreach (var vclsButton in iButtons)
                {
                    if (vclsButton.Metadata != null)
                    {
                        vlstUnpositionedButtons.Add(vclsButton);
                    }
                    else
                    {
                        vclsButton.Button.Visible = false;
                        vclsButton.Border.IsVisible = false;
                    }
                }

                vlstUnpositionedButtons.Sort(delegate(SButtonInfo iFirstValue, SButtonInfo iSecondValue)
                {
                    // Position.Value relies on every filled entry having a slot, which DataRefresh
                    // assigns to each entry it fills.
                    return iFirstValue.Position.Value.CompareTo(iSecondValue.Position.Value);
                });

                List<SButtonInfo> vlstIncorrectlyPositionedButtons = new List<SButtonInfo>();
                List<SButtonInfo> vlstCorrectlyPositionedButtons = new List<SButtonInfo>();
                foreach (var vclsButtonInfo in vlstUnpositionedButtons)
                {
                    if (vclsButtonInfo.Metadata.IsRequired)
                    {
                        // Only required answers outside the visible slots need a swap. Required
                        // answers already visible stay where they are.
                        if (vclsButtonInfo.Position > iCount - 1)
                        {
                            vlstIncorrectlyPositionedButtons.Add(vclsButtonInfo);
                        }
                    }
                    else
                    {
                        // Only optional answers in visible slots can give up their slot, since a
                        // swap moves them out of view.
                        if (vclsButtonInfo.Position <= iCount - 1)
                        {
                            vlstCorrectlyPositionedButtons.Add(vclsButtonInfo);
                        }
                    }
                }

                foreach (var vclsIncorrectlyPositionedButton in vlstIncorrectlyPositionedButtons)
                {
                    int vintIndex = mclsRandom.Next(0, vlstCorrectlyPositionedButtons.Count);
                    var vclsCorrectButton = vlstCorrectlyPositionedButtons[vintIndex];
                    int vintTempPosition = vclsIncorrectlyPositionedButton.Position.Value;
                    vclsIncorrectlyPositionedButton.Position = vclsCorrectButton.Position;
                    vclsCorrectButton.Position = vintTempPosition;
                    vlstCorrectlyPositionedButtons.RemoveAt(vintIndex);
                }

                // Only in design-time mode: the required answer found last in slot order trades
                // slots with the one at slot 0, so it shows at the top-left.
                if (CApplication.RuntimeMode == RuntimeModesEnum.DesignTime)
                {
                    if (vlstUnpositionedButtons.Count > 0)
                    {
                        SButtonInfo vclsRequiredButtonInfo = null;
                        SButtonInfo vclsZeroPositionedButtonInfo = null;
                        foreach (var vclsUnpositionedButton in vlstUnpositionedButtons)
                        {
                            if (vclsUnpositionedButton.Position.Value == 0)
                            {
                                vclsZeroPositionedButtonInfo = vclsUnpositionedButton;
                            }

                            if (vclsUnpositionedButton.Metadata.IsRequired)
                            {
                                vclsRequiredButtonInfo = vclsUnpositionedButton;
                            }
                        }
                        vclsZeroPositionedButtonInfo.Position = vclsRequiredButtonInfo.Position;
                        vclsRequiredButtonInfo.Position = 0;
                    }
                }

                // Slots below iCount are shown and returned; the others are hidden. The result is
                // sorted again because the swaps changed slots, and ButtonsArrange takes list
                // order as grid order.
                foreach (var vclsUnpositionedButton in vlstUnpositionedButtons)
                {
                    if (vclsUnpositionedButton.Position <= iCount - 1)
                    {
                        outValue.Add(vclsUnpositionedButton);
                        vclsUnpositionedButton.Button.Visible = true;
                        vclsUnpositionedButton.Border.IsVisible = true;
                    }
                    else
                    {
                        vclsUnpositionedButton.Button.Visible = false;
                        vclsUnpositionedButton.Border.IsVisible = false;
                    }
                }

                outValue.Sort(delegate(SButtonInfo iFirstValue, SButtonInfo iSecondValue)
                {
                    return iFirstValue.Position.Value.CompareTo(iSecondValue.Position.Value);
                });
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }

            return outValue;
        }

        /// <summary>
        /// Forwards an error from any child container, button, border or animation to the exception
        /// service, handled as an error of this control without isolation.
        /// </summary>
        private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
        {
            try
            {
                CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// Disposes both whole-control animations, then each entry's animation, button and border
        /// in both lists, then both containers. The fields for the animations and containers are
        /// set to null afterwards.
        /// </summary>
        void IChildObjectsDisposeMethod.ChildObjectsDispose()
        {
            try
            {
                CExceptionService.ObjectDispose(mclsHideAnimation, true);
                mclsHideAnimation = null;
                CExceptionService.ObjectDispose(mclsAnimation, true);
                mclsAnimation = null;

                if (mlstCurrentButtons != null)
                {
                    foreach (var vclsButtonInfo in mlstCurrentButtons)
                    {
                        CExceptionService.ObjectDispose(vclsButtonInfo.Animation, true);
                        CExceptionService.ObjectDispose(vclsButtonInfo.Button, true);
                        CExceptionService.ObjectDispose(vclsButtonInfo.Border, true);
                    }
                }
                if (mlstPreviousButtons != null)
                {
                    
                    foreach (var vclsButtonInfo in mlstPreviousButtons)
                    {
                        CExceptionService.ObjectDispose(vclsButtonInfo.Animation, true);
                        CExceptionService.ObjectDispose(vclsButtonInfo.Button, true);
                        CExceptionService.ObjectDispose(vclsButtonInfo.Border, true);
                    }
                }
                CExceptionService.ObjectDispose(mclsCurrentButtonsContainer, true);
                mclsCurrentButtonsContainer = null;
                CExceptionService.ObjectDispose(mclsPreviousButtonsContainer, true);
                mclsPreviousButtonsContainer = null;
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// Fades the whole control out over ANSWER_BUTTONS_CHANGE_ANIMATION_DURATION, restarting
        /// the fade if it is running. Its finish handler raises the hide-finished event.
        /// </summary>
        public override void AnimatedHide()
        {
            try
            {
                if (mclsHideAnimation.IsStarted)
                {
                    mclsHideAnimation.Stop();
                }
                mclsHideAnimation.Start((IAnimatable)Control, CConst.ANSWER_BUTTONS_CHANGE_ANIMATION_DURATION, 0, 1, false, 1);
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }
        }

        /// <summary>
        /// Both IsFixed checks return false, and FixedWidthGet and FixedHeightGet return 0.
        /// </summary>
        public override bool IsFixedWidth()
        {
            bool outValue = false;

            try
            {
                outValue = false;
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }

            return outValue;
        }

        public override bool IsFixedHeight()
        {
            bool outValue = false;

            try
            {
                outValue = false;
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }

            return outValue;
        }

        public override double FixedWidthGet()
        {
            double outValue = 0;

            try
            {

            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }

            return outValue;
        }

        public override double FixedHeightGet(double iWidth)
        {
            double outValue = 0;

            try
            {
                
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }

            return outValue;
        }

        /// <summary>
        /// The minimum size is one answer button, read from the size provider on each call.
        /// </summary>
        public override double MinWidthGet()
        {
            double outValue = 0;

            try
            {
                outValue = CSizeProvider.QuestionPageSkinSizes2Get().AnswerButtonSize.Width;
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }

            return outValue;
        }

        /// <summary>
        /// The result does not depend on iWidth.
        /// </summary>
        public override double MinHeightGet(double iWidth)
        {
            double outValue = 0;

            try
            {
                outValue = CSizeProvider.QuestionPageSkinSizes2Get().AnswerButtonSize.Height;
            }
            catch (Exception exc)
            {
                CExceptionService.MethodExceptionHandle(this, exc);
            }

            return outValue;
        }
    }
}
