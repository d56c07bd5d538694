/*
 * Holds fixed Guid identifiers in nested static classes, where each class's ID names one element
 * and its nesting shows its parent: a root ID, a tree grid, its columns, a main group and a main
 * column template with sort templates. Callers read a full path such as
 * CGarviViaSessionsGridConst.TreeGrid.MainGroup.CityColumn.ID. The same column name recurs at
 * several levels with a different Guid each time, so the whole path, not the class name alone,
 * picks the value. Each nested class is its own type, so its ID is built by that type's static
 * initializer when that type is first used.
 */
using System;


namespace GarviViaMetadataDecl1
{

	/// <summary>
	/// Static, so it is never instantiated; elements are grouped only by nesting, and no member
	/// does any work beyond holding its ID.
	/// </summary>
	public static class CGarviViaSessionsGridConst
	{

		/// <summary>
		/// Parsed from the braced form by the Guid(string) constructor. If a literal here were
		/// malformed, the FormatException would surface as a TypeInitializationException on first
		/// access to this class, and every later access to it would fail the same way.
		/// </summary>
		public static Guid ID = new Guid("{70c1abc4-c199-4e02-955d-2df772d3de26}");

		/// <summary>
		/// Identifier holder for the tree grid itself. Its members are its own columns plus two
		/// container levels, MainGroup and MainColumnTemplate, each with its own copies of column
		/// entries.
		/// </summary>
		public static class TreeGrid
		{

			/// <summary>
			/// Differs from the outer ID, so code that wants the grid element and code that wants
			/// the tree grid under it must use different paths: CGarviViaSessionsGridConst.ID
			/// versus CGarviViaSessionsGridConst.TreeGrid.ID.
			/// </summary>
			public static Guid ID = new Guid("{0c27097e-812b-43eb-a419-2326e36e3795}");

			/// <summary>
			/// Columns at this level sit directly under TreeGrid.
			/// MainGroup.ServerLastUpdateDateColumn and
			/// MainColumnTemplate.ServerLastUpdateDateColumn carry other Guids, so swapping one
			/// path for another silently yields a different identifier.
			/// </summary>
			public static class ServerLastUpdateDateColumn
			{

				public static Guid ID = new Guid("{b62b64b6-127d-4b65-8e65-0b0931c98d8f}");

			}

			public static class NavigationCountColumn
			{

				public static Guid ID = new Guid("{cdf4c1b6-1f64-4715-ae27-166971612c91}");

			}

			public static class EndDateColumn
			{

				public static Guid ID = new Guid("{6e582ea2-da5f-4bf4-b948-1cd8a5bb7ed9}");

			}

			/// <summary>
			/// Several columns at this level have a System twin, such as this one beside
			/// MaxRoamingFileSaveDurationColumn further down. The two are separate entries with
			/// separate Guids. System variants appear only directly under TreeGrid, not inside
			/// MainGroup or MainColumnTemplate.
			/// </summary>
			public static class MaxRoamingFileSaveDurationSystemColumn
			{

				public static Guid ID = new Guid("{6fdd8f98-82dd-4ad1-9613-22abdbd62c00}");

			}

			/// <summary>
			/// Group level nested inside TreeGrid. Its column classes repeat names found directly
			/// under TreeGrid, but each carries its own Guid literal, so choosing between
			/// TreeGrid.XColumn and TreeGrid.MainGroup.XColumn matters.
			/// </summary>
			public static class MainGroup
			{

				/// <summary>
				/// Reached only through TreeGrid.MainGroup.ID; no MainGroup class exists at the top
				/// level.
				/// </summary>
				public static Guid ID = new Guid("{7c7d5a41-47f1-4f7b-9dd6-4ca9b827776b}");

				/// <summary>
				/// The order of these nested classes has no effect on any ID, since each Guid is a
				/// literal; a new column can go anywhere inside MainGroup without changing the
				/// others.
				/// </summary>
				public static class NavigationCountColumn
				{

					public static Guid ID = new Guid("{ff603c90-7643-4677-92b8-13e9ed2b6de2}");

				}

				public static class ApplicationVersionColumn
				{

					public static Guid ID = new Guid("{24207d21-6698-42a3-9742-13ed400e81ec}");

				}

				public static class MaxLocalFileSaveDurationColumn
				{

					public static Guid ID = new Guid("{f85ad8ac-d9ec-4d42-bf16-2e4fbe3c9005}");

				}

				public static class MaxInstalledFileLoadDurationColumn
				{

					public static Guid ID = new Guid("{1a193791-379c-453f-b7e0-48a64aa53740}");

				}

				public static class MaxRoamingFileLoadDurationColumn
				{

					public static Guid ID = new Guid("{471614fb-73c8-429d-9697-2f9088626d62}");

				}

				public static class MaxNavigationDurationColumn
				{

					public static Guid ID = new Guid("{1b13de46-292b-4918-bbe0-304da2c16db0}");

				}

				public static class InternalCurrencyColumn
				{

					public static Guid ID = new Guid("{74df714d-338f-4c34-bfeb-4f32e20e1052}");

				}

				public static class SessionDurationColumn
				{

					public static Guid ID = new Guid("{adc3d6a2-0aa1-4f4b-b9df-5d0c175000a2}");

				}

				public static class MaxLocalFileSizeColumn
				{

					public static Guid ID = new Guid("{293a53f8-8294-421c-8a16-ae2027979f7c}");

				}

				public static class EndDateColumn
				{

					public static Guid ID = new Guid("{0ee09a6f-9418-4400-a5af-614610debf41}");

				}

				public static class MaxRoamingFileSizeColumn
				{

					public static Guid ID = new Guid("{70bd812a-4788-4875-83ab-6f1d420f1c08}");

				}

				public static class MaxRoamingFileSaveDurationColumn
				{

					public static Guid ID = new Guid("{dfb8b278-defe-4962-9594-81886755d44e}");

				}

				public static class StartDateColumn
				{

					public static Guid ID = new Guid("{82d18bee-cbf5-4da8-b562-a91136d809ea}");

				}

				public static class IPAddressColumn
				{

					public static Guid ID = new Guid("{b6968c9f-7e76-4d62-88e7-a3686b569166}");

				}

				public static class CountryColumn
				{

					public static Guid ID = new Guid("{0cf7e902-be5c-49dd-b86e-6c9852585813}");

				}

				public static class InternalCurrencyVersionColumn
				{

					public static Guid ID = new Guid("{ecaad04f-cc10-4449-adf6-ade29f3a42a9}");

				}

				public static class MaxLocalFileLoadDurationColumn
				{

					public static Guid ID = new Guid("{2d447093-adb3-4797-987d-bf7b001704e8}");

				}

				public static class SessionActiveDurationColumn
				{

					public static Guid ID = new Guid("{bfaa002d-1284-4a60-be7d-e892e09ed441}");

				}

				public static class ServerLastUpdateDateColumn
				{

					public static Guid ID = new Guid("{5fad0ba0-8168-42c0-9adc-d7d7c99df406}");

				}

				public static class CityColumn
				{

					public static Guid ID = new Guid("{68039d13-9903-4a71-b424-c1a561418753}");

				}

				public static class AnswerInternalCurrencyColumn
				{

					public static Guid ID = new Guid("{e522dfca-8f4c-4730-a908-fca824013e25}");

				}

				public static class RewardVideoInternalCurrencyColumn
				{

					public static Guid ID = new Guid("{4b8582f6-4ec6-4173-8af3-d16469611222}");

				}

			}

			/// <summary>
			/// MainGroup has closed, so this and the following columns belong directly to TreeGrid
			/// again; this MaxLocalFileSizeColumn is the tree grid's own, not the one inside
			/// MainGroup.
			/// </summary>
			public static class MaxLocalFileSizeColumn
			{

				public static Guid ID = new Guid("{51edafb1-b39b-4859-994b-371da1e35b56}");

			}

			public static class StartDateColumn
			{

				public static Guid ID = new Guid("{d3304dbb-d138-4e5a-95fc-4cd19e7e1700}");

			}

			public static class ApplicationVersionColumn
			{

				public static Guid ID = new Guid("{4a86078c-e961-4639-a71d-359aa58f0939}");

			}

			public static class ServerLastUpdateDateSystemColumn
			{

				public static Guid ID = new Guid("{d6c15231-6c37-4e40-8ead-44ff306752d2}");

			}

			public static class CityColumn
			{

				public static Guid ID = new Guid("{cc1a8f39-f404-43ce-9144-4c03ea3e62c5}");

			}

			public static class InternalCurrencyColumn
			{

				public static Guid ID = new Guid("{3b3d7995-1f5a-45cc-bcfc-31824686396d}");

			}

			public static class MaxNavigationDurationColumn
			{

				public static Guid ID = new Guid("{fd5fe2ee-d80c-4f94-afb6-a59353fbcdf3}");

			}

			public static class StartDateSystemColumn
			{

				public static Guid ID = new Guid("{d2202d78-c3ea-4b08-90bd-63b7b6798ea6}");

			}

			public static class MaxNavigationDurationSystemColumn
			{

				public static Guid ID = new Guid("{98aa46c9-8c10-4c8e-acdb-a19545fc40b0}");

			}

			public static class SessionDurationSystemColumn
			{

				public static Guid ID = new Guid("{f7694486-67c2-4f87-8a15-b5dc040d93e4}");

			}

			public static class MaxLocalFileSaveDurationColumn
			{

				public static Guid ID = new Guid("{faa3bd52-28b2-4e78-9166-ac728226badb}");

			}

			public static class MaxLocalFileSaveDurationSystemColumn
			{

				public static Guid ID = new Guid("{ff44451c-2869-499d-96a5-a5624b18b4c8}");

			}

			public static class MaxRoamingFileLoadDurationColumn
			{

				public static Guid ID = new Guid("{94cd0297-37a5-495d-b02e-71b84bd7dfa6}");

			}

			public static class MaxLocalFileLoadDurationColumn
			{

				public static Guid ID = new Guid("{bf3e49a5-0ce4-4a98-9590-9de8c1f1302c}");

			}

			public static class SessionActiveDurationColumn
			{

				public static Guid ID = new Guid("{6600aa42-692d-466c-8db0-a9cf1aec9b62}");

			}

			public static class AnswerInternalCurrencyColumn
			{

				public static Guid ID = new Guid("{a3fbb4e3-c91b-4042-852d-6f48e8fdc65b}");

			}

			public static class InternalCurrencyVersionColumn
			{

				public static Guid ID = new Guid("{076bc7dd-67eb-4d65-a022-7fa18287918b}");

			}

			public static class SessionDurationColumn
			{

				public static Guid ID = new Guid("{5975d918-0203-4c19-99b4-f560250e6421}");

			}

			public static class EndDateSystemColumn
			{

				public static Guid ID = new Guid("{b830b908-9b8b-4a26-9028-c0a94709ea75}");

			}

			public static class MaxRoamingFileSizeColumn
			{

				public static Guid ID = new Guid("{6e07e2ff-e576-4d79-a7d5-cf5e71a2b99d}");

			}

			public static class MaxInstalledFileLoadDurationSystemColumn
			{

				public static Guid ID = new Guid("{db014292-4354-4148-ac6d-c627418d8b90}");

			}

			public static class MaxLocalFileLoadDurationSystemColumn
			{

				public static Guid ID = new Guid("{fc30c28a-ae8a-4d99-9b0d-ecdd1faee0ff}");

			}

			/// <summary>
			/// Template level inside TreeGrid that holds both plain column entries and
			/// By…SortTemplate classes. Each sort template nests the column or columns it names,
			/// again with Guids separate from the template's plain columns.
			/// </summary>
			public static class MainColumnTemplate
			{

				/// <summary>
				/// Reached as TreeGrid.MainColumnTemplate.ID; it differs from both TreeGrid.ID and
				/// TreeGrid.MainGroup.ID.
				/// </summary>
				public static Guid ID = new Guid("{9f36d203-9cfb-4189-a210-b8d29312a597}");

				public static class StartDateColumn
				{

					public static Guid ID = new Guid("{3611f938-63b2-4a2a-8aa6-21af5edc3f78}");

				}

				/// <summary>
				/// A sort template is itself an element with an ID. Its nested StartDateColumn is
				/// yet another StartDate entry, different from MainColumnTemplate.StartDateColumn,
				/// MainGroup.StartDateColumn and TreeGrid.StartDateColumn.
				/// </summary>
				public static class ByStartDateSortTemplate
				{

					public static Guid ID = new Guid("{415d71c8-7503-4b1e-8cbb-1a2ba7a10c1a}");

					/// <summary>
					/// Read as
					/// TreeGrid.MainColumnTemplate.ByStartDateSortTemplate.StartDateColumn.ID;
					/// dropping the sort template from the path gives
					/// MainColumnTemplate.StartDateColumn.ID, which is a different Guid.
					/// </summary>
					public static class StartDateColumn
					{

						public static Guid ID = new Guid("{273110c3-1d8c-4883-b88e-37ecace0de2d}");

					}

				}

				public static class MaxLocalFileLoadDurationColumn
				{

					public static Guid ID = new Guid("{d4aa0bea-e59a-42e4-9a7c-1ed750ff7e36}");

				}

				public static class MaxNavigationDurationColumn
				{

					public static Guid ID = new Guid("{2a14e796-56b2-472a-99d3-1ea224cf5f39}");

				}

				public static class BySessionDurationSortTemplate
				{

					public static Guid ID = new Guid("{b27a5ca8-75cc-4181-820e-442852f04272}");

					public static class SessionDurationColumn
					{

						public static Guid ID = new Guid("{240563b9-ed18-46a9-a717-0b1e91c1314e}");

					}

				}

				public static class MaxLocalFileSaveDurationColumn
				{

					public static Guid ID = new Guid("{ebe2dfb5-d2a1-4649-8c29-4d573f1c1d4f}");

				}

				public static class SessionDurationColumn
				{

					public static Guid ID = new Guid("{8c8b77a8-1b3a-4f67-9625-3bfa43afc34d}");

				}

				public static class ByMaxLocalFileSizeSortTemplate
				{

					public static Guid ID = new Guid("{0174e1a7-6f29-4fe1-a0ab-50de8b61de88}");

					public static class MaxLocalFileSizeColumn
					{

						public static Guid ID = new Guid("{c36f06b0-40f4-4155-8fa3-bee43465e454}");

					}

				}

				/// <summary>
				/// ByIPSortTemplate is the only sort template here holding two columns,
				/// StartDateColumn and IPAddressColumn. They are plain nested classes with separate
				/// IDs, and nothing in these declarations ranks one above the other.
				/// </summary>
				public static class ByIPSortTemplate
				{

					public static Guid ID = new Guid("{fe7e3ce2-e798-4451-b572-480d388dfd8e}");

					/// <summary>
					/// A StartDate entry distinct from the one under ByStartDateSortTemplate, even
					/// though both sit inside MainColumnTemplate; the enclosing sort template
					/// decides which Guid is read.
					/// </summary>
					public static class StartDateColumn
					{

						public static Guid ID = new Guid("{def29245-44f5-4b2e-aea8-4ba1cc1186ef}");

					}

					public static class IPAddressColumn
					{

						public static Guid ID = new Guid("{b9b3429c-9507-4585-b3bd-7a75f5afd4ca}");

					}

				}

				public static class MaxLocalFileSizeColumn
				{

					public static Guid ID = new Guid("{4049e527-35b1-4a78-b630-a24c7cab1314}");

				}

				public static class ByMaxLocalFileSaveDurationSortTemplate
				{

					public static Guid ID = new Guid("{15091eeb-e653-4594-9a5b-7fa21fae503b}");

					public static class MaxLocalFileSaveDurationColumn
					{

						public static Guid ID = new Guid("{70f55ca7-78bf-4b7a-8c86-e30976af336c}");

					}

				}

				public static class EndDateColumn
				{

					public static Guid ID = new Guid("{d5d1e80e-830c-45b8-9fed-9703dd3424b9}");

				}

				public static class IPAddressColumn
				{

					public static Guid ID = new Guid("{9e634651-9102-4281-bb9b-667b99aa0c41}");

				}

				public static class ApplicationVersionColumn
				{

					public static Guid ID = new Guid("{dd272cc9-7cca-466f-9e5f-af041ea96f63}");

				}

				public static class BySessionActiveDurationSortTemplate
				{

					public static Guid ID = new Guid("{175137f9-adf3-4ba7-9f81-5e05a15a5713}");

					public static class SessionActiveDurationColumn
					{

						public static Guid ID = new Guid("{205953ec-1b86-431e-85aa-a8442f39192e}");

					}

				}

				public static class ServerLastUpdateDateColumn
				{

					public static Guid ID = new Guid("{cd246c58-0484-48e3-bbf4-98437b376417}");

				}

				public static class CountryColumn
				{

					public static Guid ID = new Guid("{4c0660ec-2951-4d57-88d6-7090235d265a}");

				}

				public static class InternalCurrencyColumn
				{

					public static Guid ID = new Guid("{cfadf73a-e157-4ee5-b0f3-9d8115a58dc8}");

				}

				public static class InternalCurrencyVersionColumn
				{

					public static Guid ID = new Guid("{e62baea1-9a11-43eb-ae13-6bff18b8b348}");

				}

				/// <summary>
				/// The remaining By…SortTemplate classes keep one shape: a template ID plus a
				/// single nested column whose name matches the template's suffix, here
				/// MaxLocalFileLoadDurationColumn.
				/// </summary>
				public static class ByMaxLocalFileLoadDurationSortTemplate
				{

					public static Guid ID = new Guid("{46bcd2c0-54a6-4515-b87a-da3239f8b33f}");

					public static class MaxLocalFileLoadDurationColumn
					{

						public static Guid ID = new Guid("{cfb30d2e-40f1-4f55-bd87-49666a19eb35}");

					}

				}

				public static class ByMaxNavigationDurationSortTemplate
				{

					public static Guid ID = new Guid("{02d7f56e-de40-41c1-b44e-f930018f323c}");

					public static class MaxNavigationDurationColumn
					{

						public static Guid ID = new Guid("{c2b34991-e8e6-4fc3-9fd6-46dcb63c448f}");

					}

				}

				public static class NavigationCountColumn
				{

					public static Guid ID = new Guid("{e715933e-ef10-4a3b-bc5d-c45508471e70}");

				}

				public static class SessionActiveDurationColumn
				{

					public static Guid ID = new Guid("{64b09c6a-98b1-428f-b438-c3cc3897b9bb}");

				}

				public static class ByServerLastUpdateDateSortTemplate
				{

					public static Guid ID = new Guid("{16fcf7c4-a7d4-4b69-b867-cc58700bfd6c}");

					public static class ServerLastUpdateDateColumn
					{

						public static Guid ID = new Guid("{4e07654d-6be6-4627-9622-818ac837a87c}");

					}

				}

				public static class CityColumn
				{

					public static Guid ID = new Guid("{d17effb1-9fbd-4d5e-b091-eacaadad4b00}");

				}

				public static class AnswerInternalCurrencyColumn
				{

					public static Guid ID = new Guid("{ed08ee33-08ef-434b-b084-e21bfd699d85}");

				}

				public static class RewardVideoInternalCurrencyColumn
				{

					public static Guid ID = new Guid("{f8c55bb9-6a17-44ef-bd25-bba0093686b5}");

				}

			}

			/// <summary>
			/// MainColumnTemplate has closed; from here to the end, the columns belong directly to
			/// the tree grid, alongside those declared before MainGroup.
			/// </summary>
			public static class MaxRoamingFileSaveDurationColumn
			{

				public static Guid ID = new Guid("{65047587-f122-4f42-9f67-f19b54ba37ea}");

			}

			public static class MaxInstalledFileLoadDurationColumn
			{

				public static Guid ID = new Guid("{6e9d6258-1940-48ec-9999-e823f2d3d066}");

			}

			public static class MaxRoamingFileLoadDurationSystemColumn
			{

				public static Guid ID = new Guid("{fb9f7d2a-fef1-486f-9323-f252b6187181}");

			}

			public static class IPAddressColumn
			{

				public static Guid ID = new Guid("{17163155-7d64-4869-ace2-c54fd9639029}");

			}

			/// <summary>
			/// DeviceIDColumn is declared only at the TreeGrid level; neither MainGroup nor
			/// MainColumnTemplate has an entry for it.
			/// </summary>
			public static class DeviceIDColumn
			{

				public static Guid ID = new Guid("{6d7634ff-4634-4874-810d-d2febdb33f71}");

			}

			/// <summary>
			/// Another System twin, pairing with SessionActiveDurationColumn declared earlier at
			/// this same level; both are read through TreeGrid directly.
			/// </summary>
			public static class SessionActiveDurationSystemColumn
			{

				public static Guid ID = new Guid("{cd67aaba-1ed1-41e2-8119-cf53010be933}");

			}

			public static class CountryColumn
			{

				public static Guid ID = new Guid("{91d0ea0a-c404-4ed7-b36b-ffe12cb4ff80}");

			}

			/// <summary>
			/// RewardVideoInternalCurrencyColumn appears at all three levels, here, inside
			/// MainGroup and inside MainColumnTemplate, each with its own literal, so the path
			/// again picks which Guid a caller gets.
			/// </summary>
			public static class RewardVideoInternalCurrencyColumn
			{

				public static Guid ID = new Guid("{50a53567-035f-4dce-8b93-d7c8c2ab7fd9}");

			}

		}

	} 

}
