/*
 * Contract with a single method that accepts a CException and returns nothing.
 */
namespace GalroRio {
	public interface IExceptionHandleMethod {
		void ExceptionHandle(CException iException);
	}
}
