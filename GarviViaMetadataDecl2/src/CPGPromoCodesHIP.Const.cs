/*
 * Holds fixed Guid identifiers for a HIP class, its MainToolbar, and a HasFilters key that pairs
 * an ID with a Name string. HIP directly nests HasFiltersDataPointID and seven tool classes.
 * MainToolbar nests seven tools of the same names, and its PGApplicationsTool nests a
 * HasFiltersDataPointID of its own. Each class sets its ID in its own static constructor on first
 * access, independently of the classes around it. A malformed Guid string would make that one
 * constructor throw and leave its class unusable.
 */
using System;

namespace GarviViaMetadataDecl2 {
	/// <summary>
	/// Структура CPGPromoCodesHIP.Const.
	/// </summary>
	public static class CPGPromoCodesHIPConst {
		public static Guid ID;
		static CPGPromoCodesHIPConst() {
			ID = new Guid("{9ff65c5e-10e4-4106-83fa-e6112f24ebe9}");
		}
		/// <summary>
		/// HIP.
		/// </summary>
		public static class HIP {
			public static Guid ID;
			static HIP() {
				ID = new Guid("{47bfa691-650e-400d-b17a-b974808c9512}");
			}
			/// <summary>
			/// One of two HasFiltersDataPointID classes in this file; the other sits under
			/// MainToolbar.PGApplicationsTool and holds a different value.
			/// </summary>
			public static class HasFiltersDataPointID {
				public static Guid ID;
				static HasFiltersDataPointID() {
					ID = new Guid("{939ed1a0-289e-4f17-b507-c01b896eb474}");
				}
			}
			public static class PGEditTool {
				public static Guid ID;
				static PGEditTool() {
					ID = new Guid("{8ac3895a-1ffe-4ed4-a9e2-1cc7e6811b56}");
				}
			}
			public static class PGRefreshTool {
				public static Guid ID;
				static PGRefreshTool() {
					ID = new Guid("{e913b5c8-861f-4bf0-87d4-35ee9a12e554}");
				}
			}
			public static class PGCreateTool {
				public static Guid ID;
				static PGCreateTool() {
					ID = new Guid("{ce524e45-2080-44a6-83af-6e874c05054d}");
				}
			}
			public static class PGPreviewTool {
				public static Guid ID;
				static PGPreviewTool() {
					ID = new Guid("{47555bff-f0f6-4b89-8d65-5d360fd6c699}");
				}
			}
			/// <summary>
			/// HIP-level tool; unlike MainToolbar.PGApplicationsTool, it has no nested class.
			/// </summary>
			public static class PGApplicationsTool {
				public static Guid ID;
				static PGApplicationsTool() {
					ID = new Guid("{0361e900-8e2f-4b22-a050-457329928f6e}");
				}
			}
			/// <summary>
			/// Тулбар основные.
			/// </summary>
			public static class MainToolbar {
				/// <summary>
				/// For code inside MainToolbar, its tool classes hide the HIP-level ones with the
				/// same names.
				/// </summary>
				public static Guid ID;
				static MainToolbar() {
					ID = new Guid("{35847102-e37b-4c48-91ea-de2bacfdfb1f}");
				}
				public static class PGEditTool {
					public static Guid ID;
					static PGEditTool() {
						ID = new Guid("{5fb33d58-8817-457a-a324-14ac70005450}");
					}
				}
				public static class PGPreviewTool {
					public static Guid ID;
					static PGPreviewTool() {
						ID = new Guid("{928793e0-eb0b-46ab-8275-480b417d2801}");
					}
				}
				public static class PGApplicationsTool {
					public static Guid ID;
					static PGApplicationsTool() {
						ID = new Guid("{5d5c7b6e-3b0e-4615-81dc-bc4f421552c8}");
					}
					/// <summary>
					/// Inside PGApplicationsTool, the simple name HasFiltersDataPointID resolves to
					/// this nested class, not to the HIP-level one, so code here needs the HIP
					/// qualifier to reach the other.
					/// </summary>
					public static class HasFiltersDataPointID {
						public static Guid ID;
						static HasFiltersDataPointID() {
							ID = new Guid("{8e68d965-d10e-4477-bedc-f793199269d0}");
						}
					}
				}
				public static class PGCreateTool {
					public static Guid ID;
					static PGCreateTool() {
						ID = new Guid("{705aa7d2-bc5a-4777-8fc3-b683b4b9226c}");
					}
				}
				public static class PGRefreshTool {
					public static Guid ID;
					static PGRefreshTool() {
						ID = new Guid("{08f6cffb-a8bc-4335-bcd6-c45c5b08814e}");
					}
				}
				public static class PGDeleteTool {
					public static Guid ID;
					static PGDeleteTool() {
						ID = new Guid("{cfa9ad36-e476-4083-843e-8a2ee27157e8}");
					}
				}
				public static class PGActivateTool {
					public static Guid ID;
					static PGActivateTool() {
						ID = new Guid("{054351a1-9a58-4223-ae8c-ee4f641afd4c}");
					}
				}
			}
			/// <summary>
			/// Declared after MainToolbar but still directly under HIP; a separate type from
			/// MainToolbar.PGDeleteTool.
			/// </summary>
			public static class PGDeleteTool {
				public static Guid ID;
				static PGDeleteTool() {
					ID = new Guid("{cd9ea63f-25ab-4aca-827f-c76f20bb9820}");
				}
			}
			/// <summary>
			/// The HIP-level counterpart of MainToolbar.PGActivateTool, with a different value.
			/// </summary>
			public static class PGActivateTool {
				public static Guid ID;
				static PGActivateTool() {
					ID = new Guid("{a7397e3c-1f9d-4a10-bcc2-bb23d15e1909}");
				}
			}
		}
		/// <summary>
		/// Ключ Есть фильтры.
		/// </summary>
		public static class HasFilters {
			public static Guid ID;
			public static String Name;
			static HasFilters() {
				// ID and Name are set together here, so touching either one makes both ready.
				ID = new Guid("{629d5073-a855-4e7c-9536-61e6ecb06197}");
				// Name equals the class's own name, and it is the only string member in this file.
				Name = "HasFilters";
			}
		}
	}
}
