using System;
using System.Runtime.CompilerServices;

namespace GalroRio
{
	/// <summary>
	/// The forms of the method-body handling that the parts call on CException.
	/// </summary>
	public partial class CException : IDisposable
	{
		/// <summary>
		/// Runs the method body in the frame of the object's method; the properties of the
		/// anonymous object are the method's parameters. Without a kind the body error goes to the
		/// object's OnErrorOccurred handling; a constructor's body is of the Constructor kind (it marks
		/// the object initialized).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void HandlingBodyOfMethod(object iObject, object iParameters, Action iCode)
		{
			CExceptionService.InternalCodeExecute(new System.Diagnostics.StackFrame(1).GetMethod() is System.Reflection.ConstructorInfo ? MethodErrorHandleTypesEnum.Constructor : (MethodErrorHandleTypesEnum?)null, iObject, iCode,
				CExceptionService.AnonymousParametersTableGet(iParameters), 1);
		}

		/// <summary>
		/// Runs the function body in the frame of the object's method and returns its result
		/// (default when the body failed).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TResult HandlingBodyOfFunction<TResult>(object iObject, object iParameters, Func<TResult> iCode)
		{
			return CExceptionService.InternalFunctionExecute(null, iObject, iCode,
				CExceptionService.AnonymousParametersTableGet(iParameters), 1);
		}

		/// <summary>
		/// Closes this composite if it is still open (using (CompositeExceptionOpen())); a composite
		/// with elements is thrown. Any other error has nothing to release.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			CExceptionService.OpenCompositeExceptionClose(this, 1);
		}

		/// <summary>
		/// Throws this error as the error of the calling method (named iMethodName when the call
		/// stack names none).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void MethodThrow(string iMethodName)
		{
			CException clsMethodException = CExceptionService.InternalMethodExceptionCreate(null, this, null, 1);
			if (clsMethodException.Source == null)
			{
				clsMethodException.Source = iMethodName;
			}
			throw clsMethodException;
		}
	}
}
