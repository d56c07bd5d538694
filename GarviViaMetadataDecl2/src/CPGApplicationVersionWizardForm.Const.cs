/*
 * Holds fixed Guid identifiers in nested static classes. There is a root ID, a Form with two
 * steps, five input-control entries under MainDataStep (each with its own ClusterID), and a key
 * class that pairs an ID with a Name string. Each class sets its ID in its own static constructor,
 * which the runtime runs once, before the first read of that class's fields. Nested classes are
 * separate types, so reading a deeply nested ID does not run the outer constructors. If a Guid
 * string failed to parse, that constructor would throw, and the class would stay unusable for the
 * rest of the process.
 */
using System;

namespace GarviViaMetadataDecl2 {
	/// <summary>
	/// Структура CPGApplicationVersionWizardForm.Const.
	/// </summary>
	public static class CPGApplicationVersionWizardFormConst {
		public static Guid ID;
		static CPGApplicationVersionWizardFormConst() {
			// The braced form is one of the formats the Guid string constructor parses; changing
			// the text changes the value every caller compares against.
			ID = new Guid("{7f123bcb-c455-4261-8ca7-cc41373f6614}");
		}
		/// <summary>
		/// Форма.
		/// </summary>
		public static class Form {
			public static Guid ID;
			static Form() {
				// Runs on first access to Form's own members only; reading
				// CPGApplicationVersionWizardFormConst.ID does not trigger it, and reading Form.ID
				// does not trigger the outer constructor.
				ID = new Guid("{b79c7fb9-b065-42a7-a274-4e25ce6457dd}");
			}
			/// <summary>
			/// Шаг основных данных.
			/// </summary>
			public static class MainDataStep {
				public static Guid ID;
				static MainDataStep() {
					ID = new Guid("{cec39ef7-5126-4f3c-9b5f-51cc108286e0}");
				}
				/// <summary>
				/// Контрол ввода Версия.
				/// </summary>
				public static class PGApplicationVersionVersionInputControl {
					public static Guid ID;
					static PGApplicationVersionVersionInputControl() {
						ID = new Guid("{501d92e5-e031-4495-abe6-acb83117780b}");
					}
					/// <summary>
					/// Each input control nests its own ClusterID class; they are distinct types
					/// with distinct values, so a caller must reach the one under the intended
					/// control by its full path.
					/// </summary>
					public static class ClusterID {
						public static Guid ID;
						static ClusterID() {
							ID = new Guid("{38b113ff-3006-4f86-a493-e6a05e009161}");
						}
					}
				}
				/// <summary>
				/// Контрол ввода Примечание.
				/// </summary>
				public static class PGApplicationVersionRemarkInputControl {
					public static Guid ID;
					static PGApplicationVersionRemarkInputControl() {
						ID = new Guid("{5472cdb9-123b-4f0b-a7d1-8bcac3efd24c}");
					}
					public static class ClusterID {
						public static Guid ID;
						static ClusterID() {
							ID = new Guid("{8d5dc4e5-3cbc-4be3-8e72-d65fdd5ca605}");
						}
					}
				}
				/// <summary>
				/// Контрол ввода Активно.
				/// </summary>
				public static class PGApplicationVersionIsActiveInputControl {
					public static Guid ID;
					static PGApplicationVersionIsActiveInputControl() {
						ID = new Guid("{73d9b30a-d4b8-4da2-8e9a-aa65f2bf93a1}");
					}
					public static class ClusterID {
						public static Guid ID;
						static ClusterID() {
							ID = new Guid("{2b19477e-0e08-4830-8a1e-df6ba2e449d4}");
						}
					}
				}
				/// <summary>
				/// Контрол ввода Идентификатор дерева навигации.
				/// </summary>
				public static class PGApplicationVersionNavigationTreeIDInputControl {
					public static Guid ID;
					static PGApplicationVersionNavigationTreeIDInputControl() {
						ID = new Guid("{50b88cfa-0a0e-499d-92cc-c7027af40b9e}");
					}
					public static class ClusterID {
						public static Guid ID;
						static ClusterID() {
							ID = new Guid("{f88e99b0-59ef-484f-b021-d840e552f48b}");
						}
					}
				}
				/// <summary>
				/// Контрол ввода Тип платформы.
				/// </summary>
				public static class PGApplicationVersionPlatformTypeInputControl {
					public static Guid ID;
					static PGApplicationVersionPlatformTypeInputControl() {
						ID = new Guid("{af319583-707b-45e8-8791-f641b1705985}");
					}
					public static class ClusterID {
						public static Guid ID;
						static ClusterID() {
							ID = new Guid("{1bba73a1-d2e0-405f-9b0a-44a75839352a}");
						}
					}
				}
			}
			/// <summary>
			/// Шаг содержимого.
			/// </summary>
			public static class ContentsStep {
				public static Guid ID;
				static ContentsStep() {
					ID = new Guid("{fbfeaedd-29ae-4c0e-b7bd-be8f8de516fc}");
				}
				/// <summary>
				/// A different type and value from the top-level ApplicationVersionID key further
				/// down; code written inside ContentsStep that names ApplicationVersionID binds to
				/// this nested one first.
				/// </summary>
				public static class ApplicationVersionID {
					public static Guid ID;
					static ApplicationVersionID() {
						ID = new Guid("{e9912e43-024d-43e4-9268-b07a882adb14}");
					}
				}
			}
		}
		/// <summary>
		/// Ключ Идентификатор версии приложения.
		/// </summary>
		public static class ApplicationVersionID {
			public static Guid ID;
			public static String Name;
			static ApplicationVersionID() {
				// ID and Name are set in the same constructor, so touching either one makes both
				// ready.
				ID = new Guid("{578274ee-6d19-4d7c-9cb4-2e204a8f1847}");
				// Name equals the class's own name, and it is the only string member in this file.
				Name = "ApplicationVersionID";
			}
		}
	}
}
