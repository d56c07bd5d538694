/*
 * Holds as strings one assembly name and three fully qualified class names, each of which uses
 * that assembly name as its namespace prefix.
 */
namespace PGContentDecl1
{
	public static class CContentConst
	{
		public const string SERVERLOGIC_ASSEMBLYNAME = "PGContentManager1";

		public const string CONTENTSYNC1_CLASSNAME = "PGContentManager1.CContentSync1UniqueRequest";
		public const string CONTENTFILESDOWNLOAD1_CLASSNAME = "PGContentManager1.CContentFilesDownload1UniqueRequest";
		public const string CONTENTVERSIONZIPUPLOAD_CLASSNAME = "PGContentManager1.CContentVersionZIPUpload1UniqueRequest";
	}
}
