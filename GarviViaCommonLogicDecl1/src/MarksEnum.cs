namespace GarviViaCommonLogicDecl1
{
    /// <summary>
    /// The marks the navigator skins compare a grade with; a grade is a GradesEnum, so the marks
    /// are GradesEnum values.
    /// </summary>
    public static class MarksEnum
    {
        public const GradesEnum Three = GradesEnum.Three;
    }
}
