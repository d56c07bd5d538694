/*
 * Server-side user record: identity and application links, dates, last IP and version, active
 * flag, purchase data held as strings, and lists of authentications, devices, Polyglot1 devices
 * and linked users.
 */
using System;
using System.Collections.Generic;
using GarviViaMetadataDecl1;
using CALTARIOClientLibraryDecl1;

namespace PGUserDecl1
{
	public class SUserData
	{
		public SLink ID = null;
		public SLink ApplicationID = null;
		public DateTime CreateDate;
		public DateTime ServerLastUpdateDate;
		public String LastIPAddress = null;
		public String LastApplicationVersion = null;
		public bool IsActive = false;
		public long? DevicesCount = null;
		public PGApplicationWorkModesEnum? Polyglot1ApplicationWorkMode = null;
		public DateTime? Polyglot1PurchaseDate = null;
		public SLink Polyglot1OwnerID = null;
		public String AuthenticationsString = null;
		public DateTime? LastPurchasesChangeDate = null;
		public String PurchasesString = null;
		/// <summary>
		/// Each list starts empty rather than null, so code can add to it or enumerate it without a
		/// null check, while the reference fields above start null.
		/// </summary>
		public List<SUserAuthenticationData> Authentications = new List<SUserAuthenticationData>();
		public List<SUserDeviceData> Devices = new List<SUserDeviceData>();
		public List<SUserPolyglot1DeviceData> Polyglot1Devices = new List<SUserPolyglot1DeviceData>();
		public List<SUserLinkedUserData> LinkedUsers = new List<SUserLinkedUserData>();
	}
}
