namespace PGQuestionPage1
{
	/// <summary>
	/// Where the progress bar sits on the question page.
	/// </summary>
	public enum QuestionPageProgressLocationsEnum : int
	{
		None = 0,
		Header = 1,
		Footer = 2,
		// Names the parts use for the members above.
		Top = Header,
		AboveContent = Header,
		Bottom = Footer,
		InBottomToolbar = Footer,
	}
}
