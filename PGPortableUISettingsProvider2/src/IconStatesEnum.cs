namespace PGPortableUISettingsProvider2
{
    /// <summary>
    /// None = 0 is the default value of this type. The other members are numbered 1 to 5 in
    /// declaration order.
    /// </summary>
    public enum IconStatesEnum
    {
        None,
        Unavailable,
        Available,
        InProcess,
        Finished,
        Enlable,
        // States the skins name that none of the members above means.
        SELECTEDFAIL = 6,
        // Names the skins use for the members above.
        PRESSED = InProcess,
        Unfulfil = InProcess,
        SELECTEDSUCCESS = Finished,
        Complete = Finished,
        ENABLED = Enlable,
        Normal = Enlable,
        Disabled = Unavailable,
    }
}
