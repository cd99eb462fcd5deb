/*
 * Builds each scene in code instead of from scene files. Register gives the engine one builder per
 * scene index, and each builder creates a canvas, adds the game's scripts and fills their public
 * fields with child objects, prefabs, placeholder sprites and clips, and click handlers bound by
 * method name. Scene data from Assets/SceneData.json is parsed on first use and cached. Load and
 * Data<T> deserialize parts of it into script fields, with sprites written as their names. The
 * builders run inside Engine.LoadNow, which calls Awake only after a builder has finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using OldMoatGames;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene files and inspector held: each scene's objects and prefabs, the scripts'
/// public fields, the buttons' clicks and the data from Assets/SceneData.json. Sprites and clips
/// are blank placeholders that carry only their names.
/// </summary>
public static class Scenes
{
	/// <summary>The own-question categories, in ListUserQuestions.IDTranslator's order.</summary>
	public static readonly string[] Categories = { "Fordonet", "Människan", "Miljö & eco-drive", "Regler & Signaler", "Förrädiska situationer" };

	// Field of MainMenu_Reworked, its label and the method its click calls.
	static readonly string[,] MenuButtons = {
		{ "Uppdrag", "Uppdrag", "GoToMissions" }, { "Statistik", "Statistik", "StatistikFromMenu" },
		{ "Teorifragor", "Teorifrågor", "TeorifrogorFromMenu" }, { "Vagmarken", "Vägmärken", "VagmarkenFromMenu" },
		{ "EgnaFrogor", "Egna frågor", "EgnaFrogorFromMenu" }, { "Settings", "Inställningar", "SettingsFromMenu" },
		{ "Fordonet", "Fordonet", "StartCarQuestions" }, { "Manniskan", "Människan", "StartHumanQuestions" },
		{ "MiljoEcodrive", "Miljö & eco-drive", "StartEcoDriveQuestions" }, { "ReglerSignaler", "Regler & signaler", "ReglerochSignaler" },
		{ "ForadiskaSituationer", "Förrädiska situationer", "Svoraforholanden" }, { "Tillbaka_trafikregler", "Tillbaka", "MenuFromTeorifrogor" },
		{ "Teoriprov", "Teoriprov", "StartFinalTest" }, { "Tillagstavlor", "Tilläggstavlor", "StartTillagstavlor" },
		{ "Vagmarkeringar", "Vägmarkeringar", "StartVagmarkeringar" }, { "Vajningsplikt", "Väjningsplikt", "StartVajningspliktsmarken" },
		{ "Forbudsmarken", "Förbudsmärken", "StartForbudsmarken" }, { "Lokaliseringsmarken", "Lokaliseringsmärken", "StartLokaliseringsmarken" },
		{ "Pobudsmarken", "Påbudsmärken", "StartPabudsmarken" }, { "Anvisningsmarken", "Anvisningsmärken", "StartAnvisningsmarken" },
		{ "Varningsmarken", "Varningsmärken", "StartVarningsmarken" }, { "Bladdra_Marken", "Bläddra bland märken", "GoToAllSighns" },
		{ "Tillbaka_Vagmarken", "Tillbaka", "MenuFromVagmarken" }, { "Statistik_Teoriprov", "Teoriprov", "Statistics_FinalTest" },
		{ "Tillbaka_Statistik", "Tillbaka", "MenuFromStatistik" }, { "Settings_Sound", "Ljud", "ToogleSound" },
		{ "Settings_AnimMenu", "Menyanimation", "ToogleAnimatedMenues" }, { "Settings_AnimBG", "Bakgrund", "ToogleAnimatedBG" },
		{ "Settings_Resett", "Återställ allt", "ResetApplication" }, { "Tillbaka_Settings", "Tillbaka", "MenuFromSettings" },
		{ "Tillbaka_EgnaFrogor", "Tillbaka", "MenuFromEgnaFrogor" }, { "AllaEgnaFrogor", "Alla egna frågor", "GoToAllOwnQuestions" },
		{ "Skapafroga", "Skapa fråga", "GoToCreatQuestion" }, { "StartaTestEgnafrogor", "Öva egna frågor", "EgnaFrogorTestFrom_EgnaFrogor" },
		{ "Fordonet_Egna", "Fordonet", "StartCarQuestions_UserQuestion" }, { "Manniskan_Egna", "Människan", "StartHumanQuestions_UserQuestion" },
		{ "MiljoEcodrive_Egna", "Miljö & eco-drive", "StartEcoDriveQuestions_UserQuestion" }, { "ReglerSignaler_Egna", "Regler & signaler", "ReglerochSignaler_UserQuestion" },
		{ "ForadiskaSituationer_Egna", "Förrädiska situationer", "Svoraforholanden_UserQuestion" }, { "Tillbaka_trafikregler_Egna", "Tillbaka", "EgnaFrogor_FromEgnaFrogorTest" },
		{ "Teoriprov_Egna", "Blandade frågor", "StartMixedQuestions_UserQuestion" }, { "Rate_App", "Betygsätt appen", "Open_Ratings_Page" },
		{ "Buy_Full", "Köp fullversionen", "OpenFullVersionPage" }, { "Buy_Full_MainMenu", "Köp fullversionen", "OpenFullVersionPage" },
	};

	// The button whose face shows each of Menu_HighScores' fourteen slots.
	static readonly string[] HighScoreButtons = { "Fordonet", "ReglerSignaler", "Manniskan", "ForadiskaSituationer", "MiljoEcodrive", "Teoriprov",
		"Tillagstavlor", "Vagmarkeringar", "Forbudsmarken", "Vajningsplikt", "Anvisningsmarken", "Varningsmarken", "Pobudsmarken", "Lokaliseringsmarken" };

	// ListAllSighns' category headers and the SignsKeeper field each one heads.
	static readonly string[,] SignHeaders = {
		{ "Anvisningsmärken", "anvisningsmarken" }, { "Förbudsmärken", "förbudsmarken" }, { "Lokaliseringsmärken", "lokaliseringsmarken" },
		{ "Påbudsmärken", "pabudsmarken" }, { "Tilläggstavlor", "tillagstavlor" }, { "Varningsmärken", "varningsmarken" },
		{ "Vägmarkeringar", "vagmarkeringar" }, { "Väjningspliktsmärken", "vajningsplikt" },
	};

	/// <summary>
	/// A default JsonElement has ValueKind Undefined, which Data() uses to mean the file has not
	/// been read yet. The cache is never cleared, so the file is parsed once per process, even
	/// across Host.Start calls.
	/// </summary>
	static JsonElement data;

	public static void Register()
	{
		// The indexes are the numbers the scripts pass to SceneManager.LoadScene: ListMissions
		// loads 1 to start a mission and 0 to return to the menu.
		Engine.AddScene(0, "MainMenu", MainMenu);
		Engine.AddScene(1, "Questions", Questions);
		Engine.AddScene(2, "AllSigns", AllSigns);
		Engine.AddScene(3, "Sponsors", Sponsors);
		Engine.AddScene(4, "Result", Result);
		Engine.AddScene(5, "Statistics", Statistics);
		Engine.AddScene(6, "Missions", MissionsScene);
		Engine.AddScene(7, "OwnQuestions", OwnQuestionList);
		Engine.AddScene(8, "CreateQuestion", CreateQuestion);
	}

	static void MainMenu()
	{
		Transform canvas = Obj("Canvas").transform;
		GameObject gif = Obj("GifBackground", canvas);
		gif.AddComponent<RawImage>();
		gif.AddComponent<AnimatedGifPlayer>();
		gif.AddComponent<TestGifPlayer>();
		Bg_Movie movie = Obj("Bg_Movie", canvas).AddComponent<Bg_Movie>();
		movie.BGplay = Img("BGplay", movie.transform).gameObject;
		MainMenu_Reworked menu = Obj("MainMenu", canvas).AddComponent<MainMenu_Reworked>();
		// Each row makes a button with its label and click handler, hidden and fully transparent.
		// It is then stored in the MainMenu_Reworked public field named in the row's first column.
		// If that field is missing, GetField returns null and SetValue throws while the scene is
		// built. If the method is missing, Call throws.
		for (int i = 0; i < MenuButtons.GetLength(0); i++)
		{
			Button b = Btn(MenuButtons[i, 0], canvas, MenuButtons[i, 1], Call(menu, MenuButtons[i, 2]));
			b.GetComponent<Image>().color = new Color(1, 1, 1, 0);
			b.GetComponentInChildren<Text>().color = new Color(1, 1, 1, 0);
			b.gameObject.SetActive(false);
			typeof(MainMenu_Reworked).GetField(MenuButtons[i, 0]).SetValue(menu, b);
		}
		// These Text objects go under buttons that the loop has just stored in menu's fields, so
		// they must come after the loop.
		menu.SoundText = Txt("SoundText", menu.Settings_Sound.transform);
		menu.AnimatedMenues = Txt("AnimatedMenues", menu.Settings_AnimMenu.transform);
		menu.AnimatedBG = Txt("AnimatedBG", menu.Settings_AnimBG.transform);
		menu.Menu_HighScores = new Text[HighScoreButtons.Length];
		// Slot i of Menu_HighScores gets a Text under the button named at HighScoreButtons[i],
		// read back from menu by reflection. For example, slot 5 sits on the "Teoriprov" button.
		for (int i = 0; i < HighScoreButtons.Length; i++)
			menu.Menu_HighScores[i] = Txt("HighScore", ((Button)typeof(MainMenu_Reworked).GetField(HighScoreButtons[i]).GetValue(menu)).transform);
		// The sponsor button's label reads the first entry of StaticFunctions.Sponsors at the
		// moment the scene is built.
		menu.HeadSponsor = Btn("HeadSponsor", canvas, "Sponsor: " + StaticFunctions.Sponsors[0]["Description"], Call(menu, "GoToSponsors")).gameObject;
		// Of the four panels, only AboutImg starts shown. ImageLoading has no button of its own.
		menu.ImageLoading = Panel("ImageLoading", canvas, false, "Laddar ...");
		menu.VarningImag = Panel("VarningImag", canvas, false, "För få egna frågor i kategorin: skapa minst fem.", "OK", Call(menu, "Hide2FeawQuestionsVarning"));
		menu.AboutImg = Panel("AboutImg", canvas, true, "Om appen: övningsfrågor inför körkortsteorin.", "Stäng", Call(menu, "HideAbout"));
		menu.FullOffer = Panel("FullOffer", canvas, false, "Erbjudande: fullversionen till nedsatt pris!", "Nej tack", Call(menu, "CloseOffert"));
		// Panel gives FullOffer just one button, "Nej tack", so the buy button is added here as a
		// second child.
		Btn("Buy_Offer", menu.FullOffer.transform, "Köp nu", Call(menu, "OpenFullVersionPage"));
		GameObject sound = Obj("Sound");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<KeepSound>();
		// The sound object becomes a prefab outside the scene, so the menu gets a template to copy
		// rather than a live object.
		menu.Sound = Engine.MakePrefab(sound);
		menu.All_Sounds = Clips();
		// The fade image starts as black with zero alpha, so it is invisible and Host.Print does
		// not list it.
		Image fade = Img("FadeImage", canvas);
		fade.color = new Color(0, 0, 0, 0);
		fade.gameObject.AddComponent<FadeImage>();
		Obj("ClickImage", canvas).AddComponent<ClickImage>();
	}

	static void Questions()
	{
		Transform canvas = Obj("Canvas").transform;
		GameObject engineObject = Obj("QuestionEngine");
		QuestionEngine engine = engineObject.AddComponent<QuestionEngine>();
		SignsKeeper signs = engineObject.AddComponent<SignsKeeper>();
		// Load fills both scripts from their own sections of the data file first. Assignments on
		// the following lines then replace any field of the same name.
		Load(engine);
		Load(signs);
		engine.signs = signs;
		engine.canvas = canvas.gameObject;
		engine.sounds = Clips();
		foreach (string name in new[] { "Err", "Check", "Flag", "FlagCircle", "Circle", "unFlag" })
			typeof(QuestionEngine).GetField(name).SetValue(engine, Placeholder(name));
		Text header = Txt("Header", canvas);
		header.gameObject.AddComponent<Score>().txt = header;

		// An empty label still makes a child Text, so copies of this prefab have a Text to fill.
		// Host shows such a button by its object name until the text is set.
		Button answer = Btn("button", null, string.Empty);
		Img("Selection (1)", answer.transform).color = new Color(1, 1, 1, 0);
		engine.button = Prefab(answer);
		engine.Question = Engine.MakePrefab(Obj("Question"));
		Txt("Text", engine.Question.transform);
		engine.ImagePrefab = Prefab(Btn("ImagePrefab", null));
		Img("Image", engine.ImagePrefab.transform);
		engine.HiddenQuestionImage = Prefab(Btn("HiddenQuestionImage", null));
		Img("Image", engine.HiddenQuestionImage.transform);
		engine.ImageQuestion = Engine.MakePrefab(Obj("ImageQuestion"));
		// The four answer buttons of an image question are named "1" to "4", each with a
		// transparent "Selection" image.
		for (int i = 1; i <= 4; i++)
			Img("Selection", Btn("" + i, engine.ImageQuestion.transform).transform).color = new Color(1, 1, 1, 0);
		engine.Normalfotter = Engine.MakePrefab(Obj("Normalfotter"));
		Btn("Avbryt", engine.Normalfotter.transform, "Avbryt");
		engine.fotter = Engine.MakePrefab(Obj("fotter"));
		Btn("Flag", engine.fotter.transform).GetComponent<Image>().sprite = engine.unFlag;
		Btn("overblick", engine.fotter.transform, "Överblick");
		Btn("Avbryt", engine.fotter.transform, "Avbryt");
		engine.fotter_end = Engine.MakePrefab(Obj("fotter_end"));
		Btn("Tillbaka", engine.fotter_end.transform, "Tillbaka");
		// Tiles makes a prefab with that many empty-labelled buttons, named "0" to "69" here and
		// "0" to "64" for FinalTestResult.
		engine.Owerview = Tiles("Owerview", 70);
		Btn("END", engine.Owerview.transform, "Avsluta provet");
		engine.FinalTestResult = Tiles("FinalTestResult", 65);
		Btn("Menu", engine.FinalTestResult.transform, "Meny");
		Txt("Status", engine.FinalTestResult.transform);
		Txt("Points", engine.FinalTestResult.transform);
		// Panel gives Varning only its "Ja" button, which calls CansleTest. The "Nej" button is
		// added as a second child.
		engine.Varning = Panel("Varning", canvas, false, "Vill du avbryta?", "Ja", Call(engine, "CansleTest"));
		Btn("Nej", engine.Varning.transform, "Nej", Call(engine, "HideCansleVarning"));
	}

	static void AllSigns()
	{
		Transform canvas = Obj("Canvas").transform;
		ListAllSighns list = Obj("ListAllSighns", canvas).AddComponent<ListAllSighns>();
		list.canvas_Stats = Obj("Content", canvas);
		Image row = Img("Row", null);
		Img("Sighn", row.transform);
		Txt("Desk", row.transform);
		list.Sighn_Prefab = Prefab(row);
		List<Sprite> signs = new List<Sprite>();
		// Each category contributes a header placeholder named after the category, followed by its
		// signs from SignsKeeper's section of the data. Sighns[0] is therefore the
		// "Anvisningsmärken" header, followed by the anvisningsmarken sprites, then the
		// "Förbudsmärken" header, and so on.
		for (int i = 0; i < SignHeaders.GetLength(0); i++)
		{
			signs.Add(Placeholder(SignHeaders[i, 0]));
			signs.AddRange(Data<Sprite[]>("SignsKeeper", SignHeaders[i, 1]));
		}
		list.Sighns = signs.ToArray();
		Btn("Tillbaka", canvas, "Tillbaka", Call(list, "BackToMenu"));
	}

	static void Sponsors()
	{
		Transform canvas = Obj("Canvas").transform;
		SponsorsList list = Obj("SponsorsList", canvas).AddComponent<SponsorsList>();
		list.Canvas_image = Obj("Content", canvas);
		Button tab = Btn("SponsorTab", null);
		Txt("Text", tab.transform);
		Img("Logo", tab.transform);
		list.SponsorTab = Prefab(tab);
		// A single placeholder logo is the only entry in Loggos.
		list.Loggos = new[] { Placeholder("Logo") };
		Btn("Tillbaka", canvas, "Tillbaka", Call(list, "tillbakaTillMeny"));
	}

	static void Result()
	{
		Transform canvas = Obj("Canvas").transform;
		Stats stats = Obj("Stats", canvas).AddComponent<Stats>();
		stats.FScore = Txt("FScore", canvas);
		stats.FCategory = Txt("FCategory", canvas);
		stats.MissionStatus = Txt("MissionStatus", canvas);
		stats.NewRecord = Txt("NewRecord", canvas);
		Btn("Tillbaka", canvas, "Tillbaka", Call(stats, "GoToMenu"));
	}

	static void Statistics()
	{
		Transform canvas = Obj("Canvas").transform;
		StatisticsScrean screen = Obj("StatisticsScrean", canvas).AddComponent<StatisticsScrean>();
		screen.canvas = canvas.gameObject;
		screen.Canvas_image = Obj("Content", canvas);
		Image panel = Img("Stats", null);
		Txt("Date", panel.transform);
		Txt("practice", panel.transform, "Öva på:");
		Txt("Score", panel.transform);
		foreach (string name in new[] { "b1", "b2", "b3" })
			Btn(name, panel.transform, string.Empty);
		screen.Stats = Prefab(panel);
		Btn("Tillbaka", canvas, "Tillbaka", Call(screen, "GoToMenu"));
	}

	static void MissionsScene()
	{
		Transform canvas = Obj("Canvas").transform;
		ListMissions list = Obj("ListMissions", canvas).AddComponent<ListMissions>();
		list.canvas_Stats = Obj("Content", canvas);
		list.Mission_Prefab = Prefab(Btn("Mission", null, string.Empty));
		Btn("Tillbaka", canvas, "Tillbaka", Call(list, "BackToMenu"));
	}

	static void OwnQuestionList()
	{
		Transform canvas = Obj("Canvas").transform;
		ListUserQuestions list = Obj("ListUserQuestions", canvas).AddComponent<ListUserQuestions>();
		list.canvas_Stats = Obj("Content", canvas);
		GameObject row = Obj("Question_Prefab");
		Txt("QCategory", row.transform);
		Txt("Desk", row.transform);
		Btn("Edit", row.transform, "Ändra");
		Btn("Remove", row.transform, "Ta bort");
		list.Question_Prefab = Engine.MakePrefab(row);
		list.EmptyIm = Prefab(Img("EmptyIm", null));
		Btn("Tillbaka", canvas, "Tillbaka", Call(list, "BackToMenu"));
		Btn("Skapa", canvas, "Skapa fråga", Call(list, "CreatQuestion"));
	}

	static void CreateQuestion()
	{
		Transform canvas = Obj("Canvas").transform;
		OwnQuestions form = Obj("OwnQuestions", canvas).AddComponent<OwnQuestions>();
		// No options are added to the dropdown; Host prints its value through Scenes.Categories
		// instead.
		form.QuestionType = Obj("QuestionType", canvas).AddComponent<Dropdown>();
		// The five InputFields and the four Toggles below are stored by reflection into
		// OwnQuestions' public fields of the same names.
		foreach (string name in new[] { "Question", "Alternative_1", "Alternative_2", "Alternative_3", "Alternative_4" })
			typeof(OwnQuestions).GetField(name).SetValue(form, Obj(name, canvas).AddComponent<InputField>());
		foreach (string name in new[] { "Alt1", "Alt2", "Alt3", "Alt4" })
			typeof(OwnQuestions).GetField(name).SetValue(form, Obj(name, canvas).AddComponent<Toggle>());
		Btn("Spara", canvas, "Spara", Call(form, "SaveQuestion"));
		Btn("Avbryt", canvas, "Avbryt", Call(form, "Cansle_creat"));
	}

	static GameObject Obj(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	static Text Txt(string name, Transform parent, string text = "")
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Img(string name, Transform parent)
	{
		return Obj(name, parent).AddComponent<Image>();
	}

	/// <summary>A Button with its Image, and a child Text "Text" when it has a label.</summary>
	static Button Btn(string name, Transform parent, string label = null, UnityAction click = null)
	{
		Image image = Img(name, parent);
		Button button = image.gameObject.AddComponent<Button>();
		if (label != null)
			Txt("Text", button.transform, label);
		if (click != null)
			button.onClick.AddListener(click);
		return button;
	}

	/// <summary>A panel: an Image with a Text and at most one button of its own.</summary>
	static GameObject Panel(string name, Transform parent, bool shown, string text, string label = null, UnityAction click = null)
	{
		Image panel = Img(name, parent);
		// The panel's message Text carries the panel's own name, and its button is named after its
		// label.
		Txt(name, panel.transform, text);
		if (label != null)
			Btn(label, panel.transform, label, click);
		panel.gameObject.SetActive(shown);
		return panel.gameObject;
	}

	static GameObject Tiles(string name, int count)
	{
		// The holder becomes a prefab before its buttons are added, so the buttons sit under the
		// prefab rather than in the scene.
		GameObject tiles = Engine.MakePrefab(Obj(name));
		for (int i = 0; i < count; i++)
			Btn("" + i, tiles.transform, string.Empty);
		return tiles;
	}

	static GameObject Prefab(Component component)
	{
		return Engine.MakePrefab(component.gameObject);
	}

	static UnityAction Call(object target, string method)
	{
		// The handler is bound by name to target's method. A name that does not resolve makes
		// CreateDelegate throw ArgumentException while the scene is being built.
		return (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method);
	}

	static Sprite Placeholder(string name)
	{
		return new Sprite { name = name };
	}

	static AudioClip[] Clips()
	{
		// Each call returns new clips named "right", "wrong" and "click", in that order, for both
		// the menu and the question engine.
		return new[] { new AudioClip { name = "right" }, new AudioClip { name = "wrong" }, new AudioClip { name = "click" } };
	}

	/// <summary>Fills a script's fields from its part of the data file, as scene loading would.</summary>
	static void Load(Component script)
	{
		// The data section is keyed by the script's type name, such as "QuestionEngine". Each
		// property must name a public field; otherwise GetField returns null and SetValue throws.
		foreach (JsonProperty field in Data().GetProperty(script.GetType().Name).EnumerateObject())
		{
			System.Reflection.FieldInfo info = script.GetType().GetField(field.Name);
			info.SetValue(script, field.Value.Deserialize(info.FieldType, Options));
		}
	}

	static T Data<T>(string script, string field)
	{
		// For example, Data<Sprite[]>("SignsKeeper", "tillagstavlor") reads that array from
		// SignsKeeper's section and turns each name into a placeholder sprite.
		return Data().GetProperty(script).GetProperty(field).Deserialize<T>(Options);
	}

	static JsonElement Data()
	{
		if (data.ValueKind == JsonValueKind.Undefined)
			data = JsonDocument.Parse(File.ReadAllText(Path.Combine(Application.dataPath, "SceneData.json"))).RootElement;
		return data;
	}

	/// <summary>
	/// IncludeFields makes the serializer fill public fields, which the scripts' data types use
	/// instead of properties. The converter lets sprites be written as plain names.
	/// </summary>
	static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, Converters = { new SpriteByName() } };

	/// <summary>A sprite in the data is its name; it becomes a blank placeholder of that name.</summary>
	class SpriteByName : JsonConverter<Sprite>
	{
		public override Sprite Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
		{
			// A sprite must be a JSON string here. A JSON null never reaches Read, because
			// System.Text.Json hands converters of reference types a null token without calling
			// them and yields a null sprite.
			return Placeholder(reader.GetString());
		}

		public override void Write(Utf8JsonWriter writer, Sprite value, JsonSerializerOptions options)
		{
			writer.WriteStringValue(value.name);
		}
	}
}
