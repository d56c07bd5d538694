/*
 * Holds fixed Guid identifiers for a HIP class with five tool entries directly under it, plus a
 * MainToolbar class with five entries of matching names, each with its own value. Each class is a
 * separate type whose static constructor sets ID on first access, so the order in which callers
 * touch them has no effect on the values.
 */
using System;

namespace GarviViaMetadataDecl2 {
	/// <summary>
	/// Структура CPGContentVersionsHIP.Const.
	/// </summary>
	public static class CPGContentVersionsHIPConst {
		public static Guid ID;
		static CPGContentVersionsHIPConst() {
			ID = new Guid("{c2b18ff5-2f51-4605-a517-5a65b4312572}");
		}
		/// <summary>
		/// HIP.
		/// </summary>
		public static class HIP {
			public static Guid ID;
			static HIP() {
				ID = new Guid("{2a7a0f0b-5b04-4db0-aca0-776730fcd9b8}");
			}
			/// <summary>
			/// One of five HIP-level tools; the rest follow MainToolbar, but declaration order
			/// changes neither name lookup nor when the constructor runs.
			/// </summary>
			public static class PGEditTool {
				public static Guid ID;
				static PGEditTool() {
					ID = new Guid("{35be6867-e89d-442d-af2f-04739fa13632}");
				}
			}
			public static class PGPreviewTool {
				public static Guid ID;
				static PGPreviewTool() {
					ID = new Guid("{796fcc7a-61a2-45f4-bab9-0ca2e9bd6358}");
				}
			}
			/// <summary>
			/// Тулбар основные.
			/// </summary>
			public static class MainToolbar {
				/// <summary>
				/// For code inside MainToolbar, its nested tools hide the HIP-level ones of the
				/// same name.
				/// </summary>
				public static Guid ID;
				static MainToolbar() {
					ID = new Guid("{65aff3d5-cca3-4778-a9ed-5e9a1d966346}");
				}
				public static class PGRefreshTool {
					public static Guid ID;
					static PGRefreshTool() {
						ID = new Guid("{fc9d489d-d283-4d11-8b4a-24b12cd3ae03}");
					}
				}
				public static class PGDeleteTool {
					public static Guid ID;
					static PGDeleteTool() {
						ID = new Guid("{697e1332-5a20-471d-a7f6-31afca4bda1a}");
					}
				}
				public static class PGCreateTool {
					public static Guid ID;
					static PGCreateTool() {
						ID = new Guid("{1de51d0b-0df8-4a5e-8772-7eb038128535}");
					}
				}
				public static class PGPreviewTool {
					public static Guid ID;
					static PGPreviewTool() {
						ID = new Guid("{c598e746-3860-477a-9aa3-a27ecf144afb}");
					}
				}
				public static class PGEditTool {
					public static Guid ID;
					static PGEditTool() {
						ID = new Guid("{1963c5cc-0150-4c80-adb8-350f41cd68cc}");
					}
				}
			}
			/// <summary>
			/// Declared after MainToolbar, yet it is still the HIP-level tool, a separate type from
			/// MainToolbar.PGCreateTool.
			/// </summary>
			public static class PGCreateTool {
				public static Guid ID;
				static PGCreateTool() {
					ID = new Guid("{85ba5d68-2c6d-47e3-aa9c-7a09a4e3ff8f}");
				}
			}
			public static class PGDeleteTool {
				public static Guid ID;
				static PGDeleteTool() {
					ID = new Guid("{498e156d-50ae-4b72-ac0c-c7015b918b06}");
				}
			}
			public static class PGRefreshTool {
				public static Guid ID;
				static PGRefreshTool() {
					ID = new Guid("{73ae6ffb-64db-4ec0-8615-d2702b1abb0f}");
				}
			}
		}
	}
}
