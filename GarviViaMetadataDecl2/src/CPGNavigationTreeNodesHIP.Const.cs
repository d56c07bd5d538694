/*
 * Holds fixed Guid identifiers for a HIP class with five tool entries and a MainToolbar class.
 * MainToolbar repeats those five tool names and adds a ToolbarSeparator entry that has no
 * HIP-level counterpart. Each class is its own type, and its static constructor sets ID once on
 * first access to that class, independently of the outer ones. Same-named classes at the two
 * levels carry different values, so the full path decides which one a caller gets.
 */
using System;

namespace GarviViaMetadataDecl2 {
	/// <summary>
	/// Структура CPGNavigationTreeNodesHIP.Const.
	/// </summary>
	public static class CPGNavigationTreeNodesHIPConst {
		public static Guid ID;
		static CPGNavigationTreeNodesHIPConst() {
			// Not run by reading any nested class's ID; nested types initialise separately.
			ID = new Guid("{bf498331-72f9-4a21-9f3f-a965c24af450}");
		}
		/// <summary>
		/// HIP.
		/// </summary>
		public static class HIP {
			public static Guid ID;
			static HIP() {
				ID = new Guid("{c885f550-2af5-413f-92de-45fc9a4c232c}");
			}
			public static class PGCreateTool {
				public static Guid ID;
				static PGCreateTool() {
					ID = new Guid("{5482d2af-539e-4248-b212-1a757749d244}");
				}
			}
			public static class PGDeleteTool {
				public static Guid ID;
				static PGDeleteTool() {
					ID = new Guid("{8603bf87-dc42-4a46-88eb-7567eca1fe45}");
				}
			}
			public static class PGEditTool {
				public static Guid ID;
				static PGEditTool() {
					ID = new Guid("{f270a47a-4f95-42df-9b45-b7b0867ede8a}");
				}
			}
			public static class PGMoveDownTool {
				public static Guid ID;
				static PGMoveDownTool() {
					ID = new Guid("{9f38a2f0-2bda-49d9-bfc1-c11dbabfb182}");
				}
			}
			/// <summary>
			/// Тулбар основные.
			/// </summary>
			public static class MainToolbar {
				/// <summary>
				/// For code inside MainToolbar, its nested tool classes hide the HIP-level ones
				/// with the same names.
				/// </summary>
				public static Guid ID;
				static MainToolbar() {
					ID = new Guid("{24ee7179-6bbe-495f-81bc-d9774aed902d}");
				}
				public static class PGEditTool {
					public static Guid ID;
					static PGEditTool() {
						ID = new Guid("{93d0c561-df06-4f4f-a811-349db4d12eb0}");
					}
				}
				public static class PGCreateTool {
					public static Guid ID;
					static PGCreateTool() {
						ID = new Guid("{298922a7-5e72-44e1-9db4-5d769aa37c94}");
					}
				}
				public static class PGDeleteTool {
					public static Guid ID;
					static PGDeleteTool() {
						ID = new Guid("{bb83605a-b87b-4999-a3ee-4a86ac8cfb66}");
					}
				}
				/// <summary>
				/// The only MainToolbar entry with no class of the same name directly under HIP.
				/// </summary>
				public static class ToolbarSeparator {
					public static Guid ID;
					static ToolbarSeparator() {
						ID = new Guid("{5d471198-2586-48dc-96f7-9e6b50fd7425}");
					}
				}
				public static class PGMoveDownTool {
					public static Guid ID;
					static PGMoveDownTool() {
						ID = new Guid("{2edccfd0-fa98-462f-be23-86263a829917}");
					}
				}
				public static class PGMoveUpTool {
					public static Guid ID;
					static PGMoveUpTool() {
						ID = new Guid("{776707a9-16e6-422b-b38c-d71cdd1a66b5}");
					}
				}
			}
			/// <summary>
			/// The HIP-level move-up tool, declared after MainToolbar; it differs in type and value
			/// from MainToolbar.PGMoveUpTool.
			/// </summary>
			public static class PGMoveUpTool {
				public static Guid ID;
				static PGMoveUpTool() {
					ID = new Guid("{5efbaaff-f3f8-4318-8742-d28706312c04}");
				}
			}
		}
	}
}
