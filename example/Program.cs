// The host: does the engine's part for the game's two scenes, built here as Unity would load them,
// takes the player's presses as typed commands and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Run checks only a first word against these, so that a known command whose button is hidden
	/// is reported as not on screen.
	/// </summary>
	static readonly string[] Commands = { "mission", "click", "wait", "signin", "leaderboard", "achievements", "rate", "exit" };

	public static void Main()
	{
		Application.identifier = Environment.GetEnvironmentVariable("APP_IDENTIFIER") ?? "com.example.pairs";
		Start();
		string line;
		// quit is checked before each read, so the lines after a quitting command are never read;
		// the loop also ends when input runs out.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	public static void Start()
	{
		Engine.scenes[0] = Menu;
		Engine.scenes[1] = Mission;
		Engine.Load(0);
		Show();
	}

	public static void Run(string line)
	{
		// Splitting with empty entries removed and joining with single spaces turns "click   3"
		// into "click 3", which matches a button name exactly.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = string.Join(" ", words);
		// A wait without a number in the invariant format goes to the button search instead.
		if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			// Time moves in frames of at most 1/60 s, the last one shorter: wait 0.04 runs two
			// frames of 1/60 s and one of about 0.0067 s, and wait 0 runs none.
			for (; seconds > 0; seconds -= 1 / 60f)
			{
				Engine.Frame(Math.Min(seconds, 1 / 60f));
			}
		}
		else
		{
			// click 7 becomes card 7, and the other commands are button names already.
			// activeInHierarchy skips removed cards and the buttons of a hidden panel, and the
			// first active match wins when both panels hold a button of that name.
			Button button = Engine.objects.Find(o => o.name == command.Replace("click", "card") && o.activeInHierarchy)?.GetComponent<Button>();
			if (button != null)
			{
				button.onClick();
			}
			else
			{
				Console.WriteLine((words.Length > 0 && Commands.Contains(words[0]) ? "not on screen: " : "unknown command: ") + command);
			}
			// This carries out any scene load the click requested and runs one Update with no time
			// passing, so the next screen is current.
			Engine.Frame(0);
		}
		Show();
	}

	static void Menu()
	{
		new GameObject("MissionData").AddComponent<MissionData>();
		Loading();
		new GameObject("ApoAds").AddComponent<ApoAds>();
		Services(null);
		Estimate rate = new GameObject("Estimate").AddComponent<Estimate>();
		Button("rate", null, rate.EstimateClick);
		for (int i = 0; i < 18; i++)
		{
			MissionButton mission = null;
			// The lambda reads mission when the button is pressed, after it has been set; each
			// pass has its own variable, so each button reaches its own MissionButton.
			mission = Button("mission " + i, null, () => mission.MissionStart(mission.Dostup)).AddComponent<MissionButton>();
			mission.Dostup = i;
		}
	}

	static void Mission()
	{
		SlotsCollection board = new GameObject("SlotsCollection").AddComponent<SlotsCollection>();
		board.DefeatPanel = Panel("DefeatPanel");
		board.WinPanel = Panel("WinPanel");
		// As children of an inactive panel, these buttons cannot be clicked and get no Update
		// until the panel is shown.
		Services(board.DefeatPanel.transform);
		Services(board.WinPanel.transform);
		board.DefaultSlotImage = new Sprite { name = "back" };
		for (int i = 0; i < 20; i++)
		{
			// Two digits keep every face two characters wide when Card prints it: card 07 shows as
			// 07.
			board.SlotImage.Add(new Sprite { name = "card " + i.ToString("00") });
		}
		for (int i = 0; i < 18; i++)
		{
			board.MissionBackground.Add(new Sprite { name = "background " + i });
		}
		board.Background = new GameObject("Background").AddComponent<Image>();
		board.cam = new GameObject("Camera").AddComponent<Camera>();
		board.cam.gameObject.AddComponent<AudioSource>();
		board.ScoreText = new GameObject("ScoreText").AddComponent<Text>();
		board.ScoreText.text = "S c o r e : 0";
		board.ClickSound = new AudioClip { name = "click" };
		board.SovpodenieSound = new AudioClip { name = "match" };
		for (int i = 0; i < 40; i++)
		{
			SlotClick click = null;
			GameObject slot = Button("card " + i, null, () => click.Click());
			slot.AddComponent<Image>().sprite = board.DefaultSlotImage;
			slot.AddComponent<SlotData>();
			click = slot.AddComponent<SlotClick>();
			board.Slot.Add(slot);
		}
		GameObject bar = new GameObject("TimeBar");
		bar.AddComponent<Image>();
		bar.AddComponent<TimeBar>().txt = new GameObject("TimeText").AddComponent<Text>();
		Loading();
		new GameObject("ApoAds").AddComponent<ApoAds>();
	}

	static void Services(Transform panel)
	{
		GPGSButton gpgs = new GameObject("GPGSButton").AddComponent<GPGSButton>();
		Button("signin", panel, gpgs.Aunth);
		Button("leaderboard", panel, gpgs.ShowLiderBoard);
		Button("achievements", panel, gpgs.ShowAchiv);
		ExitGame exit = new GameObject("ExitGame").AddComponent<ExitGame>();
		Button("exit", panel, exit.ExitTheGame);
	}

	static void Loading()
	{
		new GameObject("LoadingStarter").AddComponent<LoadingStarter>().LoadingPanel = Panel("LoadingPanel");
	}

	static GameObject Panel(string name)
	{
		GameObject panel = new GameObject(name);
		panel.SetActive(false);
		return panel;
	}

	static GameObject Button(string name, Transform parent, Action onClick)
	{
		GameObject button = new GameObject(name);
		button.transform.parent = parent;
		button.AddComponent<Button>().onClick = onClick;
		return button;
	}

	static void Show()
	{
		if (Engine.scene == 0)
		{
			// Lists each mission button whose own flag is on, cutting the 8 characters of "mission
			// ": "mission 12" prints as 12.
			Console.WriteLine("missions: " + string.Join(" ", Engine.objects.Where(o => o.name.StartsWith("mission ") && o.activeSelf).Select(o => o.name.Substring(8))));
		}
		else
		{
			GameObject bar = Engine.objects.Find(o => o.name == "TimeBar");
			Console.WriteLine("mission " + SlotsCollection.CurrentMission + "  time " + bar.GetComponent<TimeBar>().txt.text + "  bar " + bar.GetComponent<Image>().fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "  " + SlotsCollection.ScrText.text);
			GameObject[] cards = Engine.objects.Where(o => o.name.StartsWith("card ")).ToArray();
			// Cards keep their creation order, so the rows hold cards 0-9, 10-19, 20-29 and 30-39,
			// each labelled by its first index padded to two characters.
			for (int row = 0; row < 40; row += 10)
			{
				Console.WriteLine(row.ToString().PadLeft(2) + ": " + string.Join(" ", cards.Skip(row).Take(10).Select(Card)));
			}
		}
		foreach (GameObject panel in Engine.objects.Where(o => o.name.EndsWith("Panel") && o.activeSelf))
		{
			Console.WriteLine("[" + panel.name + "]");
		}
	}

	static string Card(GameObject card)
	{
		Sprite face = card.GetComponent<Image>().sprite;
		// Two dots for a removed card, ## for one face down, and otherwise the face's number taken
		// from its "card NN" name.
		return !card.activeSelf ? ".." : face.name == "back" ? "##" : face.name.Substring(5);
	}
}
