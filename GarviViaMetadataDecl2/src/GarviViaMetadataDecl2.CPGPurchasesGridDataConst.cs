using System;

namespace GarviViaMetadataDecl2
{
    public static partial class CPGPurchasesGridDataConst
    {
        /// <summary>
        /// Identifier of the purchases grid declaration. It is distinct from the GridData ID below.
        /// </summary>
        public static readonly Guid ID = new Guid("{48dafa0e-da7a-441f-994f-a5a0984fff4b}");

		public static partial class GridData
		{
			public static readonly Guid ID = new Guid("{51d72c7b-efcf-4fee-9822-ff7a95028bce}");

			// IUIGridDataRow
			public static partial class PurchaseRow
			{
				/// <summary>
				/// Row identifier. All columns declared below belong to this row.
				/// </summary>
				public static readonly Guid ID = new Guid("{d882f4d8-a23a-4f2c-957b-6a721f8ac8cf}");

				// attribute of key column
				public static partial class PurchaseID
				{
					/// <summary>
					/// Key attribute of the row. Purchases are distinguished by it, so it must stay
					/// unique within the row.
					/// </summary>
					public static readonly Guid ID = new Guid("{0e9dccc9-9938-4415-ad0e-faf1b50e0f8f}");
				}

				// column of persistent alias
				public static partial class InternalCurrencyVersionColumn
				{
					/// <summary>
					/// Persistent-alias column. Several fields also have a system-alias twin with a
					/// different GUID, such as dates, game time and user ID.
					/// </summary>
					public static readonly Guid ID = new Guid("{34544aab-7d56-4e77-b55a-01c5a4014adc}");
				}

				// column of persistent alias
				public static partial class ServerLastUpdateDateColumn
				{
					public static readonly Guid ID = new Guid("{6b6f99c2-6eb0-434f-b8c7-02a1a1e7d436}");
				}

				// column of persistent alias
				public static partial class PromoCodeColumn
				{
					public static readonly Guid ID = new Guid("{edb119ad-6a2a-4749-9261-03d1e2fd1a22}");
				}

				// column of system alias
				public static partial class GameTimeSystemColumn
				{
					/// <summary>
					/// System-alias column. Its persistent counterpart, GameTimeColumn, has its own
					/// GUID further down.
					/// </summary>
					public static readonly Guid ID = new Guid("{d78cd782-13bc-43df-9dc5-153acd9cdff2}");
				}

				// column of system alias
				public static partial class ServerLastUpdateDateSystemColumn
				{
					public static readonly Guid ID = new Guid("{d523d86e-ec5f-4d93-bb28-1eb8d1d5e8fe}");
				}

				// column of persistent alias
				public static partial class InternalCurrencyPriceColumn
				{
					public static readonly Guid ID = new Guid("{af5a2fbb-e7ce-404d-9732-1d30afe886d9}");
				}

				// column of persistent alias
				public static partial class IsConsumedColumn
				{
					public static readonly Guid ID = new Guid("{987976f7-1def-4b33-b3e5-449460f47ac2}");
				}

				// column of system alias
				public static partial class PurchaseDateSystemColumn
				{
					public static readonly Guid ID = new Guid("{b7dac54c-9bae-4a64-88c4-33a1d4cdab18}");
				}

				// column of persistent alias
				public static partial class StoreProductColumn
				{
					public static readonly Guid ID = new Guid("{63a97399-1abc-4ebc-a52f-21dae8035112}");
				}

				// column of persistent alias
				public static partial class EndDateColumn
				{
					public static readonly Guid ID = new Guid("{b67bbc7e-fcc0-4e09-a104-3185121371af}");
				}

				// column of persistent alias
				public static partial class StorePurchaseIDLastCheckDateColumn
				{
					public static readonly Guid ID = new Guid("{ca150b77-5370-485b-94e4-348f6811b69b}");
				}

				// column of persistent alias
				public static partial class ClientLastUpdateDateColumn
				{
					public static readonly Guid ID = new Guid("{44422b94-d333-4b12-9b67-9299b5aa4be7}");
				}

				// column of system alias
				public static partial class ClientLastUpdateDateSystemColumn
				{
					public static readonly Guid ID = new Guid("{253fb5ef-2dfb-4041-b237-74ecc601122f}");
				}

				// column of persistent alias
				public static partial class PurchaseDateColumn
				{
					public static readonly Guid ID = new Guid("{761d7674-5805-42c1-9ddf-55c6dbc4beb2}");
				}

				// column of persistent alias
				public static partial class SumColumn
				{
					public static readonly Guid ID = new Guid("{dc087669-bf60-42a2-8079-75ac6da99f6b}");
				}

				// column of persistent alias
				public static partial class IsActiveColumn
				{
					public static readonly Guid ID = new Guid("{5b07d11f-aca6-4096-b1e5-99d67e82d56b}");
				}

				// column of system alias
				public static partial class UserIDSystemColumn
				{
					/// <summary>
					/// User ID appears only as a system-alias column here. It is separate from the
					/// UserID parameter GUID declared below.
					/// </summary>
					public static readonly Guid ID = new Guid("{67ea8221-cb9b-437a-bd50-89cbd4f6dcdc}");
				}

				// column of system alias
				public static partial class EndDateSystemColumn
				{
					public static readonly Guid ID = new Guid("{da8958d5-2ca6-4d5c-9565-8d463ea8eece}");
				}

				// column of persistent alias
				public static partial class ContentItemIDColumn
				{
					public static readonly Guid ID = new Guid("{3a66cdde-be2c-42a4-bf9b-8b77a0fd109b}");
				}

				// column of persistent alias
				public static partial class ContentColumn
				{
					public static readonly Guid ID = new Guid("{7e3399b7-66eb-4c1a-a2fb-62cef64202ac}");
				}

				// column of persistent alias
				public static partial class FunctionalityTypeColumn
				{
					public static readonly Guid ID = new Guid("{4892a89a-20be-4ed1-ae76-d5f8b8b789f3}");
				}

				// column of persistent alias
				public static partial class StorePurchaseIDColumn
				{
					public static readonly Guid ID = new Guid("{f60e5180-55fc-4a06-9567-cce8beb9bd68}");
				}

				// column of persistent alias
				public static partial class SourceTypeColumn
				{
					public static readonly Guid ID = new Guid("{2b540a10-81d2-42b6-a4a3-dd7be2452644}");
				}

				// column of persistent alias
				public static partial class GameTimeColumn
				{
					public static readonly Guid ID = new Guid("{02d3e542-fdbe-476f-859a-9fb664b48535}");
				}

				// column of persistent alias
				public static partial class RemarkColumn
				{
					public static readonly Guid ID = new Guid("{e020fec2-5279-42c4-bb74-cd35bfb79aba}");
				}

				// column of persistent alias
				public static partial class SystemStorePurchaseIDConfirmDateColumn
				{
					/// <summary>
					/// The System-prefixed store purchase dates are separate columns from the
					/// unprefixed StorePurchaseID dates, each with its own GUID.
					/// </summary>
					public static readonly Guid ID = new Guid("{51b12287-00de-4db0-b535-a5f3b50ebe43}");
				}

				// column of persistent alias
				public static partial class SystemStorePurchaseIDLastCheckDateColumn
				{
					public static readonly Guid ID = new Guid("{870f18ef-8345-4728-8be5-cf6f41684e27}");
				}

				// column of persistent alias
				public static partial class StorePurchaseIDConfirmDateColumn
				{
					public static readonly Guid ID = new Guid("{a6eb7348-8ab3-4800-afe1-aee40c402727}");
				}

			} // partial class PurchaseRow

		} // class GridData

		// parameters
		public static partial class UserID
		{
			/// <summary>
			/// Grid parameters are passed by Guid or by Name. Both must stay unchanged for callers
			/// that fill them.
			/// </summary>
			public static readonly Guid ID = new Guid("{73ba4d79-75cf-43b1-b14f-2f7ee14c343b}");
			public const String Name = "UserID";
		}

		public static partial class ApplicationID
		{
			/// <summary>
			/// This ApplicationID has a different GUID from the one in the promo codes grid.
			/// Parameters are scoped to their own grid.
			/// </summary>
			public static readonly Guid ID = new Guid("{1f26cf65-3dc3-4eca-81c8-7551906e6c94}");
			public const String Name = "ApplicationID";
		}

		public static partial class DateTo
		{
			/// <summary>
			/// DateTo and DateFrom are separate parameters. The names must not be swapped when the
			/// date range is filled in.
			/// </summary>
			public static readonly Guid ID = new Guid("{a343006a-b94d-4ae1-957a-c6689c4caaff}");
			public const String Name = "DateTo";
		}

		public static partial class DateFrom
		{
			public static readonly Guid ID = new Guid("{84ab4e3d-801c-4bdf-b1fd-a58e2c463770}");
			/// <summary>
			/// Const string, compiled into callers, so a rename needs those callers rebuilt.
			/// </summary>
			public const String Name = "DateFrom";
		}

	} // class CPGPurchasesGridDataConst
} // namespace GarviViaMetadataDecl2
