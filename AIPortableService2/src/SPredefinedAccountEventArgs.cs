/*
 * Defines a predefined account record with its domain, user ID and service, and a container whose
 * constructor always starts with an empty, non-null item list.
 */
using System.Collections.Generic;

namespace AIPortableService2
{
    public class SPredefinedAccount
    {
        public string Domain;
        public string UserID;
        public AuthenticationServicesEnum Service;
    }

    public class SPredefinedAccounts
    {
        public List<SPredefinedAccount> Items;

        public SPredefinedAccounts()
        {
            Items = new List<SPredefinedAccount>();
        }
    }
}
