/*
 * Contract for a type with a parameterless, result-less ChildObjectsDispose method.
 */
namespace GalroRio {
	public interface IChildObjectsDisposeMethod {
		void ChildObjectsDispose();
	}
}
