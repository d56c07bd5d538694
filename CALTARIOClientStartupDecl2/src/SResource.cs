/*
 * Holds named byte blobs in groups keyed by string id. Each blob's Data stays null until assigned,
 * and a duplicate key in Items replaces or rejects an entry depending on the dictionary call used.
 */
using System.Collections.Generic;

namespace CALTARIOClientStartupDecl2
{
    public class SResource
    {
        public string ID;
        public byte[] Data;

        public SResource(string iID)
        {
            ID = iID;
        }
    };

    public class SResourceGroup
    {
        public string ID;
        public Dictionary<string, SResource> Items;
        public bool IsModified;
        public bool IsLoaded;

        public SResourceGroup(string iID)
        {
            // A new group starts unloaded yet marked modified, so it counts as changed before
            // anything is stored.
            IsLoaded = false;
            IsModified = true;

            ID = iID;
            Items = new Dictionary<string, SResource>();
        }
    };
}
