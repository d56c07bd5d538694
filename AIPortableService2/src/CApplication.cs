using System;
using System.Collections.Generic;

namespace AIPortableService2
{
	/// <summary>
	/// Creation 30.08.2014<br />
	/// Application class<br />
	/// </summary>
	public static class CApplication
	{
		#region private instance data
		private static bool mblnIsApplicationUnload;
		private static RuntimeModesEnum menmRuntimeMode;
		private static SVersion mclsVersion;
		private static Dictionary<string, string> mdicApplicationParameters;
		private static bool mblnHapticFeedback;
		#endregion

		#region construction and destruction
		/// <summary>
		/// Creation 30.08.2014<br />
		/// static constructor<br />
		/// </summary>
		static CApplication()
		{
			// The dictionary must exist before any member runs, because every parameter method
			// locks on it. A null lock target would throw.
			try {
				mblnIsApplicationUnload = false;
				// Release is the starting mode until a caller sets another one.
				menmRuntimeMode = RuntimeModesEnum.Release;
				mdicApplicationParameters = new Dictionary<string, string>();
			}
			catch (Exception exc) {
				// exception handling after process
				throw;
			}
		}
		#endregion
		#region public static properties
		#region HapticFeedback
		/// <summary>
		/// Creation 30.08.2014<br />
		/// Gets or sets the haptic feedback flag<br />
		/// </summary>
		public static bool HapticFeedback
		{
			get
			{
				bool result = false;

				try {
					// The bool flags here are read and written without a lock. A single bool read
					// or write is atomic, but no ordering with other state is guaranteed.
					result = mblnHapticFeedback;
				}
				catch (Exception exc) {
					// exception handling after process
					throw;
				}

				return result;
			}
			set
			{
				try {
					mblnHapticFeedback = value;
				}
				catch (Exception exc) {
					// exception handling after process
					throw;
				}
			}
		}
		#endregion
		#region ApplicationParameterSet
		/// <summary>
		/// Creation 10.01.2017<br />
		/// Sets an application parameter<br />
		/// </summary>
		/// <param name="iKey">a parameter name</param>
		/// <param name="iValue">a parameter value</param>
		public static void ApplicationParameterSet(string iKey, string iValue)
		{
			try {
				// Every access to the dictionary locks on the dictionary itself. The field is
				// assigned only in the static constructor, so the lock object never changes.
				lock (mdicApplicationParameters)
				{
					// The indexer adds or overwrites, so setting the same key twice keeps only the
					// last value. A null key throws ArgumentNullException, which is rethrown.
					mdicApplicationParameters[iKey] = iValue;
				}
			}
			catch (Exception exc) {
				// exception handling after process
				throw;
			}
		}
		#endregion
		#region ApplicationParameterIncrement
		/// <summary>
		/// Creation 29.01.2017<br />
		/// Increments an application parameter<br />
		/// </summary>
		/// <param name="iKey">a parameter name</param>
		/// <returns>the incremented value</returns>
		public static long ApplicationParameterIncrement(string iKey)
		{
			long result = 0;

			try {
				lock (mdicApplicationParameters)
				{
					// Monitor locks are re-entrant, so calling TryGet and Set while already
					// holding this lock is fine. Holding it across the read and the write makes
					// the increment atomic: two threads can never both read 5 and both store 6.
					if (ApplicationParameterTryGet(iKey, out result))
					{
						result++;
					}
					else
					{
						// A missing key counts as zero, so the first increment stores and returns
						// 1.
						result = 1;
					}
					// This goes through the object overload, so the long is stored as its
					// ToString() text, and the next increment parses it back through CConverter.
					ApplicationParameterSet(iKey, result);
				}
			}
			catch (Exception exc)
			{
				// exception handling after process
				throw;
			}
			return result;
		}
		#endregion
		#region ApplicationParameterSet
		/// <summary>
		/// Creation 10.01.2017<br />
		/// Sets an application parameter<br />
		/// </summary>
		/// <param name="iKey">a parameter name</param>
		/// <param name="iValue">a parameter value</param>
		public static void ApplicationParameterSet(string iKey, object iValue)
		{
			try {
				lock (mdicApplicationParameters)
				{
					string value = null;
					if (iValue != null) {
						value = iValue.ToString();
					}
					// A null value is kept as a null entry rather than removing the key, so TryGet
					// still returns true for it.
					mdicApplicationParameters[iKey] = value;
				}
			}
			catch (Exception exc) {
				// exception handling after process
				throw;
			}
		}
		#endregion
		#region ApplicationParameterGet
		/// <summary>
		/// Creation 10.01.2017<br />
		/// Gets a copy of the application parameters (a dictionary)<br />
		/// </summary>
		/// <returns>a copy of the application parameters (a dictionary)</returns>
		public static Dictionary<string, string> ApplicationParametersGet()
		{
			Dictionary<string, string> result = default(Dictionary<string, string>);

			try {
				lock (mdicApplicationParameters)
				{
					// The copy is taken under the lock, so callers can enumerate or change it
					// without holding the lock or disturbing the shared store.
					result = new Dictionary<string, string>(mdicApplicationParameters);
				}
			}
			catch (Exception exc) {
				// exception handling after process
				throw;
			}
			return result;
		}
		#endregion
		#region ApplicationParametersClear
		/// <summary>
		/// Creation 03.02.2017<br />
		/// Clears the application parameters<br />
		/// </summary>
		public static void ApplicationParametersClear()
		{
			try {
				lock (mdicApplicationParameters)
				{
					mdicApplicationParameters.Clear();
				}
			}
			catch (Exception exc) {
				// exception handling after process
				throw;
			}
		}
		#endregion
		#region ApplicationParameterTryGet
		/// <summary>
		/// Creation 10.01.2017<br />
		/// Tries to get an application parameter<br />
		/// </summary>
		/// <param name="iKey">a parameter name</param>
		/// <param name="oValue">(out)The parameter value(if exists)/default</param>
		/// <returns>true if the parameter exists</returns>
		public static bool ApplicationParameterTryGet<T>(string iKey, out T oValue)
		{
			bool result = false;
			T value = default(T);

			try {
				lock (mdicApplicationParameters)
				{
					string stringValue;
					// A key that is present returns true even if its value is null. A failed
					// conversion throws out of the lock and leaves oValue unassigned to the
					// caller.
					if (mdicApplicationParameters.TryGetValue(iKey, out stringValue)) {
						value = CConverter.StringValueConvert<T>(stringValue);
						result = true;
					}
				}
			}
			catch (Exception exc)
			{
				// exception handling after process
				throw;
			}
			// This is assigned outside the lock, so it only ever holds default(T) or the converted
			// value.
			oValue = value;
			return result;
		}
		#endregion
		#region ApplicationParameterTryGet
		/// <summary>
		/// Creation 10.01.2017<br />
		/// Tries to get an application parameter<br />
		/// </summary>
		/// <param name="iKey">a parameter name</param>
		/// <param name="oValue">(out)The parameter value(if exists)/default</param>
		/// <returns>true if the parameter exists</returns>
		public static bool ApplicationParameterTryGet(string iKey, out string oValue)
		{
			bool result = false;
			// When the key is missing, oValue is always null.
			string value = null;

			try {
				lock (mdicApplicationParameters)
				{
					result = mdicApplicationParameters.TryGetValue(iKey, out value);
				}
			}
			catch (Exception exc)
			{
				// exception handling after process
				throw;
			}
			oValue = value;
			return result;
		}
		#endregion
		#region ApplicationParameterTryGet
		/// <summary>
		/// Creation 10.01.2017<br />
		/// Tries to get an application parameter<br />
		/// </summary>
		/// <param name="iKey">a parameter name</param>
		/// <returns>the value or null</returns>
		public static string ApplicationParameterTryGet(string iKey)
		{
			string result = null;

			try {
				lock (mdicApplicationParameters)
				{
					// The return value of TryGetValue is ignored, so callers cannot tell a missing
					// key from a key stored with a null value.
					mdicApplicationParameters.TryGetValue(iKey, out result);
				}
			}
			catch (Exception exc)
			{
				// exception handling after process
				throw;
			}
			return result;
		}
		#endregion
		#region ApplicationParameterTryGet
		/// <summary>
		/// Creation 10.01.2017<br />
		/// Tries to get an application parameter<br />
		/// </summary>
		/// <typeparam name="T">the value type</typeparam>
		/// <param name="iKey">a parameter name</param>
		/// <returns>the value or default</returns>
		public static T ApplicationParameterTryGet<T>(string iKey)
		{
			T result = default(T);

			try {
				lock (mdicApplicationParameters)
				{
					string sResult;
					// A missing key yields default(T), for example 0 for long, which looks the
					// same as a stored zero. Use the out overload when the difference matters.
					if (mdicApplicationParameters.TryGetValue(iKey, out sResult))
					{
						result = CConverter.StringValueConvert<T>(sResult);
					}
				}
			}
			catch (Exception exc)
			{
				// exception handling after process
				throw;
			}
			return result;
		}
		#endregion
		#region RuntimeMode
		/// <summary>
		/// Creation 26.07.2015<br />
		/// Gets or sets the runtime mode<br />
		/// </summary>
		public static RuntimeModesEnum RuntimeMode
		{
			get
			{
				// This initial None is always overwritten by the field value.
				RuntimeModesEnum result = RuntimeModesEnum.None;

				try
				{
					result = menmRuntimeMode;
				}
				catch (Exception exc)
				{
					// exception handling after process
					throw;
				}

				return result;
			}
			set
			{
				try
				{
					menmRuntimeMode = value;
				}
				catch (Exception exc)
				{
					// exception handling after process
					throw;
				}
			}
		}
		#endregion
		#region IsApplicationUnload
		/// <summary>
		/// Creation 10.09.2014<br />
		/// Gets set and gets the flag if the application is unload<br />
		/// </summary>
		public static bool IsApplicationUnload
		{
			get
			{
				bool result = false;

				try
				{
					result = mblnIsApplicationUnload;
				}
				catch (Exception exc)
				{
					// exception handling after process
					throw;
				}

				return result;
			}
			set
			{
				try
				{
					mblnIsApplicationUnload = value;
				}
				catch (Exception exc)
				{
					// exception handling after process
					throw;
				}
			}
		}
		#endregion
		#region Version
		/// <summary>
		/// Creation 26.07.2015<br />
		/// Gets or sets the application version<br />
		/// </summary>
		public static SVersion Version
		{
			get
			{
				// This returns null until a caller sets a version, because the static constructor
				// never assigns one.
				SVersion result = null;

				try
				{
					result = mclsVersion;
				}
				catch (Exception exc)
				{
					// exception handling after process
					throw;
				}

				return result;
			}
			set
			{
				try
				{
					mclsVersion = value;
				}
				catch (Exception exc)
				{
					// exception handling after process
					throw;
				}
			}
		}
		#endregion
		#endregion
	}
}
