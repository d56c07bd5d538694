/*
 * Declares fixed Guid identifiers for a grid with two row classes, OwnerRow and UserRow, plus
 * three standalone entries that also carry a Name string. Each value sits in a nested static class
 * with a public static ID field, so a caller selects it by dotted path such as
 * CGarviViaOwnersGridDataConst.GridData.UserRow.CityColumn.ID. Many column names occur in both row
 * classes with different Guids, so the enclosing row class decides which value is used. There are
 * no methods, and each field is set by its class's static initializer on first use.
 */
using System;

namespace GarviViaMetadataDecl1
{
	public static class CGarviViaOwnersGridDataConst
	{
		/// <summary>
		/// Outermost identifier; nothing in this code combines it with or compares it to the nested
		/// values.
		/// </summary>
		public static Guid ID = new Guid("{4fd338c6-c885-4fb6-a1ed-5b33f441053c}");

		public static class GridData
		{
			/// <summary>
			/// GridData holds only the two row classes; the three named entries at the end sit
			/// directly under the outer class instead.
			/// </summary>
			public static Guid ID = new Guid("{d7b0b914-75bf-4b85-802b-1a33c3b01058}");
			public static class OwnerRow
			{
				/// <summary>
				/// Row-level ID, distinct from the ID of each column class nested in this row.
				/// </summary>
				public static Guid ID = new Guid("{26c609b7-9f9e-4a5c-adcc-ca97d80894e8}");
				/// <summary>
				/// Unlike its neighbours this class has no Column suffix. UserRow has a matching
				/// UserID class with its own Guid.
				/// </summary>
				public static class OwnerID
				{
					public static Guid ID = new Guid("{ac66bc4a-8d7f-4b58-a72b-c5dd43f40636}");
				}
				public static class CityColumn
				{
					public static Guid ID = new Guid("{0e332a3a-60e0-4a0d-a138-01821b7ddae3}");
				}
				public static class PromotedColumn
				{
					public static Guid ID = new Guid("{5db4bb20-7c5f-471a-a532-06f4d3f4e0f1}");
				}
				public static class IsActiveColumn
				{
					public static Guid ID = new Guid("{10bb6fc9-1a6c-4af2-8305-19a96d4641aa}");
				}
				public static class DevicesCountColumn
				{
					public static Guid ID = new Guid("{c3497bf5-6e10-4b87-b70e-2ed4a24790ba}");
				}
				public static class CountryColumn
				{
					public static Guid ID = new Guid("{8fdc25ae-0648-4432-9423-3e5f251ed5a6}");
				}
				public static class ApplicationWorkModeColumn
				{
					public static Guid ID = new Guid("{3c2bd77b-06e8-4781-ae74-8005068c1ea5}");
				}
				public static class LicenseInfoColumn
				{
					public static Guid ID = new Guid("{4fb648b6-207e-48ac-83c4-6575fd285c7a}");
				}
				/// <summary>
				/// SystemColumn classes pair with plain classes of the same stem, here
				/// LastActiveDateColumn further down, and each of the two has its own Guid.
				/// </summary>
				public static class LastActiveDateSystemColumn
				{
					public static Guid ID = new Guid("{106176e4-badf-403f-9263-4fafb74958e9}");
				}
				public static class PurchaseDateSystemColumn
				{
					public static Guid ID = new Guid("{a180f1bf-187e-4592-977a-51ea93ab24f5}");
				}
				public static class PromoCodeColumn
				{
					public static Guid ID = new Guid("{d965a69b-b8c9-4f26-8331-82b4940fe47d}");
				}
				public static class PurchaseDateColumn
				{
					public static Guid ID = new Guid("{2f7caed0-c8fb-40fa-979b-91ae40d7d460}");
				}
				public static class IPAddressColumn
				{
					public static Guid ID = new Guid("{8d4d9d28-43b3-4202-90e9-5a1a73530c7c}");
				}
				public static class LastActiveDateColumn
				{
					public static Guid ID = new Guid("{81cc0772-fc8c-4ce0-8f41-ff682640940e}");
				}
				public static class InstallDateColumn
				{
					public static Guid ID = new Guid("{bd1d4d4c-ef08-4d07-a6b1-b7dc84cf26c9}");
				}
				public static class InstallDateSystemColumn
				{
					public static Guid ID = new Guid("{3b18ac38-eaed-4f78-8068-9951e973585f}");
				}
				public static class ApplicationVersionColumn
				{
					public static Guid ID = new Guid("{c533cb25-eab9-463e-9609-ad5fffe6772d}");
				}
			}
			/// <summary>
			/// UserRow repeats most OwnerRow column names with new Guids. It adds
			/// AuthenticationsColumn, PurchasesStringColumn and the LastPurchasesChangeDate pair,
			/// and has no LicenseInfoColumn or PromoCodeColumn.
			/// </summary>
			public static class UserRow
			{
				public static Guid ID = new Guid("{e8afc26d-ddec-406e-bf5d-c3c7df8df148}");
				public static class UserID
				{
					public static Guid ID = new Guid("{4bae5ab9-55a5-46a8-9d6c-9c8b526e06ae}");
				}
				public static class LastActiveDateSystemColumn
				{
					public static Guid ID = new Guid("{6ccce572-c6b7-472a-a16d-1079bccc585c}");
				}
				public static class InstallDateColumn
				{
					public static Guid ID = new Guid("{a318b355-2045-440f-a9a2-45bafb65a6eb}");
				}
				public static class IsActiveColumn
				{
					public static Guid ID = new Guid("{2dc9a691-4f7d-4d55-ae73-38716d9f3256}");
				}
				public static class DevicesCountColumn
				{
					public static Guid ID = new Guid("{ad4206e9-3b97-422a-a994-38b360681f9b}");
				}
				public static class LastPurchasesChangeDateColumn
				{
					public static Guid ID = new Guid("{8f454360-074a-400e-b7b8-27dc41c39d9f}");
				}
				public static class ApplicationWorkModeColumn
				{
					public static Guid ID = new Guid("{2e6064e7-3756-4a82-b5c8-6acde9d9b78a}");
				}
				public static class AuthenticationsColumn
				{
					public static Guid ID = new Guid("{7d8075db-05b1-4449-9f84-7dbbd5cf2a12}");
				}
				public static class LastPurchasesChangeDateSystemColumn
				{
					public static Guid ID = new Guid("{ae68da59-859a-4dcf-8aac-75f98c80f4d6}");
				}
				public static class ApplicationVersionColumn
				{
					public static Guid ID = new Guid("{dbbea255-6eb6-4491-8b33-a8c7899ebeb0}");
				}
				public static class LastActiveDateColumn
				{
					public static Guid ID = new Guid("{21253b11-b212-49bd-91d9-fa780f48d328}");
				}
				public static class CountryColumn
				{
					public static Guid ID = new Guid("{95cf8166-9e1b-452d-83b0-c0620911d02f}");
				}
				public static class CityColumn
				{
					public static Guid ID = new Guid("{cee4104f-9a37-46ea-9647-f17412e2182e}");
				}
				public static class IPAddressColumn
				{
					public static Guid ID = new Guid("{d88a46a1-c354-478f-9d21-dc96f9da3540}");
				}
				public static class PromotedColumn
				{
					public static Guid ID = new Guid("{69b7f4fc-aa0c-4cc7-a9d4-c0c96f2ec88c}");
				}
				public static class InstallDateSystemColumn
				{
					public static Guid ID = new Guid("{abd78269-13a4-40c3-bffe-df0ca95cb17c}");
				}
				public static class PurchaseDateSystemColumn
				{
					public static Guid ID = new Guid("{3fbf8415-8398-4121-b9bf-cd349c25636f}");
				}
				public static class PurchaseDateColumn
				{
					public static Guid ID = new Guid("{1a7e815a-9a78-4f67-ab06-c6e7d262d439}");
				}
				/// <summary>
				/// Last UserRow entry. The order of classes inside a row does not matter here,
				/// since every value is reached by its name.
				/// </summary>
				public static class PurchasesStringColumn
				{
					public static Guid ID = new Guid("{1306488e-d49f-4090-956f-c0cb3b30c4a6}");
				}
			}
		}

		/// <summary>
		/// DateTo, ApplicationID and DateFrom each pair an ID with a Name string that spells the
		/// class's own name, so code can refer to an entry either way. The Name values are
		/// literals, so renaming a class leaves its Name text unchanged.
		/// </summary>
		public static class DateTo
		{
			public static Guid ID = new Guid("{b3c15eb6-b54d-435b-84f7-19749fea02e3}");
			public static string Name = "DateTo";
		}

		/// <summary>
		/// Same ID-plus-Name shape as DateTo and DateFrom.
		/// </summary>
		public static class ApplicationID
		{
			public static Guid ID = new Guid("{3dcab802-300b-470f-980d-54dcdaf1af5a}");
			public static string Name = "ApplicationID";
		}

		/// <summary>
		/// Like the other two named entries, its value is independent; no field here is computed
		/// from another.
		/// </summary>
		public static class DateFrom
		{
			public static Guid ID = new Guid("{59aaccf1-7c60-428d-88c7-b439c50d59bb}");
			public static string Name = "DateFrom";
		}
	}
}
