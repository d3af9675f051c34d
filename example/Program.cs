using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the Unity host's part. It builds the scenes, loads the first, then reads one
/// command a line from standard input and runs the frames, printing what a player would see and hear.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string saves = Environment.GetEnvironmentVariable("SNOWBALL_SAVES");
		string[] controllers = { "Keyboard", "Mouse", "Oculus" };
		for (int i = 0; i < args.Length; i += 2) {
			if (i + 1 < args.Length && args[i] == "--saves") {
				saves = args[i + 1];
			} else if (i + 1 < args.Length && args[i] == "--controller" && Array.IndexOf(controllers, args[i + 1]) >= 0) {
				Scenes.LocalController = Enum.Parse<PlayerControllerType>(args[i + 1]);
			} else {
				Console.Error.WriteLine("usage: example [--saves DIR] [--controller Keyboard|Mouse|Oculus]");
				return 2;
			}
		}
		if (string.IsNullOrEmpty(saves)) {
			saves = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "snowball");
		}
		Directory.CreateDirectory(saves);

		Host.persistentDataPath = saves;
		Host.NewWorld();
		Scenes.Register();
		Watcher watcher = new Watcher(Console.Out);
		Commands.AfterFrame = watcher.Check;
		Host.LoadFirstScene(Scenes.First);
		watcher.Check();

		string line;
		while ((line = Console.ReadLine()) != null) {
			if (!Commands.Run(line, Console.Out)) {
				break;
			}
		}
		return 0;
	}
}

/// <summary>
/// The input that the example gives: the touchpad (as mouse button 0 and the mouse position),
/// buttons, axes and the head's pose.
/// </summary>
public static class Commands
{
	public static Action AfterFrame;

	static readonly Vector3 TouchCenter = new Vector3(640, 360, 0);

	/// <summary>
	/// Runs one command; false on quit. An unknown or malformed command is reported and skipped.
	/// </summary>
	public static bool Run(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return true;
		}
		string command = words[0] + "/" + words.Length;
		float value;
		float pitch;
		if (command == "quit/1") {
			return false;
		} else if (command == "wait/2" && Number(words[1], out value)) {
			Wait(value);
		} else if (command == "tap/1") {
			Touch(Vector3.zero);
		} else if (command == "swipe/2" && Direction(words[1]) != Vector3.zero) {
			Touch(Direction(words[1]));
		} else if (command == "press/2") {
			Press(words[1]);
		} else if (command == "press/3" && Number(words[2], out value)) {
			Hold(words[1], value);
		} else if (words[0] == "axis" && words.Length >= 3 && Number(words[words.Length - 1], out value)) {
			// the value is the last word; the axis name, such as "Mouse X", is every word between
			Host.SetAxis(string.Join(" ", words, 1, words.Length - 2), value);
		} else if (command == "look/3" && Number(words[1], out value) && Number(words[2], out pitch)) {
			Look(value, pitch);
		} else {
			output.WriteLine("unknown command: " + line.Trim());
		}
		return true;
	}

	public static void Frame()
	{
		Host.RunFrame();
		if (AfterFrame != null) {
			AfterFrame();
		}
	}

	public static void Wait(float seconds)
	{
		float end = Time.time + seconds - 0.001f;
		while (Time.time < end) {
			Frame();
		}
	}

	/// <summary>
	/// A touch on the touchpad: down, moved by the given swipe over a few frames, then up.
	/// </summary>
	public static void Touch(Vector3 swipe)
	{
		Host.mousePosition = TouchCenter;
		Host.SetMouseButton(0, true);
		Frame();
		for (int i = 1; i <= 3; i++) {
			Host.mousePosition = TouchCenter + swipe * (i / 3f);
			Frame();
		}
		Host.SetMouseButton(0, false);
		Frame();
	}

	public static void Swipe(string direction)
	{
		Touch(Direction(direction));
	}

	public static void Press(string button)
	{
		Host.SetButton(button, true);
		Frame();
		Host.SetButton(button, false);
		Frame();
	}

	/// <summary>
	/// Holds a button down for the given seconds of frames, then releases it.
	/// </summary>
	public static void Hold(string button, float seconds)
	{
		Host.SetButton(button, true);
		Wait(seconds);
		Host.SetButton(button, false);
		Frame();
	}

	/// <summary>
	/// Turns the head: yaw to the right and pitch downwards, in degrees, from looking straight ahead.
	/// </summary>
	public static void Look(float yaw, float pitch)
	{
		OVRCameraRig rig = UnityEngine.Object.FindObjectOfType<OVRCameraRig>();
		rig.centerEyeAnchor.localRotation = Quaternion.Euler(pitch, yaw, 0);
	}

	static Vector3 Direction(string name)
	{
		switch (name) {
		case "left": return new Vector3(-200, 0, 0);
		case "right": return new Vector3(200, 0, 0);
		case "up": return new Vector3(0, 200, 0);
		case "down": return new Vector3(0, -200, 0);
		}
		return Vector3.zero;
	}

	static bool Number(string text, out float value)
	{
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}
}

/// <summary>
/// Prints, a line each and as it happens, what a player would see and hear: scenes, the GameManager's
/// states, texts and cards shown, results, sounds, health, the local player's place and facing, the
/// menu hint, and the save file when it is written.
/// </summary>
public class Watcher
{
	readonly TextWriter output;
	readonly Dictionary<object, string> shown = new Dictionary<object, string>();
	string scene = "";
	string state = "";
	DateTime saved;

	public Watcher(TextWriter output)
	{
		this.output = output;
		Host.SoundStarted += source => Print("sound: " + source.clip.name);
	}

	public void Check()
	{
		Changed(ref scene, Application.loadedLevelName, "scene: ");
		if (GameManager.Instance != null && GameManager.Instance.currentState != null) {
			Changed(ref state, GameManager.Instance.currentState.Name, "state: ");
		}

		HashSet<object> visible = new HashSet<object>();
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>()) {
			// cards and shadows are printed as whole cards
			if (text.text != "" && text.GetComponentInParent<MenuItemController>() == null && text.gameObject.name != "Shadow") {
				Show(visible, text, "text: " + text.text.Replace("\n", " / "));
			}
		}
		foreach (MenuItemController card in UnityEngine.Object.FindObjectsOfType<MenuItemController>()) {
			Show(visible, card, "card " + card.gameObject.name + ": " + Describe(card));
		}
		foreach (MeterUI meter in UnityEngine.Object.FindObjectsOfType<MeterUI>()) {
			Show(visible, meter, "meter: " + meter.percentage.ToString("0.00", CultureInfo.InvariantCulture));
		}
		if (MenuResult.Instance != null) {
			Show(visible, MenuResult.Instance, "stars: " + MenuResult.Instance.starScore);
		}
		foreach (AbstractPlayerContainer player in UnityEngine.Object.FindObjectsOfType<AbstractPlayerContainer>()) {
			Show(visible, player, "health: " + player.gameName + " " + player.health);
		}
		if (GameManager.Instance != null && GameManager.Instance.localPlayerContainer != null) {
			// the body, not the head: to whole metres and 5 degrees
			Transform you = GameManager.Instance.localPlayerContainer.transform;
			Show(visible, you, "place: x " + Round(you.position.x, 1) + ", z " + Round(you.position.z, 1)
				+ ", facing " + Round(you.eulerAngles.y, 5) % 360);
		}
		foreach (MenuHintController hint in UnityEngine.Object.FindObjectsOfType<MenuHintController>()) {
			bool showing = hint.GetComponent<Animator>().GetBool("isShowing");
			if (showing || shown.ContainsKey(hint)) {
				Show(visible, hint, "menu hint: " + (showing ? "shown" : "hidden"));
			}
		}
		foreach (object gone in new List<object>(shown.Keys)) {
			if (!visible.Contains(gone)) {
				shown.Remove(gone);
			}
		}

		string path = Application.persistentDataPath + "/userGameData.gd";
		if (File.Exists(path) && File.GetLastWriteTimeUtc(path) != saved) {
			if (saved != default(DateTime) || Time.time > 0) {
				Print("saved: " + path);
			}
			saved = File.GetLastWriteTimeUtc(path);
		}
	}

	static int Round(float value, int step)
	{
		return (int)Math.Round(value / step) * step;
	}

	static string Describe(MenuItemController card)
	{
		string description = card.levelText.text;
		if (card.padlock.gameObject.activeSelf) {
			description += ", padlock";
		}
		if (card.fullVersionOnlyText.gameObject.activeSelf) {
			description += ", " + card.fullVersionOnlyText.text;
		}
		int stars = 0;
		foreach (GameObject star in card.stars) {
			stars += star.activeSelf && star.transform.eulerAngles.y > 90 ? 1 : 0;
		}
		if (card.isUnlocked && card.score >= 0) {
			description += ", stars " + stars;
		}
		if (card.startText.text != "") {
			description += ", \"" + card.startText.text + "\"";
		}
		return description + (card.isHighlighted ? " (looked at)" : "");
	}

	void Show(HashSet<object> visible, object item, string line)
	{
		visible.Add(item);
		string last;
		if (!shown.TryGetValue(item, out last) || last != line) {
			shown[item] = line;
			Print(line);
		}
	}

	void Changed(ref string last, string now, string prefix)
	{
		if (last != now) {
			last = now;
			Print(prefix + now);
		}
	}

	void Print(string line)
	{
		output.WriteLine("[" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "] " + line);
	}
}
