/*
 * Pairs a message link with the time that message was last updated.
 */
using System;
using CALTARIOClientLibraryDecl1; 

namespace PGMessageDecl1;

public class SMessageWithLastUpdateDate
{
    public CALTARIOClientLibraryDecl1.SLink ID;
    public DateTime LastUpdateDate;
}
