/*
 * Holds three HTTP header values as plain strings, without serialization attributes.
 */
namespace AIPortableService2 {
	public class SHTTPHeaders {
		public string Accept;
		public string ContentType;
		public string Authorization;
	}
}
