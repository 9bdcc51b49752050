/*
 * xUnit tests that drive the game one engine frame at a time and judge it by the records the
 * UnityEngine classes keep: Debug.lines, Application.urls and screenshots, LayoutRebuilder.marked,
 * scheduled notifications, shown banners, popups and AndroidJavaObject calls. Most tests start
 * with Launch, which acts as a process start: it can delete the shared prefs file, clears
 * Account's balance event and the log, loads the splash scene and runs ten frames. Static state
 * carries from test to test, so tests run one at a time and switch global settings (reachability,
 * DEBUG_BUILD, ad flags) back before they assert. Several tests sleep for real time, so wall-clock
 * waits in the game are crossed with Thread.Sleep rather than frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Notifications;
using Xunit;
using CallPoint = AdsController.CallPoint;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One engine for all tests, as in one app run: AdsController, Toast and AppnextSDK outlive each launch.
/// </summary>
public class GameTests
{
	/// <summary>
	/// One prefs file in the temp folder for the whole run; deleting it makes the next launch a new
	/// install.
	/// </summary>
	static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json");

	/// <summary>
	/// Runs once before the first test, so PLAYERPREFS_PATH points at the temp file before any
	/// prefs are read and Scenes.Register happens once.
	/// </summary>
	static GameTests()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		Scenes.Register();
	}

	/// <summary>Starts from the splash, as a new process would: by default on a new install.</summary>
	static void Launch(bool fresh = true)
	{
		// With fresh false the earlier launch's prefs stay, as when the app is started again.
		if (fresh)
			File.Delete(prefs);
		// Sets Account's private static OnBalanceChange to null through reflection (null target
		// because it is static), so delegates added during earlier launches are not invoked in
		// this one.
		typeof(Account).GetField("OnBalanceChange", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Debug.lines.Clear();
		Engine.Load("splash");
		// Ten frames let the splash move on; the first test expects the main scene after them on a
		// phone model.
		Frames(10);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Finds the object by the given name, by default the component type's name, and returns that
	/// component.
	/// </summary>
	static T Find<T>(string name = null) => GameObject.Find(name ?? typeof(T).Name).GetComponent<T>();

	static void Online(bool online) => Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

	/// <summary>
	/// null removes the variable, so Debug.isDebugBuild reads false again.
	/// </summary>
	static void DebugBuild(bool on) => Environment.SetEnvironmentVariable("DEBUG_BUILD", on ? "1" : null);

	/// <summary>
	/// A pause then resume, as leaving and returning to the app, followed by two frames for work
	/// started on resume.
	/// </summary>
	static void Resume()
	{
		Engine.Pause(true);
		Engine.Pause(false);
		Frames(2);
	}

	/// <summary>
	/// The handler is added to a static event and never removed, so it keeps collecting in later
	/// tests; only the returned list is read, with entries such as "Gift 100 True".
	/// </summary>
	static List<string> Viewed()
	{
		List<string> viewed = new List<string>();
		AdsController.videoViewed += (point, reward, complete) => viewed.Add(point + " " + reward + " " + complete);
		return viewed;
	}

	/// <summary>
	/// prz_time holds DateTime.ToBinary as decimal text; with no key, "0" gives DateTime.MinValue.
	/// </summary>
	static DateTime PrizeTime() => DateTime.FromBinary(Convert.ToInt64(EncryptedPlayerPrefs.GetString("prz_time", "0")));

	[Fact]
	public void SplashLoadsMainOnAPhoneAndBlocksAnEmulator()
	{
		// An emulator model only for the first launch; it is cleared before the second so that one
		// runs as a phone.
		Environment.SetEnvironmentVariable("ANDROID_BUILD_MODEL", "Android SDK built for x86");
		Launch();
		Environment.SetEnvironmentVariable("ANDROID_BUILD_MODEL", null);
		Assert.Equal("splash", Engine.scene);
		Assert.NotNull(GameObject.Find("BlockAlert"));
		Launch();
		Assert.Equal("main", Engine.scene);
		Assert.Null(GameObject.Find("BlockAlert"));
	}

	[Fact]
	public void FirstLaunchShowsTheTutorialAndLaterLaunchesTheBanner()
	{
		Launch();
		Assert.NotNull(GameObject.Find("Tutorial(Clone)"));
		Assert.NotNull(GameObject.Find("FirstScreen(Clone)"));
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("is_first", 0));
		int banners = UM_AdManager.shownBanners.Count;
		Launch(false);
		Assert.Null(GameObject.Find("Tutorial(Clone)"));
		Assert.Equal(banners + 1, UM_AdManager.shownBanners.Count);
		Assert.Contains("[notifications] cancelled #2", Debug.lines);
		NotificationInstance daily = AndroidNotifications.scheduled[2];
		DateTime due = DateTime.Now + daily.delay;
		// Only date and hour are compared, so a due time of, say, 13:25 tomorrow becomes tomorrow
		// 13:00 and matches.
		Assert.Equal(DateTime.Today.AddDays(1).AddHours(13), due.Date.AddHours(due.Hour));
		Assert.Equal((TimeSpan.FromHours(48), true), (daily.interval, daily.repeating));
	}

	[Fact]
	public void TutorialWalksItsPagesThenClosesAndShowsTheBanner()
	{
		Launch();
		Tutorial tutorial = Find<Tutorial>("Tutorial(Clone)");
		// Which of the three tutorial pages are active, in order.
		bool[] Pages() => new[] { tutorial._tutor1, tutorial._tutor2, tutorial._tutor3 }.Select(p => p.activeInHierarchy).ToArray();
		int banners = UM_AdManager.shownBanners.Count;
		Assert.Equal(new[] { true, false, false }, Pages());
		tutorial.next();
		Assert.Equal(new[] { false, true, false }, Pages());
		tutorial.next();
		Assert.Equal(new[] { false, false, true }, Pages());
		tutorial.next();
		Assert.False(tutorial.gameObject.activeSelf);
		Assert.Equal(banners + 1, UM_AdManager.shownBanners.Count);
	}

	[Fact]
	public void SettingsTogglesSoundAndSavesOnlyAValidEmail()
	{
		Launch();
		Find<SocialController>().openSettings();
		Frames(1);
		Settings settings = Find<Settings>();
		settings.sound();
		Assert.Equal((0, "sound_off"), (EncryptedPlayerPrefs.GetInt(AudioManager.SOUNDS_TAG, 1), settings.sounds.overrideSprite.name));
		// No dot after the at sign, so save must refuse it.
		settings.inputText.text = "name@example";
		settings.save();
		Assert.Equal("Incorrect email address!", UM_NotificationController.popups.Last());
		settings.inputText.text = "name@example.com";
		settings.save();
		Assert.Equal("Your email address saved", UM_NotificationController.popups.Last());
		// An unsaved edit: close must restore the saved address in the field and keep it in prefs.
		settings.inputText.text = "other@example.com";
		settings.close();
		Assert.Equal("name@example.com", settings.inputText.text);
		Assert.Equal("name@example.com", EncryptedPlayerPrefs.GetString(Settings.EMAIL_TAG, ""));
		// The tester address shows tst only in a debug build; DEBUG_BUILD is switched off again
		// before asserting so later tests see a release build.
		settings.inputText.text = "superMegaTester@email";
		settings.save();
		Assert.False(settings.tst.activeSelf);
		DebugBuild(true);
		settings.save();
		DebugBuild(false);
		Assert.True(settings.tst.activeSelf);
	}

	[Fact]
	public void PrizeComesOnceWhenDueAndMovesOnInFourHourSteps()
	{
		Launch();
		// A fresh launch puts the prize four hours ahead; the lower bound leaves 0.01 h, 36
		// seconds, for time spent since launch.
		Assert.InRange(PrizeTime() - DateTime.Now, TimeSpan.FromHours(3.99), TimeSpan.FromHours(4));
		int clicks = Account.Instance.getClickLeft();
		// Due nine hours ago: pause must schedule notification 1, resume must cancel it, pay
		// PRIZE_REWARD once and move the time in four-hour steps past now, -9 h to -5, -1, then
		// +3, that is due plus 12 hours.
		DateTime due = DateTime.Now.AddHours(-9);
		EncryptedPlayerPrefs.SetString("prz_time", due.ToBinary().ToString());
		Engine.Pause(true);
		Assert.True(AndroidNotifications.scheduled.ContainsKey(1));
		Engine.Pause(false);
		Assert.False(AndroidNotifications.scheduled.ContainsKey(1));
		Assert.Equal(clicks - EggController.PRIZE_REWARD, Account.Instance.getClickLeft());
		Assert.Equal(due.AddHours(12), PrizeTime());
	}

	[Fact]
	public void RibbonShowsAfter45SecondsOnlyWhileAVideoIsAvailable()
	{
		Launch();
		AdsController ads = AdsController.Instance;
		Animator ribbon = Find<Animator>("PeriodicalVideoController");
		// Debug build, offline, with AdColony, Vungle and Appnext flagged: no video should be
		// available, so after 46 real seconds, past the 45-second wait, the ribbon stays off.
		DebugBuild(true);
		ads.AdColonyFlag = ads.VungleFlag = ads.AppnextFlag = true;
		Online(false);
		ads.runApplovinVideo(CallPoint.Ribbon, 0);
		Frames(3);
		// The game's wait is in real time, so this sleep makes the test take about 46 seconds.
		Thread.Sleep(46000);
		Frames(61);
		Assert.False(ribbon.GetBool("activated"));
		// Settings are put back before loading an AppLovin video, which alone must turn the ribbon
		// on with its analytics line and sound.
		Online(true);
		ads.AdColonyFlag = ads.VungleFlag = ads.AppnextFlag = false;
		DebugBuild(false);
		AppLovin.LoadRewardedInterstitial();
		Frames(61);
		Assert.True(ribbon.GetBool("activated"));
		Assert.Contains("[analytics] ribbon Impression", Debug.lines);
		Assert.Contains("[audio] show_video_offer", Debug.lines);
	}

	[Fact]
	public void RateUsOpensTheStoreAndALowBalanceAsksForARating()
	{
		Launch();
		SocialController social = Find<SocialController>();
		social.rateUs();
		// The id is the default bundleIdentifier, as BUNDLE_ID is unset.
		Assert.Equal("market://details?id=com.example.game", Application.urls.Last());
		// Returning from the store alone does not hide the button.
		Resume();
		Assert.True(social.rateUsButton.activeSelf);
		Online(false);
		social.rateUs();
		Online(true);
		Assert.True(AlertsController.Instance.noInternetAlert.activeSelf);
		social.share();
		Assert.EndsWith("id=com.example.game", UM_ShareUtility.shared.Last());
		// A balance change this large must raise the rate alert.
		Account.Instance.takeClicks(Account.magicNumber + 10000);
		Assert.True(AlertsController.Instance.rateUsAlert.activeSelf);
		AlertsController.Instance.rate();
		// Just over ten real seconds after rating, the next resume pays RATE_US_REWARD, hides the
		// button and stores hide_rateus as 1.
		Thread.Sleep(10100);
		int clicks = Account.Instance.getClickLeft();
		Resume();
		Assert.Equal(clicks - EggController.RATE_US_REWARD, Account.Instance.getClickLeft());
		Assert.False(social.rateUsButton.activeSelf);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("hide_rateus", 0));
	}

	[Fact]
	public void SwypeButtonsSlideThePanelBetweenItsStops()
	{
		Launch();
		Swype swype = Find<Swype>();
		swype.BtnPresed("right");
		Frames(200);
		// One stop right is -1200 on x; 200 frames give the slide time to finish.
		Assert.Equal(-1200, swype.pnl.GetComponent<RectTransform>().anchoredPosition.x);
		Assert.Equal((false, true), (swype.round1.activeSelf, swype.round2.activeSelf));
		Assert.Equal((true, false), (swype.buttonLeft.GetComponent<Button>().enabled, swype.buttonRight.GetComponent<Image>().enabled));
		swype.BtnPresed("left");
		Frames(200);
		Assert.Equal(0, swype.pnl.GetComponent<RectTransform>().anchoredPosition.x);
		Assert.Equal((true, false), (swype.round1.activeSelf, swype.round2.activeSelf));
	}

	[Fact]
	public void ToastShowsAnAndroidToastLiftedANinthOfTheScreen()
	{
		Launch();
		Toast.Instance.Show("Saved");
		// 80 is Android's Gravity.BOTTOM; the lift 213 is Screen.height 1920 / 9 = 213.3, cut to
		// an int.
		Assert.Equal(new[] { "android.widget.Toast.makeText(com.unity3d.player.UnityPlayerActivity, Saved, 0)",
			"android.widget.Toast.setGravity(80, 0, 213)", "android.widget.Toast.show()" }, AndroidJavaObject.calls.TakeLast(3));
	}

	[Fact]
	public void ReleasingRightControlCapturesAScreenshot()
	{
		Launch();
		int shots = Application.screenshots.Count;
		Frames(1);
		// Two releases a frame and 10 ms apart must each record a screenshot at size 6 under
		// different names.
		Engine.Release(KeyCode.RightControl);
		Frames(1);
		Thread.Sleep(10);
		Engine.Release(KeyCode.RightControl);
		Frames(1);
		Assert.Equal(shots + 2, Application.screenshots.Count);
		Assert.All(Application.screenshots.TakeLast(2), s => Assert.Matches(@"^Screenshot №\S+\.png x6$", s));
		Assert.NotEqual(Application.screenshots[shots], Application.screenshots[shots + 1]);
	}

	[Fact]
	public void RebuilderMarksItselfAndItsActiveChildrenOnce()
	{
		// marked is static and fills on every launch, so it is cleared before this one.
		LayoutRebuilder.marked.Clear();
		Launch();
		Assert.Equal(new[] { "Rebuilder", "Rebuilder", "Row1", "Row2" }, LayoutRebuilder.marked.Select(r => r.name));
	}

	[Fact]
	public void PushMessageReachesTheHandler()
	{
		Launch();
		Find<AdServers>().push("Your gift is waiting");
		Assert.Equal("Handle push notification from One Signal", Debug.lines.Last());
	}

	[Fact]
	public void AppnextOfferFillsTheBanner()
	{
		Launch();
		string picture = Path.Combine(Path.GetTempPath(), "game-tests-offer.png");
		// A 24-byte file is enough: WWW reads only width 40 from bytes 16 to 19 and height 20 from
		// bytes 20 to 23, big-endian.
		byte[] png = new byte[24];
		png[19] = 40;
		png[23] = 20;
		File.WriteAllBytes(picture, png);
		GameObject.Find("AppnextSDK").SendMessage("ShowBanner", "{\"title\":\"Puzzle\",\"desc\":\"Fun\",\"storeDownloads\":\"1000+\","
			+ "\"buttonText\":\"Install\",\"storeRating\":\"4.5\",\"zId\":\"z7\",\"urlImg\":\"" + new Uri(picture) + "\"}");
		AppnextBaner banner = AppnextBaner.Instance;
		// The file is read on another task, so this polls up to 200 frames with 5 ms sleeps until
		// the panel shows.
		for (int i = 0; i < 200 && !banner.mainPanel.activeSelf; i++) {
			Thread.Sleep(5);
			Frames(1);
		}
		// A rating of 4.5 must give fillAmount 4.5 / 5 = 0.9.
		Assert.Equal(("Puzzle", "Fun", "Downloads 1000+", "Install", 0.9f, 40),
			(banner.appName.text, banner.descr.text, banner.downloads.text, banner.installBtnText.text, banner.ratingImg.fillAmount, banner.img.sprite.texture.width));
		Assert.True(banner.mainPanel.activeSelf);
		AppnextSDK.Instance.PrivacyPolicy();
		Assert.Equal("http://www.appnext.com/privacy_policy/index.html?z=z7", Application.urls.Last());
		AppnextSDK.Instance.OnBannerClick();
		Assert.Equal("com.tellato.unity.AppnextUnityManager.adClicked()", AndroidJavaObject.calls.Last());
		// Counts Appnext init calls; 60 seconds of engine time must add exactly one.
		int Inits() => AndroidJavaObject.calls.Count(c => c.StartsWith("com.tellato.unity.AppnextUnityManager.init(") && c.EndsWith("AppnextSDK, ShowBanner)"));
		int inits = Inits();
		Engine.Run(60);
		Assert.Equal(inits + 1, Inits());
	}

	[Fact]
	public void VideosPlayFromTheFirstProviderThatCanAndRewardTheViewer()
	{
		Launch();
		AdsController ads = AdsController.Instance;
		List<string> viewed = Viewed();
		int clicks = Account.Instance.getClickLeft();
		// Expected order: Gift plays on AppLovin, Boost then on AdColony, and Doubling on the
		// Vungle asked for; rewards 100 + 200 + 300 = 600 come off getClickLeft.
		ads.PlayVideoAd(CallPoint.Gift, 100);
		Frames(2);
		ads.PlayVideoAd(CallPoint.Boost, 200);
		Frames(2);
		ads.ShowVideo(CallPoint.Doubling, AdsController.AdProviders.Vungle, 300);
		Frames(2);
		Assert.Equal(new[] { "[analytics] video Gift AppLovin", "[analytics] video Boost AdColony", "[analytics] video Doubling Vungle" },
			Debug.lines.Where(l => l.StartsWith("[analytics] video")));
		Assert.Equal(new[] { "Gift 100 True", "Boost 200 True", "Doubling 300 True" }, viewed);
		Assert.Equal(clicks - 600, Account.Instance.getClickLeft());

		// Forced flags in a debug build drive the failure paths: a "No video avallible" Java
		// string, an offline popup and a Boost with provider None.
		DebugBuild(true);
		ads.AdColonyFlag = ads.FyberFlag = ads.AppnextFlag = true;
		ads.runApplovinVideo(CallPoint.Gift, 0);
		ads.PlayVideoAd(CallPoint.Gift, 1);
		ads.PlayVideoAd(CallPoint.Boost, 1);
		ads.AdColonyFlag = ads.FyberFlag = ads.AppnextFlag = false;
		DebugBuild(false);
		Frames(3);
		Assert.Contains("new java.lang.String(No video avallible)", AndroidJavaObject.calls);
		Assert.Contains("Provider is Offline", UM_NotificationController.popups);
		Assert.Contains("[analytics] video Boost None", Debug.lines);
	}

	[Fact]
	public void OfferWallRewardsReachTheGame()
	{
		Launch();
		AdsController ads = AdsController.Instance;
		AdServers servers = Find<AdServers>();
		List<string> viewed = Viewed();
		List<string> offers = new List<string>();
		AdsController.offersComplete += (type, amount) => offers.Add(type + " " + amount);
		// Offline, the offer wall must open the no-internet alert instead.
		Online(false);
		ads.ShowFyberOfferWall();
		Online(true);
		Assert.True(AlertsController.Instance.noInternetAlert.activeSelf);
		int clicks = Account.Instance.getClickLeft();
		// Expected: 750 Fyber coins and the 30 MyOffers reward reach offersComplete, 499 coins
		// only log a delta, and NativeX 2.5 + 1.5 is reported once as 4; the balance falls by 750
		// + 40 + 30 + 4 = 824.
		servers.earnFyberCoins(750);
		Resume();
		ads.ShowVideo(CallPoint.Super, AdsController.AdProviders.Fyber, 40);
		Frames(2);
		Resume();
		servers.earnFyberCoins(499);
		Resume();
		servers.earnMyOffersReward(30);
		servers.earnNativeXReward(2.5);
		servers.earnNativeXReward(1.5);
		Resume();
		Assert.Equal(new[] { "Fyber 750", "MyOffers 30", "NativeX 4" }, offers);
		Assert.Equal(new[] { "Super 40 True" }, viewed);
		Assert.Contains(Debug.lines, l => l.StartsWith("Delta of coins: 499."));
		Assert.Equal(clicks - 750 - 40 - 30 - 4, Account.Instance.getClickLeft());
	}

	[Fact]
	public void BannerAndInterstitialShow()
	{
		Launch();
		AdsController ads = AdsController.Instance;
		ads.enableBannerAd();
		Assert.Equal("LowerCenter SMART_BANNER", UM_AdManager.shownBanners.Last());
		List<string> viewed = Viewed();
		Assert.True(ads.showInterstitial(CallPoint.Top));
		Assert.True(AlertsController.Instance.waitAlert.activeSelf);
		// 2.1 seconds of engine time must outlast the wait alert and report the interstitial as
		// viewed with PERIODICAL_VIDEO_REWARD.
		Engine.Run(2.1f);
		Assert.False(AlertsController.Instance.waitAlert.activeSelf);
		Assert.Equal(new[] { "Interstitial " + EggController.PERIODICAL_VIDEO_REWARD + " True" }, viewed);
	}

	[Fact]
	public void NotificationColoursAndStoredNotificationsPrint()
	{
		// 0.5 × 255 = 127.5 must come out as 7F, 1 as FF and 0 as 00.
		Assert.Equal("7FFF00", ColorUtils.ToHtmlStringRGB(new Color(0.5f, 1, 0)));
		DataHolder holder = new DataHolder();
		holder.notifications.Add(new NotificationBuilder(3, "A", "first").build());
		holder.notifications.Add(new NotificationBuilder(4, "B", "second").build());
		// Cleared after building so only what print logs is checked.
		Debug.lines.Clear();
		holder.print();
		Assert.Collection(Debug.lines, l => Assert.StartsWith("[notifications] #3", l), l => Assert.StartsWith("[notifications] #4", l));
	}

	[Fact]
	public void EncryptedPrefsRoundTripWithNothingInPlainText()
	{
		// A missing file makes "absent" give its default 7.
		File.Delete(prefs);
		Assert.Equal(7, EncryptedPlayerPrefs.GetInt("absent", 7));
		EncryptedPlayerPrefs.SetString("email", "name@example.com");
		EncryptedPlayerPrefs.SetInt("count", 424242);
		Assert.Equal(("name@example.com", 424242), (EncryptedPlayerPrefs.GetString("email", ""), EncryptedPlayerPrefs.GetInt("count", 0)));
		string stored = File.ReadAllText(prefs);
		// Neither value may appear as written, so both are stored encoded.
		Assert.DoesNotContain("name@example.com", stored);
		Assert.DoesNotContain("424242", stored);
	}

	[Fact]
	public void EmailNeedsTextAnAtAndADottedDomain()
	{
		Assert.True(WinAlert.IsEmail("name@example.com"));
		Assert.All(new[] { "", "name.example.com", "name@example", "name@@example.com" }, e => Assert.False(WinAlert.IsEmail(e)));
	}

	[Fact]
	public void LaterVideoChecksReplaceEarlierOnesAndAppLovinAloneIsEnough()
	{
		Launch();
		AdsController ads = AdsController.Instance;
		// A fresh launch has a video; a check run in a debug build with Vungle and Appnext flagged
		// makes it unavailable until three frames later.
		Assert.True(ads.isVideoAvailable());
		DebugBuild(true);
		ads.VungleFlag = ads.AppnextFlag = true;
		ads.runApplovinVideo(CallPoint.Gift, 0);
		Assert.False(ads.isVideoAvailable());
		Frames(3);
		Assert.True(ads.isVideoAvailable());
		ads.VungleFlag = ads.AppnextFlag = false;
		DebugBuild(false);
	}

	[Fact]
	public void AppLovinRewardEventRewardsAndHiddenEventReloads()
	{
		Launch();
		AdsController ads = AdsController.Instance;
		List<string> viewed = Viewed();
		ads.runApplovinVideo(CallPoint.Cool, 25);
		Frames(1);
		Assert.Equal(new[] { "Cool 25 True" }, viewed);
		// The reward must also set LastVideoTime to within a second of now.
		Assert.InRange(DateTime.Now - ads.LastVideoTime, TimeSpan.Zero, TimeSpan.FromSeconds(1));
		// Right after the reward the AppLovin ad is not ready; one frame later it has been loaded
		// again.
		Assert.False(AppLovin.IsIncentInterstitialReady());
		Frames(1);
		Assert.True(AppLovin.IsIncentInterstitialReady());
	}

	[Fact]
	public void RateUsThresholdStartsNearTheLimitAndMovesDownEachPrompt()
	{
		Launch();
		SocialController social = Find<SocialController>();
		GameObject alert = AlertsController.Instance.rateUsAlert;
		// The first prompt comes at maxValue - magicNumber - 10000.
		int first = Account.maxValue - Account.magicNumber - 10000;
		social.balanceChange(first);
		Assert.True(alert.activeSelf);
		AlertsController.Instance.later();
		// 9999 lower gives no new prompt but 10000 lower does, so each prompt moves the threshold
		// down by 10000.
		social.balanceChange(first - 9999);
		Assert.False(alert.activeSelf);
		social.balanceChange(first - 10000);
		Assert.True(alert.activeSelf);
		AlertsController.Instance.later();
		Account.Instance.takeClicks(20000);
		social.balanceChange(Account.maxValue - Account.magicNumber - 300000);
		Assert.True(alert.activeSelf);
		AlertsController.Instance.later();
		// Offline, even a zero balance must not prompt.
		Online(false);
		social.balanceChange(0);
		Online(true);
		Assert.False(alert.activeSelf);
	}

	[Fact]
	public void SwypeReleaseSlidesOnlyPastItsThresholds()
	{
		Launch();
		Swype swype = Find<Swype>();
		// Sets the scroll position, releases, and returns where the panel settles after 200
		// frames.
		float Release(float at)
		{
			swype.parentAnimator.GetComponent<ScrollRect>().horizontalNormalizedPosition = at;
			swype.LastCklick();
			Frames(200);
			return swype.pnl.GetComponent<RectTransform>().anchoredPosition.x;
		}
		// From the left stop 0.19 stays and 0.2 or more slides right; from the right stop 0.95
		// stays and 0.9 slides back; 0.2 slides right from the left stop but back from the right
		// one.
		Assert.Equal(0, Release(0.19f));
		Assert.Equal(-1200, Release(0.2f));
		Assert.Equal(-1200, Release(0.3f));
		Assert.Equal(-1200, Release(0.95f));
		Assert.Equal(0, Release(0.9f));
		Assert.Equal(-1200, Release(0.2f));
		Assert.Equal(0, Release(0.2f));
	}
}
