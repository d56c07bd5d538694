/*
 * Empty internal class with no fields, methods or constructors.
 */
namespace PGDictionaryPage3 {
	using PGContentDataDecl1;

	internal class STextToSpeechFinish {

	}
}
