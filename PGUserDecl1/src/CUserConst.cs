/*
 * String constants: one assembly name, five fully qualified class names and two operation names.
 */
using System;

namespace PGUserDecl1
{
	public static class CUserConst
	{
		public const String SERVERLOGIC_ASSEMBLYNAME = "PGUserManager1";
		/// <summary>
		/// Each class name starts with SERVERLOGIC_ASSEMBLYNAME plus a dot, so changing that prefix
		/// means editing all five strings together.
		/// </summary>
		public const string AUTHENTICATE_CLASSNAME = "PGUserManager1.CAuthenticateUniqueRequest";
		public const string AUTHENTICATE2_CLASSNAME = "PGUserManager1.CAuthenticate2UniqueRequest";
		public const string AUTHENTICATE3_CLASSNAME = "PGUserManager1.CAuthenticate3UniqueRequest";
		public const string LINKEDUSERADD1_CLASSNAME = "PGUserManager1.CLinkedUserAdd1UniqueRequest";
		public const string LINKUSERTO1_CLASSNAME = "PGUserManager1.CLinkUserTo1UniqueRequest";
		/// <summary>
		/// Spelled like the prefixes of the SDataChange and SDataAdd parameter and result classes.
		/// </summary>
		public const String OPERATIONNAME_DATACHANGE = "DataChange";
		public const String OPERATIONNAME_DATAADD = "DataAdd";
	}
}
