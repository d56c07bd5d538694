/*
 * Holds fixed Guid identifiers for a HIP class with six tool entries directly under it, plus a
 * MainToolbar class with six entries of the same names. Each nested class is its own type, and its
 * static constructor sets ID once before first use, independently of its outer classes. Same-named
 * classes at the two levels hold different values, so HIP.PGDeleteTool.ID and
 * HIP.MainToolbar.PGDeleteTool.ID are not interchangeable.
 */
using System;

namespace GarviViaMetadataDecl2 {
	/// <summary>
	/// Структура CPGApplicationVersionsHIP.Const.
	/// </summary>
	public static class CPGApplicationVersionsHIPConst {
		public static Guid ID;
		static CPGApplicationVersionsHIPConst() {
			// Reading HIP.ID or any tool ID does not run this constructor; only access to this
			// class's own ID does.
			ID = new Guid("{1621f456-6d77-41bd-ae9c-b48f2eca783a}");
		}
		/// <summary>
		/// HIP.
		/// </summary>
		public static class HIP {
			public static Guid ID;
			static HIP() {
				ID = new Guid("{caf0ab49-cbff-44c7-8ce9-e1bbbd22d2b2}");
			}
			/// <summary>
			/// Directly under HIP; its MainToolbar namesake is a separate type with a different
			/// value.
			/// </summary>
			public static class PGCreateTool {
				public static Guid ID;
				static PGCreateTool() {
					ID = new Guid("{9e661e67-a2b4-4173-ab5d-0d5b2ed309fe}");
				}
			}
			public static class PGSettingsFileSaveTool {
				public static Guid ID;
				static PGSettingsFileSaveTool() {
					ID = new Guid("{2661b240-a522-48a2-8175-26f0c43885e2}");
				}
			}
			public static class PGEditTool {
				public static Guid ID;
				static PGEditTool() {
					ID = new Guid("{9135e7cb-be77-4daa-9147-3b424aeef383}");
				}
			}
			public static class PGRefreshTool {
				public static Guid ID;
				static PGRefreshTool() {
					ID = new Guid("{383d26f5-532b-405c-a9fd-7c5f1edac815}");
				}
			}
			public static class PGDeleteTool {
				public static Guid ID;
				static PGDeleteTool() {
					ID = new Guid("{7b1da2c4-4f7e-4647-94f0-87c4068d7e4d}");
				}
			}
			public static class PGPreviewTool {
				public static Guid ID;
				static PGPreviewTool() {
					ID = new Guid("{3fdc34f4-c849-485d-b505-d2c1390e2288}");
				}
			}
			/// <summary>
			/// Тулбар основные.
			/// </summary>
			public static class MainToolbar {
				/// <summary>
				/// For code written inside MainToolbar, the simple tool names resolve to its own
				/// nested classes and hide the HIP-level ones, so reaching an outer tool from here
				/// needs the HIP qualifier.
				/// </summary>
				public static Guid ID;
				static MainToolbar() {
					ID = new Guid("{0cdf6f71-b335-4a2a-b0ee-e767c759fb09}");
				}
				/// <summary>
				/// Same name as the HIP-level PGDeleteTool but a different Guid; callers pick one
				/// or the other only by the path they write.
				/// </summary>
				public static class PGDeleteTool {
					public static Guid ID;
					static PGDeleteTool() {
						ID = new Guid("{aeb19f97-4307-449d-a470-21af1346126a}");
					}
				}
				public static class PGPreviewTool {
					public static Guid ID;
					static PGPreviewTool() {
						ID = new Guid("{f15cf7fd-cee5-4398-9b93-48270769f345}");
					}
				}
				public static class PGRefreshTool {
					public static Guid ID;
					static PGRefreshTool() {
						ID = new Guid("{21bd2b11-9f0a-43a3-88d4-812fd328fecf}");
					}
				}
				public static class PGCreateTool {
					public static Guid ID;
					static PGCreateTool() {
						ID = new Guid("{1e3e01a9-7915-4b5a-8b31-4e20b481430b}");
					}
				}
				public static class PGSettingsFileSaveTool {
					public static Guid ID;
					static PGSettingsFileSaveTool() {
						ID = new Guid("{61e0ee2c-b312-4067-a0b0-a239a08843d7}");
					}
				}
				public static class PGEditTool {
					public static Guid ID;
					static PGEditTool() {
						ID = new Guid("{8a48b29c-3dbb-42a1-81c3-e52238007f2f}");
					}
				}
			}
		}
	}
}
