/*
 * Defines fixed Guid identifiers for a set of tools under HIP, split into two parallel groups. The
 * first group sits directly under HIP, and the second sits under HIP.MainToolbar. Both groups
 * contain the same twelve tool names, but each name is mapped to a different Guid in each group.
 * Four toolbar tools, and HIP itself, carry a nested FromContextDataPointID link ID. A top-level
 * FromContext class pairs a Guid with a string name. Every value is set once by its class's static
 * initializer and never changes afterwards.
 */
using System;

namespace GarviViaMetadataDecl2
{
    public static partial class CPGPurchasesHIPConst
    {
        /// <summary>
        /// Each Guid is a static readonly field, since Guid cannot be const. It is parsed on first
        /// use of its declaring class, so a malformed literal would throw a
        /// TypeInitializationException at that point.
        /// </summary>
        public static readonly Guid ID = new Guid("{6cb2da89-98c1-48ce-9d2b-894c808a9447}");

        public static partial class HIP
        {
            /// <summary>
            /// HIP's own ID is distinct from every tool and toolbar ID nested in it.
            /// </summary>
            public static readonly Guid ID = new Guid("{c62b4704-802c-4066-a507-456c2a85e69c}");

			// NOTE: IHIPLinkDescription.LinkUID
			public static partial class FromContextDataPointID
			{
				/// <summary>
				/// This HIP-level FromContextDataPointID differs from the four toolbar-level
				/// classes of the same name. Each of those belongs to one tool and holds its own
				/// Guid.
				/// </summary>
				public static readonly Guid ID = new Guid("{a42f6b5c-e44d-48da-bff2-fe7ec6cfbf68}");
			}

            // NOTE: IHIPItem.ID
            public static partial class PGEditTool
            {
                /// <summary>
                /// A class named PGEditTool also exists under MainToolbar with another Guid. The
                /// two must be told apart by their full path, HIP.PGEditTool versus
                /// HIP.MainToolbar.PGEditTool.
                /// </summary>
                public static readonly Guid ID = new Guid("{f5006bbe-9baf-4153-90e3-226ddca3fc54}");
            }

            // NOTE: IHIPItem.ID
            public static partial class PGCreateTool
            {
                public static readonly Guid ID = new Guid("{f4054d25-3d79-4c02-9ea1-1acf6b0a5826}");
            }

            // NOTE: IHIPItem.ID
            public static partial class PGApplicationsTool
            {
                public static readonly Guid ID = new Guid("{b2d0adfe-9e4b-48ba-8b0b-5ad5909fe5fb}");
            }

            // NOTE: IHIPToolbar.ID
            public static partial class MainToolbar
            {
                /// <summary>
                /// The toolbar's own ID is separate from the IDs of the tools nested in it. Each
                /// tool here repeats a name used directly under HIP but holds a different value.
                /// </summary>
                public static readonly Guid ID = new Guid("{f447e125-0802-4aca-a439-c0b7ec561d2d}");

                // NOTE: IHIPItem.ID
                public static partial class PGPreviewTool
                {
                    /// <summary>
                    /// Toolbar tools without a nested link class carry only their item ID.
                    /// </summary>
                    public static readonly Guid ID = new Guid("{b021b660-5d47-42e6-9d6c-013ef8c3f55a}");
                }

                // NOTE: IHIPItem.ID
                public static partial class PGEditTool
                {
                    public static readonly Guid ID = new Guid("{3563f399-374a-4e40-8a6a-01f1d94b6cfa}");
                }

                // NOTE: IHIPItem.ID
                public static partial class PGActivateTool
                {
                    public static readonly Guid ID = new Guid("{1ac952ec-483d-4963-85ce-0819c1ab4214}");
                }

                // NOTE: IHIPItem.ID
                public static partial class PGApplicationsTool
                {
					/// <summary>
					/// Within the toolbar, only PGApplicationsTool, PGDateFromTool, PGGotoOwnerTool
					/// and PGDateToTool declare a FromContextDataPointID. Their same-named
					/// HIP-level counterparts declare none.
					/// </summary>
					public static readonly Guid ID = new Guid("{686e17e6-1440-4c30-8458-0fa20e53bda1}");

					// NOTE: IHIPLinkDescription.LinkUID
					public static partial class FromContextDataPointID
					{
						public static readonly Guid ID = new Guid("{f63c57db-950b-49b7-8c55-15e140eb6f89}");
					}
				}

                // NOTE: IHIPItem.ID
                public static partial class PGRefreshTool
                {
                    public static readonly Guid ID = new Guid("{8b885db8-b38e-4e73-b6f8-35843393bfd7}");
                }

                // NOTE: IHIPItem.ID
                public static partial class PGDateFromTool
                {
					/// <summary>
					/// The date-from and date-to tools each keep their own link ID, so the two can
					/// be distinguished even though both nest a class with the same simple name.
					/// </summary>
					public static readonly Guid ID = new Guid("{64012d06-a868-4013-be24-37fd5961c71f}");

					// NOTE: IHIPLinkDescription.LinkUID
					public static partial class FromContextDataPointID
					{
						public static readonly Guid ID = new Guid("{d400d162-77a7-4cc2-b1da-fbcf5d4d041e}");
					}
				}

                // NOTE: IHIPItem.ID
                public static partial class PGGotoOwnerTool
                {
					public static readonly Guid ID = new Guid("{7381df01-5d69-43d9-9790-30fadb60e082}");

					// NOTE: IHIPLinkDescription.LinkUID
					public static partial class FromContextDataPointID
					{
						public static readonly Guid ID = new Guid("{bff9fad2-7b94-4f82-bd62-d30e4b860a89}");
					}
				}

                // NOTE: IHIPItem.ID
                public static partial class PGStoreSyncTool
                {
                    public static readonly Guid ID = new Guid("{88bd7a71-89ae-4a59-a8ff-327de024f135}");
                }

                // NOTE: IHIPItem.ID
                public static partial class PGDateToTool
                {
					public static readonly Guid ID = new Guid("{b3439b1c-2abb-4806-833c-98237cc54bf8}");

					// NOTE: IHIPLinkDescription.LinkUID
					public static partial class FromContextDataPointID
					{
						public static readonly Guid ID = new Guid("{a4a29491-884d-4226-b1c7-f80e1723d2a8}");
					}
				}

                // NOTE: IHIPItem.ID
                public static partial class PGAllStoreSync
                {
                    /// <summary>
                    /// PGAllStoreSync has no Tool suffix, both here and at HIP level, so references
                    /// must spell it exactly as declared.
                    /// </summary>
                    public static readonly Guid ID = new Guid("{f70bee61-80d1-45ad-879b-d511a08961f2}");
                }

                // NOTE: IHIPItem.ID
                public static partial class PGCreateTool
                {
                    public static readonly Guid ID = new Guid("{4d40bcd8-c135-4f9c-845d-dedc325dc658}");
                }

                // NOTE: IHIPItem.ID
                public static partial class PGDeleteTool
                {
                    public static readonly Guid ID = new Guid("{c06206f7-24fa-4905-ba9b-eaa51b1c11fb}");
                }

            } // class MainToolbar

            // NOTE: IHIPItem.ID
            public static partial class PGPreviewTool
            {
                /// <summary>
                /// This group under HIP repeats the toolbar's tool names with different Guids. An
                /// unqualified reference written inside MainToolbar resolves to the toolbar's copy,
                /// not this one.
                /// </summary>
                public static readonly Guid ID = new Guid("{81e5096f-284c-40d7-ae31-7b0458ad20f3}");
            }

            // NOTE: IHIPItem.ID
            public static partial class PGDateFromTool
            {
                public static readonly Guid ID = new Guid("{3edb191e-3912-4fd0-9af0-bc9e748d64a6}");
            }


            // NOTE: IHIPItem.ID
            public static partial class PGActivateTool
            {
                public static readonly Guid ID = new Guid("{a4e1ec6a-30b2-4122-9fd8-90dfe5ea3817}");
            }

            // NOTE: IHIPItem.ID
            public static partial class PGStoreSyncTool
            {
                public static readonly Guid ID = new Guid("{ce499698-e661-4e4b-a907-9cac2726c4bf}");
            }

            // NOTE: IHIPItem.ID
            public static partial class PGAllStoreSync
            {
                public static readonly Guid ID = new Guid("{888761c2-9835-44e2-b79f-6590bdb18163}");
            }

            // NOTE: IHIPItem.ID
            public static partial class PGRefreshTool
            {
                public static readonly Guid ID = new Guid("{76e092e7-c1e9-4bb8-8f6b-eee8522ecb85}");
            }

            // NOTE: IHIPItem.ID
            public static partial class PGDeleteTool
            {
                public static readonly Guid ID = new Guid("{75a0eca1-2f39-49ee-86cb-e19e7e597904}");
            }

            // NOTE: IHIPItem.ID
            public static partial class PGDateToTool
            {
                public static readonly Guid ID = new Guid("{ff6726aa-6171-4bce-9dc2-e956fffa1b5b}");
            }

            // NOTE: IHIPItem.ID
            public static partial class PGGotoOwnerTool
            {
                public static readonly Guid ID = new Guid("{c82440ce-a8e6-46e5-a914-eea415391d97}");
            }

        } // class HIP

		// links description
		public static partial class FromContext
		{
			public static readonly Guid ID = new Guid("{67776fa9-cc08-4ebf-a98f-c04f84bd7719}");
			/// <summary>
			/// Name is a const and is copied into each reading assembly at compile time, so a
			/// change needs those assemblies rebuilt. The Guid above is read at run time instead.
			/// </summary>
			public const String Name = "FromContext";
		}

    } // class CPGPurchasesHIPConst
} // namespace GarviViaMetadataDecl2
