using GalroRio;
using AIThreadingManager1;
using AIPortableService2;
using System;
using GarviViaCommonLogic1;
using PGStartupLogicDecl1;

namespace PGStartupPage1
{
	/// <summary>
	/// Specifies a base skin manager class
	/// </summary>
	public abstract class ASkinManager: IExceptionHandle, IDisposable
	{
		/// <summary>
		/// This flag is set only through IsInitialized. Dispose reads it, so it must be true before
		/// disposal can do anything.
		/// </summary>
		bool mblnIsInitialized;
		
		#region Constructor
		
        public ASkinManager()
        {
        }

		#endregion
		
		#region Class Destructor

        /// <summary>
        /// Instance destructor
        /// </summary>
        ~ASkinManager()
        {
            // The finalizer hands this instance to the exception service. It does not depend on
            // whether Dispose was called or on IsInitialized.
            CExceptionService.DestructorProcess(this);
        }

		#endregion
		
		#region Interfaces implementations

		#region IExceptionHandle

        //Implements events using specified handlers: 
        //be careful: some class members (AExceptionHandle class fields (except "empty"  ones), protected functions, etc.) will not exist when the class is just created and the constructor has been executed.
        //The reason - if it is string constant, then it would be "\0" instead of desired constant. 
        //Delegates handlers must not be used in constructors as well, because first log call will be inside the constructor and the user will not have chance to connect.
        
        /// <summary>
        /// Specifies an error event to pass all information about the error to the subscriber
        /// </summary>
        public event OnErrorOccurredDelegate OnErrorOccurred;
        
        /// <summary>
        /// Specifies a helper function that calls the error delegate
        /// </summary>
        /// <param name='iException'>Specifies an executed error exception information</param>
        void IExceptionHandle.OnErrorOccuredInvoke(CException iException)
        {
            // This raises the event with no null check. If nothing has subscribed, the call throws
            // a NullReferenceException.
            OnErrorOccurred(this, iException);
        }
		
        /// <summary>
        /// Specifies an "error occurred event" public accessor
        /// </summary>
        /// <returns>Returns an executed <see cref='OnErrorOccurredDelegate'/></returns>
        OnErrorOccurredDelegate IExceptionHandle.OnErrorOccurredDelegateGet()
        {
            // Returns the combined delegate as it is now, or null when there are no subscribers.
            return this.OnErrorOccurred;
        }
		
        /// <summary>
        /// Specifies a function to subscribe to the exception event
        /// </summary>
        /// <param name='iOnErrorOccurredHandler'>Specifies handler that will be executed instead of the old one</param>
        void IExceptionHandle.OnErrorOccurredSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            // Handlers are combined with +=, so this adds a handler alongside the others.
            // Subscribing the same handler twice makes it run twice.
            OnErrorOccurred += iOnErrorOccurredHandler;
        }
		
        /// <summary>
        /// Specifies a function to subscribe to unsubscribe from the exception event
        /// </summary>
        /// <param name='iOnErrorOccurredHandler'>Specifies handler that is being unsubscribed</param>
        void IExceptionHandle.OnErrorOccurredUnSubscribe(OnErrorOccurredDelegate iOnErrorOccurredHandler)
        {
            // Removes one occurrence of the handler. Removing a handler that was never added
            // changes nothing.
            OnErrorOccurred -= iOnErrorOccurredHandler;
        }

        #endregion
        
		#region IDisposable

        public void Dispose()
        {
            // While IsInitialized is false, Dispose does nothing. Calling Dispose on an
            // uninitialized manager therefore releases nothing.
            if (mblnIsInitialized)
            {
                CExceptionService.DisposeProcess(this, null);
            }
        }

        #endregion
		
		#endregion

		#region Class Methods

        //Use if skin manager can get a default settings, for example from storage media
        public abstract void SettingsApply(object iSettings);

        /// <summary>
        /// Unlike the other page skins, the background and loading indicator skins come back as
        /// concrete types, not as an SDynamicReference.
        /// </summary>
        public abstract AStartupBackgroundSkin BackgroundSkinGet();
        public abstract AActivityIndicatorSkin LoadingIndicatorSkinGet();
        public abstract SDynamicReference MainPageSkinGet();
        public abstract SDynamicReference LessonPageSkinGet();
        public abstract SDynamicReference ExamPageSkinGet();
        public abstract SDynamicReference MessageBoxSkinGet();
        public abstract SDynamicReference RootPageSkinGet();

		#endregion

		#region Class Properties

        /// <summary>
        /// This is a plain field accessor. The base class never sets it, so a derived class or the
        /// caller must set it to true.
        /// </summary>
        public bool IsInitialized
		{
			get
			{
				return mblnIsInitialized;
			}
			
			set
			{
				mblnIsInitialized = value;
			}
		}

		#endregion
	}
}
