/*
 * Groups one HTTP result and an overall exception with per-request outcomes, split into successes
 * and failures keyed by request.
 */
using System;
using System.Collections.Generic;
using GalroRio;
using CALTARIOClientLibraryDecl1;

namespace AIPortableService2 {
	public class SUniqueRequestPackageResponse {
		public SHTTPRequestResult HTTPResponse;
		public CException Exception;
		public Dictionary<SUniqueRequest, SUniqueResponse> Successful;
		public Dictionary<SUniqueRequest, CException> Faulty;

		/// <summary>
		/// Both dictionaries start empty rather than null, so callers can add entries straight
		/// away.
		/// </summary>
		public SUniqueRequestPackageResponse() {
			Successful = new Dictionary<SUniqueRequest, SUniqueResponse>();
			Faulty = new Dictionary<SUniqueRequest, CException>();
		}
	}
}
