/*
 * Serializable link from a content short ID to one user dictionary record; the constructor leaves
 * DictionaryData null.
 */
using System.Runtime.Serialization;

namespace PGUserDataDecl1
{
	[DataContract(IsReference = true)]
	public class SUserContentDictionaryData
	{
		[DataMember()]
		public string ContentShortID;
		[DataMember()]
		public SUserNewDictionary DictionaryData;

		public SUserContentDictionaryData()
		{
		}
	}
}
