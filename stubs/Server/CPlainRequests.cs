// Stands in for the app's own server: the plain HTTP posts the client sends beside the request
// packages - the Android install referrer (010 CAndroidReferrerReceiver: ?type=androidInstallTrack,
// body gzip'd DataContractBinary SReferrerTrack), the web Apple sign-in page (027
// CWebAppleAuthorization opens applesignin_auth.vax?state=&nonce=; the page asks for the Apple ID and
// redirects back to the app with an id_token carrying that account and the nonce, as 027 CAppleAccount
// reads it; the token is unsigned: nothing Apple issued) and the debug log (114 UCRoundedRect, gzip'd
// UTF-8 text).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using AIPortableApplicationService1;
using AIPortableService2;
using Newtonsoft.Json;
using SolneDex;

namespace Server
{
	public sealed class SReferrerTrackRecord
	{
		public DateTime ReceiveDate;
		public string Package;
		public string Version;
		public string AdvertisingID;
		public bool LimitAdvertisingIDUsage;
		public string ReferrerData;
		public DateTime CreationTimestamp;
		public int TrackIndex;
		public Dictionary<string, string> Params;
	}

	internal sealed class CPlainRequests
	{
		private const string APPLE_CALLBACK_URL = "signinwithapple://callback";

		private readonly CStore mclsStore;

		public CPlainRequests(CStore iStore)
		{
			mclsStore = iStore;
		}

		public void InstallTrackSave(NameValueCollection iQuery, byte[] iBody)
		{
			SReferrerTrack clsTrack = CSerializer.SerializedObjectGet<SReferrerTrack>(CZip.DataDecompress(iBody), SerializationModesEnum.DataContractBinary);
			if (clsTrack == null)
			{
				throw new InvalidOperationException("The install referrer track could not be read.");
			}
			lock (mclsStore.Lock)
			{
				string strFile = System.IO.Path.Combine("installs", "referrers.json");
				List<SReferrerTrackRecord> lstTracks = mclsStore.DataGet<List<SReferrerTrackRecord>>(strFile) ?? new List<SReferrerTrackRecord>();
				lstTracks.Add(new SReferrerTrackRecord
				{
					ReceiveDate = DateTime.UtcNow,
					Package = iQuery["package"],
					Version = iQuery["version"],
					AdvertisingID = clsTrack.AdvertisingID,
					LimitAdvertisingIDUsage = clsTrack.LimitAdvertisingIDUsage,
					ReferrerData = clsTrack.ReferrerData,
					CreationTimestamp = clsTrack.CreationTimestamp,
					TrackIndex = clsTrack.TrackIndex,
					Params = clsTrack.Params,
				});
				mclsStore.DataSave(strFile, lstTracks);
			}
		}

		/// <summary>
		/// With the Apple ID (email, and a name) given, the address the browser is sent back to;
		/// without it, null and the sign-in page that asks for it.
		/// </summary>
		public string AppleSignIn(NameValueCollection iQuery, out string oPage)
		{
			string strState = iQuery["state"] ?? "";
			string strNonce = iQuery["nonce"] ?? "";
			string strRedirect = string.IsNullOrEmpty(iQuery["redirect_uri"]) ? APPLE_CALLBACK_URL : iQuery["redirect_uri"];
			string strEmail = iQuery["email"];
			oPage = null;
			if (string.IsNullOrWhiteSpace(strEmail))
			{
				oPage = "<!DOCTYPE html><html><head><title>Sign in with Apple</title></head><body><form method=\"get\">" +
					"<input type=\"hidden\" name=\"state\" value=\"" + WebUtility.HtmlEncode(strState) + "\">" +
					"<input type=\"hidden\" name=\"nonce\" value=\"" + WebUtility.HtmlEncode(strNonce) + "\">" +
					"<input type=\"hidden\" name=\"redirect_uri\" value=\"" + WebUtility.HtmlEncode(strRedirect) + "\">" +
					"<p>Apple ID <input type=\"email\" name=\"email\"></p><p>Name <input type=\"text\" name=\"name\"></p>" +
					"<p><button type=\"submit\">Sign in</button></p></form></body></html>";
				return null;
			}
			strEmail = strEmail.Trim();
			string strSubject;
			lock (mclsStore.Lock)
			{
				Dictionary<string, string> dicAccounts = mclsStore.DataGet<Dictionary<string, string>>("apple-accounts.json") ?? new Dictionary<string, string>();
				if (!dicAccounts.TryGetValue(strEmail.ToLowerInvariant(), out strSubject))
				{
					strSubject = Guid.NewGuid().ToString("N");
					dicAccounts.Add(strEmail.ToLowerInvariant(), strSubject);
					mclsStore.DataSave("apple-accounts.json", dicAccounts);
				}
			}
			long lngNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			Dictionary<string, object> dicPayload = new Dictionary<string, object>
			{
				{ "iss", "stand-in server" },
				{ "sub", strSubject },
				{ "email", strEmail },
				{ "nonce", strNonce },
				{ "iat", lngNow },
				{ "exp", lngNow + 600 },
			};
			if (!string.IsNullOrWhiteSpace(iQuery["name"]))
			{
				dicPayload.Add("name", iQuery["name"].Trim());
			}
			string strToken = Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Base64Url(JsonConvert.SerializeObject(dicPayload)) + ".";
			return strRedirect + (strRedirect.Contains("?") ? "&" : "?") + "state=" + Uri.EscapeDataString(strState) + "&id_token=" + strToken;
		}

		public void DebugLogAppend(byte[] iBody)
		{
			string strText = Encoding.UTF8.GetString(CZip.DataDecompress(iBody));
			lock (mclsStore.Lock)
			{
				mclsStore.LogTextAppend("debug.log", "----- " + DateTime.UtcNow.ToString("o") + Environment.NewLine + strText);
			}
		}

		private static string Base64Url(string iText)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(iText)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
		}
	}
}
