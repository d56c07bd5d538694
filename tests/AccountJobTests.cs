using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using HeadlessAndroid;
using Xunit;

namespace Tests
{
	/// <summary>Owner A's jobs: 14 (settings), 15 (account = cabinet page), 16 (sign-in), 18 (purchase page),
	/// 26 (store page).</summary>
	[Collection("App")]
	public sealed class AccountJobTests
	{
		private const string ROOT_PAGE = "PGRootPage1.UCRootPage";

		/// <summary>The provider's user-info endpoint as the sign-in stand-in's HTTP handler answers it.</summary>
		private sealed class CProviderInfo : HttpMessageHandler
		{
			protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage iRequest, CancellationToken iCancellation)
				=> Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { RequestMessage = iRequest, Content = new StringContent("{\"response\":[{\"id\":71,\"first_name\":\"Анна\",\"last_name\":\"Ли\"}]}") });
		}

		/// <summary>The user gives VK the account vk-71 when the app asks.</summary>
		private static void VKAccountGive()
		{
			SignIn.Account = new Xamarin.Auth.Account("anna", new Dictionary<string, string> { { "access_token", "t71" }, { "user_id", "71" }, { "email", "anna@example.com" } });
			SignIn.HttpHandler = new CProviderInfo();
		}

		/// <summary>The server's user records.</summary>
		private static List<Newtonsoft.Json.Linq.JObject> UsersGet(CAppRun iRun)
		{
			string strUsers = Path.Combine(iRun.Folder, "server", "users");
			return Directory.Exists(strUsers) ? Directory.GetFiles(strUsers, "*.json").Select(x => Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(x))).ToList() : new List<Newtonsoft.Json.Linq.JObject>();
		}

		/// <summary>Job 16: from the root page the account button opens the sign-in page; VK signs the user
		/// in, the server (Authenticate3) keeps the VK account with the user, and the cabinet shows the user.</summary>
		[AppFact]
		public void SignInWithVKReachesTheServerAndOpensTheCabinet()
		{
			VKAccountGive();
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForPage(ROOT_PAGE);
				Assert.Null(clsRun.Tap("Personal_area"));
				clsRun.WaitForPage("PGAuthenticationPage1.UCAuthenticationPage");
				Assert.Null(clsRun.Tap("ВКонтакте"));
				clsRun.WaitForPage("PGCabinetPage1.UCCabinetPage");
				Assert.Contains(UsersGet(clsRun), x => x["Authentications"].Any(a => (string)a["OtherSystemUserID"] == "71"));
			}
		}

		/// <summary>Job 15: the signed-in user's cabinet shows the user and the server's message; the
		/// message opens; refresh keeps the page; a second provider joins as a linked user on the server;
		/// sign out returns to the root page and the account button asks for a sign-in again.</summary>
		[AppFact]
		public void CabinetShowsTheUserAndTheServerMessageLinksAUserAndSignsOut()
		{
			VKAccountGive();
			using (CAppRun clsRun = new CAppRun(true, d => File.WriteAllText(Path.Combine(Path.GetDirectoryName(d), "server", "messages.json"),
				Newtonsoft.Json.JsonConvert.SerializeObject(new[] { new Server.SMessageRecord { ID = Guid.NewGuid(), BeginDate = DateTime.UtcNow.AddDays(-1), EndDate = DateTime.UtcNow.AddDays(1), Caption = "Новый курс", Text = "Уже на сервере", RepeatType = PGMessageDecl1.MessagesSync1MessageRepeatTypesEnum.One } }))))
			{
				clsRun.WaitForPage(ROOT_PAGE);
				Assert.Null(clsRun.Tap("Personal_area"));
				clsRun.WaitForPage("PGAuthenticationPage1.UCAuthenticationPage");
				Assert.Null(clsRun.Tap("ВКонтакте"));
				clsRun.WaitForText("Анна Ли");
				clsRun.WaitForText("Новый курс");
				Assert.Null(clsRun.Tap("Новый курс"));
				clsRun.WaitForText("Уже на сервере");
				Assert.Null(clsRun.Tap("ок"));
				Assert.Null(clsRun.Tap("Синхронизация"));
				clsRun.WaitForText("Новый курс");

				// A second account joins as a linked user; the page history keeps one sign-in page, so
				// the way back leads to the root page, and the account button opens the cabinet again.
				SignIn.Account = new Xamarin.Auth.Account("boris", new Dictionary<string, string> { { "access_token", "t72" }, { "user_id", "72" } });
				Assert.Null(clsRun.Tap("Personal_area"));
				clsRun.WaitForPage("PGAuthenticationPage1.UCAuthenticationPage");
				Assert.Null(clsRun.Tap("ВКонтакте"));
				clsRun.WaitForPage(ROOT_PAGE);
				var clsOwner = UsersGet(clsRun).Single(x => x["Authentications"].Any(a => (string)a["OtherSystemUserID"] == "71"));
				var clsLinked = UsersGet(clsRun).Single(x => x["Authentications"].Any(a => (string)a["OtherSystemUserID"] == "72"));
				Assert.Equal((string)clsLinked["ID"], (string)clsOwner["LinkedUsers"].Single()["UserID"]);
				Assert.Null(clsRun.Tap("Personal_area"));
				var lstScreen = clsRun.WaitForText("Анна Ли");
				Assert.DoesNotContain(lstScreen, x => x.Text != null && x.Text.Contains("Personal_area"));

				Assert.Null(clsRun.Tap("Exit"));
				clsRun.WaitForPage(ROOT_PAGE);
				Assert.Null(clsRun.Tap("Personal_area"));
				clsRun.WaitForPage("PGAuthenticationPage1.UCAuthenticationPage");
			}
		}
	}
}
