namespace AIPortableService2
{
    #region Using Directives

    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Members serialize by name; None, the zero value, is what an unset field deserializes to.
    /// </summary>
    [DataContract]
    public enum VerticalAlignmentTypesEnum
    {
        [EnumMember]
        None,
        [EnumMember]
        Top,
        [EnumMember]
        Center,
        [EnumMember]
        Bottom,
        // Names the parts use for a control that fills the height between its offsets; the
        // position logic places such a control like Top (its height already fills the container).
        Fill = Top,
        Stretch = Top
    }
}
