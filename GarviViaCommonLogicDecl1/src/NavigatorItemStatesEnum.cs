/*
 * Display states of a navigator item. The first seven members take 0 to 6 in order, further states
 * fix 7 to 20, and the names after Crumbs alias these.
 */
namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Display states of a navigator item.
    /// </summary>
    public enum NavigatorItemStatesEnum
    {
        None,
        Finish,
        Enable,
        InProcess,
        Unavailable,
        Available,
        TimeCounter,
        // Names the parts use that none of the members above means.
        LockedForInternalCurrency = 7,
        IsNew = 8,
        UnavailableButExpandableNow = 9,
        Error = 10,
        LastInList = 11,
        SELECTED = 12,
        Submitted = 13,
        Prompted = 14,
        Food = 15,
        Specialty = 16,
        FacultetWithKafedra = 17,
        FacultetWithoutKafedra = 18,
        TochkaViborWithCity = 19,
        Crumbs = 20,
        // Names the parts use for the members above.
        DONE = Finish,
        Done = Finish,
        Finished = Finish,
        Passed = Finish,
        SUCCESS = Finish,
        Complete = Finish,
        START = InProcess,
        NotDone = InProcess,
        InProgress = InProcess,
        ACTIVE = InProcess,
        PartActive = InProcess,
        Unfulfil = InProcess,
        /// <summary>
        /// NONE equals Enable (2), not None (0), so it marks an enabled item.
        /// </summary>
        NONE = Enable,
        Empty = Enable,
        ENABLED = Enable,
        Enabled = Enable,
        Opened = Available,
        NotPassed = Available,
        AvailableNotPassed = Available,
        RowInactive = Available,
        Wait = Available,
        Locked = Unavailable,
        Inactive = Unavailable,
        /// <summary>
        /// Active is LockedForInternalCurrency (7), while ACTIVE above is InProcess (3), so the two
        /// spellings compare unequal.
        /// </summary>
        Active = LockedForInternalCurrency,
        FAIL = Error,
    }
}
