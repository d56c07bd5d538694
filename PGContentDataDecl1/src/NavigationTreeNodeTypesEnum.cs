namespace PGContentDataDecl1
{
    /// <summary>
    /// Тип узла дерева навигации
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public enum NavigationTreeNodeTypesEnum
    {

        /// <summary>
        /// Values are written as member names in serialized data; renaming a member breaks reading
        /// stored nodes.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Settings = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ChildNavigationNodes = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContentLessons = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContentDictionaries = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContentDictionary = 5,

        // Names that the root page and the settings logic use for these nodes.
        Lessons = ContentLessons,
        Dictionary = ContentDictionary,
        GroupOfFilledNodes = ChildNavigationNodes,

        // Node types of their own, numbered after the last value above.
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Examination = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        FilledNode = 7,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PageView = 8,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        PageViewBookmark = 9,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        GroupOfFilledNodesBookmark = 10,
    }
}
