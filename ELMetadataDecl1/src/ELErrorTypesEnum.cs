namespace ELMetadataDecl1
{
    /// <summary>
    /// The values are not in declaration order. All is 1 and sits between None and User; filters
    /// compare by number, not position.
    /// </summary>
    public enum ELErrorTypesEnum
    {
        None = 0,
        User = 2,
        System = 3,
        All = 1,
        // Names the error reports use (an unhandled system error, anything else, not yet set).
        Error = System,
        ExceptionPart = System,
        Warning = User,
        Unknown = User,
        NotSpecified = None,
        Undefined = None
    }
}
