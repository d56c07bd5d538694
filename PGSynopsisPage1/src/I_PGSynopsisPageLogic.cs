/*
 * Builds and lays out a page from four parts that a pluggable skin manager supplies: a background,
 * an optional page caption, a left toolbar and a content control. SettingsApply must run first,
 * because it creates the skin manager from the assembly and class names in the settings and then
 * asks it for each part. Every other member uses these fields. Resize passes sizes to
 * InternalResize, which reads the skin manager's offsets and each part's minimum size and then
 * positions the parts in bands. OnNavigatedTo sends the page content and a scroll position to the
 * content control through DataRefresh. Errors from all children go to one handler, and
 * ChildObjectsDispose releases the parts and clears the fields so that a later SettingsApply can
 * rebuild them.
 */
using System;
using System.Collections.Generic;
using

GalroRio;
using

AIPortableApplicationService1;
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
/// The z-order puts the background at 0, the caption and content at 1 and the left toolbar at 2, so
/// the toolbar draws above a caption that shares its top band.
/// </summary>
public

	//Разметка страницы 
	class

	UCSynopsisPage
	:
	AIPortableApplicationService1.
	
APageContent
		,
		IChildObjectsDisposeMethod
{

/*<**<<
Содержит константу "BACKGROUND_ZINDEX"
>>**>*/
	const

	Int32





	BACKGROUND_ZINDEX

	=



	0

	;

/*<**<<
Содержит константу "PAGECAPTION_ZINDEX"
>>**>*/
	const

	Int32





	PAGECAPTION_ZINDEX

	=



	1

	;

/*<**<<
Содержит константу "LEFTTOOLBAR_ZINDEX"
>>**>*/
	const

	Int32





	LEFTTOOLBAR_ZINDEX

	=



	2

	;

/*<**<<
Содержит константу "CONTENT_ZINDEX"
>>**>*/
	const

	Int32





	CONTENT_ZINDEX

	=



	1

	;



/*<**<<
Содержит настройки оболочки.
>>**>*/
	private
	PGSynopsisPage1.
	
SSynopsisPageSettings



	mclsSettings

	;


/*<**<<
Содержит менеджер скинов.
>>**>*/
	private
	ASkinManager



	mclsSkinManager

	;



/*<**<<
Содержит скин фона.
>>**>*/
	private
	ABackgroundSkin



	mclsBackground

	;


/*<**<<
Содержит скин заголовка.
>>**>*/
	private
	APageCaptionSkin



	mclsPageCaption

	;


/*<**<<
Содержит скин левого тулбара.
>>**>*/
	private
	AToolbarSkin



	mclsLeftToolbar

	;


/*<**<<
Содержит скин контента.
>>**>*/
	private
	AContentSkin



	mclsContentControl

	;


/*<**<<
Содержит предыдущий установленный размер по горизонтали.
>>**>*/
	private
	System.Double



	mdblWidth

	;

/*<**<<
Содержит предыдущий установленный размер по вертикали.
>>**>*/
	private
	System.Double



	mdblHeight

	;





	/// <summary>
	/// Each part is created only while its field is null, so calling this again reuses the existing
	/// children. On a repeat call it updates the stored settings, resets the cached size and
	/// reapplies the caption text.
	/// </summary>
	public
	override
	void

	SettingsApply
	(


	object


	iSettings

	)
	{




		// Clearing the cached size makes the next Resize call with any non-zero size run
		// InternalResize, even when the size matches the previous one. A call to Resize(0, 0)
		// would still be skipped, because it equals the reset values.
		mdblHeight



		=



		0.0

		;



		mdblWidth


		=



		0.0

		;

/*<**<<
Если настройки пустые, то выбрасываем ошибку.
Иначе, переносим во внутренние параметры для компонента.
>>**>*/
		if (

			iSettings







		==



		null

			)

		{






			// A null settings object is reported through the exception service before the cast
			// below.
			CExceptionService.
					SystemExceptionThrow

					(





				"Настройки не заданы."

					);
		}






		// This is a direct cast, so passing any other type raises InvalidCastException.
		mclsSettings


		=



			(
			PGSynopsisPage1.
			
			SSynopsisPageSettings

				)



			iSettings

		;




		// Both names are required because CActivator below creates the skin manager from that
		// assembly and class.
		if

			(






		(





		(

				mclsSettings.SkinManager.AssemblyName






			==



			null

			)



		||




		(

				mclsSettings.SkinManager.ClassName





			==



			null

			)

		)

			)

		{






			CExceptionService.
					SystemExceptionThrow

					(





				"Менеджер скинов не задан."

					);
		}



/*<**<<
Если менеджер скинов ещё не создан, то создаём его.
>>**>*/
		if (

			mclsSkinManager




		==



		null

			)

		{






			// The manager is created only once. Later SettingsApply calls keep it and do not
			// reapply mclsSettings.SkinManager.Settings.
			mclsSkinManager
			=
					CActivator.

					ObjectCreate





					<




						ASkinManager


				>





					(





				mclsSettings.SkinManager.AssemblyName,




				mclsSettings.SkinManager.ClassName





					);



			// The handler is attached before the manager's SettingsApply runs, so errors raised
			// while it is being configured reach this page.
			mclsSkinManager

				.
				OnErrorOccurred






				+=





				Handler_OnErrorOccurred

				;




			mclsSkinManager

				.




				SettingsApply






				(






				mclsSettings.SkinManager.Settings




				);
		}

/*<**<<
Если фон ещё не создан, то создаём его.
Настраиваем его параметры позиционирования и размера.
>>**>*/
		if (

			mclsBackground






		==




		null

			)

		{






			// The background is used without a null check here and in InternalResize and both
			// minimum-size methods, unlike the caption.
			mclsBackground



			=




			mclsSkinManager.




					BackgroundSkinGet



					(


					)

					;

			ChildAppend






					(





				mclsBackground

			);





			mclsBackground

				.




				ZIndex







				=




				BACKGROUND_ZINDEX

				;



			mclsBackground

				.
				OnErrorOccurred






				+=





				Handler_OnErrorOccurred

				;

		}

/*<**<<
Если заголовок страницы ещё не создан, то создаём его.
Настраиваем его параметры позиционирования и размера.
>>**>*/
		if (

			mclsPageCaption






		==




		null

			)

		{






			// The skin manager may return no caption. Every later use of mclsPageCaption checks
			// for null, and the minimum-size and layout steps treat a missing caption as zero
			// size.
			mclsPageCaption



			=




			mclsSkinManager.




					PageCaptionSkinGet



					(


					)

					;



			if

				(




				mclsPageCaption






			!=




			null

				)

			{






				ChildAppend






						(





					mclsPageCaption

				);





				mclsPageCaption

					.




					ZIndex











					=




					PAGECAPTION_ZINDEX

					;



				mclsPageCaption

					.
					OnErrorOccurred






					+=





					Handler_OnErrorOccurred

					;

			}
		}





		if (

			mclsPageCaption





		!=




		null

			)

		{






			// This sits outside the creation block, so a changed PageCaption takes effect on every
			// SettingsApply call.
			mclsPageCaption

				.




				CaptionSet








				(


				mclsSettings.PageCaption


				);

		}

/*<**<<
Если левый тулбар ещё не создан, то создаём его.
Настраиваем размер и позиционирование.
Назначаем обработчик событий от кнопок.
Настраиваем кнопки на прорисовку.
>>**>*/
		if (

			mclsLeftToolbar






		==




		null

			)

		{






			// Unlike the caption, the toolbar is used without a null check here and in the layout
			// methods.
			mclsLeftToolbar



			=




			mclsSkinManager.




					ToolbarSkinGet



					(


					)

					;

			ChildAppend






					(





				mclsLeftToolbar

			);





			mclsLeftToolbar

				.




				ZIndex











				=




				LEFTTOOLBAR_ZINDEX

				;



			mclsLeftToolbar

				.
				OnErrorOccurred






				+=





				Handler_OnErrorOccurred

				;




			// Button clicks go to Toolbar_OnButtonClick, which acts only on the Back type.
			mclsLeftToolbar

				.
				OnButtonClick







				+=










				Toolbar_OnButtonClick

				;



/*<**<<
Настраиваем левый тулбар на прорисовку стрелки назад.
Именно для этой стрелки будет назначен обработчик событий.
>>**>*/

			SPageCaptionToolbarSkinSettings





				lclsSettings













				=



				new



				SPageCaptionToolbarSkinSettings

				(

				);



			SPageCaptionToolbarButtonSkinSettings




				lclsButtonSettings












				=




				new





				SPageCaptionToolbarButtonSkinSettings

				(

				);



			// A single button is configured, the Back button at position 0.
			lclsButtonSettings

				.
				Position







				=




				0

				;

			lclsButtonSettings

				.
				Type







				=










				GarviViaCommonLogicDecl1.

				PageCaptionToolbarButtonTypesEnum


				.





				Back




				;



			lclsSettings

				.
				Buttons

				.
				Add






				(

				lclsButtonSettings

				);


			// These toolbar settings are applied only when the toolbar is first created.
			mclsLeftToolbar

				.




				SettingsApply






				(






				lclsSettings




				);


		}

/*<**<<
Если контент ещё не создан, то создаём его.
Настраиваем его параметры позиционирования и размера.
>>**>*/
		if (

			mclsContentControl






		==




		null

			)

		{






			mclsContentControl



			=




			mclsSkinManager.




					ContentSkinGet



					(


					)

					;

			ChildAppend






					(





				mclsContentControl

			);



			mclsContentControl

				.
				OnErrorOccurred






				+=





				Handler_OnErrorOccurred

				;




			// The content shares z-index 1 with the caption. The two do not overlap, because
			// InternalResize places the content below the caption band.
			mclsContentControl

				.




				ZIndex











				=




				CONTENT_ZINDEX

				;

		}
	}

/*<**<<
Инкапсулирует внутренний механизм перехода от одной
страницы к другой.
>>**>*/
	public
	override
	void
	
	OnNavigatedTo
	(


	object


	iUserData

	)
	{






		// With no user data, the content is refreshed at a default-constructed scroll position.
		SPoint


		lclsScrollPosition








		=




		new





		SPoint

		(

		)

		;




		if


		(





		iUserData






		!=




		null

		)
		{






			// Any non-null user data must be an SPoint, or the cast fails.
			lclsScrollPosition








			=




			(


			SPoint

				)



			iUserData




			;
		}


		DataRefresh











		(





		lclsScrollPosition




		);
	}





	public
	override
	void

	OnNavigatedFrom
	(


	object


	iUserData

	)
	{




		iUserData






		=




		mclsContentControl




			.
			ScrollPositionGet



			(


			)

			;

	}



	public
	override
	void
	
	Resize
	(


	System.Double


	iWidth

	,


	System.Double


	iHeight

	)
	{




		// The layout is recomputed only when the size actually changes. For example, Resize(800,
		// 600) followed by another Resize(800, 600) runs InternalResize once.
		if

			(





		iWidth





		!=




		mdblWidth




		||





		iHeight







		!=








		mdblHeight

			)

		{






			mdblWidth





			=




			iWidth

			;



			mdblHeight






			=









			iHeight

			;




			InternalResize








			(


			mdblWidth,






			mdblHeight


			);

		}
	}





/*<**<<
Отреагировать на выбор кнопки тулбара.
>>**>*/
	private
	void
	
	Toolbar_OnButtonClick
	(


	PageCaptionToolbarButtonTypesEnum


	iButton

	)
	{




		// Other button types are ignored. The Back press is passed on with no data.
		if


		(





		iButton









		==









		GarviViaCommonLogicDecl1.

		PageCaptionToolbarButtonTypesEnum


		.





		Back




		)
		{






			Callbacks

				.
				Back









				(


				null


				);
		}
	}


/*<**<<
Перерасчитать внутреннее позиционирование и размер всех
элементов на странице. Аргументы функции полная ширина и высота,
которых можно достигнуть на нашем контроле.
>>**>*/
	private
	void
	
	InternalResize
	(


	System.Double


	iWidth

	,


	System.Double


	iHeight

	)
	{




		// lblnHeight is the running top of the next band. lblnIndent is the x offset of the
		// caption and toolbar, which is non-zero only in ad mode.
		System.Double


		lblnHeight




		=




		0

		;



		System.Double


		lblnIndent










		=




		0

		;



/*<**<<
Получить смещения компонетов относительно грани контейнера,
в котором они находятся.
>>**>*/
		SOffsets


		lclsOffsets



		=




			mclsSkinManager




			.
			OffsetsGet



			(


			)

			;



		// The minimum width is the widest of the four parts' minimums, each combined with its
		// offsets.
		System.Double


		lclsMinWidth













		=




		InternalMinWidthGet

		(


		lclsOffsets


		);



		// The minimum height is computed for the width that was passed in, before that width is
		// raised to its minimum.
		System.Double


		lclsMinHeight












		=





		InternalMinHeightGet

		(





		iWidth

		,



		lclsOffsets


		);



		// The page never lays out smaller than its minimums. For example, a width of 300 with a
		// minimum of 420 is laid out at 420.
		System.Double


		lblnRequestedWidth









		=





		System.Math.

			Max






			(




			iWidth





			,









			lclsMinWidth




			);



		System.Double


		lblnRequestedHeight













		=





		System.Math.

			Max






			(




			iHeight





			,









			lclsMinHeight




			);

/*<**<<
Прорисовка границы компонента.
В нашем случае внешний контейнер управляет границей.
Определяем размер и расположение элемента "фон страницы".
Далее, определяем размер и расположение внутренних элементов
с учётом смещения.
>>**>*/




		SRect


		lclsResRect_SB










		=




		CPolyglotCommonLogic

			.
			ControlPositionGet





			(





		0.0

		,




		0.0

		,










		lblnRequestedWidth

		,











		lblnRequestedHeight





		-





		lblnHeight

		,



		lclsOffsets.
				BackgroundOffsets

				,



			mclsBackground





		);

			// Because lblnHeight is still 0 here, the background covers the whole requested area
			// from (0, 0), adjusted by its offsets.
			mclsBackground

				.




				SizeAndPositionSet









				(





				lclsResRect_SB





				);

			// Each part gets its rectangle first, then a Resize with that rectangle's width and
			// height.
			mclsBackground

				.




				Resize








				(





				lclsResRect_SB

					.
					Width

				,




				lclsResRect_SB

					.
					Height

				);


/*<**<<
Пересчитываем ширину внутренних элементов для больших экранов.
>>**>*/
		System.Double


		lblnContentBlockWidth













		=




		System.Math.

			Min






			(




			lblnRequestedWidth





			,









			lclsOffsets.
				MaxContentWidth
				.
				GetValueOrDefault

				(

				lblnRequestedWidth

				)




			);


		// The content block is centred horizontally. For example, a requested width of 1200 with
		// MaxContentWidth 800 gives a block of 800 and an indent of floor(400 / 2) = 200. When
		// MaxContentWidth is null, the block equals the full width and the indent is 0.
		System.Double


		lblnContentBlockXIndent














		=




		System.Math.

			Floor






			(






			(





			lblnRequestedWidth

			-





			lblnContentBlockWidth





			)



			/



			2

			);



		// In ad mode, the caption and toolbar are narrowed to the same centred block as the
		// content. Otherwise they span the full width from x = 0.
		if


		(






			CPolyglotCommonLogic

				.
				AdModeGet



				(


				)









		==










		GarviViaCommonLogicDecl1.

			AdModesEnum


				.





				Ad


		)

		{






			lblnRequestedWidth












			=





			lblnContentBlockWidth

			;




			lblnIndent











			=




			lblnContentBlockXIndent

			;

		}



		// Without a caption, this default rectangle stays in use for the Bottom comparison below.
		SRect


		lclsResRect_PC










		=




		new






		SRect

		(

		);


		if


		(





		mclsPageCaption






		!=




		null

		)
		{




			lclsResRect_PC










			=




			CPolyglotCommonLogic

				.
				ControlPositionGet





				(





			lblnIndent

			,




			lblnHeight

			,









			lblnRequestedWidth

			,











			lblnRequestedHeight





			-





			lblnHeight

			,



			lclsOffsets.
					PageCaptionOffsets

					,



				mclsPageCaption





				);

			mclsPageCaption

				.




				SizeAndPositionSet









				(





				lclsResRect_PC





				);

			mclsPageCaption

				.




				Resize








				(





				lclsResRect_PC

					.
					Width

				,




				lclsResRect_PC

					.
					Height

				);

		}



		// The toolbar starts at the same top as the caption, since lblnHeight is still 0, so the
		// two share one band.
		SRect


		lclsResRect_LT









		=




		CPolyglotCommonLogic

			.
			ControlPositionGet





			(





		lblnIndent

		,




		lblnHeight

		,










		lblnRequestedWidth

		,











		lblnRequestedHeight





		-





		lblnHeight

		,



		lclsOffsets.
				LeftToolbarOffsets

				,



			mclsLeftToolbar





		);

			mclsLeftToolbar

				.




				SizeAndPositionSet









				(





				lclsResRect_LT





				);

			mclsLeftToolbar

				.




				Resize








				(





				lclsResRect_LT

					.
					Width

				,




				lclsResRect_LT

					.
					Height

				);


		// The content starts below whichever of the caption and toolbar reaches lower. For
		// example, bottoms of 60 and 48 give 60.
		lblnHeight








		=




		System.Math.

			Max






			(




			lclsResRect_PC

				.
				Bottom

			,









			lclsResRect_LT

					.
					Bottom




			);


		// The content takes all the height left under that band. For example, 700 - 60 = 640.
		System.Double


		lblnHeightRest








		=




		lblnRequestedHeight





		-





		lblnHeight;



		// lblnHeightRest was just set to lblnRequestedHeight minus lblnHeight, so the bracketed
		// difference is 0 and lblnHeight stays unchanged.
		lblnHeight












		=





		lblnHeight



		+




		System.Math.

			Floor






			(






			(





			lblnRequestedHeight

			-





			lblnHeight





			-



			lblnHeightRest





			)



			/



			2

			);


		// The content always uses the centred block width and indent, whatever the ad mode.
		SRect


		lclsResRect_С











		=




		CPolyglotCommonLogic

			.
			ControlPositionGet





			(





		lblnContentBlockXIndent

		,




		lblnHeight

		,










		lblnContentBlockWidth

		,









		lblnHeightRest

		,



		lclsOffsets.
				ContentOffsets

				,



			mclsContentControl





		);

			mclsContentControl

				.




				SizeAndPositionSet









				(





				lclsResRect_С





				);

			mclsContentControl

				.




				Resize








				(





				lclsResRect_С

					.
					Width

				,




				lclsResRect_С

					.
					Height

				);


		lblnHeight









		=











		lclsResRect_С.
				Bottom

				;
	}



	// Метод получения значений минимальной ширины по ширине
	private
	System.Double
	
	InternalMinWidthGet
	(


	SOffsets


	iOffsets

	)
	{




		// The result starts at 0 and is raised to each part's minimum in turn. The caption
		// contributes 0 when it is missing.
		System.Double


		lReturn






		=




		0.0

		;



		System.Double


		lclsMinWidth





		=











			mclsBackground

		.




		MinWidthGet



		(


		)

		;



		System.Double


		lclsMin1










		=




		0.0

		;


		if

			(





		mclsPageCaption






		!=





		null

			)

		{



			lclsMin1











			=




			CPolyglotCommonLogic

				.
				ControlMinWidthGet








				(


				mclsPageCaption

					.
					MinWidthGet



					(


					)

				,









				iOffsets.
					PageCaptionOffsets


				);

		}



		System.Double


		lclsMin2








		=




		CPolyglotCommonLogic

			.
			ControlMinWidthGet






			(






			mclsLeftToolbar.




					MinWidthGet



					(


					)

			,












			iOffsets.
				LeftToolbarOffsets





		);



		System.Double


		lclsMin3














		=




		CPolyglotCommonLogic

			.
			ControlMinWidthGet






			(






			mclsContentControl.




					MinWidthGet



					(


					)

			,












			iOffsets.
				ContentOffsets





		);



		lReturn












		=




		System.Math.

			Max






			(




			lReturn

			,



			lclsMinWidth


			);

		lReturn










		=




		System.Math.

			Max






			(




			lReturn

			,



			lclsMin1


			);

		lReturn










		=




		System.Math.

			Max






			(




			lReturn

			,



			lclsMin2


			);

		lReturn










		=




		System.Math.

			Max






			(




			lReturn

			,



			lclsMin3


			);



		return





		lReturn

		;
	}




	// Метод получения значений минимальной высоты по ширине
	private
	System.Double
	
	InternalMinHeightGet
	(


	System.Double


	iWidth

	,


	SOffsets


	iOffsets

	)
	{




		System.Double


		lReturn




		=




		0.0

		;



		System.Double


		lclsMinHeight






		=











			mclsBackground

		.




		MinHeightGet







		(


		iWidth


		);



		System.Double


		lclsMin1









		=




		0.0

		;


		if

			(





		mclsPageCaption






		!=





		null

			)

		{



			lclsMin1











			=




			CPolyglotCommonLogic

				.
				ControlMinHeightGet



				(





				mclsPageCaption

					.
					MinHeightGet






					(


					iWidth


					)

				,









				iOffsets.
					PageCaptionOffsets


				);

		}



		System.Double


		lclsMin2












		=




		CPolyglotCommonLogic

			.
			ControlMinHeightGet





			(





			mclsLeftToolbar.




					MinHeightGet






					(


					iWidth


					)

			,












			iOffsets.
				LeftToolbarOffsets





		);



		System.Double


		lclsMin3














		=




		CPolyglotCommonLogic

			.
			ControlMinHeightGet





			(





			mclsContentControl.




					MinHeightGet






					(


					iWidth


					)

			,












			iOffsets.
				ContentOffsets





		);



		// The caption and toolbar share one band, so the larger of their heights is stacked on the
		// content's height, and the total is then raised to the background's minimum. For example,
		// 60 and 48 with content 300 give 360, and a background minimum of 200 leaves 360.
		lReturn










		=




		System.Math.

			Max






			(




			lclsMin1

			,



			lclsMin2


			);



		lReturn










		=





		lReturn







		+




		lclsMin3

		;



		lReturn










		=




		System.Math.

			Max






			(




			lReturn

			,



			lclsMinHeight


			);



		return





		lReturn

		;
	}


	// Подгрузка данных из хранилища для отображения

	private
	void
	
	DataRefresh
	(


	SPoint


	iScrollPosition

	)
	{




		
// Данные для контента
		SWebContent


		lclsWebContent


		;



		// The settings' start page and file table are handed on directly, with the scroll position
		// to restore. Newer callers leave them unset and hand over the whole content instead.
		lclsWebContent














		=




		mclsSettings.StartPage == null ? mclsSettings.Content : new






		SWebContent

		(

		);



		if (mclsSettings.StartPage != null) {
		lclsWebContent

			.
			StartPage









		=












		mclsSettings.StartPage



		;



		lclsWebContent

			.
			RelatedFiles








		=




		mclsSettings.RelatedFiles





		;
		}



		lclsWebContent

			.
			ScrollPosition








			=









			iScrollPosition

			;



		// The content control receives the page data together with the scroll position that
		// OnNavigatedTo chose.
		mclsContentControl

			.




			DataRefresh






			(






			lclsWebContent


			);




	}





	/// <summary>
	/// Every child error is re-raised with this page as the sender, so the child's own iSender is
	/// not passed on.
	/// </summary>
	private
	void
	
	Handler_OnErrorOccurred
	(


	IExceptionHandle


	iSender

	,


	CException


	iException

	)
	{




		CExceptionService.

				OnErrorOccurredNotIsolationHandle








				(


				this

				,









				iException


				);
	}




	
#region
	
/*<**<<
Инкапсулирует механизм уничтожения дочерних объектов,
которые созданы компонентом.
>>**>*/

	void






	IChildObjectsDisposeMethod
	.
	ChildObjectsDispose
	(


	)
	{




		// The skin manager is released before the skins it supplied. Each field is nulled after
		// disposal, so a second call does nothing and a later SettingsApply recreates every part.
		if


		(

			mclsSkinManager







		!=



		null

			)

		{





			CExceptionService.

					ObjectDispose







					(




				mclsSkinManager

				,






				true




					);



			mclsSkinManager




			=




			null

			;
		}




		if


		(

			mclsBackground







		!=



		null

			)

		{





			CExceptionService.

					ObjectDispose







					(




				mclsBackground

				,






				true




					);



			mclsBackground




			=




			null

			;
		}





		if


		(

			mclsPageCaption







		!=



		null

			)

		{





			CExceptionService.

					ObjectDispose







					(




				mclsPageCaption

				,






				true




					);



			mclsPageCaption






			=




			null

			;
		}





		if


		(

			mclsLeftToolbar







		!=



		null

			)

		{





			CExceptionService.

					ObjectDispose







					(




				mclsLeftToolbar

				,






				true




					);



			mclsLeftToolbar




			=




			null

			;
		}





		if


		(

			mclsContentControl







		!=



		null

			)

		{





			CExceptionService.

					ObjectDispose







					(




				mclsContentControl

				,






				true




					);



			mclsContentControl







			=




			null

			;
		}
	}


	#endregion

}
}
