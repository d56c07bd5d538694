using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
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

		/// <summary>On the sign-in page the user picks the provider and, on its sign-in screen, types the
		/// account name and signs in (or cancels).</summary>
		private static void SignInWith(CAppRun iRun, string iProvider, string iName, bool iCancel = false)
		{
			iRun.WaitFor(s => s.Any(x => x.Kind == "page" && x.Text == "PGAuthenticationPage1.UCAuthenticationPage") && s.Any(x => x.Text == "\"" + iProvider + "\""));
			Assert.Null(iRun.Tap(iProvider));
			iRun.WaitFor(s => s.Any(x => x.Kind == "sign-in"));
			Assert.Null(iRun.Device.Type(iName));
			Assert.Null(iRun.Tap(iCancel ? "cancel" : "sign in"));
		}

		/// <summary>The root page once no other page shows (a page leaving shows with it a moment) and
		/// its course list, refreshed on the way back, takes taps again.</summary>
		private static void RootPageWait(CAppRun iRun)
		{
			iRun.WaitFor(s => s.Count(x => x.Kind == "page") == 1 && s.Any(x => x.Kind == "page" && x.Text == ROOT_PAGE));
			Thread.Sleep(1500);
		}

		/// <summary>The server's user records.</summary>
		private static List<Newtonsoft.Json.Linq.JObject> UsersGet(CAppRun iRun)
		{
			string strUsers = Path.Combine(iRun.Folder, "server", "users");
			return Directory.Exists(strUsers) ? Directory.GetFiles(strUsers, "*.json").Select(x => Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(x))).ToList() : new List<Newtonsoft.Json.Linq.JObject>();
		}

		/// <summary>From the root page the account button opens the sign-in page; VK signs the user
		/// in, the server (Authenticate3) keeps the VK account with the user, and the cabinet shows the user.</summary>
		[AppFact]
		public void SignInWithVKReachesTheServerAndOpensTheCabinet()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForPage(ROOT_PAGE);
				Assert.Null(clsRun.Tap("Personal_area"));
				SignInWith(clsRun, "ВКонтакте", "Anna Lee");
				clsRun.WaitForPage("PGCabinetPage1.UCCabinetPage");
				Assert.Contains(UsersGet(clsRun), x => x["Authentications"].Any(a => (string)a["OtherSystemUserID"] == "anna.lee"));
			}
		}

		/// <summary>The sign-in rule: after signing out, signing in again with the same account (Microsoft,
		/// whose user the account page shows with its icon) brings back the server's user of that account
		/// (not the new one the sign-out left on the device). Between them an Apple account (the server's
		/// sign-in page, submitted by the device) signs in to its account page and out again.</summary>
		[AppFact]
		public void SigningInAgainAfterSignOutBringsBackTheSameUser()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForPage(ROOT_PAGE);
				Assert.Null(clsRun.Tap("Personal_area"));
				SignInWith(clsRun, "Microsoft", "Anna Lee");
				clsRun.WaitForText("Anna Lee");
				string strUserID = (string)UsersGet(clsRun).Single(x => x["Authentications"].Any(a => (string)a["OtherSystemUserID"] == "anna.lee"))["ID"];
				Assert.Null(clsRun.Tap("Exit"));
				RootPageWait(clsRun);

				Assert.Null(clsRun.Tap("Personal_area"));
				SignInWith(clsRun, "Apple", "Dana Fox");
				clsRun.WaitForText("dana.fox@example.com");
				Assert.Contains(UsersGet(clsRun), x => x["Authentications"].Any(a => (string)a["Type"] == "Apple" && (string)a["Email"] == "dana.fox@example.com"));
				Assert.Null(clsRun.Tap("Exit"));
				RootPageWait(clsRun);

				Assert.Null(clsRun.Tap("Personal_area"));
				SignInWith(clsRun, "Microsoft", "Anna Lee");
				clsRun.WaitForText("Anna Lee");
				clsRun.Device.Back();
				RootPageWait(clsRun);
				Assert.Null(clsRun.Tap("Настройки"));
				clsRun.WaitForText("Автопереход");
				clsRun.Device.Scroll(true);
				Assert.Null(clsRun.Tap("О приложении"));
				clsRun.WaitForText("Идентификатор пользователя: " + strUserID);
			}
		}

		/// <summary>The signed-in user's cabinet shows the user and the server's message; the
		/// message opens; refresh keeps the page; a second provider joins as a linked user on the server;
		/// sign out returns to the root page and the account button asks for a sign-in again, which a
		/// cancel leaves signed out.</summary>
		[AppFact]
		public void CabinetShowsTheUserAndTheServerMessageLinksAUserAndSignsOut()
		{
			using (CAppRun clsRun = new CAppRun(true, d => File.WriteAllText(Path.Combine(Path.GetDirectoryName(d), "server", "messages.json"),
				Newtonsoft.Json.JsonConvert.SerializeObject(new[] { new Server.SMessageRecord { ID = Guid.NewGuid(), BeginDate = DateTime.UtcNow.AddDays(-1), EndDate = DateTime.UtcNow.AddDays(1), Caption = "Новый курс", Text = "Уже на сервере", RepeatType = PGMessageDecl1.MessagesSync1MessageRepeatTypesEnum.One } }))))
			{
				clsRun.WaitForPage(ROOT_PAGE);
				Assert.Null(clsRun.Tap("Personal_area"));
				SignInWith(clsRun, "ВКонтакте", "Anna Lee");
				clsRun.WaitForText("Anna Lee");
				clsRun.WaitForText("Новый курс");
				Assert.Null(clsRun.Tap("Новый курс"));
				clsRun.WaitForText("Уже на сервере");
				Assert.Null(clsRun.Tap("ок"));
				Assert.Null(clsRun.Tap("Синхронизация"));
				clsRun.WaitForText("Новый курс");

				// A second account, of another provider, joins as a linked user; the page history keeps
				// one sign-in page, so the way back leads to the root page, and the account button opens
				// the cabinet again.
				Assert.Null(clsRun.Tap("Personal_area"));
				SignInWith(clsRun, "Яндекс", "Boris Petrov");
				RootPageWait(clsRun);
				var clsOwner = UsersGet(clsRun).Single(x => x["Authentications"].Any(a => (string)a["OtherSystemUserID"] == "anna.lee"));
				var clsLinked = UsersGet(clsRun).Single(x => x["Authentications"].Any(a => (string)a["OtherSystemUserID"] == "boris.petrov"));
				Assert.Equal((string)clsLinked["ID"], (string)clsOwner["LinkedUsers"].Single()["UserID"]);
				Assert.Null(clsRun.Tap("Personal_area"));
				var lstScreen = clsRun.WaitForText("Anna Lee");
				Assert.DoesNotContain(lstScreen, x => x.Text != null && x.Text.Contains("Personal_area"));

				Assert.Null(clsRun.Tap("Exit"));
				RootPageWait(clsRun);
				Assert.Null(clsRun.Tap("Personal_area"));
				// A cancelled sign-in leaves the user signed out, on the sign-in page.
				SignInWith(clsRun, "ВКонтакте", "Anna Lee", true);
				Thread.Sleep(1500);
				clsRun.WaitFor(s => s.Any(x => x.Text == "PGAuthenticationPage1.UCAuthenticationPage") && !s.Any(x => x.Kind == "sign-in" || x.Text == "PGCabinetPage1.UCCabinetPage"));
			}
		}

		/// <summary>A switch the user turns on stays on when the settings page opens again; About
		/// shows the app's version; the review line opens the app's page in the store.</summary>
		[AppFact]
		public void SettingsSwitchStaysOnAboutShowsTheVersionReviewOpensTheStorePage()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				clsRun.WaitForText("Настройки");
				Assert.Null(clsRun.Tap("Настройки"));
				List<HeadlessDevice.CScreenItem> lstScreen = clsRun.WaitForText("Автопереход");
				Assert.Contains("SwitchOff", lstScreen[lstScreen.FindIndex(x => x.Text == "\"Автопереход\"") + 1].ToString());
				Assert.Null(clsRun.Tap("SwitchOff"));
				clsRun.Device.Back();
				RootPageWait(clsRun);
				Assert.Null(clsRun.Tap("Настройки"));
				lstScreen = clsRun.WaitForText("Автопереход");
				Assert.Contains("SwitchOn", lstScreen[lstScreen.FindIndex(x => x.Text == "\"Автопереход\"") + 1].ToString());

				clsRun.Device.Scroll(true);
				Assert.Null(clsRun.Tap("О приложении"));
				clsRun.WaitForText("Версия приложения: 1.0.0.0");
				Assert.Null(clsRun.Tap("ок"));

				Assert.Null(clsRun.Tap("GradeStar_Gray_2"));
				clsRun.WaitFor(s => s.Any(x => x.Kind == "other app" && x.Text.Contains("market://details?id=")));
			}
		}

		/// <summary>The purchase page from the lesson list, with both store products on offer.</summary>
		private static void PurchasePageOpen(CAppRun iRun)
		{
			iRun.WaitForText("Английский: первые шаги");
			Assert.Null(iRun.Tap("Английский: первые шаги"));
			iRun.WaitForText("КУПИТЬ КУРС");
			// The store answers about its products shortly after the start.
			Thread.Sleep(1500);
			Assert.Null(iRun.Tap("КУПИТЬ КУРС"));
			iRun.WaitForText("ОПЛАТИТЬ КУРС");
		}

		/// <summary>On the purchase page the user applies a discount code the server knows
		/// (PromoCodeCheck3) and pays for the course; the locked third lesson then opens.</summary>
		[AppFact]
		public void PurchasePageTakesADiscountCodeAndThePaidCourseOpensTheLockedLesson()
		{
			using (CAppRun clsRun = new CAppRun(true, d => File.WriteAllText(Path.Combine(Path.GetDirectoryName(d), "server", "promocodes.json"),
				Newtonsoft.Json.JsonConvert.SerializeObject(new[] { new Server.SPromoCodeRecord { ID = Guid.NewGuid(), Code = "START30", Type = PGPromoCodeDecl1.PromoCodeCheck3PromoCodeTypesEnum.ByeProductsDiscount,
					StoreProducts = { new PGPromoCodeDecl1.SPromoCodeCheck3ResultStoreProductData { OldStoreProductID = "enstart_all_lessons", NewStoreProductID = "enstart_all_lessons" } } } }))))
			{
				PurchasePageOpen(clsRun);
				Assert.Null(clsRun.Device.Type("start30"));
				Assert.Null(clsRun.Tap("ПРИМЕНИТЬ КОД"));
				Thread.Sleep(1500);
				Assert.DoesNotContain(clsRun.Device.ScreenGet(), x => x.Kind == "message box");

				Billing.SetPurchased("enstart_all_lessons");
				Assert.Null(clsRun.Tap("ОПЛАТИТЬ КУРС"));
				clsRun.WaitForText("03. Отрицание START");
				Assert.Equal(new[] { "enstart_all_lessons" }, Billing.PurchaseRequests);
				Assert.Null(clsRun.Tap("Отрицание"));
				clsRun.WaitForPage("PGLessonPage1.UCLessonPage");
			}
		}

		/// <summary>The purchase rules: a code the server does not know is refused, and a purchase the
		/// store leaves unpaid leaves the lesson locked.</summary>
		[AppFact]
		public void AWrongCodeIsRefusedAndAnUnpaidPurchaseLeavesTheLessonLocked()
		{
			using (CAppRun clsRun = new CAppRun())
			{
				PurchasePageOpen(clsRun);
				Assert.Null(clsRun.Device.Type("WRONG"));
				Assert.Null(clsRun.Tap("ПРИМЕНИТЬ КОД"));
				clsRun.WaitForText("Промо-код не найден.");
				Assert.Null(clsRun.Tap("ок"));

				Assert.Null(clsRun.Tap("ОПЛАТИТЬ КУРС"));
				clsRun.WaitFor(s => s.Any(x => x.Kind == "page" && x.Text == "PGMainPage1.UCMainPage") && Billing.PurchaseRequests.Count == 1);
				Thread.Sleep(1500);
				clsRun.WaitForText("03. Отрицание 30");
			}
		}

		/// <summary>When the server has a newer version of the app, the cabinet offers the update,
		/// and agreeing opens the app's page in the store.</summary>
		[AppFact]
		public void CabinetUpdateItemOpensTheStorePage()
		{
			using (CAppRun clsRun = new CAppRun(true, d => { string strContent = Path.Combine(Path.GetDirectoryName(d), "server", "content"); File.WriteAllText(Path.Combine(strContent, "ApplicationVersion_V_1.xml"), File.ReadAllText(Path.Combine(strContent, "ApplicationVersion_V_0.xml")).Replace("<Version>1.0.0<", "<Version>1.1.0<")); }))
			{
				clsRun.WaitForPage(ROOT_PAGE);
				Assert.Null(clsRun.Tap("Personal_area"));
				SignInWith(clsRun, "ВКонтакте", "Anna Lee");
				clsRun.WaitForText("Обновление");
				Assert.Null(clsRun.Tap("Обновление"));
				clsRun.WaitForText("Доступно обновление приложения до версии 1.1.0.0");
				Assert.Null(clsRun.Tap("ок"));
				clsRun.WaitFor(s => s.Any(x => x.Kind == "other app" && x.Text.Contains("market://details?id=")));
			}
		}
	}
}
