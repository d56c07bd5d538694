/*
 * Builds the content of a verb-form hint page. ContentGet finds the hint for the current lesson
 * and task and copies each .css binary into the dynamic files, after appending a highlight rule
 * picked from the tense and task type. It passes .js and .ttf binaries through unchanged as static
 * files. When a task element is selected, it also fills placeholders in the hint's root HTML
 * document with that element's word forms. SettingsApply must run first, because every other
 * method reads the settings it stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using GalroRio;
using AIPortableApplicationService1;
using AIPortableService2;

using PGContentDataDecl1;
using GarviViaCommonLogicDecl1;

using PGHelpPage1;
using GarviViaCommonLogic1;

namespace PGHelpPageUniqueLogic1
{
	public class CWhoWhatHintLogic : AHelpPageUniqueLogic
	{
		/// <summary>
		/// Placeholder comments in the root HTML that HtmlConvert swaps for word-form values; a
		/// placeholder with no matching form stays in the output as is.
		/// </summary>
		public static string TAG_FORM1_TO_REPLACE = "<!--FORM1-->";
		public static string TAG_FORM2_TO_REPLACE = "<!--FORM2-->";
		public static string TAG_FORM3_TO_REPLACE = "<!--FORM3-->";
		public static string TAG_FORM3RDPERSON_TO_REPLACE = "<!--FORM3RDPERSON-->";
		public static string TAG_FORM_ING_TO_REPLACE = "<!--FORM_ING-->";

		/// <summary>
		/// Declaration block that StyleConvert appends after a generated id selector.
		/// </summary>
		public static string HIGHLIGHTED_STYLE = "{background:#e6e6e6;}";

		/// <summary>
		/// Assigned only by SettingsApply; ContentGet and WordFormsGet dereference it, so they fail
		/// if it is still null.
		/// </summary>
		private SHelpPageSettings mclsSettings;

		public override void SettingsApply(object iSettings)
		{
			(new CExceptionHandle(this)).Parameters(new
			{
				iSettings,
			}).Do(() =>
			{
				this.mclsSettings = (SHelpPageSettings)iSettings;
			});
		}

		public override SWebContent ContentGet()
		{
			SWebContent rclsResult = null;
			(new CExceptionHandle(this)).Do(() =>
			{
				rclsResult = new SWebContent();

				SHint rclsClickOnTheRightWordHint = this.mclsSettings.ApplicationData.ContentLessons[mclsSettings.ContentShortID]
					.ContentMainData.Hints[this.mclsSettings.TaskSettings.HintID];

				UTF8Encoding rclsEncoding = new UTF8Encoding();

				STaskElement rclsTaskElement = null;
				STag rclsTag;
				// The selected element is optional: if the tag is absent or no element's ID
				// matches it, rclsTaskElement stays null and the root document is emitted
				// unchanged.
				if (this.mclsSettings.TaskSettings.Tags.TryGetValue(TagTypesEnum.SelectedTaskElementID, out rclsTag))
				{
					Guid lclsTaskElementID = CConverter.StringValueConvert<Guid>(rclsTag.Value);
					foreach (STaskElement lclsTaskElement in this.mclsSettings.TaskSettings.TaskElements)
					{
						if (lclsTaskElement.ID.Value == lclsTaskElementID)
						{
							rclsTaskElement = lclsTaskElement;
							break;
						}
					}
				}

				// Only the second space-separated word of the tense tag is converted, so a
				// one-word value makes the index throw IndexOutOfRangeException.
				TensesEnum lenmCurrentTense = CConverter.StringValueConvert<TensesEnum>(this.mclsSettings.TaskSettings.Tags[TagTypesEnum.Tense].Value.Split(' ')[1]);
				TaskTypesEnum lenmTaskType = CConverter.StringValueConvert<TaskTypesEnum>(this.mclsSettings.TaskSettings.Tags[TagTypesEnum.TaskType].Value);

				// Each .css file, matched by a case-insensitive suffix, is decoded as UTF-8,
				// extended by StyleConvert and re-encoded before being added.
				foreach (string lstrFileName in mclsSettings.ApplicationData.ContentBinaries.Keys.Where(x => x.EndsWith(".css", StringComparison.CurrentCultureIgnoreCase)).ToList())
				{
					byte[] lbinBinaryContent = this.mclsSettings.ApplicationData.ContentBinaries[lstrFileName];

					string lstrStyle = rclsEncoding.GetString(lbinBinaryContent, 0, lbinBinaryContent.Length);
					lstrStyle = this.StyleConvert(lstrStyle, lenmCurrentTense, lenmTaskType);
					lbinBinaryContent = rclsEncoding.GetBytes(lstrStyle);

					rclsResult.DynamicRelatedFiles.Add(lstrFileName, lbinBinaryContent);
				}

				foreach (string lstrFileName in mclsSettings.ApplicationData.ContentBinaries.Keys.Where(x => x.EndsWith(".js", StringComparison.CurrentCultureIgnoreCase) || x.EndsWith(".ttf", StringComparison.CurrentCultureIgnoreCase)).ToList())
				{
					rclsResult.StaticRelatedFiles.Add(lstrFileName, mclsSettings.ApplicationData.ContentBinaries[lstrFileName]);
				}

				// The root document is read whether or not an element was selected, so its name
				// must exist among the content binaries.
				byte[] lclsRootFileData = mclsSettings.ApplicationData.ContentBinaries[rclsClickOnTheRightWordHint.Metadata.RootDocumentName];


				if (rclsTaskElement != null)
				{
					string lstrRootFile = rclsEncoding.GetString(lclsRootFileData, 0, lclsRootFileData.Length);
					List<SWordForm> lclsWordForms = this.WordFormsGet(rclsTaskElement, this.mclsSettings.UserAnswer.TaskElements, this.mclsSettings.ApplicationData);
					lstrRootFile = this.HtmlConvert(lstrRootFile, lclsWordForms);
					lclsRootFileData = rclsEncoding.GetBytes(lstrRootFile);
				}

				rclsResult.DynamicRelatedFiles.Add(rclsClickOnTheRightWordHint.Metadata.RootDocumentName, lclsRootFileData);
				rclsResult.StartPage = rclsClickOnTheRightWordHint.Metadata.RootDocumentName;
			});
			return rclsResult;
		}

		/// <summary>
		/// Returns the forms of the word that owns the element's form ID. It uses the element's own
		/// WordFormID if set, otherwise the ID stored in the user's answer for that element. A null
		/// element gives null.
		/// </summary>
		private List<SWordForm> WordFormsGet(STaskElement iTaskElement, Dictionary<SGuid, SUserAnswerTaskElementData> iUserAnswerTaskElements, SApplicationData iApplicationData)
		{
			List<SWordForm> rclsResult = null;
			(new CExceptionHandle(this)).Parameters(new
			{
				iTaskElement,
				iUserAnswerTaskElements,
				iApplicationData,
			}).Do(() =>
			{
				if (iTaskElement != null)
				{
					SGuid lclsWordFormID = null;
					if (iTaskElement.WordFormID != null)
					{
						lclsWordFormID = iTaskElement.WordFormID;
					}
					else
					{
						// This branch requires the user answer to contain the element's ID; its
						// form ID is wrapped in a new SGuid for the lookup.
						lclsWordFormID = new SGuid(iUserAnswerTaskElements[iTaskElement.ID].WordFormID);
					}
					rclsResult = iApplicationData.ContentLessons[this.mclsSettings.ContentShortID]
						.ContentMainData.WordsByWordFormID[lclsWordFormID].WordForms;
				}
			});
			return rclsResult;
		}

		/// <summary>
		/// Each form with a set FormType replaces every occurrence of its placeholder.
		/// Form3_Negative and Form3PresentSingular share FORM3, so if both are present, the earlier
		/// one in the list wins: after the first Replace, no placeholder is left. A null list
		/// raises a system exception instead.
		/// </summary>
		private string HtmlConvert(string iTemplate, List<SWordForm> iWordForms)
		{
			string rstrResult = null;
			(new CExceptionHandle(this)).Parameters(new
			{
				iTemplate,
				iWordForms,
			}).Do(() =>
			{
				rstrResult = iTemplate;
				if (iWordForms != null)
				{
					foreach (SWordForm lclsWordForm in iWordForms)
					{
						if (lclsWordForm.FormType != null)
						{
							switch (lclsWordForm.FormType.Value)
							{
							case WordFormTypesEnum.Form1:
								rstrResult = rstrResult.Replace(TAG_FORM1_TO_REPLACE, lclsWordForm.Value);
								break;
							case WordFormTypesEnum.Form2:
								rstrResult = rstrResult.Replace(TAG_FORM2_TO_REPLACE, lclsWordForm.Value);
								break;
							case WordFormTypesEnum.Form3_Negative:
							case WordFormTypesEnum.Form3PresentSingular:
								rstrResult = rstrResult.Replace(TAG_FORM3_TO_REPLACE, lclsWordForm.Value);
								break;
							case WordFormTypesEnum.Form3_Third_Person:
								rstrResult = rstrResult.Replace(TAG_FORM3RDPERSON_TO_REPLACE, lclsWordForm.Value);
								break;
							case WordFormTypesEnum.Form_Ing:
								rstrResult = rstrResult.Replace(TAG_FORM_ING_TO_REPLACE, lclsWordForm.Value);
								break;
							}
						}
					}
				}
				else
				{
					CExceptionService.SystemExceptionThrow("Не заданы формы глагола.");
				}
			});
			return rstrResult;
		}

		/// <summary>
		/// Picks an id name for the highlight rule. PresentContinuous maps to the Future suffix,
		/// PastContinuous to Past and any other tense to Present. The prefix is Affirmative,
		/// Interrogative, or Negative for any other task type.
		/// </summary>
		private string StyleConvert(string iTemplate, TensesEnum iTense, TaskTypesEnum iTaskType)
		{
			string rstrResult = null;
			(new CExceptionHandle(this)).Parameters(new
			{
				iTemplate,
				iTense,
				iTaskType,
			}).Do(() =>
			{
				string lstrType = null;
				if (iTense == TensesEnum.PresentContinuous)
				{
					if (iTaskType == TaskTypesEnum.Affirmative)
					{
						lstrType = "AffirmativeFuture";
					}
					else if (iTaskType == TaskTypesEnum.Interrogative)
					{
						lstrType = "InterrogativeFuture";
					}
					else
					{
						lstrType = "NegativeFuture";
					}
				}
				else if (iTense == TensesEnum.PastContinuous)
				{
					if (iTaskType == TaskTypesEnum.Affirmative)
					{
						lstrType = "AffirmativePast";
					}
					else if (iTaskType == TaskTypesEnum.Interrogative)
					{
						lstrType = "InterrogativePast";
					}
					else
					{
						lstrType = "NegativePast";
					}
				}
				else
				{
					if (iTaskType == TaskTypesEnum.Affirmative)
					{
						lstrType = "AffirmativePresent";
					}
					else if (iTaskType == TaskTypesEnum.Interrogative)
					{
						lstrType = "InterrogativePresent";
					}
					else
					{
						lstrType = "NegativePresent";
					}
				}
				// rstrResult is still null here, and += with a null string acts like an empty
				// string. For PastContinuous and Interrogative, the template gains
				// "#InterrogativePast {background:#e6e6e6;}" right after its last character, with
				// no separator.
				rstrResult += iTemplate + "#" + lstrType + " " + HIGHLIGHTED_STYLE;
			});
			return rstrResult;
		}
	}
}
