/*
 * Defines fixed Guid identifiers for a promo code wizard as nested static classes that follow its
 * layout. The wizard contains a form with two steps. The main data step lists nine input controls,
 * each with its own ID and a nested ClusterID. The store products step holds a single user control
 * entry named PromoCodeID. A top-level PromoCodeID attribute pairs a Guid with a string name.
 * Values are fixed at type initialization and never change, so any lookup has to use the exact
 * nested path.
 */
using System;

namespace GarviViaMetadataDecl2
{
    public static partial class CPGPromoCodeWizardFormConst
    {
        /// <summary>
        /// Each Guid is a static readonly field because Guid cannot be a C# const. The literal is
        /// parsed the first time its declaring class is touched, so a malformed string would
        /// surface there as a TypeInitializationException.
        /// </summary>
        public static readonly Guid ID = new Guid("{c374ed94-ba90-4db7-853e-67e52a8b414e}");

		public static partial class Form
		{
			/// <summary>
			/// Form and its steps are partial, so members may be added to these same classes in
			/// another declaration. Their IDs stay separate values from the wizard ID above.
			/// </summary>
			public static readonly Guid ID = new Guid("{0510358d-ba05-402c-af44-903d140f2530}");

			// ms_sn_uc_with_input_controls
			public static partial class MainDataStep
			{
				/// <summary>
				/// The main data step groups its input controls; the order of the nested classes
				/// carries no meaning, since each value is reached by name.
				/// </summary>
				public static readonly Guid ID = new Guid("{5638c44c-240b-4cd1-830e-538d21162ad1}");

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGPromoCodeOwnerIDInputControl
				{
					/// <summary>
					/// The control ID and its ClusterID are two different Guids; swapping them
					/// would make a lookup by one find nothing recorded under the other.
					/// </summary>
					public static readonly Guid ID = new Guid("{b874250a-a000-41f7-bd53-020605d9e2f2}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{7a7621a0-70b8-4f5c-a1e5-119e95469b7e}");
					}
				} // class PGPromoCodeOwnerIDInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGPromoCodeRemarkInputControl
				{
					public static readonly Guid ID = new Guid("{6619ef85-133e-4ac9-a356-24468d83ac41}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{0bc1b4d0-d185-4701-a43f-8d94e0725f59}");
					}
				} // class PGPromoCodeRemarkInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGPromoCodeCreateDateInputControl
				{
					public static readonly Guid ID = new Guid("{b8811f11-15d8-4fd0-8da8-1fb053e51958}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{0544aef6-35ed-478d-a6b4-3e54d329cd79}");
					}
				} // class PGPromoCodeCreateDateInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGPromoCodeEndDateInputControl
				{
					public static readonly Guid ID = new Guid("{a35d1a53-04bf-4362-beaa-27a48f495914}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{f4ecdf56-22ae-4eb5-87c6-e364278fa46f}");
					}
				} // class PGPromoCodeEndDateInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGPromoCodeInputControl
				{
					public static readonly Guid ID = new Guid("{6379f80e-b67d-4f66-941c-2f63a1cf94de}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{53004f8c-8ac5-4e09-b3d2-a02365e9b1cc}");
					}
				} // class PGPromoCodeInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGPromoCodeBeginDateInputControl
				{
					public static readonly Guid ID = new Guid("{3cea036e-8156-4c44-b606-585030c4ef73}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{f17277e2-4e01-4f3e-8db3-23e040f25756}");
					}
				} // class PGPromoCodeBeginDateInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGPromoCodePauseDateInputControl
				{
					public static readonly Guid ID = new Guid("{3e790150-0dcb-4047-b509-40d41ad199c3}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{48a74033-8eef-4238-a0bf-0b226390f84c}");
					}
				} // class PGPromoCodePauseDateInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGPromoCodeTypeInputControl
				{
					public static readonly Guid ID = new Guid("{08da78d6-ad93-4b7c-ab1b-c5e5a45da73f}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{289bfa60-e87c-4e72-9d8f-afd67c8ecd0c}");
					}
				} // class PGPromoCodeTypeInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGPromoCodeConsumersMaxCountInputControl
				{
					public static readonly Guid ID = new Guid("{d6f1d0ee-6e69-43c6-950a-83b87b0b01fc}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{6db625ff-512f-45d6-9751-c9d0f847dbc1}");
					}
				} // class PGPromoCodeConsumersMaxCountInputControl

			} // class MainDataStep

			// ms_sn_uc
			public static partial class StoreProductsStep
			{
				/// <summary>
				/// Unlike the main data step, this step declares no input controls or ClusterIDs.
				/// Its only nested entry, PromoCodeID, is a user control identifier.
				/// </summary>
				public static readonly Guid ID = new Guid("{379e1a6a-671c-482b-8283-3a93c465c136}");

				// NOTE: IUIFormUserControl.FormUID
				public static partial class PromoCodeID
				{
					/// <summary>
					/// This PromoCodeID under StoreProductsStep has a different Guid from the
					/// top-level PromoCodeID attribute class. An unqualified reference inside the
					/// Form scope resolves to this one, not to the attribute.
					/// </summary>
					public static readonly Guid ID = new Guid("{e44e8626-ef9f-441b-87cf-d1c424434001}");
				}

			} // class StoreProductsStep

		} // class Form

		// attributes
		public static partial class PromoCodeID
		{
			public static readonly Guid ID = new Guid("{801b5ddc-cc0e-4699-8829-e1198c79c112}");
			/// <summary>
			/// As a const, Name is copied into each reading assembly at compile time, so edits to
			/// it only take effect there after a rebuild, unlike the run-time read of the Guid
			/// above.
			/// </summary>
			public const String Name = "PromoCodeID";
		}

    } // class CPGPromoCodeWizardFormConst
} // namespace GarviViaMetadataDecl2
