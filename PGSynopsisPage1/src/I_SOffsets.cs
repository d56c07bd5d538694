using System;

using

AIPortableService2;
using

GarviViaCommonLogicDecl1;
namespace

PGSynopsisPage1
{
	
/// <summary>
/// Layout offsets supplied by the skin manager; RightToolbarOffsets is not used by the page.
/// </summary>
public
	class

	// Содержит смещения элементов управления
	SOffsets
{
#region

	/*<**<<
	Максимальная ширина контента
	>>**>*/
	public
	System.

		Nullable
		<




		System.Double

		>




	MaxContentWidth








	;


#endregion


	#region
	
// Смещения фона от грани контейнера
	public
	SControlOffsets

	BackgroundOffsets

	;

	
// Смещения заголовка страницы от грани контейнера
	public
	SControlOffsets

	PageCaptionOffsets

	;
	

	// Смещения лефт тулбара от грани контейнера
	public
	SControlOffsets

	LeftToolbarOffsets

	;

	// Смещения правого тулбара от грани контейнера
	public
	SControlOffsets

	RightToolbarOffsets

	;

	// Смещения контента от грани контейнера
	public
	SControlOffsets

	ContentOffsets

	;
		
	#endregion
}
}
