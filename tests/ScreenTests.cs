/*
 * Drives whole screens with clicks, typing, toggles, dropdowns and frames: the exam statistics and
 * their practice buttons, creating, editing, deleting and playing own questions, the sign browser,
 * the sponsor list, and the menu's background animation, fade overlay, lasting sound object and
 * click logging. Create and AnswerRight build own questions and answer runs of questions right
 * while noting what was asked. State passes between steps through PlayerPrefs, and some tests
 * write it there directly to reach larger sets.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OldMoatGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : Play
{
	[Fact]
	public void StatisticsScreenShowsEachSavedExamsWeakestCategoriesAndStartsPracticeThere()
	{
		// The first exam has errors in categories 1, 2, 4 and 12; the second has none.
		PlayerPrefs.SetString("Statistics", "0:0|1:2|2:5|3:0|4:1|5:0|6:0|7:0|8:0|9:0|10:0|11:0|12:3|13:0|14:0|15:0|1/12/2026|52"
			+ "£0:0|1:0|2:0|3:0|4:0|5:0|6:0|7:0|8:0|9:0|10:0|11:0|12:0|13:0|14:0|15:0|2/12/2026|65");
		Start();
		// The scene switch is followed by a wait before its contents are read.
		Script<MainMenu_Reworked>().Statistics_FinalTest();
		string screen = Do("wait 1");
		// Ordered by errors 5, 3, 2; category 4 with 1 error falls outside the three.
		Assert.Contains("text Date: Date: 1/12/2026\ntext practice: Öva på:\ntext Score: Score: 52\n"
			+ "button: Fordonet, antal fel: 5\nbutton: Väjningsplikt, antal fel: 3\nbutton: Människan, antal fel: 2\n", screen);
		// An exam without errors shows a green "full pott!" instead of practice buttons.
		Assert.Contains("text Date: Date: 2/12/2026\ntext practice: full pott! (color 0,0.7,0.1,1)\ntext Score: Score: 65\n", screen);
		// A practice button starts a round in that category, here of 7 questions.
		screen = Do("click Väjningsplikt, antal fel: 3");
		Assert.Contains("Fråga: 1/7 Poäng: 0  Kategori: Väjningsplikt", screen);
	}

	[Fact]
	public void OwnQuestionsAreCreatedListedByCategoryEditedAndDeletedAndIncompleteOnesRefused()
	{
		Start(8);
		// An empty question is refused.
		Assert.StartsWith("scene 8", Do("click Spara"));
		Do("type Question Vad gäller?");
		Do("type Alternative_1 Ja");
		Do("type Alternative_2 Nej");
		// No alternative is marked, so it is refused again.
		Assert.StartsWith("scene 8", Do("click Spara"));
		Do("toggle Alt2");
		// Type 1 is Människan.
		Do("select QuestionType 1");
		Assert.Contains("text QCategory: Människan\ntext Desk: Vad gäller?\n", Do("click Spara"));
		Do("click Skapa fråga");
		// $ and £ are the storage separators and are removed from the text, which leaves "Stopp?".
		Do("type Question Stopp$£?");
		Do("type Alternative_1 Ja");
		Do("type Alternative_2 Nej");
		Do("type Alternative_3 Kanske");
		Do("toggle Alt1");
		string screen = Do("click Spara");
		// The list is ordered by category, so Fordonet (0) comes before Människan (1).
		Assert.Contains("text QCategory: Fordonet\ntext Desk: Stopp?\nbutton: Ändra\nbutton: Ta bort\ntext QCategory: Människan\n", screen);
		Assert.Equal("0$Stopp?$0£Ja£Nej£Kanske$PLACEHOLDERimg", PlayerPrefs.GetString("Question1"));

		// The second Ändra belongs to the Människan question, whose id is 0.
		screen = Do("click Ändra 2");
		Assert.Contains("dropdown QuestionType: 1 Människan\ninput Question: Vad gäller?\ninput Alternative_1: Ja\ninput Alternative_2: Nej\n", screen);
		Assert.Contains("toggle Alt2: on", screen);
		Do("type Question Vad gäller nu?");
		Assert.Contains("text Desk: Vad gäller nu?", Do("click Spara"));
		// Editing keeps the id; the index holds id$category entries joined by £.
		Assert.Equal("0$1£1$0", PlayerPrefs.GetString("OwnQuestionIndex"));

		// The first listed question, id 1, is deleted from its key and from the index.
		screen = Do("click Ta bort 1");
		Assert.DoesNotContain("Stopp?", screen);
		Assert.False(PlayerPrefs.HasKey("Question1"));
		Assert.Equal("0$1", PlayerPrefs.GetString("OwnQuestionIndex"));
	}

	/// <summary>
	/// Creates one two-alternative question in the given category, with the first alternative
	/// marked, starting from the list screen.
	/// </summary>
	static void Create(int category, string question)
	{
		Do("click Skapa fråga");
		Do("select QuestionType " + category);
		Do("type Question " + question);
		Do("type Alternative_1 Ja");
		Do("type Alternative_2 Nej");
		Do("toggle Alt1");
		Do("click Spara");
	}

	/// <summary>Answers the next questions right, noting each question; gives the last screen.</summary>
	static string AnswerRight(int count, HashSet<string> asked)
	{
		string screen = null;
		for (int i = 0; i < count; i++)
		{
			// The text is taken before answering, because the click moves on to the next question.
			asked.Add(QuestionText());
			screen = Do("click " + Right());
		}
		return screen;
	}

	[Fact]
	public void OwnQuestionRoundsPlayACategoryOrTheMixAndWarnUnderFive()
	{
		Start(7);
		// Five Fordonet questions and four Människan ones.
		for (int i = 1; i <= 5; i++)
			Create(0, "Bil " + i);
		for (int i = 1; i <= 4; i++)
			Create(1, "Människa " + i);
		Do("click Tillbaka");
		MainMenu_Reworked menu = Script<MainMenu_Reworked>();
		menu.EgnaFrogorTestFrom_EgnaFrogor();
		menu.StartHumanQuestions_UserQuestion();
		// Four questions are under the minimum of five, so the round is refused with a warning.
		Assert.Contains("text VarningImag: För få egna frågor", Do("wait 1"));
		Assert.DoesNotContain("För få", Do("click OK"));

		menu.StartCarQuestions_UserQuestion();
		string screen = Do("wait 1");
		Assert.Contains("Fråga: 1/5 Poäng: 0  Kategori: Fordonet", screen);
		HashSet<string> asked = new HashSet<string>();
		screen = AnswerRight(5, asked);
		Assert.Equal(5, asked.Count);
		Assert.All(asked, q => Assert.StartsWith("Bil ", q));
		Assert.Contains("text FScore: Antal rätt: 5/5 (100%)", screen);
		Assert.DoesNotContain("Nytt rekord", screen);
		// Own-question rounds store no record under the category key.
		Assert.False(PlayerPrefs.HasKey("Fordonet"));
		Assert.Contains("button: Blandade frågor", Do("click Tillbaka"));

		asked.Clear();
		Do("click Blandade frågor");
		// The mix plays all 9 own questions when there are fewer than 35.
		screen = AnswerRight(9, asked);
		Assert.Equal(9, asked.Count);
		Assert.Contains("text FCategory: Blandade frågor", screen);

		// The mix asks 35 of all the questions, not always the first 35.
		string index = PlayerPrefs.GetString("OwnQuestionIndex");
		// Adds 31 Miljö questions with ids 9 to 39 directly, 40 in all.
		for (int i = 9; i < 40; i++)
		{
			PlayerPrefs.SetString("Question" + i, "2$Miljö " + i + "$0£Ja£Nej$PLACEHOLDERimg");
			index += "£" + i + "$2";
		}
		PlayerPrefs.SetString("OwnQuestionIndex", index);
		// Clearing the flag makes the counts load again from the new index.
		StaticFunctions.LoadedNumberEachOfUserQuestions = false;
		Do("click Tillbaka");
		Script<MainMenu_Reworked>().EgnaFrogorTestFrom_EgnaFrogor();
		asked.Clear();
		Do("click Blandade frågor");
		screen = AnswerRight(35, asked);
		Assert.Equal(35, asked.Count);
		Assert.Contains("Antal rätt: 35/35", screen);
		// "Miljö " is 6 characters, so the number after it must be 35 or more, an id beyond the
		// first 35.
		Assert.Contains(asked, q => q.StartsWith("Miljö 3") && int.Parse(q.Substring(6)) >= 35);

		// After a reset of all data no own questions are left to play.
		Do("click Tillbaka");
		// The menu scene is rebuilt after the reset, so its script is fetched again.
		Script<MainMenu_Reworked>().ResetApplication();
		Do("wait 1");
		menu = Script<MainMenu_Reworked>();
		menu.EgnaFrogorTestFrom_EgnaFrogor();
		menu.StartCarQuestions_UserQuestion();
		Assert.Contains("För få egna frågor", Do("wait 1"));
	}

	[Fact]
	public void SignBrowserListsEverySignUnderMarkedCategoryHeadersInOneFontSize()
	{
		Start();
		Do("click Vägmärken");
		string screen = Do("click Bläddra bland märken");
		List<Text> rows = All().Where(go => go.name == "Desk").Select(go => go.GetComponent<Text>()).ToList();
		// Eight category headers plus 212 signs, all in Desk texts.
		Assert.Equal(8 + 212, rows.Count);
		Assert.Equal("Anvisningsmärken", rows[0].text);
		Assert.Equal("Anvisningsmärke 1", rows[1].text);
		Assert.Equal("Väjningspliktsmärke 7", rows[219].text);
		// Headers are told apart by a row colour whose green is 0.5.
		Assert.Equal(8, rows.Count(t => t.transform.parent.GetComponent<Image>().color.g == 0.5f));
		Assert.Contains("image Row: (color 0.95,0.5,0.5,1)\nimage Sighn: Förbudsmärken\ntext Desk: Förbudsmärken\n", screen);
		Assert.Single(rows.Select(t => t.fontSize).Distinct());
		Assert.StartsWith("scene 0", Do("click Tillbaka"));
	}

	[Fact]
	public void SponsorHeaderOpensTheSponsorListWhoseTabOpensTheSponsorsPage()
	{
		Start();
		string screen = Do("click HeadSponsor");
		Assert.Contains("button: Söker sponsorer!\nimage Logo: Logo\n", screen);
		// The tab opens the sponsors page with an id query.
		Assert.Contains("opened: https://www.sponsor-site.example/index.html?id=2", Do("click Söker sponsorer!"));
		Assert.StartsWith("scene 0", Do("click Tillbaka"));
	}

	[Fact]
	public void BackgroundsStepAndFadeTheOverlayGoesAwayTheSoundSurvivesAndClicksAreLogged()
	{
		StringWriter log = new StringWriter();
		Start();
		// Log output is captured from here on.
		Engine.Log = log;
		RawImage gif = Find<RawImage>("GifBackground");
		Image movie = Find<Image>("BGplay");
		List<float> alphas = new List<float>();
		List<Texture> clips = new List<Texture>();
		List<string> frames = new List<string>();
		List<Sprite> sprites = new List<Sprite>();
		for (int i = 0; i < 1000; i++)
		{
			Engine.Frame();
			alphas.Add(gif.color.a);
			clips.Add(gif.texture);
			frames.Add(movie.sprite.name);
			sprites.Add(movie.sprite);
		}
		// Out, a new clip, in, and out again for the next.
		Assert.Equal(new[] { 1f, 0.8f, 0.6f, 0.4f, 0.2f, 0f, 0.2f, 0.4f, 0.6f, 0.8f, 1f, 0.8f }, alphas.Where((a, i) => i == 0 || a != alphas[i - 1]).Take(12));
		// Three different clips appear during the 1000 frames.
		Assert.Equal(3, clips.Distinct().Count());
		Assert.Contains(clips.Last().name, new[] { "p1_Giffed.gif", "p2_Giffed.gif" });
		Assert.Equal(GifPlayerState.Playing, Find<AnimatedGifPlayer>("GifBackground").State);
		// Movie sprites are named by frame number; repeated frames are collapsed.
		List<int> shown = frames.Where((f, i) => i == 0 || f != frames[i - 1]).Select(int.Parse).ToList();
		Assert.True(shown.Count > 100);
		// Five frame numbers a step, and a new range from its first frame after the last.
		Assert.All(shown.Skip(1).Zip(shown, (next, last) => next - last == 5 || next == 16702 || next == 22817), Assert.True);
		// A frame's sprite is destroyed once the next is shown.
		Assert.All(sprites.Distinct().SkipLast(1), s => Assert.False(s));
		Assert.True(movie.sprite);

		// Loading scene 0 again brings up the FadeImage overlay.
		SceneManager.LoadScene(0);
		Engine.Frame();
		Image fade = Find<Image>("FadeImage");
		alphas.Clear();
		// The loop stops once the overlay is removed, at most 120 frames.
		for (int i = 0; i < 120 && All().Contains(fade.gameObject); i++)
		{
			Engine.Frame();
			alphas.Add(fade.color.a);
		}
		Assert.DoesNotContain(fade.gameObject, All());
		int top = alphas.IndexOf(alphas.Max());
		// The overlay rises to a peak of at least 0.9 but below 1, then only falls.
		Assert.True(alphas[top] >= 0.9f && alphas[top] < 1);
		Assert.Equal(alphas.Take(top + 1).OrderBy(a => a), alphas.Take(top + 1));
		Assert.Equal(alphas.Skip(top).OrderByDescending(a => a), alphas.Skip(top));

		// With ABG set to 0 the gif background stops on the next frame.
		PlayerPrefs.SetInt("ABG", 0);
		Engine.Frame();
		Assert.Equal(GifPlayerState.Stopped, Find<AnimatedGifPlayer>("GifBackground").State);

		AudioSource sound = StaticFunctions.GetAudio();
		Do("click Teorifrågor");
		Do("click Människan");
		Do("click Avbryt");
		Do("click Ja");
		// The sound object outlives the scene changes and is never duplicated.
		Assert.Contains(sound.gameObject, Engine.roots);
		Assert.False(All().Count(go => go.name == "Sound") > 1);

		log.GetStringBuilder().Clear();
		// A click on no button logs the extra left-click line; a click on a button does not.
		Do("click");
		Assert.Contains("Click\n", log.ToString());
		Assert.Contains("just a left-click!", log.ToString());
		log.GetStringBuilder().Clear();
		Do("click Tillbaka");
		Assert.Contains("Click\n", log.ToString());
		Assert.DoesNotContain("just a left-click!", log.ToString());
	}
}
