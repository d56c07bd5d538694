/*
 * Records, for one device, when the server received the message and its show entries; the show
 * list starts empty.
 */
using System;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1; 

namespace PGMessageDecl1;

public class SMessageRecipientDeviceData
{
    public CALTARIOClientLibraryDecl1.SLink ID;
    public CALTARIOClientLibraryDecl1.SLink DeviceID;
    public DateTime ServerReceiveDate;
    public List<SMessageRecipientShowData> Shows;

    public SMessageRecipientDeviceData()
    {
        Shows = new List<SMessageRecipientShowData>();
    }
}
