/*
 * Keeps one process-wide session record in a static field, initially null.
 */
namespace CALTARIOClientStartupDecl2 {
	public static class CClientUserSession {
		public static SUserSessionInfo Current;
	}
}
