using System;

namespace GarviViaMetadataDecl2
{
    public static partial class CPGPromoCodesGridDataConst
    {
        /// <summary>
        /// Identifier of the promo codes grid declaration. It is distinct from the GridData ID
        /// nested below.
        /// </summary>
        public static readonly Guid ID = new Guid("{333f4021-c264-4c2b-84c1-30c1daa23458}");

		public static partial class GridData
		{
			public static readonly Guid ID = new Guid("{fd69027b-8929-4dce-aed6-a5a9bd749275}");

			// parameter
			public static partial class ApplicationID
			{
				/// <summary>
				/// This parameter GUID lives under GridData and differs from the top-level
				/// ApplicationID parameter. The two are not interchangeable even though the names
				/// match.
				/// </summary>
				public static readonly Guid ID = new Guid("{b3085564-de6e-4c7e-aa85-165135217509}");
			}

			// IUIGridDataRow
			public static partial class PromoCodeRow
			{
				public static readonly Guid ID = new Guid("{4f5297c8-8076-42f9-b045-26778f58c377}");

				// attribute of key column
				public static partial class PromoCodeID
				{
					/// <summary>
					/// Attribute of the row key. Rows are told apart by it, so it must stay unique
					/// among this row's members.
					/// </summary>
					public static readonly Guid ID = new Guid("{a0d9e057-d6e5-4656-b1ec-df42d8714c57}");
				}

				// column of persistent alias
				public static partial class CreateDateColumn
				{
					/// <summary>
					/// A date appears both as a persistent-alias column and as a system-alias
					/// column, each with its own GUID. Choose the alias kind the caller needs
					/// rather than assuming one GUID serves both.
					/// </summary>
					public static readonly Guid ID = new Guid("{f823291f-0f7c-4e3f-8949-03eb204712bb}");
				}

				// column of system alias
				public static partial class CreateDateSystemColumn
				{
					public static readonly Guid ID = new Guid("{46066871-4c1d-4769-a904-184d37eb31ad}");
				}

				// column of persistent alias
				public static partial class EndDateColumn
				{
					public static readonly Guid ID = new Guid("{f982cabb-e16e-4950-9d19-232f8a57301f}");
				}

				// column of persistent alias
				public static partial class RemarkColumn
				{
					public static readonly Guid ID = new Guid("{df3bdbc1-6a0a-46a1-b472-3e227693109a}");
				}

				// column of persistent alias
				public static partial class ConsumersMaxCountColumn
				{
					public static readonly Guid ID = new Guid("{094f87e4-0740-4862-b586-488b03d8a619}");
				}

				// column of system alias
				public static partial class EndDateSystemColumn
				{
					public static readonly Guid ID = new Guid("{d0326d47-1e3b-4d8e-8313-3e97b88f3de0}");
				}

				// column of system alias
				public static partial class BeginDateSystemColumn
				{
					public static readonly Guid ID = new Guid("{d65471fb-573c-499e-bb6e-c6e1ab4482ec}");
				}

				// column of persistent alias
				public static partial class PromoCodeColumn
				{
					public static readonly Guid ID = new Guid("{98b8e22f-04dd-40eb-a141-9078b3fc228b}");
				}

				// column of persistent alias
				public static partial class PauseDateColumn
				{
					public static readonly Guid ID = new Guid("{525671fe-d4f1-4b0d-a2b9-b283138ce13c}");
				}

				// column of persistent alias
				public static partial class TypeColumn
				{
					public static readonly Guid ID = new Guid("{f9d5f230-4cfe-4cb8-ab97-a43548895e4a}");
				}

				// column of persistent alias
				public static partial class BeginDateColumn
				{
					public static readonly Guid ID = new Guid("{fdde3465-d9a2-481e-b5d0-edb4eda4ea6e}");
				}

				// column of system alias
				public static partial class PauseDateSystemColumn
				{
					public static readonly Guid ID = new Guid("{eca25677-c21a-4622-8b1f-f4df26fe9a1c}");
				}

			} // partial class PromoCodeRow

		} // class GridData

		// parameters
		public static partial class ApplicationID
		{
			/// <summary>
			/// Parameter exposed by name and by Guid. Both must stay in step with what the grid's
			/// consumers pass in.
			/// </summary>
			public static readonly Guid ID = new Guid("{16ef2880-8e6b-4cfa-99ae-13db99902901}");
			/// <summary>
			/// Const value, compiled into callers, so a rename needs those callers rebuilt.
			/// </summary>
			public const String Name = "ApplicationID";
		}

    } // class CPGPromoCodesGridDataConst
} // namespace GarviViaMetadataDecl2
