using AIPortableService2;
using PGPortableUISettingsProvider2;

namespace PGXamarinDictionaryPageSkin2
{
	/// <summary>
	/// Settings of the answer-help button skin (UCAnswerHelpButtonSkin): the colours for each button
	/// state and the icon to draw.
	/// </summary>
	public class SAnswerHelpButtonSkinSettings
	{
		public SStateColors Colors;

		public IconTypesEnum IconType;
	}
}
