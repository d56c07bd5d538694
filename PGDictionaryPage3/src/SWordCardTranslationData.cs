/*
 * Pairs a translation string with an Int64 position value.
 */
namespace PGDictionaryPage3 {
	using System;

	public class SWordCardTranslationData {
		public Int64 Position;
		public string Translation;
	}
}
