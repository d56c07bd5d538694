/*
 * Holds the server assembly name and a class name prefixed with it, joined at compile time.
 */
using System;

namespace PGMessageDecl1;

public static class CMessageConst
{
    public const String SERVERLOGIC_ASSEMBLYNAME = "PGMessageManager1";

    public const String MESSAGESSYNC1_CLASSNAME = SERVERLOGIC_ASSEMBLYNAME + ".CMessagesSync1UniqueRequest";
}
