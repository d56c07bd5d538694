/*
 * Contract with one parameterless, result-less UnmanagedResourceFree method.
 */
namespace GalroRio {
	public interface IUnmanagedResourceFreeMethod {
		void UnmanagedResourceFree();
	}
}
