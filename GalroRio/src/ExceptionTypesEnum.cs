/*
 * Exception kinds with fixed values; SystemException and System are aliases of etSystem, value 1.
 */
namespace GalroRio {
	public enum ExceptionTypesEnum {
		etNone = 0,
		etSystem = 1,
		etUser = 2,
		etComposite = 3,
		etUnexpected = 4,
		SystemException = etSystem,
		System = etSystem
	}
}
