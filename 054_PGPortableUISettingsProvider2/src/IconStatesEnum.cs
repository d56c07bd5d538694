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
        Enlable
    }
}
