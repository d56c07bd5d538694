/*
 * Defines fixed Guid identifiers for a message wizard as nested static classes that follow its
 * layout. The layout runs from the wizard to its form, then to a recipients step and a main data
 * step, and finally to the eight input controls of the main data step. Each control has its own ID
 * plus a nested ClusterID. A top-level MessageID class holds both a Guid and a string name. There
 * is no behaviour or mutable state; callers read each value through its full nested path.
 */
using System;

namespace GarviViaMetadataDecl2
{
    public static partial class CPGMessageWizardFormConst
    {
        /// <summary>
        /// Guid cannot be a C# const, so each identifier is a static readonly field. Its literal is
        /// parsed by the static initializer of the class that declares it, on first access of that
        /// class. A malformed literal would therefore fail at run time as a
        /// TypeInitializationException, not at compile time.
        /// </summary>
        public static readonly Guid ID = new Guid("{f0c18187-59cc-426c-8f89-6c94fcea8152}");

        public static partial class Form
        {
            public static readonly Guid ID = new Guid("{8a949e38-5740-4ada-ab3c-e0d616679eaa}");

			// ms_sn_uc
			public static partial class RecipientsStep
			{
				/// <summary>
				/// A step's ID is a separate value from the IDs of the controls nested inside it;
				/// containment is expressed only by class nesting, not by any shared part of the
				/// Guids.
				/// </summary>
				public static readonly Guid ID = new Guid("{c35aeaaa-48a8-43a2-b42c-6166a21e5730}");

				// NOTE: IUIFormUserControl.FormUID
				public static partial class MessageID
				{
					/// <summary>
					/// This MessageID under RecipientsStep holds a different Guid from the
					/// top-level MessageID attribute class below. Because the two share a simple
					/// name, code must use the full nested path to get the intended value.
					/// </summary>
					public static readonly Guid ID = new Guid("{fea99681-4f79-4c0b-b91f-ffcd0348d7fc}");
				}

			} // class RecipientsStep

			// ms_sn_uc_with_input_controls
			public static partial class MainDataStep
			{
				public static readonly Guid ID = new Guid("{2f10fbf9-6ac7-463c-aa95-a957c14e2921}");

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGMessageRepeatTypeInputControl
				{
					/// <summary>
					/// Each input control class pairs the control's own ID with a nested ClusterID
					/// holding a different Guid, so the two are not interchangeable when matching a
					/// control.
					/// </summary>
					public static readonly Guid ID = new Guid("{267025f1-9836-43b6-892a-039ffcaf50f2}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						/// <summary>
						/// Every ClusterID class in this step has the same simple name, so a using
						/// directive or alias that brings one into scope can silently pick the
						/// wrong control's value.
						/// </summary>
						public static readonly Guid ID = new Guid("{c2f0a882-7f12-4813-9dad-de41f577eaa9}");
					}

				} // class PGMessageRepeatTypeInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGMessageBeginDateInputControl
				{
					public static readonly Guid ID = new Guid("{39aba1de-64bb-4e3c-89c4-8e632facfc78}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{8b0a6363-2e86-4721-b139-b22e30ed2685}");
					}

				} // class PGMessageBeginDateInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGMessageCaptionInputControl
				{
					public static readonly Guid ID = new Guid("{ee1a267b-0857-4b08-adb1-8530fe84a084}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{4dcaea44-f08f-42f1-804b-81d2dfe848a5}");
					}

				} // class PGMessageCaptionInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGMessageEndDateInputControl
				{
					public static readonly Guid ID = new Guid("{d5d19ff8-8e52-40d9-bb9b-82412462b62e}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{76c8732d-6cf0-455a-a1e7-0a00b0ce6a51}");
					}

				} // class PGMessageEndDateInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGMessageRepeatFrequencyInputControl
				{
					public static readonly Guid ID = new Guid("{0a9fc87a-68cf-4fec-8533-a55a9e0dd563}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{be818461-79d3-454d-ab79-ccfde6170b5e}");
					}

				} // class PGMessageRepeatFrequencyInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGMessageTextInputControl
				{
					public static readonly Guid ID = new Guid("{fa731073-7c4d-4239-84a6-d39badecb6a9}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{f99b3427-cd73-467b-8c26-bbcd1c0fc0ff}");
					}

				} // class PGMessageTextInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGMessageRecipientTypeInputControl
				{
					public static readonly Guid ID = new Guid("{d1620aca-67f2-4625-80b9-c60a26ec3e8e}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{0acf7c10-e912-4047-8d8c-5fa46cdf9a73}");
					}

				} // class PGMessageRecipientTypeInputControl

				// NOTE: IUIFormInputControl.FormUID
				public static partial class PGMessageEnforcedShowInputControl
				{
					public static readonly Guid ID = new Guid("{e2732bf7-f5d5-4674-9589-96eb63c60245}");

					// NOTE: IUIInputControlCluster.InputControlUID
					public static partial class ClusterID
					{
						public static readonly Guid ID = new Guid("{3a532905-9cef-4cda-8f49-d9b2d06fb5dc}");
					}

				} // class PGMessageEnforcedShowInputControl

			} // class MainDataStep

        } // class Form

		// attributes
		public static partial class MessageID
		{
			public static readonly Guid ID = new Guid("{fcfe8251-4bc6-491f-a90c-af0d8c192a32}");
			/// <summary>
			/// Name is a const, so its text is copied into each assembly that reads it at compile
			/// time, and a change reaches those assemblies only after they are rebuilt. The static
			/// readonly ID above is read at run time instead.
			/// </summary>
			public const String Name = "MessageID";
		}

    } // class CPGMessageWizardFormConst
} // namespace GarviViaMetadataDecl2
