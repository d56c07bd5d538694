/*
 * Links a recipient to a message and keeps per-device data keyed by Guid; the device map starts
 * empty.
 */
using System;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;

namespace PGMessageDecl1;

public class SMessageRecipientData
{
    public SLink ID;
    public SLink RecipientID;
    public SLink MessageID;
    public Dictionary<Guid, SMessageRecipientDeviceData> Devices;

    public SMessageRecipientData()
    {
        Devices = new Dictionary<Guid, SMessageRecipientDeviceData>();
    }
}
