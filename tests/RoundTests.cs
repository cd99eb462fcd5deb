/*
 * Plays whole practice rounds through the scene host and checks the header, the answer sound,
 * answer colouring, the four sign choices, the result screen and the stored high score. Each test
 * calls Start, walks the menus by button text, then answers with Right or Wrong, so the final
 * score is known in advance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : Play
{
	/// <summary>
	/// Reads the Header text, which holds question number, points and category.
	/// </summary>
	static string Header()
	{
		return Find<Text>("Header").text;
	}

	[Fact]
	public void TextRoundScoresRightAnswersKeepsAWrongOneAndEndsOnTheResultScreen()
	{
		// Sound is switched on so that answer clicks can be checked for their played right or
		// wrong effect.
		PlayerPrefs.SetInt("Sound", 1);
		Start();
		Do("click Teorifrågor");
		Assert.Contains("Fråga: 1/26 Poäng: 0  Kategori: Människan", Do("click Människan"));
		string first = QuestionText();
		string wrong = Wrong();
		string screen = Do("click " + wrong);
		Assert.Contains("played: wrong", screen);
		// A wrong answer keeps the same question on screen and marks that button red.
		Assert.Equal(first, QuestionText());
		Assert.Equal(Color.red, Find<Image>(wrong).color);
		HashSet<string> asked = new HashSet<string> { first };
		Assert.Contains("played: right", Do("click " + Right()));
		// The right answer after a wrong try earns nothing, so points stay 0 while the counter
		// moves to 2.
		Assert.Equal("Fråga: 2/26 Poäng: 0  Kategori: Människan", Header());
		for (int i = 2; i <= 26; i++)
		{
			// HashSet.Add returns false on a repeat, so no question may come twice in the round.
			Assert.True(asked.Add(QuestionText()));
			screen = Do("click " + Right());
		}
		Assert.StartsWith("scene 4", screen);
		// Only the first question was missed: 25/26 = 96.15%.
		Assert.Equal("Antal rätt: 25/26 (96.15%)", Find<Text>("FScore").text);
	}

	[Fact]
	public void SignRoundShowsTheNamedSignAmongFourWithoutAForbiddenPair()
	{
		Start();
		Do("click Vägmärken");
		Do("click Tilläggstavlor");
		for (int i = 1; i <= 20; i++)
		{
			// The sign's name is the part between the first pair of single quotes in the question.
			string sign = QuestionText().Split('\'')[1];
			List<string> shown = Answers().Select(b => b.GetComponent<Image>().sprite.name).ToList();
			Assert.Equal(4, shown.Distinct().Count());
			Assert.Contains(sign, shown);
			// ForbidenCombinations lists signs that must not be offered beside the key sign.
			if (StaticFunctions.ForbidenCombinations.ContainsKey(sign))
				Assert.Empty(shown.Intersect(StaticFunctions.ForbidenCombinations[sign]));
			Do("click " + Right());
		}
		Assert.Equal("scene 4: Result", Host.Screen().Split('\n')[0]);
	}

	[Fact]
	public void ResultScreenShowsScorePercentCategoryAndRecordAndGoesBackToTheRoundsMenu()
	{
		Start();
		Do("click Vägmärken");
		Do("click Väjningsplikt");
		// Six right, one wrong, then right on the seventh: 6/7 = 85.71%, which becomes the first
		// record.
		for (int i = 1; i <= 6; i++)
			Do("click " + Right());
		Do("click " + Wrong());
		string screen = Do("click " + Right());
		Assert.Contains("text FScore: Antal rätt: 6/7 (85.71%)", screen);
		Assert.Contains("text FCategory: Väjningsplikt", screen);
		Assert.Contains("text NewRecord: Nytt rekord!", screen);
		Assert.DoesNotContain("MissionStatus", screen);
		// The record is stored under the category name as the number of right answers.
		Assert.Equal(6, PlayerPrefs.GetInt("Väjningsplikt"));
		screen = Do("click Tillbaka");
		Assert.Contains("button: Bläddra bland märken", screen);
		// Slot 9 of the rounds menu shows the record as right/total.
		Assert.Equal("6/7", Script<MainMenu_Reworked>().Menu_HighScores[9].text);

		// A lower score keeps the record.
		Do("click Väjningsplikt");
		// Each question is first missed, so the round ends at 0/7.
		for (int i = 1; i <= 7; i++)
		{
			Do("click " + Wrong());
			screen = Do("click " + Right());
		}
		Assert.Contains("Antal rätt: 0/7", screen);
		Assert.DoesNotContain("Nytt rekord!", screen);
		Assert.Equal(6, PlayerPrefs.GetInt("Väjningsplikt"));
	}
}
