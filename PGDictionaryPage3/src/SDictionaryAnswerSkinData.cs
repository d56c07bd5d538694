/*
 * Holds an answer's check state and its text.
 */
namespace PGDictionaryPage3 {
	using GarviViaCommonLogicDecl1;
	public class SDictionaryAnswerSkinData {
		public AnswerStatesEnum AnswerCheck;
		public string AnswerText;
	}
}
