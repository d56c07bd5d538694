using System;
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
	
// Класс контрола, реализующего обобщённый скин

public

abstract
	class

	ASkinManager: IExceptionHandle, IDisposable
{
	// Инициализирована ли библиотека
	private	bool

	mblnIsInitialized

	;




	/// <summary>
	/// Receives the value of SSynopsisPageSettings.SkinManager.Settings, right after the page
	/// creates this manager through CActivator.
	/// </summary>
	public
	abstract
	void

	SettingsApply
	(


	object


	iSettings

	);






	// Метод получения значений смещений от граней контрола

	public
	abstract
	SOffsets

	OffsetsGet
	(


	);




	// Метод получения скина заголовка

	public
	abstract
	APageCaptionSkin

	PageCaptionSkinGet
	(


	);

	// Метод получения скина левого тулбара

	public
	abstract
	AToolbarSkin

	ToolbarSkinGet
	(


	);




	// Метод получения скина бекграунда

	public
	abstract
	ABackgroundSkin

	BackgroundSkinGet
	(


	);




	// Метод получения скина контента

	public
	abstract
	AContentSkin

	ContentSkinGet
	(


	);


	// Инициализирована ли библиотека
	public
	
	bool


	IsInitialized
	{

	get
	{
		return
		mblnIsInitialized;
	}


	set
	{
		mblnIsInitialized

		=
		value;
	}
}



	// Определяем событие срабатывания логической ошибки




	public
	event
	OnErrorOccurredDelegate
	OnErrorOccurred
		;




	/// <summary>
	/// Raises OnErrorOccurred directly, so if no handler is subscribed the call throws on a null
	/// delegate.
	/// </summary>
	void






	IExceptionHandle
	.
	OnErrorOccuredInvoke
	(


	CException


	iException

	)
	{



		OnErrorOccurred
		(


		this
		,


		iException

		);
	}


/*<**<<
Оболочка события о возникновении ошибки.
>>**>*/
	OnErrorOccurredDelegate








	IExceptionHandle
	.
	OnErrorOccurredDelegateGet
	(


	)
	{

		return






		OnErrorOccurred




		;
	}


	void








	IExceptionHandle
	.
	OnErrorOccurredSubscribe
	(


	OnErrorOccurredDelegate


	iOnErrorOccurredHandler

	)
	{



		OnErrorOccurred






		+=




		iOnErrorOccurredHandler

		;
	}


	void








	IExceptionHandle
	.
	OnErrorOccurredUnSubscribe
	(


	OnErrorOccurredDelegate


	iOnErrorOccurredHandler

	)
	{



		OnErrorOccurred






		-=




		iOnErrorOccurredHandler

		;
	}


	public
	
	void



	Dispose



	(


	)
	{




		// The exception service runs only for a manager that has been marked initialized; an
		// uninitialized manager is left as is.
		if


		(


		mblnIsInitialized


		)

		{





			CExceptionService.
					DisposeProcess

					(





				this,




				null



					);
		}
	}




	/// <summary>
	/// The finalizer hands the object to the exception service instead of releasing anything
	/// itself.
	/// </summary>
	~



	ASkinManager



	(

	)

	{







		CExceptionService.

				DestructorProcess



				(

			this

				);
	}


	// Конструктор класса




	public
	ASkinManager




	(


	)
	{


	}


}
}
