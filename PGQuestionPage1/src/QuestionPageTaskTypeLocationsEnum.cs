/*
 * Enumerates where the task-type control goes relative to caption and answer.
 */
namespace PGQuestionPage1
{
	public enum QuestionPageTaskTypeLocationsEnum : int
	{
		None = 0,
		InCaption = 1,
		UnderCaption = 2,
		UnderAnswer = 3,
	}
}
