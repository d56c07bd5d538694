using System;
using

AIPortableApplicationService1;
using

GarviViaCommonLogic1;
using

GarviViaCommonLogicDecl1;
namespace

PGSynopsisPage1
{

/*<**<<
Настройки для расчёта размера и позиции контрола.
>>**>*/
	class

	SResizeLogicSettings
{
	/// <summary>
	/// Content data and scale factor for resize calculations.
	/// </summary>
	public
	
	SWebContent



	Content

	;


/*<**<<
Коэффициент масштабирования
>>**>*/
	public
	
	System.Double



	ScaleFactor

	;


	public
	
	SResizeLogicSettings


	(





	)
	{

		Content









		=




		new






		SWebContent

		(

		);
	}

}
}
