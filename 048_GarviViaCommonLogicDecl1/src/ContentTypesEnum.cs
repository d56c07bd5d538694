namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// The kind of content a file or item belongs to.
    /// </summary>
    public enum ContentTypesEnum
    {
        None,

        Lessons,

        Dictionary
    }
}
