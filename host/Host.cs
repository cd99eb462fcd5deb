/*
 * Drives the game from text commands and prints what is on the screen after each. Start resets the
 * engine, registers the scene builders and builds scene 0, optionally moving on to another scene,
 * then runs one second of frames. Run turns each command into a change on a UI control, a button
 * click or a key press, runs frames, and returns Screen. Controls are looked up among the
 * components under Engine.roots. Screen walks the same roots to print the active objects, then
 * reports and clears the sounds played and links opened since the last print.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: starts the scenes, passes the user's commands in as touches and keys,
/// runs the engine one second after each, and prints the screen.
/// </summary>
public static class Host
{
	public static string Start(int scene = 0)
	{
		// Reset clears every object, timer and record first, so calling Start again begins a fresh
		// run; Register must then add the builders before LoadNow(0) can look up scene 0.
		Engine.Reset();
		Scenes.Register();
		Engine.LoadNow(0);
		if (scene != 0)
		{
			// One frame runs here so that scene 0's scripts get their Start and one Update before
			// the requested scene is asked for.
			Engine.Frame();
			SceneManager.LoadScene(scene);
		}
		Step(1);
		return Screen();
	}

	/// <summary>Runs one command; a target that is not on the screen throws ArgumentException.</summary>
	public static string Run(string command)
	{
		// Splitting at most once keeps the rest whole, so "type Question Vad gäller?" gives "type"
		// and "Question Vad gäller?".
		string[] words = command.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : string.Empty;
		float seconds = 1;
		switch (words[0])
		{
			case "click":
				Click(rest);
				break;
			case "type":
				// The second split separates the field's name from its text, so the typed text may
				// contain spaces; "type Question" alone sets the field to empty.
				string[] typed = rest.Split(' ', 2);
				Find<InputField>(typed[0]).text = typed.Length > 1 ? typed[1] : string.Empty;
				break;
			case "toggle":
				Toggle toggle = Find<Toggle>(rest);
				toggle.isOn = !toggle.isOn;
				break;
			case "select":
				string[] selected = rest.Split(' ');
				// "select QuestionType 2" sets the dropdown's value to 2; without an index,
				// selected[1] throws IndexOutOfRangeException rather than ArgumentException.
				Find<Dropdown>(selected[0]).value = int.Parse(selected[1]);
				break;
			case "back":
				Engine.Press(KeyCode.Escape);
				break;
			case "wait":
				// Parsing with the invariant culture makes "0.5" mean half a second under any
				// system locale.
				seconds = float.Parse(rest, CultureInfo.InvariantCulture);
				break;
			case "quit":
				// Quit returns at once, with no frames run and no screen printed.
				Application.Quit();
				return string.Empty;
			default:
				throw new ArgumentException("unknown command: " + words[0]);
		}
		Step(seconds);
		return Screen();
	}

	static void Step(float seconds)
	{
		// The loop runs the first whole number of frames at or above seconds times 60: 1 second
		// gives 60 frames, 0.5 gives 30, and 0.01 gives 1. It stops early once a script has asked
		// to quit.
		for (int i = 0; i < seconds * Engine.FramesPerSecond && !Engine.QuitRequested; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Touches a visible button, found by object name or label; "NAME N" takes the Nth of several.
	/// Without a name the touch lands on no UI object.
	/// </summary>
	static void Click(string target)
	{
		// An empty target still presses the pointer for the next frame, but marks the touch as off
		// the UI.
		if (target.Length == 0)
		{
			Engine.Touch(false);
			return;
		}
		List<Button> found = Buttons(target);
		int nth = 1;
		int space = target.LastIndexOf(' ');
		// The whole target is tried first as a label or name. Only when nothing matches and the
		// last word is a number is it read as an index: "Tillbaka 2" clicks the second "Tillbaka".
		// If that word is not a number, TryParse leaves nth at 0 and the check below throws.
		if (found.Count == 0 && space > 0 && int.TryParse(target.Substring(space + 1), out nth))
			found = Buttons(target.Substring(0, space));
		if (nth < 1 || found.Count < nth)
			throw new ArgumentException("no button on the screen: " + target);
		// The touch is marked as on the UI before the click runs. An exception from the handler is
		// reported instead of thrown, so Run still steps and prints the screen.
		Engine.Touch(true);
		try
		{
			found[nth - 1].onClick.Invoke();
		}
		catch (Exception e)
		{
			Engine.Report(e);
		}
	}

	/// <summary>The visible buttons labelled so, else those of that object name.</summary>
	static List<Button> Buttons(string target)
	{
		List<Button> labelled = new List<Button>(), named = new List<Button>();
		foreach (Button b in Visible<Button>())
			if (b.interactable)
			{
				// Label matches are preferred: a button labelled "Tillbaka" wins over another
				// whose object name is "Tillbaka". Buttons that are not interactable are never
				// matched.
				if (Label(b) == target)
					labelled.Add(b);
				else if (b.name == target)
					named.Add(b);
			}
		return labelled.Count > 0 ? labelled : named;
	}

	static T Find<T>(string name) where T : Component
	{
		foreach (T c in Visible<T>())
			if (c.name == name)
				return c;
		throw new ArgumentException("no " + typeof(T).Name + " on the screen: " + name);
	}

	static List<T> Visible<T>()
	{
		List<T> found = new List<T>();
		foreach (GameObject root in Engine.roots)
			found.AddRange(root.GetComponentsInChildren<T>());
		return found;
	}

	static string Label(Button b)
	{
		Text text = b.GetComponentInChildren<Text>();
		// A button with no child Text, or with an empty one, is known by its object name.
		return text != null && text.text.Length > 0 ? text.text : b.name;
	}

	public static string Screen()
	{
		StringBuilder screen = new StringBuilder("scene " + Engine.ActiveScene + ": " + Engine.ActiveSceneName + "\n");
		foreach (GameObject root in Engine.roots)
			Print(root, screen);
		// Played and Opened are cleared after printing, so each screen shows only what happened
		// since the previous one.
		if (Engine.Played.Count > 0)
			screen.Append("played: " + string.Join(", ", Engine.Played) + "\n");
		foreach (string url in Engine.Opened)
			screen.Append("opened: " + url + "\n");
		Engine.Played.Clear();
		Engine.Opened.Clear();
		return screen.ToString();
	}

	static void Print(GameObject go, StringBuilder screen)
	{
		// Skipping an inactive object also skips its whole subtree.
		if (!go.activeSelf)
			return;
		Button button = go.GetComponent<Button>();
		Image image = go.GetComponent<Image>();
		Text label = null;
		// Only an interactable button is printed. Its label Text is remembered, so it is neither
		// printed again as text nor descended into below. A button that is not interactable prints
		// nothing itself, but its children, label included, are still printed.
		if (button != null)
		{
			if (button.interactable)
			{
				label = button.GetComponentInChildren<Text>();
				screen.Append("button: " + Label(button) + Look(image) + "\n");
			}
		}
		else if (image != null && image.color.a > 0.01f && (image.sprite != null || Tint(image.color).Length > 0))
			screen.Append("image " + go.name + ":" + Look(image) + "\n");
		Text text = go.GetComponent<Text>();
		if (text != null && text.color.a > 0.01f && text.text.Length > 0 && (label == null || text != label))
			screen.Append("text " + go.name + ": " + text.text + Tint(text.color) + "\n");
		RawImage raw = go.GetComponent<RawImage>();
		if (raw != null && raw.texture != null && raw.color.a > 0.01f)
			screen.Append("rawimage " + go.name + ": " + raw.texture.name + Tint(raw.color) + "\n");
		InputField input = go.GetComponent<InputField>();
		if (input != null)
			screen.Append("input " + go.name + ": " + input.text + "\n");
		Toggle toggle = go.GetComponent<Toggle>();
		if (toggle != null)
			screen.Append("toggle " + go.name + ": " + (toggle.isOn ? "on" : "off") + "\n");
		Dropdown dropdown = go.GetComponent<Dropdown>();
		if (dropdown != null)
			screen.Append("dropdown " + go.name + ": " + dropdown.value + " " + Scenes.Categories[dropdown.value] + "\n");
		foreach (Transform child in go.transform)
			if (label == null || child != label.transform)
				Print(child.gameObject, screen);
	}

	static string Look(Image image)
	{
		if (image == null)
			return string.Empty;
		return (image.sprite != null ? " " + image.sprite.name : string.Empty) + Tint(image.color);
	}

	static string Tint(Color c)
	{
		// Opaque white prints nothing. Any other colour prints its components with at most two
		// decimals; a half-transparent black gives " (color 0,0,0,0.5)".
		if (c.r == 1 && c.g == 1 && c.b == 1 && c.a > 0.99f)
			return string.Empty;
		return string.Format(CultureInfo.InvariantCulture, " (color {0:0.##},{1:0.##},{2:0.##},{3:0.##})", c.r, c.g, c.b, c.a);
	}
}
