/*
 * Records one show of a message: a link and its date.
 */
using System;
using CALTARIOClientLibraryDecl1; 

namespace PGMessageDecl1;

public class SMessageRecipientShowData
{
    public CALTARIOClientLibraryDecl1.SLink ID;
    public DateTime Date;
}
