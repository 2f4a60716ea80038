/*
 * Drives the main menu and its pop-up screens through a scene built by SceneTest. Each test calls
 * button handlers directly, advances simulated time with Wait or Host.RunFrames, and then checks
 * UI state, PlayerPrefs and the captured Host.Logs. Stored times are written with Ago as DateTime
 * binary strings, so a test can move a time into or out of a countdown window and let the next
 * per-second update react to it. Relaunch rebuilds the scene, so prefs saved earlier are read the
 * way a later launch would read them. FirstLaunchMenuTests builds with base(false), and its scene
 * starts in the game state, as its test asserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// Expression-bodied, so each access reads the current singleton and follows a scene rebuilt by
	/// Relaunch.
	/// </summary>
	static MainMenuGUI Menu => MainMenuGUI.instance;
	static GameManager Gm => GameManager.instance;

	/// <summary>
	/// Rebuilds the scene and runs one frame so start-up code reads the prefs a test set
	/// beforehand, simulating a later launch.
	/// </summary>
	static void Relaunch()
	{
		SceneBuilder.Build();
		Host.RunFrames(1);
	}

	/// <summary>
	/// Activates the panel and runs one frame so its first-frame code has run before the test
	/// checks it.
	/// </summary>
	static void Open(GameObject g)
	{
		g.SetActive(true);
		Host.RunFrames(1);
	}

	/// <summary>
	/// Local time `minutes` in the past, as a ToBinary string; e.g. Ago(59.5) stamps a moment 59.5
	/// minutes ago.
	/// </summary>
	static string Ago(double minutes) => DateTime.Now.AddMinutes(-minutes).ToBinary().ToString();

	/// <summary>
	/// True when any captured log line starts with the given prefix.
	/// </summary>
	static bool Logged(string start) => Host.Logs.Any(l => l.StartsWith(start));

	[Fact]
	public void SuperRushRollsTwentyToFiftyBallsThenStartsRushRound()
	{
		// Zeroed so the later range check can only pass on a value written by the roll.
		Constant.RushBalls = 0;
		Open(Obj("Rush"));
		GUIrush r = Find<GUIrush>();
		r.GoButtonClick();
		Assert.True(r.AnimHandle.HasTrigger("Anim"));
		// While the digits spin, ten samples 0.1 s apart must differ at least once, and the tens
		// digit stays between 2 and 5, matching the 20..50 range.
		Wait(2.5f);
		var seen = new HashSet<string>();
		for (int i = 0; i < 10; i++, Wait(0.1f)) seen.Add(r.TXTballs.text + r.TXTballs2.text);
		Assert.True(seen.Count > 1);
		Assert.All(seen, s => Assert.InRange(s[0], '2', '5'));
		Wait(1.6f);
		int n = Constant.RushBalls;
		Assert.InRange(n, 20, 50);
		// Tens and units are shown separately; e.g. n = 37 shows "3" and "7".
		Assert.Equal((n / 10).ToString(), r.TXTballs.text);
		Assert.Equal((n % 10).ToString(), r.TXTballs2.text);
		// The round starts about a second after the roll settles, and the state is still menu
		// until then.
		Assert.Equal(GameManager.GameState.menu, Gm.gameState);
		Wait(1);
		Assert.Equal(GameManager.GameState.game, Gm.gameState);
		// The rolled count becomes the ammo, and rows switch to the rush speed.
		Assert.Equal(n, ShootHandler.instance.ammos);
		Assert.Equal(Constant.RushRowSpeed, RowsManager.instance.RowsMoveSpeed);
	}

	[Fact]
	public void LobbyBonusCountsDownAndIsOfferedTwoHoursAfterStoredTime()
	{
		// Seeded before the relaunch so the menu reads a tick time that is 59.5 minutes old.
		PlayerPrefs.SetInt("TICKTIME_START", 100);
		PlayerPrefs.SetInt("First Time Bomus give", 10);
		PlayerPrefs.SetString("TICK_TIME", Ago(59.5));
		Relaunch();
		Wait(1.1f);
		// Two-hour window minus 59.5 minutes leaves 60.5 minutes; after about a second more the
		// timer reads 01:00:2x.
		Assert.StartsWith("01:00:", Menu.Timer.text);
		Assert.False(Menu.BTBonus.activeSelf);
		Assert.True(Menu.AnimBonus.GetBool("b_turn"));
		Assert.Equal(Menu.bonus_n, Menu.change_bonusImage.sprite);
		// A stamp 120.1 minutes old is past the window, so the next per-second check switches the
		// panel to the offer.
		PlayerPrefs.SetString("TICK_TIME", Ago(120.1));
		Wait(1);
		Assert.True(Menu.BTBonus.activeSelf);
		Assert.False(Menu.BTFreeCoins.activeSelf);
		Assert.Equal("BONUS GAME", Menu.TextBonus.text);
		Assert.True(Menu.AnimBonus.GetBool("b_avail"));
		Assert.Equal(Menu.bonus_y, Menu.change_bonusImage.sprite);
	}

	[Fact]
	public void LobbyBonusClickRestartsWindowAndOpensSlot()
	{
		// Hiding and reopening reruns the menu's enable-time code.
		Menu.gameObject.SetActive(false);
		Host.RunFrames(1);
		Open(Menu.gameObject);
		Assert.True(Menu.BTBonus.activeSelf);
		// Three hours old, yet after the click the timer shows just under two hours (01:59:5x), so
		// the click restarts the window from now.
		PlayerPrefs.SetString("TICK_TIME", Ago(180));
		Menu.OnLobbyBonusClick();
		Host.RunFrames(1);
		Assert.Equal(10, PlayerPrefs.GetInt("First Time Bomus give"));
		Assert.True(Obj("Slot").activeSelf);
		// The slot opens with its spin button shown and the all-right button hidden until a spin
		// ends.
		Assert.True(Menu.SlotScript.BTslot.activeSelf);
		Assert.False(Menu.SlotScript.BTallright.activeSelf);
		Wait(1.1f);
		Assert.StartsWith("01:59:5", Menu.Timer.text);
		Assert.True(Menu.AnimBonus.GetBool("b_turn"));
	}

	[Fact]
	public void SlotSpinStopsReelsAndAddsTwoFiveOrTenRushPoints()
	{
		GUIslot s = Find<GUIslot>();
		s.Active();
		Host.RunFrames(1);
		// Starting at 3 shows that the award is added, not written over.
		ScoreHandler.instance.RushAmount = 3;
		s.StartSlotClick();
		Assert.False(s.BTslot.activeSelf);
		Assert.True(s.AnimHandle.HasTrigger("Anim"));
		// Reads the Spin flag of a reel's Animator.
		bool Spin(SlotReel r) => r.GetComponent<Animator>().GetBool("Spin");
		Wait(0.5f);
		Assert.True(Spin(s.Slotreel1) && Spin(s.Slotreel2) && Spin(s.Slotreel3));
		// About 3.5 s in, reel 1 has stopped while reel 3 still spins; about 5.6 s in, every reel
		// has stopped.
		Wait(3);
		Assert.False(Spin(s.Slotreel1));
		Assert.True(Spin(s.Slotreel3));
		Wait(2.1f);
		Assert.False(Spin(s.Slotreel2) || Spin(s.Slotreel3));
		// RandomRush indexes the award table {2, 5, 10}; e.g. index 1 gives 3 + 5 = 8 in the
		// score, in RUSHAMOUNT and in the label.
		int total = 3 + new[] { 2, 5, 10 }[s.RandomRush];
		Assert.Equal(total, ScoreHandler.instance.RushAmount);
		Assert.Equal(total, PlayerPrefs.GetInt("RUSHAMOUNT"));
		Assert.Equal(total.ToString(), s.TXTrush.text);
		Assert.True(s.BTallright.activeSelf);
	}

	[Fact]
	public void SlotAllRightGoesBackToFreeRush()
	{
		Menu.gameObject.SetActive(false);
		Host.RunFrames(1);
		Open(Menu.gameObject);
		Menu.OnLobbyBonusClick();
		Host.RunFrames(1);
		// Within 1.1 s the slot hides and the bonus area returns to free-rush mode with the
		// bonus_n sprite.
		Menu.SlotScript.AllRightClick();
		Wait(1.1f);
		Assert.False(Obj("Slot").activeSelf);
		Assert.True(Menu.BTFreeCoins.activeSelf);
		Assert.Equal("FREE RUSH", Menu.TextBonus.text);
		Assert.Equal(Menu.bonus_n, Menu.change_bonusImage.sprite);
	}

	[Fact]
	public void SlotFinishOkShowsMenuAfterOneSecond()
	{
		// A running round hides the menu; the OK click brings it back after a delay between 0.9
		// and 1.1 s.
		Play();
		Open(Obj("SlotFinish"));
		GUIslotFinish f = Find<GUIslotFinish>();
		Assert.True(f.animatorobj.HasTrigger("Anim"));
		f.ButtonOkClick();
		Wait(0.9f);
		Assert.False(Menu.gameObject.activeSelf);
		Wait(0.2f);
		Assert.False(f.gameObject.activeSelf);
		Assert.True(Menu.gameObject.activeSelf);
	}

	[Fact]
	public void FreeCoinsAvailableWithoutStoredVideoTime()
	{
		Menu.OnFreeCoins();
		Host.RunFrames(1);
		FreeeCoins f = Find<FreeeCoins>();
		Assert.True(f.gameObject.activeSelf);
		// Before the first per-second update the video is not marked available, so this click
		// reaches no ad request and logs nothing.
		f.OnVideoClick();
		Assert.False(Logged("Ads: no rewarded video"));
		Wait(1.1f);
		Assert.Equal("AVAILABLE", f.TXTtime.text);
		// Once marked AVAILABLE, the click requests a rewarded video, and AdsType is set to the
		// coin reward.
		f.OnVideoClick();
		Assert.True(Logged("Ads: no rewarded video"));
		Assert.Equal(Constant.AdsCoin, Gm.AdsType);
		f.OnOfferWallClick();
		Assert.True(Logged("Ads: no offerwall"));
	}

	[Fact]
	public void FreeCoinsVideoLockedUntilThirtyMinutesAfterLastOne()
	{
		// 30 minutes minus 9.5 leaves 20.5, so after about a second the label reads 00:20:2x and
		// clicks are ignored.
		PlayerPrefs.SetString("VIDEO_WATCH", Ago(9.5));
		Menu.OnFreeCoins();
		FreeeCoins f = Find<FreeeCoins>();
		Wait(1.1f);
		Assert.StartsWith("00:20:", f.TXTtime.text);
		f.OnVideoClick();
		Assert.False(Logged("Ads: no rewarded video"));
		// 30.1 minutes passed is past the lock; the next update marks the video available.
		PlayerPrefs.SetString("VIDEO_WATCH", Ago(30.1));
		Wait(1);
		Assert.Equal("AVAILABLE", f.TXTtime.text);
		f.OnVideoClick();
		Assert.True(Logged("Ads: no rewarded video"));
	}

	[Fact]
	public void PauseStopsTimeRowsAndInputCloseResumes()
	{
		Play();
		// Rows move only after the first shot, so this flag makes them move.
		RowsManager.instance.IsShootStart = true;
		Transform row = Rows[0].transform;
		Open(Obj("Pause"));
		float y = row.position.y;
		// The pause lands between 0.4 and 0.6 s after opening, and the row stops where it was.
		Wait(0.4f);
		Assert.Equal(1f, Time.timeScale);
		Wait(0.2f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(y, row.position.y);
		// While paused, a press does not start an aim drag.
		Host.Press(new Vector2(0, 1));
		Host.RunFrames(2);
		Assert.False(DragHandler.instance.isDragging);
		Host.Release();
		// Closing restores time at once; the panel hides within 0.8 s and the row has moved down
		// again.
		Find<PauseGUI>().OnCloseButtonClick();
		Assert.Equal(1f, Time.timeScale);
		Wait(0.8f);
		Assert.False(Obj("Pause").activeSelf);
		Assert.True(row.position.y < y);
		// closed, or left for the menu, before the pause is due: time keeps running
		Open(Obj("Pause"));
		Find<PauseGUI>().OnCloseButtonClick();
		Wait(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Obj("Pause").activeSelf);
		Open(Obj("Pause"));
		Find<PauseGUI>().onHomeButtonClick();
		Wait(1);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseTogglesSaveMusicAndEffectsAndLobbyMusicFollows()
	{
		Open(Obj("Pause"));
		PauseGUI p = Find<PauseGUI>();
		AudioSource lobby = SoundsManager.instance.loobyAudio;
		Assert.True(lobby.isPlaying);
		p.Music_bt_onn();
		p.Exp_bt_onn();
		// The OR is 0 only when both music and effects are stored as off.
		Assert.Equal(0, PlayerPrefs.GetInt("music_status") | PlayerPrefs.GetInt("Exp_status"));
		Assert.False(lobby.isPlaying);
		p.TutorailClick();
		// With effects off, a button gives no click sound.
		Assert.False(SoundsManager.instance.buttonAudio.isPlaying);
		// Reopening reads the saved prefs and shows the off buttons.
		p.gameObject.SetActive(false);
		Open(p.gameObject);
		Assert.True(p.music_off.activeSelf && p.exp_off.activeSelf && !p.music_on.activeSelf);
		p.Music_bt_off();
		p.Exp_bt_off();
		// The AND is 1 only when both prefs are stored as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("music_status") & PlayerPrefs.GetInt("Exp_status"));
		Assert.True(lobby.isPlaying);
	}

	[Fact]
	public void PauseHomeShowsMenuAndClearsBoard()
	{
		Play();
		Open(Obj("Pause"));
		// Waits past the pause delay so time is stopped when Home is pressed; Home must restore
		// it.
		Wait(0.6f);
		Find<PauseGUI>().onHomeButtonClick();
		Host.RunFrames(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameManager.GameState.menu, Gm.gameState);
		Assert.True(Menu.gameObject.activeSelf);
		Assert.False(Obj("Pause").activeSelf);
		Assert.Empty(RowsManager.instance.rows);
		// Also checks that no Row component is left on a scene object, not only that the manager's
		// list is empty.
		Assert.DoesNotContain(Host.SceneObjects(true), g => g.GetComponent<Row>());
	}

	[Fact]
	public void PauseTutorialPanelOpensAndCloses()
	{
		Open(Obj("Pause"));
		Find<PauseGUI>().TutorailClick();
		Assert.True(Obj("Tutorial").activeSelf);
		Find<TutorialGUI>().Deactivate();
		Assert.False(Obj("Tutorial").activeSelf);
	}

	[Fact]
	public void MenuSoundToggleSavesSwapsButtonsAndLobbyMusicFollows()
	{
		AudioSource lobby = SoundsManager.instance.loobyAudio;
		Menu.OnSoundOnClick();
		Assert.Equal(0, PlayerPrefs.GetInt("music_status"));
		// Turning sound off clears both music_status and the Constant.SoundPrefsName key.
		Assert.Equal(0, PlayerPrefs.GetInt(Constant.SoundPrefsName));
		Assert.False(lobby.isPlaying);
		// Reopening swaps the sound buttons to match the saved pref.
		Menu.gameObject.SetActive(false);
		Open(Menu.gameObject);
		Assert.False(Menu.SoundOnObj.activeSelf);
		Assert.True(Menu.SoundOffObj.activeSelf);
		Menu.OnSoundOffClick();
		Assert.Equal(1, PlayerPrefs.GetInt("music_status"));
		Assert.True(lobby.isPlaying);
		Assert.True(Menu.SoundOnObj.activeSelf);
	}

	[Fact]
	public void CharacterSelectWrapsBothWaysAndIsKeptOnNextLaunch()
	{
		Menu.OnboomieSelectbtnTap();
		Host.RunFrames(1);
		guiBommieSelect s = Find<guiBommieSelect>();
		Assert.Equal("Boomie0", s.Bommie.sprite.name);
		// Previous from 0 wraps to 2, and the choice is saved at once.
		s.PreviousBtnClick();
		Assert.Equal("Boomie2", s.Bommie.sprite.name);
		Assert.Equal(2, PlayerPrefs.GetInt(Constant.Prefs_BOOMIE_CURENT));
		// Two steps forward from 2 wrap through 0 to 1.
		s.NextBtnClick();
		s.NextBtnClick();
		Assert.Equal(1, Gm.SelectedBoomie);
		Assert.Equal(1, PlayerPrefs.GetInt(Constant.Prefs_BOOMIE_CURENT));
		// After a relaunch the picker opens on the saved choice 1.
		Relaunch();
		Menu.OnboomieSelectbtnTap();
		Host.RunFrames(1);
		Assert.Equal("Boomie1", Find<guiBommieSelect>().Bommie.sprite.name);
	}

	[Fact]
	public void NextRoundFigureWearsSelectedCharacterAndFollowsPointer()
	{
		Menu.OnboomieSelectbtnTap();
		Host.RunFrames(1);
		// Choice 1, so every body part of the figure uses its "1" sprite.
		Find<guiBommieSelect>().NextBtnClick();
		Find<guiBommieSelect>().OnCloseButtonClick();
		Play();
		Character c = Character.instance;
		Assert.Equal(new[] { "Head1", "Body1", "LeftHand1", "RightHand1", "Cannon1" },
			new[] { c.Boomie_Head, c.Boomie_Body, c.Boomie_lefthand, c.Boomie_righthand, c.Boomie_Cannon }.Select(r => r.sprite.name));
		float y = c.transform.position.y;
		// The figure follows the pointer's x to three decimals but keeps its own y.
		Pointer.instance.transform.position = new Vector3(1.5f, -4.2f, 0);
		Host.RunFrames(1);
		Assert.Equal(1.5f, c.transform.position.x, 3);
		Assert.Equal(y, c.transform.position.y);
		// opened in play and closed before its pause is due: time keeps running
		Open(Gm.BoomieSelectObj);
		Find<guiBommieSelect>().OnCloseButtonClick();
		Wait(1);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void CoinShopBuyButtonsReachUnpaidBillingAndGiveNoCoins()
	{
		Menu.OnBuyCoin();
		Host.RunFrames(1);
		InApp shop = Find<InApp>();
		Assert.True(shop.ShopAnim.HasTrigger("Anim"));
		// Each of the three buys logs one unpaid billing line, no coins are added, and outside a
		// round time is not stopped.
		shop.Buy1DollarCoin();
		shop.Buy3DollarCoin();
		shop.Buy5DollarCoin();
		Wait(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(3, Host.Logs.Count(l => l.StartsWith("Billing:") && l.EndsWith("(unpaid)")));
		Assert.Equal(0, PlayerPrefs.GetInt("SPECIALPOINTS"));
		shop.OnCloseButtonClick();
		Assert.False(shop.gameObject.activeSelf);
	}

	[Fact]
	public void CoinShopPausesPlayAfterThreeQuartersOfASecond()
	{
		Play();
		Menu.OnBuyCoin();
		// During a round the shop stops time between 0.7 and 0.8 s after opening.
		Wait(0.7f);
		Assert.Equal(1f, Time.timeScale);
		Wait(0.1f);
		Assert.Equal(0f, Time.timeScale);
		Find<InApp>().OnCloseButtonClick();
		Assert.Equal(1f, Time.timeScale);
		// Closed at 0.3 s, before the pause is due, the shop leaves time running.
		Menu.OnBuyCoin();
		Wait(0.3f);
		Find<InApp>().OnCloseButtonClick();
		Wait(1);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void NotEnoughCoinsClosesAndItsBuyOpensCoinShop()
	{
		Play();
		Open(Gm.opsyObj);
		Ooopsy o = Find<Ooopsy>();
		// This screen stops time within 0.6 s; closing it restores time at once and hides it
		// within 0.8 s.
		Wait(0.6f);
		Assert.Equal(0f, Time.timeScale);
		o.OnCloseButtonClick();
		Assert.Equal(1f, Time.timeScale);
		Wait(0.8f);
		Assert.False(o.gameObject.activeSelf);
		Open(o.gameObject);
		// Buy hides this screen and opens the coin shop in its place.
		o.OnBuyButtonClick();
		Assert.False(o.gameObject.activeSelf);
		Assert.True(Gm.InAppObj.activeSelf);
		// the shop closed at once: neither screen's pause comes later
		Find<InApp>().OnCloseButtonClick();
		Wait(1);
		Assert.Equal(1f, Time.timeScale);
		Open(o.gameObject);
		o.OnCloseButtonClick();
		Wait(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(o.gameObject.activeSelf);
	}

	[Fact]
	public void RateOpensStorePageAndRateOrLaterAddFourToCounter()
	{
		Open(Gm.RateusObj);
		RateUs r = Find<RateUs>();
		r.OnRateButtonClick();
		Assert.True(Logged("OpenURL: market://details?id="));
		Assert.True(Logged("Analytics event: rate"));
		// Each Rate or Later click adds four to the counter: 8 after Rate, then 12 after Later.
		Assert.Equal(8, PlayerPrefs.GetInt(Constant.RateusPrefas));
		Assert.False(r.gameObject.activeSelf);
		Open(r.gameObject);
		r.OnLaterButtonClick();
		Assert.Equal(12, PlayerPrefs.GetInt(Constant.RateusPrefas));
		Assert.True(r.GetComponent<Animator>().HasTrigger("Out"));
		Wait(0.8f);
		Assert.False(r.gameObject.activeSelf);
		// Later opens no page, so only Rate's OpenURL line exists.
		Assert.Single(Host.Logs, l => l.StartsWith("OpenURL"));
	}

	[Fact]
	public void PromoPanelOpensItsPageAndCloses()
	{
		Open(Gm.gameadsobj);
		BoomBricksADS p = Find<BoomBricksADS>();
		p.OnAdsOpenClick();
		Assert.True(Logged("OpenURL: market://details?id="));
		Assert.False(p.gameObject.activeSelf);
		Open(p.gameObject);
		p.OnCloseClick();
		Assert.True(p.GetComponent<Animator>().HasTrigger("Out"));
		Wait(0.8f);
		Assert.False(p.gameObject.activeSelf);
	}

	[Fact]
	public void MenuLinksOpenTheirStoreAddresses()
	{
		Menu.OnRateButtonClick();
		Menu.OnBoomBricksBtnTap();
		Menu.OnSevenOutBtnTap();
		Menu.OnInnBtnTap();
		Menu.sevenOutgamelink();
		// Distinct gives 5 only if the five handlers open five different store addresses.
		Assert.Equal(5, Host.Logs.Where(l => l.StartsWith("OpenURL: https://play.google.com/store/apps/details?id=")).Distinct().Count());
	}

	[Fact]
	public void LeaderboardAndScoreReportGoThroughStandIn()
	{
		ScoreHandler.instance.highScore = 7;
		ScoreHandler.instance.RushAmount = 3;
		// After a second's update the menu tries to report high score 7; not signed in, it only
		// logs, yet LastUpdatedScore_MP still records 7.
		Wait(1.1f);
		Assert.True(Logged("Leaderboard: not signed in, score not reported"));
		Assert.Equal(7, PlayerPrefs.GetInt("LastUpdatedScore_MP"));
		Assert.Equal("3", Menu.TXTRushbalance.text);
		Menu.OnLeaderBoard();
		Assert.Contains("Leaderboard: not signed in", Host.Logs);
		// The flag is stored as the string "true".
		Assert.Equal("true", MatrixManager.Instance.checkedLeaderboard);
	}

	[Fact]
	public void DeepLinkSavesChannelFirstSessionSourceAndCampaign()
	{
		// Link parameters as JSON; each key is saved under its own pref.
		Branch.OpenedWithLink = "{\"~channel\":\"c\",\"+is_first_session\":\"true\",\"branch_source\":\"s\",\"branch_campaign\":\"k\"}";
		Relaunch();
		Assert.Equal("c", PlayerPrefs.GetString("channel"));
		Assert.Equal("true", PlayerPrefs.GetString("save_is_first_session"));
		Assert.Equal("s", PlayerPrefs.GetString("save_branch_source"));
		Assert.Equal("k", PlayerPrefs.GetString("save_branch_campaign"));
	}

	/// The missing keys are saved empty, so the prefs file still gets every key.
	[Fact]
	public void DeepLinkWithOnlyChannelKeepsEveryPrefInTheFile()
	{
		// Runs the whole program with a prefs file, then clears prefs and loads that file to see
		// exactly what the run wrote.
		string path = System.IO.Path.GetTempFileName();
		Program.Run(new[] { "--prefs", path, "--link", "{\"~channel\":\"twitter\"}", "wait", "1" });
		PlayerPrefs.DeleteAll();
		Host.LoadPrefs(path);
		System.IO.File.Delete(path);
		Assert.Equal("twitter", PlayerPrefs.GetString("channel"));
		Assert.True(PlayerPrefs.HasKey("save_branch_campaign"));
		// 100 here shows that the run took the first-launch path.
		Assert.Equal(100, PlayerPrefs.GetInt("TUTORIALSHOWN"));
	}

	[Fact]
	public void WithoutDeepLinkErrorIsLoggedAndNothingSaved()
	{
		// With no link, an error is logged and none of the link prefs exist.
		Assert.True(Logged("Error: Branch Error:"));
		Assert.False(PlayerPrefs.HasKey("channel") || PlayerPrefs.HasKey("branchmetadata") || PlayerPrefs.HasKey("save_branch_source"));
	}

	[Fact]
	public void CoinTextShowsCoinBalance()
	{
		PlayerPrefs.SetInt("SPECIALPOINTS", 42);
		// One frame lets the label refresh from SPECIALPOINTS.
		Host.RunFrames(1);
		Assert.Equal("42", Find<CoinText>().GetComponent<Text>().text);
	}
}

public class FirstLaunchMenuTests : SceneTest
{
	public FirstLaunchMenuTests() : base(false) { }

	[Fact]
	public void LobbyBonusOfferedOnSecondMenuVisit()
	{
		MainMenuGUI m = MainMenuGUI.instance;
		Assert.Equal(GameManager.GameState.game, GameManager.instance.gameState);
		Assert.False(m.BTBonus.activeSelf);
		// The next visit to the menu offers the bonus at once, with the bonus_y sprite.
		GUIManager.instance.ShowMainMenuGUI();
		Host.RunFrames(1);
		Assert.True(m.BTBonus.activeSelf);
		Assert.Equal("BONUS GAME", m.TextBonus.text);
		Assert.True(m.AnimBonus.GetBool("b_avail"));
		Assert.Equal(m.bonus_y, m.change_bonusImage.sprite);
	}
}
