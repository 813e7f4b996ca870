/*
 * Drives the example host the way a player would, through Program.Start, Program.Run and
 * Program.Main, and checks both the printed screen, captured in a StringWriter, and the engine's
 * objects and static fields. The constructor and NewRun reset the static state that outlives scene
 * loads. The helpers read each card's value from its SlotData, so a test can pick matching or
 * non-matching cards from the shuffled deal. Every test shares Console, Engine, PlayerPrefs and
 * the environment variables, which is why parallel runs are turned off.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AppodealAds.Unity.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new run of the example: no saved progress, not signed in, nothing initialised.
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Each test gets a fresh writer, so Out holds only this test's output. Clearing
	/// GPGS_NO_ACCOUNT makes sign-in succeed unless a test sets it, and lm goes back to 0 in memory
	/// only.
	/// </summary>
	public GameTests()
	{
		Console.SetOut(output);
		Environment.SetEnvironmentVariable("GPGS_NO_ACCOUNT", null);
		PlayerPrefs.SetInt("lm", 0);
		NewRun();
	}

	/// <summary>
	/// Resets the static state that survives scene loads, including kept objects and the sign-in
	/// platform with its recorded scores; PlayerPrefs values are left as they are.
	/// </summary>
	static void NewRun()
	{
		Social.Active = new Local();
		PlayGamesPlatform.Instance = new PlayGamesPlatform();
		Appodeal.initialized = 0;
		ApoAds.IsInit = false;
		MissionData.instance = null;
		Engine.objects.Clear();
		Engine.quit = false;
	}

	string Out => output.ToString();

	/// <summary>
	/// The text is escaped so that brackets and dots in it match literally.
	/// </summary>
	int Count(string text) => Regex.Matches(Out, Regex.Escape(text)).Count;

	static GameObject[] Cards => Engine.objects.Where(o => o.name.StartsWith("card ")).ToArray();

	/// <summary>
	/// A card's index is its place in creation order. Matched cards stay in Engine.objects and are
	/// only made inactive, so their values can still be read.
	/// </summary>
	static int Value(int card) => Cards[card].GetComponent<SlotData>().SlotIndex;

	/// <summary>
	/// First throws when no other card has the value, so this needs a dealt board.
	/// </summary>
	static int Pair(int card) => Enumerable.Range(0, 40).First(i => i != card && Value(i) == Value(card));

	static int NotPair(int card) => Enumerable.Range(0, 40).First(i => Value(i) != Value(card));

	static string Face(int card) => Cards[card].GetComponent<Image>().sprite.name;

	static void Click(int card) => Program.Run("click " + card);

	/// <summary>
	/// Raising lm to at least the mission makes its button shown, and Max never lowers saved
	/// progress: with lm at 5, Mission(2) leaves it at 5.
	/// </summary>
	static void Mission(int mission)
	{
		PlayerPrefs.SetInt("lm", Math.Max(mission, PlayerPrefs.GetInt("lm", 0)));
		Program.Start();
		Program.Run("mission " + mission);
	}

	/// <summary>
	/// For each card still on the board, clicks it and then its pair. A pair that comes later in
	/// order is by then inactive and gets skipped, so 20 pairs clear the board.
	/// </summary>
	static void WinAll()
	{
		for (int card = 0; card < 40; card++)
		{
			if (Cards[card].activeSelf)
			{
				Click(card);
				Click(Pair(card));
			}
		}
	}

	[Fact]
	public void StartUpInitialisesAdsOnceAndSignsIn()
	{
		Program.Start();
		Program.Run("mission 0");
		Assert.Matches("network inmobi off\\s+Appodeal: location check off\\s+Appodeal: initialised for ad type 128", Out);
		// The mission scene builds a second ApoAds, so a count of one checks that ads are
		// initialised only once per run.
		Assert.Equal(1, Count("initialised"));
		Assert.True(Social.localUser.authenticated);
		Assert.Same(PlayGamesPlatform.Instance, Social.Active);
	}

	[Fact]
	public void FailedSignInIsLogged()
	{
		Environment.SetEnvironmentVariable("GPGS_NO_ACCOUNT", "1");
		Program.Start();
		Assert.Contains("Authentication failed", Out);
		Assert.False(Social.localUser.authenticated);
	}

	[Fact]
	public void SignInOnlyWhenNotSignedIn()
	{
		Environment.SetEnvironmentVariable("GPGS_NO_ACCOUNT", "1");
		Program.Start();
		Environment.SetEnvironmentVariable("GPGS_NO_ACCOUNT", null);
		Program.Run("signin");
		Assert.True(Social.localUser.authenticated);
		Environment.SetEnvironmentVariable("GPGS_NO_ACCOUNT", "1");
		// With the account missing again, a second sign-in while already signed in must make no
		// attempt, so the failure logged at start stays the only one.
		Program.Run("signin");
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(1, Count("Authentication failed"));
	}

	[Fact]
	public void LeaderboardAndAchievementsShowOnlyWhenSignedIn()
	{
		Environment.SetEnvironmentVariable("GPGS_NO_ACCOUNT", "1");
		Program.Start();
		Program.Run("leaderboard");
		Program.Run("achievements");
		Assert.DoesNotContain("leaderboard YOUR", Out);
		Assert.DoesNotContain("achievements:", Out);
		Environment.SetEnvironmentVariable("GPGS_NO_ACCOUNT", null);
		Program.Run("signin");
		Program.Run("leaderboard");
		Program.Run("achievements");
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: no scores", Out);
		Assert.Contains("achievements: none", Out);
	}

	[Fact]
	public void RateOpensTheStorePage()
	{
		Application.identifier = "com.test.pairs";
		Program.Start();
		Program.Run("rate");
		Assert.Contains("open: market://details?id=com.test.pairs", Out);
	}

	[Fact]
	public void ExitShowsLoadingSignsOutAndQuits()
	{
		// rate follows exit, and the quit flag stops Main before it reads rate, which the absent
		// open: line checks.
		Console.SetIn(new StringReader("exit\nrate\n"));
		Program.Main();
		Assert.True(LoadingStarter.sLoadingPanel.activeSelf);
		Assert.False(PlayGamesPlatform.Instance.authenticated);
		Assert.Contains("signed out", Out);
		Assert.DoesNotContain("open:", Out);
	}

	[Fact]
	public void MissionsAboveTheSavedProgressAreHidden()
	{
		PlayerPrefs.SetInt("lm", 3);
		Program.Start();
		Assert.Contains("missions: 0 1 2 3\n", Out);
		Program.Run("mission 4");
		Assert.Contains("not on screen: mission 4", Out);
		// The menu creates a MissionData on every load, so a reload must still leave exactly one.
		Engine.Load(0);
		Assert.Single(Engine.objects, o => o.name == "MissionData");
	}

	[Fact]
	public void StartingAMissionLoadsItsBackgroundAndTime()
	{
		PlayerPrefs.SetInt("lm", 2);
		Program.Start();
		GameObject menuLoading = LoadingStarter.sLoadingPanel;
		Program.Run("mission 2");
		// The menu's loading panel, held from before the click, is checked after the mission scene
		// has replaced the menu's objects.
		Assert.True(menuLoading.activeSelf);
		Assert.Equal(1, Engine.scene);
		Assert.Equal("background 2", Engine.objects.Find(o => o.name == "Background").GetComponent<Image>().sprite.name);
		Assert.Equal(90f, SlotsCollection.time);
		Assert.Contains("mission 2  time 90  bar 1.00  S c o r e : 0", Out);
	}

	[Fact]
	public void DealPutsEachValueOnTwoShuffledFaceDownCards()
	{
		Mission(0);
		int[] values = Enumerable.Range(0, 40).Select(Value).ToArray();
		Assert.All(Enumerable.Range(0, 20), v => Assert.Equal(2, values.Count(x => x == v)));
		// The unshuffled order would be 0, 0, 1, 1 and so on up to 19, 19.
		Assert.NotEqual(Enumerable.Range(0, 40).Select(i => i / 2), values);
		Assert.All(Cards, c => Assert.True(c.activeSelf && c.GetComponent<Image>().sprite.name == "back"));
	}

	[Fact]
	public void APairIsRemovedAndScored()
	{
		Mission(0);
		Click(0);
		Assert.Equal("card " + Value(0).ToString("00"), Face(0));
		Assert.Contains("sound: click", Out);
		Click(Pair(0));
		Assert.False(Cards[0].activeSelf || Cards[Pair(0)].activeSelf);
		Assert.Equal(2, SlotsCollection.Score);
		Assert.Contains("sound: match\nmission 0  time 100  bar 1.00  S c o r e : 2", Out);
	}

	[Fact]
	public void APairAddsBonusTimeClampedToTheMissionTime()
	{
		Mission(0);
		SlotsCollection.time = 90f;
		Click(0);
		Click(Pair(0));
		// 90 plus a 6 second bonus gives 96; from 97 the same bonus would reach 103, so time is
		// held at the mission's 100.
		Assert.Equal(96f, SlotsCollection.time);
		int card = Enumerable.Range(0, 40).First(i => Cards[i].activeSelf);
		SlotsCollection.time = 97f;
		Click(card);
		Click(Pair(card));
		Assert.Equal(100f, SlotsCollection.time);
	}

	[Fact]
	public void NoPairStaysOpenUntilAThirdCardClosesBoth()
	{
		Mission(0);
		int second = NotPair(0);
		// third is neither card 0 nor second, so it is a fresh card that closes the open pair.
		int third = Enumerable.Range(1, 39).First(i => i != second);
		Click(0);
		Click(second);
		Assert.NotEqual("back", Face(0));
		Assert.NotEqual("back", Face(second));
		Click(third);
		Assert.Equal("back", Face(0));
		Assert.Equal("back", Face(second));
		Assert.NotEqual("back", Face(third));
		Assert.Equal(0, SlotsCollection.Score);
	}

	[Fact]
	public void TheSameCardTwiceIsUndone()
	{
		Mission(0);
		Click(0);
		Click(0);
		// The second click on card 0 leaves it face up, so its pair still scores.
		Assert.NotEqual("back", Face(0));
		Click(Pair(0));
		Assert.Equal(2, SlotsCollection.Score);
	}

	[Fact]
	public void GoneCardsAndCardsAfterTimeIsUpIgnoreClicks()
	{
		Mission(0);
		Click(0);
		Click(Pair(0));
		// Turning a matched card back on makes it reachable through Run again, so the check is
		// that the card itself ignores the click.
		Cards[0].SetActive(true);
		Click(0);
		Assert.Equal("back", Face(0));
		// 101 seconds pass mission 0's 100.
		Program.Run("wait 101");
		Click(1);
		Assert.Equal("back", Face(1));
	}

	[Fact]
	public void TimeRunsDownToOneDefeat()
	{
		Mission(0);
		Program.Run("wait 10");
		// After 10 of the 100 seconds the bar stands at 0.90.
		Assert.Contains("mission 0  time 90  bar 0.90", Out);
		Program.Run("wait 91");
		Program.Run("wait 5");
		Assert.True(SlotsCollection.sDefeatPanel.activeSelf);
		Assert.Equal(1, Count("ad 128 shown"));
		// Show runs after each of the two later waits and prints the panel both times, while the
		// ad is shown only once.
		Assert.Equal(2, Count("[DefeatPanel]"));
	}

	[Fact]
	public void NoAdWhenNoneIsLoaded()
	{
		// The stub's isLoaded is true only for types passed to initialize; with IsInit already
		// set, the test expects none to have been passed, so no ad shows.
		ApoAds.IsInit = true;
		Mission(0);
		WinAll();
		Mission(0);
		Program.Run("wait 101");
		Assert.True(SlotsCollection.sDefeatPanel.activeSelf);
		Assert.DoesNotContain("shown", Out);
	}

	[Fact]
	public void AWinSavesProgressOnceAndReportsIt()
	{
		Mission(0);
		WinAll();
		Program.Run("wait 1");
		Program.Run("leaderboard");
		Assert.True(SlotsCollection.sWinPanel.activeSelf);
		Assert.Equal(1, Count("ad 128 shown"));
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: 1\n", Out);
		Assert.Equal(1, PlayerPrefs.GetInt("lm", 0));
		// NewRun leaves PlayerPrefs values in place, so a new start sees the saved progress and
		// shows missions 0 and 1.
		NewRun();
		Program.Start();
		Assert.Contains("missions: 0 1\n", Out);
	}

	[Fact]
	public void AWinNeverLowersProgress()
	{
		PlayerPrefs.SetInt("lm", 5);
		Mission(2);
		WinAll();
		Assert.Equal(5, PlayerPrefs.GetInt("lm", 0));
		Assert.Equal(5, MissionData.LastMission);
	}

	[Fact]
	public void AWinIsReportedOnlyWhenSignedIn()
	{
		Environment.SetEnvironmentVariable("GPGS_NO_ACCOUNT", "1");
		Mission(0);
		WinAll();
		Environment.SetEnvironmentVariable("GPGS_NO_ACCOUNT", null);
		Program.Run("signin");
		Program.Run("leaderboard");
		// A win while signed out reports nothing, and the later sign-in does not send it
		// afterwards.
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: no scores", Out);
	}
}
