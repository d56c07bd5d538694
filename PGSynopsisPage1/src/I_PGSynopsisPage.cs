using System.Collections.Generic;
using

GalroRio;
using

AIPortableService2;
using

GarviViaCommonLogic1;
using

GarviViaCommonLogicDecl1;
namespace

PGSynopsisPage1
{
	
/// <summary>
/// Settings for UCSynopsisPage; SkinManager must carry an assembly and class name, or SettingsApply
/// throws.
/// </summary>
public
	
class

	SSynopsisPageSettings
{
	
// Менеджер скинов
	public
	SDynamicReference

	SkinManager;
	
// Заголовок страницы
	public
	string

	PageCaption;
	
// Стартовая страница
	public
	string

	StartPage;
	
// Файлы, относящиеся к контенту
	public
	
Dictionary<string, byte[]>

	RelatedFiles;

// The whole content, as the newer callers hand it over (they leave StartPage and RelatedFiles unset)
	public
	AIPortableApplicationService1.SWebContent

	Content;


	// создатель класса
	public
	SSynopsisPageSettings(


) {
		// RelatedFiles is created empty here, so DataRefresh can hand it to the content skin even
		// when no files were added.
		RelatedFiles

		=
		new
		Dictionary<


		string
		,


		byte
		[]>();
		// Created empty as well, so callers can fill its members directly.
		Content
		=
		new
		AIPortableApplicationService1.SWebContent();
	}
}
}
