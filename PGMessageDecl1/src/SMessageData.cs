/*
 * Holds one message record: its identifying links, display window, caption and text, repeat
 * settings, recipient type, last update time and a list of recipient cluster entries.
 */
using System;
using System.Collections.Generic;
using CALTARIOClientLibraryDecl1;
using GarviViaMetadataDecl2;

namespace PGMessageDecl1
{
    public class SMessageData
    {
        public SLink ID;
        public SLink ApplicationID;
        public DateTime BeginDate;
        public DateTime EndDate;
        public bool EnforcedShow;
        public string Caption;
        public string Text;
        public PGMessageRepeatTypesEnum RepeatType;
        public Int64? RepeatFrequency;
        public PGMessageRecipientTypesEnum RecipientType;
        public DateTime LastUpdateDate;
        public List<SMessageRecipientClusterData> Recipients;

        public SMessageData()
        {
            // Starts the recipient list empty, so a new instance never holds a null list.
            Recipients = new List<SMessageRecipientClusterData>();
        }
    }
}
