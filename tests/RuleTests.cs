/*
 * Checks rules in StaticFunctions and MainMenu_Reworked that no single screen shows: how
 * high-score slots map to category keys, the exam clock, how the exam draws, grades and stores its
 * questions, the pick of weakest categories, own-question validation and storage, the buy and
 * rating prompts, own-question counts and mission unlocking. Several tests put PlayerPrefs or a
 * private static field into a chosen state first and then drive the game to read the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	[Fact]
	public void HighScoreSlotsReadTheKeysThatStatsSavesUnder()
	{
		// For each of the 14 slots, the key HighScoreLoadeList reads must equal the key that
		// GetCategory(true, type) gives for the translated type; slot 5 is left out.
		for (int slot = 0; slot < 14; slot++)
		{
			int type = StaticFunctions.GetTranslation(slot);
			if (slot != 5)
				Assert.Equal(StaticFunctions.HighScoreLoadeList(slot), StaticFunctions.GetCategory(true, type));
		}
		// GetTranslation maps slots 0..13 onto the types 1..14, each exactly once.
		Assert.Equal(Enumerable.Range(1, 14), Enumerable.Range(0, 14).Select(StaticFunctions.GetTranslation).OrderBy(t => t));
		// Own-question types 20..24 must use the same keys as some of types 1..5.
		for (int own = 20; own <= 24; own++)
			Assert.Contains(StaticFunctions.GetCategory(true, own), Enumerable.Range(1, 5).Select(t => StaticFunctions.GetCategory(true, t)));
	}

	[Fact]
	public void ExamTimeRunsOutOnlyAfterFiftyMinutesAndTwoSeconds()
	{
		// TimeStarted is private, so reflection moves the start back to simulate elapsed time.
		FieldInfo started = typeof(StaticFunctions).GetField("TimeStarted", BindingFlags.NonPublic | BindingFlags.Static);
		StaticFunctions.StartTimer();
		// Right after StartTimer, the time left reads 50:1 or 50:2.
		Assert.Matches("^50:[12]$", StaticFunctions.GetTimeLeft());
		// 3001 s is 50 min 1 s, still within the limit; 3004 s is past it, so the limit lies
		// between the two.
		started.SetValue(null, DateTime.UtcNow.AddSeconds(-3001));
		Assert.True(StaticFunctions.ChekTimeRequierment());
		started.SetValue(null, DateTime.UtcNow.AddSeconds(-3004));
		Assert.False(StaticFunctions.ChekTimeRequierment());
	}

	[Fact]
	public void ExamDrawsEachKindOnceGradesOnlyScoredQuestionsAndSavesItsRecordBeforeFortyOlder()
	{
		// 45 older records joined by £, so the test can see which ones survive.
		PlayerPrefs.SetString("Statistics", string.Join("£", Enumerable.Range(0, 45).Select(i => "old" + i)));
		Start();
		Do("click Teorifrågor");
		Do("click Teoriprov");
		List<FinalTestQuestions> drawn = StaticFunctions.SavedList.ToList();
		Assert.Equal(70, drawn.Count);
		// Categories 6 and above count as one kind; -5 is a kind of its own.
		Dictionary<int, int> kinds = drawn.GroupBy(q => q.category < 6 ? q.category : 6).ToDictionary(g => g.Key, g => g.Count());
		Assert.Equal(new Dictionary<int, int> { { 1, 5 }, { 2, 7 }, { 3, 16 }, { 4, 16 }, { 5, 5 }, { -5, 5 }, { 6, 16 } }, kinds);
		// Each of those higher categories is at most 12 and is drawn no more than 6 times.
		Assert.All(drawn.Where(q => q.category >= 6).GroupBy(q => q.category), g => Assert.True(g.Key <= 12 && g.Count() <= 6));
		// The 5 test questions are not graded, which leaves 65 scored ones.
		Assert.Equal(5, drawn.Count(q => q.isTestQuestion));

		// Right on test questions and on the first 52 scored ones: exactly the pass mark.
		int scored = 0;
		// One error counter for each of the 16 categories that a record stores.
		Dictionary<int, int> errors = Enumerable.Range(0, 16).ToDictionary(c => c, c => 0);
		string screen = null;
		foreach (FinalTestQuestions q in drawn)
		{
			// scored++ counts only graded questions, so graded questions 53 to 65 are answered
			// wrong.
			bool right = q.isTestQuestion || scored++ < 52;
			if (!right)
				errors[q.category]++;
			screen = Do("click " + (right ? Right() : Wrong()));
		}
		screen = Do("click Avsluta provet");
		Assert.Contains("text Status: Godkänd", screen);
		Assert.Contains("text Points: 52/65", screen);
		// CorectedSavedList holds only the 65 graded questions.
		Assert.Equal(65, StaticFunctions.CorectedSavedList.Count);

		Do("click Meny");
		string[] records = StaticFunctions.GetStatistics();
		// The new record comes first, so old39 at index 40 means the newest old ones are kept and
		// old40 to old44 are dropped.
		Assert.Equal(1 + StaticFunctions.SavedStatistics, records.Length);
		Assert.Equal("old39", records[40]);
		// A record is 16 category:errors pairs, then the date, then the score at index 17.
		string[] fields = records[0].Split('|');
		Assert.Equal(errors.Select(e => e.Key + ":" + e.Value), fields.Take(16));
		Assert.Equal("52", fields[17]);
	}

	[Fact]
	public void StatisticsScreenPicksTheThreeWeakestInOrderTakingTheEarlierOnTiesAndHidesCategoriesWithoutErrors()
	{
		// Two saved exams, the first with errors in several categories and the second with one.
		PlayerPrefs.SetString("Statistics", "0:0|1:3|2:3|3:1|4:3|5:0|6:0|7:0|8:0|9:0|10:4|11:0|12:3|13:0|14:0|15:0|1/12/2026|51"
			+ "£0:0|1:0|2:2|3:0|4:0|5:0|6:0|7:0|8:0|9:0|10:0|11:0|12:0|13:0|14:0|15:0|2/12/2026|63");
		Start(5);
		string screen = Host.Screen();
		// The first record has 10:4, then 3 each in 1, 2, 4 and 12; the top three are 10, 1 and 2,
		// so the earlier categories win the tie.
		Assert.Contains("text Score: Score: 51\nbutton: Tillägstavlor, antal fel: 4\nbutton: Människan, antal fel: 3\nbutton: Fordonet, antal fel: 3\n", screen);
		// The second record shows only Fordonet, because categories with no errors get no button.
		Assert.Contains("text practice: Öva på:\ntext Score: Score: 63\nbutton: Fordonet, antal fel: 2\nbutton: Tillbaka", screen);
	}

	[Fact]
	public void OwnQuestionNeedsTwoCharactersTwoAlternativesInARowAndAMarkedOneAmongThem()
	{
		Start(8);
		// A one-character question with a marked answer is refused and the editor stays open.
		Do("type Question A");
		Do("type Alternative_1 Ja");
		Do("type Alternative_2 Nej");
		Do("toggle Alt1");
		Assert.StartsWith("scene 8", Do("click Spara"));
		// Alternatives 1 and 3 with an empty 2 are not in a row, so the question is refused.
		Do("type Question Ok?");
		Do("type Alternative_2");
		Do("type Alternative_3 Nej");
		Assert.StartsWith("scene 8", Do("click Spara"));
		Do("type Alternative_2 Nej");
		Do("type Alternative_3");
		// The toggles are exclusive: marking Alt3 clears the others.
		Assert.Contains("toggle Alt1: off\ntoggle Alt2: off\ntoggle Alt3: on", Do("toggle Alt3"));
		// The marked alternative is empty, so the question is refused.
		Assert.StartsWith("scene 8", Do("click Spara"));
		Do("toggle Alt2");
		Assert.StartsWith("scene 7", Do("click Spara"));
		// Stored as category$text$zero-based right index£alternatives$image; Alt2 gives index 1.
		Assert.Equal("0$Ok?$1£Ja£Nej$PLACEHOLDERimg", PlayerPrefs.GetString("Question0"));
		// The next own question will get id 1.
		Assert.Equal(1, PlayerPrefs.GetInt("OwnQuestionId"));
	}

	[Fact]
	public void BuyAndRatingPromptsNeedUsageAndAnotherDayAndTheFullEditionAsksOnce()
	{
		Start();
		MainMenu_Reworked menu = Script<MainMenu_Reworked>();
		// FirststartDay is compared with the day of the month.
		int today = DateTime.Now.Day;
		PlayerPrefs.SetInt("FirststartDay", today);
		PlayerPrefs.SetInt("UsageScore", 50);
		// On the first day neither prompt shows, even at a usage score of 50.
		Assert.False(menu.BuyChek());
		Assert.False(menu.RatingsChek());
		PlayerPrefs.SetInt("FirststartDay", today + 1);
		Assert.False(menu.BuyChek());
		PlayerPrefs.SetInt("FirststartDay", today + 2);
		PlayerPrefs.SetInt("UsageScore", 20);
		// Two days later, buying needs a usage score above 20: 20 is refused and 21 is accepted.
		Assert.False(menu.BuyChek());
		PlayerPrefs.SetInt("UsageScore", 21);
		Assert.True(menu.BuyChek());
		PlayerPrefs.SetInt("UsageScore", 19);
		Assert.False(menu.RatingsChek());

		// FullVersion is static, so the finally block resets it for the other tests.
		StaticFunctions.FullVersion = true;
		try
		{
			PlayerPrefs.SetInt("UsageScore", 50);
			Assert.False(menu.BuyChek());
			// In the full edition the rating prompt shows once, sets the usage score to 20 and is
			// then refused.
			Assert.True(menu.RatingsChek());
			Assert.Equal(20, PlayerPrefs.GetInt("UsageScore"));
			Assert.False(menu.RatingsChek());
			PlayerPrefs.SetInt("UsageScore", 50);
			PlayerPrefs.SetInt("AskedForRating", 1);
			// AskedForRating set to 1 blocks the prompt even with a high usage score.
			Assert.False(menu.RatingsChek());
		}
		finally
		{
			StaticFunctions.FullVersion = false;
		}
	}

	[Fact]
	public void OwnQuestionCountsFollowTheIndexAndTheMixedSetStopsAtThirtyFive()
	{
		// 42 index entries id$category with category i % 6, so categories 0..4 get 7 each.
		PlayerPrefs.SetString("OwnQuestionIndex", string.Join("£", Enumerable.Range(0, 42).Select(i => i + "$" + i % 6)));
		Start();
		MainMenu_Reworked menu = Script<MainMenu_Reworked>();
		menu.EgnaFrogorTestFrom_EgnaFrogor();
		Assert.Equal(new[] { 7, 7, 7, 7, 7 }, new[] { StaticFunctions.UD_FordonetNumberOfQ, StaticFunctions.UD_ManniskanNumberOfQ,
			StaticFunctions.UD_MiljoNumberOfQ, StaticFunctions.UD_ReglerNumberOfQ, StaticFunctions.UD_ForadiskasituationerNumberOfQ });
		menu.StartMixedQuestions_UserQuestion();
		// With 42 own questions the mixed set stops at 35.
		Assert.Equal(35, PlayerPrefs.GetInt("endofSet"));
	}

	[Fact]
	public void AReplayedMissionUnlocksNothing()
	{
		// Missions up to 3 are open; finishing mission 1 again must leave that value unchanged.
		PlayerPrefs.SetInt("Mission", 3);
		Start(6);
		Do("click 1");
		for (int i = 0; i < 26; i++)
			Do("click " + Right());
		Assert.Contains("Uppdrag avklarat!", Host.Screen());
		Assert.Equal(3, PlayerPrefs.GetInt("Mission"));
	}
}
