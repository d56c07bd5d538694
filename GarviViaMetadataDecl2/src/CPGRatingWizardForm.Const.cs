/*
 * Holds fixed Guid identifiers for a wizard form: a root ID, a Form with MainStep and
 * ContentItemsStep, nine input-control entries under MainStep, and a top-level RatingID key with
 * an ID and a Name string. Eight of the controls nest a ClusterID class;
 * PGRatingContentIDInputControl nests a RatingID class instead. Each class sets its ID in its own
 * static constructor on first access, and nested classes initialise independently of their outer
 * ones. The file declares three unrelated RatingID classes, so the path a caller writes decides
 * which value it reads.
 */
using System;

namespace GarviViaMetadataDecl2 {
	/// <summary>
	/// Структура CPGRatingWizardForm.Const.
	/// </summary>
	public static class CPGRatingWizardFormConst {
		public static Guid ID;
		static CPGRatingWizardFormConst() {
			// Runs only when this class's own ID is first read; touching Form or any control class
			// does not trigger it.
			ID = new Guid("{ed4de047-db57-47db-956f-457df7a80355}");
		}
		/// <summary>
		/// Форма.
		/// </summary>
		public static class Form {
			public static Guid ID;
			static Form() {
				ID = new Guid("{807c3af3-ccc8-4a01-a810-189ebbce3dfa}");
			}
			/// <summary>
			/// Основной шаг.
			/// </summary>
			public static class MainStep {
				/// <summary>
				/// MainStep holds one class per input control, each with a nested class carrying a
				/// second Guid.
				/// </summary>
				public static Guid ID;
				static MainStep() {
					ID = new Guid("{bebd40a4-cb18-49cc-9466-47296a20c34a}");
				}
				/// <summary>
				/// Контрол ввода Количество периодов истории рейтинга.
				/// </summary>
				public static class PGRatingHistoryPeriodsCountInputControl {
					public static Guid ID;
					static PGRatingHistoryPeriodsCountInputControl() {
						ID = new Guid("{f969dca3-81c7-488f-b13f-122ad4a88783}");
					}
					/// <summary>
					/// Each control has its own ClusterID type; the values differ, so a caller must
					/// name the enclosing control to get the right one.
					/// </summary>
					public static class ClusterID {
						public static Guid ID;
						static ClusterID() {
							ID = new Guid("{8de097b2-6f7d-4029-80e2-c69187fc79fc}");
						}
					}
				}
				/// <summary>
				/// Контрол ввода Количество элементов периода рейтинга.
				/// </summary>
				public static class PGRatingPeriodItemsCountInputControl {
					public static Guid ID;
					static PGRatingPeriodItemsCountInputControl() {
						ID = new Guid("{ddcf1fa1-4427-4022-bef5-198ca7c5168d}");
					}
					public static class ClusterID {
						public static Guid ID;
						static ClusterID() {
							ID = new Guid("{acae2af2-b89d-4cd1-97bd-985ac3437de9}");
						}
					}
				}
				/// <summary>
				/// Контрол ввода Дата окончания рейтинга.
				/// </summary>
				public static class PGRatingEndDateInputControl {
					/// <summary>
					/// Paired in purpose with PGRatingBeginDateInputControl below, but the two
					/// classes share no value or state.
					/// </summary>
					public static Guid ID;
					static PGRatingEndDateInputControl() {
						ID = new Guid("{a05c0d41-d9fc-4446-bd33-5b893bb9dd44}");
					}
					public static class ClusterID {
						public static Guid ID;
						static ClusterID() {
							ID = new Guid("{986fbf20-3e69-4744-937c-9af3774cb7c7}");
						}
					}
				}
				/// <summary>
				/// Контрол ввода Дата начала рейтинга.
				/// </summary>
				public static class PGRatingBeginDateInputControl {
					public static Guid ID;
					static PGRatingBeginDateInputControl() {
						ID = new Guid("{d0771419-da3c-45ca-bc1f-3ba0586dfa10}");
					}
					public static class ClusterID {
						public static Guid ID;
						static ClusterID() {
							ID = new Guid("{f850ff65-192b-42f3-9300-5959cbe91c64}");
						}
					}
				}
				/// <summary>
				/// Контрол ввода Наименование.
				/// </summary>
				public static class PGRatingNameInputControl {
					public static Guid ID;
					static PGRatingNameInputControl() {
						ID = new Guid("{efa88ffa-08b6-4cc7-99e6-4d7b54c19c02}");
					}
					public static class ClusterID {
						public static Guid ID;
						static ClusterID() {
							ID = new Guid("{328db892-b5d5-488b-986c-1cf702af83ff}");
						}
					}
				}
				/// <summary>
				/// Контрол ввода Идентификатор контента.
				/// </summary>
				public static class PGRatingContentIDInputControl {
					public static Guid ID;
					static PGRatingContentIDInputControl() {
						ID = new Guid("{d633a7c0-ad17-4621-9f14-78e933fe5b4b}");
					}
					/// <summary>
					/// Unlike its eight siblings, this control nests RatingID rather than
					/// ClusterID. It is a distinct type and value from both
					/// ContentItemsStep.RatingID and the top-level RatingID key.
					/// </summary>
					public static class RatingID {
						public static Guid ID;
						static RatingID() {
							ID = new Guid("{ec914d7f-6e02-4f44-a0a6-74d4f3e8509f}");
						}
					}
				}
				/// <summary>
				/// Контрол ввода Примечание.
				/// </summary>
				public static class PGRatingRemarkInputControl {
					public static Guid ID;
					static PGRatingRemarkInputControl() {
						ID = new Guid("{d4d00a01-67ba-42e8-ab78-889a552778e1}");
					}
					public static class ClusterID {
						public static Guid ID;
						static ClusterID() {
							ID = new Guid("{6d43a828-fb8c-4729-b892-57252a868ff1}");
						}
					}
				}
				/// <summary>
				/// Контрол ввода Тип рейтинга.
				/// </summary>
				public static class PGRatingTypeInputControl {
					public static Guid ID;
					static PGRatingTypeInputControl() {
						ID = new Guid("{041ddfe2-5d5c-4d8c-8aa8-9b79b1b9921b}");
					}
					public static class ClusterID {
						public static Guid ID;
						static ClusterID() {
							ID = new Guid("{10e7a89a-cdb0-467b-8bf2-5caccf76ad05}");
						}
					}
				}
				/// <summary>
				/// Контрол ввода Тип элемента периода рейтинга.
				/// </summary>
				public static class PGRatingPeriodItemTypeInputControl {
					public static Guid ID;
					static PGRatingPeriodItemTypeInputControl() {
						ID = new Guid("{0bc091cf-47cc-4e06-b117-a8bf1c1995c6}");
					}
					public static class ClusterID {
						public static Guid ID;
						static ClusterID() {
							ID = new Guid("{74ad9c4d-ed07-4276-ae6c-afa56a99d851}");
						}
					}
				}
			}
			/// <summary>
			/// Шаг элементов контента.
			/// </summary>
			public static class ContentItemsStep {
				/// <summary>
				/// The second step; besides its own ID, it holds only the nested RatingID below.
				/// </summary>
				public static Guid ID;
				static ContentItemsStep() {
					ID = new Guid("{a7a0bbc1-4af8-4848-8a0f-36751ee299dc}");
				}
				/// <summary>
				/// The second of three RatingID classes; code written inside ContentItemsStep that
				/// names RatingID binds to this one, not to the top-level key.
				/// </summary>
				public static class RatingID {
					public static Guid ID;
					static RatingID() {
						ID = new Guid("{ccf39340-3819-4b85-8745-aaf1788e4363}");
					}
				}
			}
		}
		/// <summary>
		/// Ключ Идентификатор рейтинга.
		/// </summary>
		public static class RatingID {
			/// <summary>
			/// The only RatingID class in this file that also has a Name.
			/// </summary>
			public static Guid ID;
			public static String Name;
			static RatingID() {
				// ID and Name are set in the same constructor, so reading either one makes both
				// ready.
				ID = new Guid("{a4f2cf44-df39-4c4c-8c78-ee2a62ff9f59}");
				// Name equals the class's own name, the same pattern the other key classes use.
				Name = "RatingID";
			}
		}
	}
}
