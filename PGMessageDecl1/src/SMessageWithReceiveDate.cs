/*
 * Links a record to a message and maps Guid keys to receive dates; the map starts empty.
 */
using System;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1; 

namespace PGMessageDecl1;

public class SMessageWithReceiveDate
{
    public CALTARIOClientLibraryDecl1.SLink ID;
    public CALTARIOClientLibraryDecl1.SLink MessageID;
    public Dictionary<Guid, DateTime> ReceiveDates;

    public SMessageWithReceiveDate()
    {
        ReceiveDates = new Dictionary<Guid, DateTime>();
    }
}
