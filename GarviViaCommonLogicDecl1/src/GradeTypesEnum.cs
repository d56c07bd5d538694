namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// Three grade levels used for answer results.
    /// </summary>
    public enum GradeTypesEnum
    {
        None,
        Excellent,
        Middle,
        Bad,
        // Names the parts use for the members above.
        NoGrade = None,
        N1 = Excellent,
        WithoutMistakesGrade = Excellent,
        N2 = Middle,
        LittleMistakesGrade = Middle,
        N3 = Bad,
        WithMistakesGrade = Bad,
    }
}
