/*
 * Lays out a pool of answer-variant buttons in a grid, each with a rounded-rect border beneath it
 * that gives press feedback and highlight flashes. DataRefresh fills pooled slots with the new
 * variants, gives a random position to each variant that has none, and clears the cached size; the
 * next Resize then runs InternalResize, which works out the grid, places the variants in position
 * order, lets required variants that did not fit displace optional ones, centres the used block
 * and shows or hides each slot. Taps raise OnVariantClick, state changes fade the border, and
 * VariantHighlight flashes it. The slot list and the two lookup maps, keyed by button and by
 * animation, are shared by all these paths and must stay consistent.
 */
using GalroRio;
using AIPortableService2;
using SolneDex;
using PGDictionaryPage3;
using GarviViaCommonLogic1;
using GarviViaCommonLogicDecl1;
using PGPortableUISettingsProvider2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using XALabel1;
using XAButton1;
using XARoundedRect1;

namespace PGXamarinDictionaryPageSkin4
{
public class UCAnswerVariantsSkin : CContainer, IChildObjectsDisposeMethod, IControlSizeLogic
{
/// <summary>
/// Receives the SAnswerVariant that was attached to the tapped button by the last DataRefresh.
/// </summary>
public delegate void VariantClickDelegate(SAnswerVariant iVariant);

/// <summary>
/// Length of the fade from the border's current opacity to 0 when a press ends.
/// </summary>
private static TimeSpan BUTTON_BORDER_HIDE_ANIMATION_DURATION = TimeSpan.FromMilliseconds(200);
/// <summary>
/// Length of one 0-to-1 pass of the highlight flash started by VariantHighlight.
/// </summary>
private static TimeSpan BUTTON_HIGHLIGHT_ANIMATION_DURATION = TimeSpan.FromMilliseconds(500);

/// <summary>
/// Passed to the animation as its repeat count for the highlight flash, together with the reverse
/// flag.
/// </summary>
private const long BUTTON_HIGHLIGHT_ANIMATION_REPEAT_COUNT = 3;

/// <summary>
/// Raised only from Button_OnButtonTap, through OnVariantClickInvoke, for a slot that is still in
/// the pool.
/// </summary>
public event VariantClickDelegate OnVariantClick;

/// <summary>
/// The caller's list, kept by reference; DataRefresh writes random positions into its items.
/// </summary>
private List<SAnswerVariant> mlstData;
/// <summary>
/// Last size laid out. Null forces the next Resize to lay out again, whatever size it receives.
/// </summary>
private SSize? mclsSize;
/// <summary>
/// The slot pool, index-aligned with the data during DataRefresh and re-sorted by position on every
/// layout.
/// </summary>
private List<SVariantInfo> mlstVariants;
/// <summary>
/// Lets button event handlers find their slot. A button must be added here before it can raise
/// events, or the lookup in the handlers throws.
/// </summary>
private Dictionary<UCButton, SVariantInfo> mdicVariantInfoByButton;
/// <summary>
/// Lets the shared animation callback find which border to fade. Holds only the current animation
/// of each slot.
/// </summary>
private Dictionary<CAnimation, SVariantInfo> mdicVariantInfoByAnimation;

/// <summary>
/// One generator shared by position assignment in DataRefresh and the random swap order in
/// InternalResize.
/// </summary>
private Random mclsRandom;

/// <summary>
/// Creates only the empty pool and maps. No buttons exist until the first DataRefresh call with
/// data.
/// </summary>
public UCAnswerVariantsSkin() : base(new object[0])
{
    // Every method here has the same shape: BeforeBodyProcess, the body inside a try, any caught
    // exception stored in a local instead of being thrown here, and AfterBodyProcess with the
    // method's arguments.
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, typeof(UCAnswerVariantsSkin),
            "UCAnswerVariantsSkin()", ref excHandle);
        mclsRandom = new Random();
        mlstVariants = new List<SVariantInfo>();
        mdicVariantInfoByButton = new Dictionary<UCButton, SVariantInfo>();
        mdicVariantInfoByAnimation = new Dictionary<CAnimation, SVariantInfo>();
    } 
    catch (Exception exc) 
    {
        excToHandle = exc;
    }
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Constructor, this, excToHandle, excHandle, null, excComposite);
}

/// <summary>
/// Called only from Button_OnButtonTap, after the tapped slot has been checked against the pool.
/// </summary>
private void OnVariantClickInvoke(SAnswerVariant iVariant)
{
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonCall, this, typeof(UCAnswerVariantsSkin),
            "OnVariantClickInvoke(PGDictionaryPage3.SAnswerVariant)", ref excHandle);
        // With no subscribers, a tap does nothing beyond the surrounding bookkeeping.
        if (OnVariantClick != null)
        {
            // Exceptions from host handlers are collected into the composite error, not thrown
            // back into the button's tap handling.
            CExceptionService.CodeInCompositeErrorExecute(() =>
            {
                OnVariantClick.Invoke(iVariant);
            });
        }
    } 
    catch (Exception exc) 
    {
        excToHandle = exc;
    }
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonCall, this, excToHandle, excHandle,
        new object[,] { { "iVariant", iVariant } }, excComposite);
}

/// <summary>
/// Shared callback for every slot animation. It writes the value the animation reports for each
/// step straight into the border opacity. The remaining parameters are only passed on to
/// AfterBodyProcess.
/// </summary>
private void ButtonAnimation_OnAnimationProcess(CAnimation iSender, IAnimatable iOwner, double iValue, TimeSpan iElapsedTime,
    bool iIsReverse, long iCurrentRepeatCount)
{
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsyncCall, this, typeof(UCAnswerVariantsSkin),
            "ButtonAnimation_OnAnimationProcess(SolneDex.CAnimation, Xamarin.Forms.IAnimatable, System.Double, System.TimeSpan, System.Boolean, System.Int64)",
            ref excHandle);
        // Animation values drive the border opacity. The sender must still be in the map;
        // animations are removed from it when their slot is refreshed.
        mdicVariantInfoByAnimation[iSender].Border.Opacity = iValue;
    } 
    catch (Exception exc) 
    {
        excToHandle = exc;
    }
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsyncCall, this, excToHandle, excHandle,
        new object[,] { { "iSender", iSender }, { "iOwner", iOwner }, { "iValue", iValue }, { "iElapsedTime", iElapsedTime },
        { "iIsReverse", iIsReverse }, { "iCurrentRepeatCount", iCurrentRepeatCount } }, excComposite);
}

/// <summary>
/// Builds one slot: a border and a button appended to iContainer in that order, with the button
/// hidden until InternalResize places it. Metadata and Animation stay unset; DataRefresh fills them
/// and registers the slot in the button map.
/// </summary>
private SVariantInfo ButtonCreate(CContainer iContainer)
{
    SVariantInfo rstrReturn = null;
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonCall, this, typeof(UCAnswerVariantsSkin),
            "ButtonCreate(AIPortableService2.CContainer)", ref excHandle);

        SDictionaryPageSkinSizes szsSizes = CSizeProvider.DictionaryPageSkinSizes2Get();

        rstrReturn = new SVariantInfo();

        // The border starts hidden and ignores input, so taps reach the button above it; it is
        // added first and therefore lies below the button.
        rstrReturn.Border = new UCRoundedRect();
        rstrReturn.Border.OnErrorOccurred += Handler_OnErrorOccurred;
        rstrReturn.Border.Opacity = 0.0;
        rstrReturn.Border.IsVisible = false;
        rstrReturn.Border.InputTransparentSet(true);

        // Starts from default border settings. DataRefresh later sets the colour, and
        // InternalResize sets the width and radii.
        SRoundedRectSettings clsBorderSettings = new SRoundedRectSettings();

        rstrReturn.Border.SettingsApply(clsBorderSettings);

        iContainer.ChildAppend(rstrReturn.Border);

        SButtonSettings sbsSkinManager = new SButtonSettings();
        // The button's look comes from a skin manager named by assembly and type name strings, not
        // from a direct reference.
        sbsSkinManager.ButtonType = ButtonTypesEnum.Multi;
        sbsSkinManager.IsEnabled = true;
        sbsSkinManager.SkinManager =
            new SDynamicReference("PGXamarinDictionaryPageSkin4", "PGXamarinDictionaryPageSkin4.CVariantButtonSkinManager", null);

        rstrReturn.Button = new UCButton();
        rstrReturn.Button.Visible = false;
        rstrReturn.Button.OnErrorOccurred += Handler_OnErrorOccurred;
        // Both handlers find the slot through mdicVariantInfoByButton, so the caller must add the
        // button to that map right after this method returns.
        rstrReturn.Button.OnButtonTap += Button_OnButtonTap;
        rstrReturn.Button.OnStateChange += Button_OnStateChange;

        rstrReturn.Button.SettingsApply(sbsSkinManager);

        iContainer.ChildAppend(rstrReturn.Button.Control);
    } 
    catch (Exception exc) 
    {
        excComposite = CExceptionService.MethodExceptionCreate(this, exc);
    } 
    finally
    {
        try
        {
            excHandle = CExceptionService.CompositeExceptionOpen();
            try
            {
                // A partly built slot is disposed on failure, so no control is left half added to
                // the container.
                if (excComposite != null && rstrReturn != null)
                {
                    CExceptionService.ObjectDispose(rstrReturn.Button, true);
                    CExceptionService.ObjectDispose(rstrReturn.Border, true);
                }
            }
            catch (Exception exc)
            {
                CExceptionService.CompositeExceptionElementAdd(excHandle, exc);
            }
        }
        catch (Exception exc)
        {
            excToHandle = exc;
        }
        CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.CommonCall, this, excComposite, excHandle, excToHandle,
            new object[,] { { "iContainer", iContainer } });
    }

    return rstrReturn;
}

/// <summary>
/// Only the five listed states have an effect; any other state value leaves the border unchanged.
/// </summary>
private void Button_OnStateChange(UCButton iSender, ButtonStatesEnum iState, bool iIsToggled)
{
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsyncCall, this, typeof(UCAnswerVariantsSkin),
            "Button_OnStateChange(XAButton1.UCButton, AIPortableService2.ButtonStatesEnum, System.Boolean)", ref excHandle);

        // The map holds every button ever created. Only buttons that are still in mlstVariants
        // react; a button dropped after a failed refresh is ignored.
        SVariantInfo infVariant = mdicVariantInfoByButton[iSender];

        if (mlstVariants.Contains(infVariant))
        {
            switch (iState)
            {
                case ButtonStatesEnum.Enabled:
                case ButtonStatesEnum.Disabled:
                case ButtonStatesEnum.Normal:
                    // When the press ends, the border fades from its current opacity to 0 instead
                    // of vanishing. While pressed or highlighted the border stays fully shown.
                    if (infVariant.Animation != null)
                    {
                        if (infVariant.Animation.IsStarted)
                            infVariant.Animation.Stop();
                        // A border already at 0 gets no fade. Example: released while at 1.0, the
                        // border fades 1.0 to 0 over 200 ms; released halfway through a highlight
                        // at 0.4, it fades 0.4 to 0.
                        if (infVariant.Border.Opacity > 0.0)
                            infVariant.Animation.Start(infVariant.Border, BUTTON_BORDER_HIDE_ANIMATION_DURATION,
                                infVariant.Border.Opacity, 0.0, false, 1);
                    }
                    break;
                case ButtonStatesEnum.Highlighted:
                case ButtonStatesEnum.Pressed:
                    // Stops a running fade or highlight flash first, so the callback does not
                    // overwrite the full opacity set next.
                    if (infVariant.Animation != null && infVariant.Animation.IsStarted)
                        infVariant.Animation.Stop();
                    infVariant.Border.Opacity = 1.0;
                    break;
            }
        }
    } 
    catch (Exception exc) 
    {
        excToHandle = exc;
    }
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsyncCall, this, excToHandle, excHandle,
        new object[,] { { "iSender", iSender }, { "iState", iState }, { "iIsToggled", iIsToggled } }, excComposite);
}

/// <summary>
/// Maps the tapped button to its slot and passes that slot's current Metadata to the event.
/// </summary>
private void Button_OnButtonTap(UCButton iSender)
{
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsyncCall, this, typeof(UCAnswerVariantsSkin),
            "Button_OnButtonTap(XAButton1.UCButton)", ref excHandle);

        SVariantInfo infVariant = mdicVariantInfoByButton[iSender];

        if (mlstVariants.Contains(infVariant))
        {
            OnVariantClickInvoke(infVariant.Metadata);
        }
    } 
    catch (Exception exc) 
    {
        excToHandle = exc;
    }
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsyncCall, this, excToHandle, excHandle,
        new object[,] { { "iSender", iSender } }, excComposite);
}

/// <summary>
/// Binds a new list of variants to the pooled slots by index: item i goes to slot i, and new slots
/// are created only when the data outnumbers the pool. Layout is deferred to the next Resize.
/// </summary>
public void DataRefresh(List<SAnswerVariant> iData)
{
    // Declared outside the try so the finally block can reach the slot that was being filled when
    // an exception occurred.
    SVariantInfo infVariant = null;
    Exception excComposite = null;
    // Here excToHandle holds the wrapped body error and excComposite an error from the cleanup
    // block; both go to AfterFinalizerProcess.
    CException excToHandle = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, typeof(UCAnswerVariantsSkin),
            "DataRefresh(System.Collections.Generic.List<PGDictionaryPage3.SAnswerVariant>)", ref excHandle);

        // Buttons, borders and animations are pooled and reused across refreshes. Leftover slots
        // keep a null Metadata and are hidden at the next layout.
        mlstData = iData;
        mclsSize = null;

        // Resets every pooled slot, used or not, before any is refilled.
        foreach (SVariantInfo infItem in mlstVariants)
        {
            if (infItem.Animation != null)
            {
                // Each refresh gives every used slot a new animation, so the old animation is
                // disposed and unmapped first to avoid stale entries in
                // mdicVariantInfoByAnimation.
                CExceptionService.ObjectDispose(infItem.Animation, false);
                mdicVariantInfoByAnimation.Remove(infItem.Animation);
                infItem.Animation = null;
            }
            // Disabled until InternalResize enables the slots it actually places.
            infItem.Button.Enabled = false;
            infItem.Metadata = null;
            infItem.RowIndex = null;
            infItem.ColumnIndex = null;
            infItem.IsLong = null;
            // Clears any opacity left by a press or highlight on the previous data.
            infItem.Border.Opacity = 0.0;
        }

        // With null or empty data every slot stays reset, so the next layout hides and disables
        // all of them.
        if (mlstData != null && mlstData.Count > 0)
        {
            SDictionaryPageSkinSizes szsSizes = CSizeProvider.DictionaryPageSkinSizes2Get();

            int intIndex = 0;
            HashSet<int> hstPositions = new HashSet<int>();
            List<SVariantInfo> lstUnknownPosition = new List<SVariantInfo>();
            List<SVariantInfo> lstVariants = new List<SVariantInfo>();

            foreach (SAnswerVariant elmItem in mlstData)
            {
                // The pool only grows. A new slot is registered in both the button map and the
                // list before it is used.
                if (intIndex > mlstVariants.Count - 1)
                {
                    infVariant = ButtonCreate(this);
                    mdicVariantInfoByButton.Add(infVariant.Button, infVariant);
                    mlstVariants.Add(infVariant);
                }
                else
                    infVariant = mlstVariants[intIndex];
                intIndex++;

                // Explicit positions are collected as claimed. Positions assigned by an earlier
                // refresh are kept on the caller's objects, so reusing the same objects keeps that
                // earlier order.
                if (elmItem.Position != null)
                    hstPositions.Add(elmItem.Position.Value);
                else
                    lstUnknownPosition.Add(infVariant);
                infVariant.Metadata = elmItem;

                // The caption must be set before layout, because InternalResize measures the
                // button's minimum width to decide whether the variant is long.
                infVariant.Button.ContentRefresh(infVariant.Metadata.Caption);

                SRoundedRectSettings clsBorderSettings = infVariant.Border.SettingsGet();

                SDictionaryPageColors clsColors = CColorProvider.DictionaryPageColors2Get();

                uint intBorderColor;

                // The border colour depends on the variant type, and any type not listed uses the
                // unknown colour.
                if (infVariant.Metadata.VariantType == AnswerButtonTypesEnum.TestGrammarError)
                    intBorderColor = clsColors.TestGrammarErrorAnswerVariantBorder;
                else if (infVariant.Metadata.VariantType == AnswerButtonTypesEnum.TestLexicError)
                    intBorderColor = clsColors.TestLexicErrorAnswerVariantBorder;
                else if (infVariant.Metadata.VariantType == AnswerButtonTypesEnum.TestEvveVo)
                    intBorderColor = clsColors.TestEvveVoVariantBorder;
                else
                    intBorderColor = clsColors.TestUnknownAnswerVariantBorder;

                // Settings are reapplied only when the colour differs, which saves a redraw for
                // reused slots.
                if (clsBorderSettings.BorderColor.ToUint() != intBorderColor)
                {
                    clsBorderSettings.BorderColor = Color.FromUint(intBorderColor);
                    infVariant.Border.SettingsApply(clsBorderSettings);
                }

                // Each slot in use gets a fresh animation, mapped so the shared callback can find
                // its border.
                infVariant.Animation = new CAnimation();
                infVariant.Animation.OnErrorOccurred += Handler_OnErrorOccurred;
                infVariant.Animation.OnAnimationProcess += ButtonAnimation_OnAnimationProcess;
                mdicVariantInfoByAnimation.Add(infVariant.Animation, infVariant);

                lstVariants.Add(infVariant);
            }

            // Fills each position slot 0..N-1 not claimed by an explicit Position with a randomly
            // chosen unpositioned variant. This only works if explicit positions are distinct and
            // lie within 0..N-1; otherwise there are fewer free slots than unpositioned variants
            // and some keep a null Position. If there are more free slots than unpositioned
            // variants, Next(0, 0) returns 0 and indexing the empty list throws.
            for (int intIndexPosition = 0; intIndexPosition <= lstVariants.Count - 1; intIndexPosition++)
            {
                if (hstPositions.Contains(intIndexPosition) == false)
                {
                    int intRemoveIndex = mclsRandom.Next(0, lstUnknownPosition.Count);
                    lstUnknownPosition[intRemoveIndex].Metadata.Position = intIndexPosition;
                    lstUnknownPosition.RemoveAt(intRemoveIndex);
                } 
            }
        }
    }
    catch (Exception exc) 
    {
        excToHandle = CExceptionService.MethodExceptionCreate(this, exc);
    }
    finally
    {
        try
        {
            excHandle = CExceptionService.CompositeExceptionOpen();
            try
            {
                // On failure the slot that was being filled is removed entirely, so the pool and
                // the maps do not keep a half-set-up entry.
                if (excToHandle != null && infVariant != null)
                {
                    if (infVariant.Animation != null)
                    {
                        mdicVariantInfoByAnimation.Remove(infVariant.Animation);
                        infVariant.Animation.Dispose();
                    }
                    if (infVariant.Border != null)
                    {
                        ChildRemove(infVariant.Border);
                        infVariant.Border.Dispose();
                    }
                    if (infVariant.Button != null)
                    {
                        ChildRemove(infVariant.Button);
                        mdicVariantInfoByButton.Remove(infVariant.Button);
                        mlstVariants.Remove(infVariant);

                        infVariant.Button.Dispose();
                    }
                }
            }
            catch (Exception exc)
            {
                CExceptionService.CompositeExceptionElementAdd(excHandle, exc);
            }
        }
        catch (Exception exc)
        {
            excComposite = exc;
        }
        CExceptionService.AfterFinalizerProcess(MethodErrorHandleTypesEnum.PublicCall, this, excToHandle, excHandle, excComposite,
            new object[,] { { "iData", iData } });
    }
}

/// <summary>
/// Linear scan for the first slot with data whose caption equals iVariantCaption. Returns null when
/// none matches, and slots without data are skipped.
/// </summary>
private SVariantInfo VariantInfoSearch(List<SVariantInfo> iVariants, string iVariantCaption)
{
    SVariantInfo infReturn = null;
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonCall, this, typeof(UCAnswerVariantsSkin),
            "VariantInfoSearch(System.Collections.Generic.List<PGXamarinDictionaryPageSkin4.SVariantInfo>, System.String)", ref excHandle);

        foreach (SVariantInfo elmItem in iVariants)
        {
            if (elmItem.Metadata != null && elmItem.Metadata.Caption == iVariantCaption)
            {
                infReturn = elmItem;
                break;
            }
        }
    } 
    catch (Exception exc) 
    {
        excToHandle = exc;
    } 
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonCall, this, excToHandle, excHandle,
        new object[,] { { "iVariants", iVariants }, { "iVariantCaption", iVariantCaption } }, excComposite);

    return infReturn;
}

/// <summary>
/// Example: Resize(300, 200) twice in a row lays out once. After DataRefresh the same size lays out
/// again, because mclsSize was cleared.
/// </summary>
public override void Resize(double iWidth, double iHeight)
{
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, typeof(UCAnswerVariantsSkin),
            "Resize(System.Double, System.Double)", ref excHandle);

        SSize sszSize = new SSize(iWidth, iHeight);

        // The layout only runs when the size changes. DataRefresh clears mclsSize so the next
        // Resize lays out the new data.
        if (mclsSize == null || mclsSize.Value != sszSize)
        {
            mclsSize = sszSize;

            InternalResize(mclsSize.Value);
        }
    } 
    catch (Exception exc) 
    {
        excToHandle = exc;
    } 
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, excToHandle, excHandle,
        new object[,] { { "iWidth", iWidth }, { "iHeight", iHeight } }, excComposite);
}

/// <summary>
/// Lays out in stages: grid size and cell size, long or short for each variant, row-major placement
/// in position order, swaps for required variants that did not fit, then gaps, centring, and
/// showing or hiding each slot.
/// </summary>
private void InternalResize(SSize iSize)
{
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonCall, this, typeof(UCAnswerVariantsSkin),
            "InternalResize(AIPortableService2.SSize)", ref excHandle);

        SDictionaryPageSkinSizes szsSkinSizes = CSizeProvider.DictionaryPageSkinSizes2Get();

        SDictionaryPageColors clsColors = CColorProvider.DictionaryPageColors2Get();

        // Both counts cap the grid. If either is 0, no cell is visited and every slot ends up
        // hidden.
        int intColumnsMaxCount = MaxColumnsGet(iSize.Width, szsSkinSizes);
        int intRowsMaxCount = MaxRowsGet(iSize.Height, szsSkinSizes);

        // Cell width for n columns when gaps are at their minimum: n*w + (n-1)*gap = width, so w =
        // floor((width+gap)/n) - gap. Example: width 330, gap 10, 3 columns gives floor(340/3) -
        // 10 = 103. If MaxColumnsGet returns 0, the division gives infinity.
        double dblVariantWidth = Math.Floor(
            (iSize.Width + szsSkinSizes.TestAnswerVariantsMinDistance.Width) / intColumnsMaxCount)
            - szsSkinSizes.TestAnswerVariantsMinDistance.Width;

        // The cell never grows past the maximum variant size; the spare width goes into the gaps
        // and the centring offset.
        if (dblVariantWidth > szsSkinSizes.TestAnswerVariantMaxSize.Width)
            dblVariantWidth = szsSkinSizes.TestAnswerVariantMaxSize.Width;

        // Same formula for rows. Example: height 110, gap 10, 2 rows gives floor(120/2) - 10 = 50.
        double dblVariantHeight = Math.Floor(
            (iSize.Height + szsSkinSizes.TestAnswerVariantsMinDistance.Height) / intRowsMaxCount)
            - szsSkinSizes.TestAnswerVariantsMinDistance.Height;

        if (dblVariantHeight > szsSkinSizes.TestAnswerVariantMaxSize.Height)
            dblVariantHeight = szsSkinSizes.TestAnswerVariantMaxSize.Height;

        foreach (SVariantInfo elmItem in mlstVariants)
        {
            if (elmItem.Metadata != null)
            {
                // IsLong is decided once per DataRefresh; DataRefresh resets it to null. A later
                // resize keeps the earlier decision even if the column width changes.
                if (elmItem.IsLong == null)
                {
                    // A caption is long when the button's minimum width reaches the cell width,
                    // and it then spans two cells.
                    if (elmItem.Button.MinWidthGet() >= dblVariantWidth)
                        elmItem.IsLong = true;
                    else
                        elmItem.IsLong = false;
                } 
                // Cells are cleared on every layout, so placement starts fresh each time.
                elmItem.RowIndex = null;
                elmItem.ColumnIndex = null;
            }
        }

        // Variants without Metadata sort to the end, so the placement loop can stop at the first
        // one it meets. Every variant with Metadata must already have a Position here; DataRefresh
        // assigns the missing ones, and a null Position would throw at Value.
        mlstVariants.Sort((iFirstValue, iSecondValue) =>
        {
            int intReturn = 0;
            if (iFirstValue.Metadata == null)
                intReturn = 1;
            else if (iSecondValue.Metadata == null)
                intReturn = -1;
            else
                intReturn = iFirstValue.Metadata.Position.Value.CompareTo(iSecondValue.Metadata.Position.Value);
            return intReturn;
        });

        bool blnBreakPositionCycle = false;
        int intMaxRowIndex = 0;
        int intMaxColumnIndex = 0;

        // A copy in sorted order, so placement can remove entries without changing the pool.
        List<SVariantInfo> lstUnPositioned = new List<SVariantInfo>(this.mlstVariants);
        List<SVariantInfo> lstPositioned = new List<SVariantInfo>();

        // Cells are filled row by row, left to right. Example with 3 columns and variants A, B, C
        // (long), D: row 0 gets A, B and then D, because C cannot start in the last column. C then
        // takes columns 0 and 1 of row 1.
        for (int intRowIndex = 0; intRowIndex <= intRowsMaxCount - 1; intRowIndex++)
        {
            for (int intColumnIndex = 0; intColumnIndex <= intColumnsMaxCount - 1; intColumnIndex++)
            {
                // Every variant is placed, so both loops end.
                if (lstUnPositioned.Count == 0)
                {
                    blnBreakPositionCycle = true;

                    break;
                }
                // Takes the first variant in position order that fits the current cell. A long
                // variant that does not fit in the last column waits, and a short one after it
                // fills the cell.
                for (int intPositionedIndex = 0; intPositionedIndex <= lstUnPositioned.Count - 1; intPositionedIndex++)
                {
                    SVariantInfo inf = lstUnPositioned[intPositionedIndex];

                    // From here to the end of the list only variants without Metadata remain, so
                    // placement ends.
                    if (inf.Metadata == null)
                    {
                        blnBreakPositionCycle = true;

                        break;
                    }

                    bool blnUnPlace = false;

                    // With a single column every variant goes in the one cell, long or not. With
                    // several columns a long variant only goes where a second column is free to
                    // its right. A short variant fits any cell.
                    if (intColumnsMaxCount == 1)
                        blnUnPlace = true;
                    else
                        if (inf.IsLong.Value == true)
                        {
                            if (intColumnIndex < (intColumnsMaxCount - 1))
                                blnUnPlace = true;
                        }
                    else
                        blnUnPlace = true;

                    if (blnUnPlace == true)
                    {
                        inf.RowIndex = intRowIndex;
                        inf.ColumnIndex = intColumnIndex;

                        if (intColumnsMaxCount > 1 & inf.IsLong.Value == true)
                        {
                            // A long variant covers the next column too, so that column is
                            // skipped. intMaxColumnIndex then counts the covered column, which
                            // keeps the centring width correct.
                            intColumnIndex = intColumnIndex + 1;
                        }

                        // After a long variant the covered column counts as used, so the gap and
                        // centring treat it as a real column.
                        intMaxColumnIndex = Math.Max(intMaxColumnIndex, intColumnIndex);
                        intMaxRowIndex = Math.Max(intMaxRowIndex, intRowIndex);

                        lstUnPositioned.Remove(inf);
                        lstPositioned.Add(inf);

                        break;
                    }
                }
                if (blnBreakPositionCycle == true)
                    break;
            }
            if (blnBreakPositionCycle == true)
                break;
        }

        // Required variants that did not fit the grid replace a randomly chosen non-required
        // variant of the same width class. If none exists, a long variant may instead take two
        // adjacent non-required variants in the same row. Otherwise it stays hidden.
        foreach (SVariantInfo inf in lstUnPositioned)
        {
            if (inf.Metadata != null)
            {
                if (inf.Metadata.IsRequired == true)
                {
                    // The swap candidates are visited in the order this helper returns. The inner
                    // loops break right after changing lstPositioned, so no enumeration continues
                    // past a change.
                    List<SVariantInfo> lstSwitch = CPolyglotCommonLogic.RandomArrangeElementsGet(mclsRandom, lstPositioned);

                    bool blnExchange = false;
                    foreach (SVariantInfo infSwitch in lstSwitch)
                    {
                        if (infSwitch.Metadata.IsRequired == false)
                        {
                            // The widths must match, so a short variant never takes a long cell or
                            // the reverse.
                            if (inf.IsLong == infSwitch.IsLong)
                            {
                                inf.RowIndex = infSwitch.RowIndex;
                                inf.ColumnIndex = infSwitch.ColumnIndex;
                                
                                // The displaced variant leaves lstPositioned with no cell, so the
                                // final pass hides and disables it.
                                infSwitch.RowIndex = null;
                                infSwitch.ColumnIndex = null;

                                lstPositioned.Add(inf);
                                lstPositioned.Remove(infSwitch);

                                blnExchange = true;

                                break;
                            }
                        }
                    }

                    if (blnExchange == false)
                    {
                        if (inf.IsLong.Value == true)
                        {
                            // Adjacent entries in lstPositioned are row-major neighbours only
                            // while no swap has reordered the list. The new variant takes the
                            // first entry's cell and is drawn two columns wide from there.
                            for (int i = 0; i <= lstPositioned.Count-2; i++)
                            {
                                SVariantInfo infSecond = lstPositioned[i];
                                SVariantInfo infThird = lstPositioned[i + 1];

                                if (infSecond.Metadata.IsRequired == false && infThird.Metadata.IsRequired == false)
                                {
                                    if (infSecond.RowIndex == infThird.RowIndex)
                                    {
                                        inf.RowIndex = infSecond.RowIndex;
                                        inf.ColumnIndex = infSecond.ColumnIndex;

                                        infSecond.RowIndex = null;
                                        infSecond.ColumnIndex = null;
                                        infThird.RowIndex = null;
                                        infThird.ColumnIndex = null;

                                        lstPositioned.Add(inf);
                                        lstPositioned.Remove(infSecond);
                                        lstPositioned.Remove(infThird);

                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // With a single used column, the gap stays 0 and the block is only centred.
        double dblBetweenColumnOffset = 0;

        if (intMaxColumnIndex > 0)
        {
            // Spreads the cells that are in use across the full width, kept between the minimum
            // and maximum gap. Example: width 330, 3 cells of 100 gives floor(30/2) = 15.
            dblBetweenColumnOffset = Math.Floor((iSize.Width - (intMaxColumnIndex + 1) * dblVariantWidth) / intMaxColumnIndex);
            if (dblBetweenColumnOffset < szsSkinSizes.TestAnswerVariantsMinDistance.Width)
                dblBetweenColumnOffset = szsSkinSizes.TestAnswerVariantsMinDistance.Width;
            else if (dblBetweenColumnOffset > szsSkinSizes.TestAnswerVariantsMaxDistance.Width)
                dblBetweenColumnOffset = szsSkinSizes.TestAnswerVariantsMaxDistance.Width;
        }

        double dblBetweenRowOffset = 0;

        if (intMaxRowIndex > 0)
        {
            // Same rule as the columns. Example: height 200, 3 rows of 50 gives floor(50/2) = 25,
            // which is then kept between the minimum and maximum row gap.
            dblBetweenRowOffset = Math.Floor((iSize.Height - (intMaxRowIndex + 1) * dblVariantHeight) / intMaxRowIndex);
            if (dblBetweenRowOffset < szsSkinSizes.TestAnswerVariantsMinDistance.Height)
                dblBetweenRowOffset = szsSkinSizes.TestAnswerVariantsMinDistance.Height;
            else if (dblBetweenRowOffset > szsSkinSizes.TestAnswerVariantsMaxDistance.Height)
                dblBetweenRowOffset = szsSkinSizes.TestAnswerVariantsMaxDistance.Height;
        }

        // Centres the used block. The offset is negative if the minimum gaps push the block past
        // the width.
        double dblHorizontalOffset = Math.Floor(0.5 * (iSize.Width - (intMaxColumnIndex + 1) * dblVariantWidth - intMaxColumnIndex * dblBetweenColumnOffset));
        // Example: width 330, 3 cells of 100 and a gap of 15 gives floor(0.5 * (330 - 300 - 30)) =
        // 0, so the block starts at the left edge.
        double dblVerticalOffset = Math.Floor(0.5 * (iSize.Height - (intMaxRowIndex + 1) * dblVariantHeight - intMaxRowIndex * dblBetweenRowOffset));

        foreach (SVariantInfo elmItem in lstPositioned)
        {
            SRect sttButtonSize = new SRect();
            // Example: column 1 with offset 0, cell 100 and gap 15 starts at 115. A long variant
            // is 2 * 100 + 15 = 215 wide and ends exactly at the right edge of the covered cell.
            sttButtonSize.Left = dblHorizontalOffset + elmItem.ColumnIndex.Value * (dblVariantWidth + dblBetweenColumnOffset);
            sttButtonSize.Top = dblVerticalOffset + elmItem.RowIndex.Value * (dblVariantHeight + dblBetweenRowOffset);
            if (intColumnsMaxCount > 1 && elmItem.IsLong.Value == true)
                sttButtonSize.Width = 2.0 * dblVariantWidth + dblBetweenColumnOffset;
            else
                sttButtonSize.Width = dblVariantWidth;
            sttButtonSize.Height = dblVariantHeight;

            elmItem.Button.SizeAndPositionSet(sttButtonSize);
            elmItem.Button.Resize(sttButtonSize.Width, sttButtonSize.Height);

            // Starts from the border's current settings and changes only the width and radii,
            // reapplied on every layout.
            SRoundedRectSettings clsRoundedRectSettings = elmItem.Border.SettingsGet();
            clsRoundedRectSettings.BorderWidth = szsSkinSizes.TestAnswerVariantBorderThickness;
            clsRoundedRectSettings.RadiusX = szsSkinSizes.TestAnswerVariantBorderRadius.Width;
            clsRoundedRectSettings.RadiusY = szsSkinSizes.TestAnswerVariantBorderRadius.Height;
            elmItem.Border.SettingsApply(clsRoundedRectSettings);

            // The border gets the same rectangle as the button, so it outlines the button exactly.
            elmItem.Border.SizeAndPositionSet(sttButtonSize);
        }

        // Visibility is switched only when it changes. Border visibility follows the button, while
        // its opacity is left to the press and highlight logic.
        foreach (SVariantInfo elmItem in lstPositioned)
        {
            if (elmItem.Button.Visible == false)
            {
                elmItem.Button.Visible = true;
                elmItem.Border.IsVisible = true;
            }
            elmItem.Button.Enabled = true;
        }

        // Anything not placed, including pooled slots with no data and variants that found no free
        // cell, is hidden and disabled, so it cannot be tapped.
        HashSet<SVariantInfo> hstPositioned = new HashSet<SVariantInfo>(lstPositioned);

        foreach (SVariantInfo elmItem in mlstVariants)
        {
            if (hstPositioned.Contains(elmItem) == false)
            {
                if (elmItem.Button.Visible == true)
                {
                    elmItem.Button.Visible = false;
                    elmItem.Border.IsVisible = false;
                }
                elmItem.Button.Enabled = false;
            }
        }
    }
    catch (Exception exc) 
    {
        excToHandle = exc;
    } 
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonCall, this, excToHandle, excHandle,
        new object[,] { { "iSize", iSize } }, excComposite);
}

/// <summary>
/// Restarts the flash on the slot found by caption. The match relies on Metadata set by the last
/// DataRefresh.
/// </summary>
public void VariantHighlight(SAnswerVariant iVariant)
{
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, typeof(UCAnswerVariantsSkin),
            "VariantHighlight(PGDictionaryPage3.SAnswerVariant)", ref excHandle);

        SVariantInfo infVariant = VariantInfoSearch(mlstVariants, iVariant.Caption);

        if (infVariant.Animation.IsStarted)
            infVariant.Animation.Stop();
        // Flashes the border from 0 to 1, reversing and repeating the set number of times. The
        // first variant with an equal caption is chosen, so duplicate captions always flash the
        // first one. An unknown caption gives null and throws.
        infVariant.Animation.Start(infVariant.Border, BUTTON_HIGHLIGHT_ANIMATION_DURATION, 0.0, 1.0, true, BUTTON_HIGHLIGHT_ANIMATION_REPEAT_COUNT);
    }
    catch (Exception exc) 
    {
        excToHandle = exc;
    } 
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, excToHandle, excHandle,
        new object[,] { { "iVariant", iVariant } }, excComposite);
}

/// <summary>
/// Returns the grid's column limit for a given width, which InternalResize also uses to work out
/// the cell width.
/// </summary>
private int MaxColumnsGet(double iWidth, SDictionaryPageSkinSizes iSizes)
{
    int intReturn = 0;
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonCall, this, typeof(UCAnswerVariantsSkin),
            "MaxColumnsGet(System.Double, PGPortableUISettingsProvider2.SDictionaryPageSkinSizes)", ref excHandle);

        // The most columns that fit at minimum size and minimum gap: floor((width+gap)/(min+gap)),
        // then capped. Example: width 330, min 100, gap 10 gives floor(340/110) = 3. This is 0
        // when the width is below the minimum size.
        intReturn = (int)Math.Floor((iWidth + iSizes.TestAnswerVariantsMinDistance.Width) / (iSizes.TestAnswerVariantMinSize.Width + iSizes.TestAnswerVariantsMinDistance.Width));
        // Example: a computed 3 with a maximum column count of 2 gives 2.
        intReturn = Math.Min(intReturn, iSizes.TestAnswerVariantsMaxColumnCount);
    } 
    catch (Exception exc) 
    {
        excToHandle = exc;
    } 
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonCall, this, excToHandle, excHandle,
        new object[,] { { "iWidth", iWidth }, { "iSizes", iSizes } }, excComposite);

    return intReturn;
}

/// <summary>
/// Example: height 110, minimum height 50, gap 10 gives floor(120/60) = 2 rows before the cap.
/// </summary>
private int MaxRowsGet(double iHeight, SDictionaryPageSkinSizes iSizes)
{
    int intReturn = 0;
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.CommonCall, this, typeof(UCAnswerVariantsSkin),
            "MaxRowsGet(System.Double, PGPortableUISettingsProvider2.SDictionaryPageSkinSizes)", ref excHandle);

        // The row count uses the same formula as the column count: floor((height+gap)/(min+gap)),
        // capped at the row maximum.
        intReturn = (int)Math.Floor((iHeight + iSizes.TestAnswerVariantsMinDistance.Height) / (iSizes.TestAnswerVariantMinSize.Height + iSizes.TestAnswerVariantsMinDistance.Height));
        intReturn = Math.Min(intReturn, iSizes.TestAnswerVariantsMaxRowCount);
    } 
    catch (Exception exc) 
    {
        excToHandle = exc;
    }
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.CommonCall, this, excToHandle, excHandle,
        new object[,] { { "iHeight", iHeight }, { "iSizes", iSizes } }, excComposite);

    return intReturn;
}

/// <summary>
/// Receives errors raised by the borders, buttons and animations subscribed in ButtonCreate and
/// DataRefresh, and passes them on to this control's own error handling.
/// </summary>
private void Handler_OnErrorOccurred(IExceptionHandle iSender, CException iException)
{
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.AsyncCall, this, typeof(UCAnswerVariantsSkin),
            "Handler_OnErrorOccurred(GalroRio.IExceptionHandle, GalroRio.CException)", ref excHandle);
        CExceptionService.OnErrorOccurredNotIsolationHandle(this, iException);
    } 
    catch (Exception exc) 
    {
        excToHandle = exc;
    }
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.AsyncCall, this, excToHandle, excHandle,
        new object[,] { { "iSender", iSender }, { "iException", iException } }, excComposite);
}

/// <summary>
/// Disposes each slot's animation, button and border. The pool list and the two maps are left as
/// they are.
/// </summary>
void IChildObjectsDisposeMethod.ChildObjectsDispose()
{
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.Dispose, this, typeof(UCAnswerVariantsSkin),
            "IChildObjectsDisposeMethod.ChildObjectsDispose()", ref excHandle);
        if (this.mlstVariants != null) 
        {
            foreach (SVariantInfo info in this.mlstVariants)
            {
                CExceptionService.ObjectDispose(info.Animation, true);
                CExceptionService.ObjectDispose(info.Button, true);
                CExceptionService.ObjectDispose(info.Border, true);
            }
        }
    } 
    catch (Exception exc) 
    {
        excToHandle = exc;
    }
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.Dispose, this, excToHandle, excHandle, null, excComposite);
}

/// <summary>
/// Width is never fixed, so the parent sets the width and Resize fits the grid to it.
/// </summary>
bool IControlSizeLogic.IsFixedWidth()
{
    bool blnReturn = false;
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, typeof(UCAnswerVariantsSkin),
            "IControlSizeLogic.IsFixedWidth()", ref excHandle);
        blnReturn = false;
    }
    catch (Exception exc) 
    {
        excToHandle = exc;
    } 
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, excToHandle, excHandle, null, excComposite);
    return blnReturn;
}

/// <summary>
/// Height is never fixed either; the row count follows the height given to Resize.
/// </summary>
bool IControlSizeLogic.IsFixedHeight()
{
    bool blnReturn = false;
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, typeof(UCAnswerVariantsSkin),
            "IControlSizeLogic.IsFixedHeight()", ref excHandle);
        blnReturn = false;
    }
    catch (Exception exc) 
    {
        excToHandle = exc;
    } 
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, excToHandle, excHandle, null, excComposite);
    return blnReturn;
}

/// <summary>
/// Returns 0, because IsFixedWidth reports no fixed width.
/// </summary>
double IControlSizeLogic.FixedWidthGet()
{
    double dblReturn = 0;
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, typeof(UCAnswerVariantsSkin),
            "IControlSizeLogic.FixedWidthGet()", ref excHandle);
    }
    catch (Exception exc) 
    {
        excToHandle = exc;
    } 
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, excToHandle, excHandle, null, excComposite);
    return dblReturn;
}

/// <summary>
/// Returns 0 whatever iWidth is, matching IsFixedHeight.
/// </summary>
double IControlSizeLogic.FixedHeightGet(double iWidth)
{
    double dblReturn = 0;
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, typeof(UCAnswerVariantsSkin),
            "IControlSizeLogic.FixedHeightGet(System.Double)", ref excHandle);
    }
    catch (Exception exc) 
    {
        excToHandle = exc;
    }
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, excToHandle, excHandle,
        new object[,] { { "iWidth", iWidth } }, excComposite);
    return dblReturn;
}

/// <summary>
/// The minimum is the width of one variant cell, the smallest width at which MaxColumnsGet returns
/// at least 1.
/// </summary>
double IControlSizeLogic.MinWidthGet()
{
    double dblReturn = 0;
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, typeof(UCAnswerVariantsSkin),
            "IControlSizeLogic.MinWidthGet()", ref excHandle);
        SDictionaryPageSkinSizes clsSizes = CSizeProvider.DictionaryPageSkinSizes2Get();
        dblReturn = clsSizes.TestAnswerVariantMinSize.Width;
    } 
    catch (Exception exc) 
    {
        excToHandle = exc;
    }
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, excToHandle, excHandle, null, excComposite);
    return dblReturn;
}

/// <summary>
/// Ignores iWidth; the minimum is one row of the minimum variant height, the smallest height at
/// which MaxRowsGet returns at least 1.
/// </summary>
double IControlSizeLogic.MinHeightGet(double iWidth)
{
    double dblReturn = 0;
    Exception excToHandle = null;
    CException excComposite = null;
    CException excHandle = null;

    try
    {
        CExceptionService.BeforeBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, typeof(UCAnswerVariantsSkin),
            "IControlSizeLogic.MinHeightGet(System.Double)", ref excHandle);
        SDictionaryPageSkinSizes clsSizes = CSizeProvider.DictionaryPageSkinSizes2Get();
        dblReturn = clsSizes.TestAnswerVariantMinSize.Height;
    } 
    catch (Exception exc) 
    {
        excToHandle = exc;
    }
    CExceptionService.AfterBodyProcess(MethodErrorHandleTypesEnum.PublicCall, this, excToHandle, excHandle,
        new object[,] { { "iWidth", iWidth } }, excComposite);
    return dblReturn;
}

}
} //PGXamarinDictionaryPageSkin4
