/*
 * Drives the exam through Play's host commands. A full run of 70 questions, with the first one
 * flagged and answered wrong and the rest answered right, is graded, reviewed and saved. A second
 * run checks the time limit and the cancel dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExamTests : Play
{
	[Fact]
	public void ExamAsksSeventyQuestionsWithFlagsAndOverviewGradesThemAndSavesScoreAndStatistics()
	{
		Start();
		Do("click Teorifrågor");
		Do("click Teoriprov");
		// The pattern accepts 50 minutes and then a single seconds digit from 0 to 2.
		Assert.Matches(@"^Fråga: 1/70  Tid Kvar: 50:[0-2]$", Find<Text>("Header").text);
		Do("click Flag");
		Assert.Equal("Flag", Find<Image>("Flag").sprite.name);
		// Test questions do not count towards the score, so the expected points depend on whether
		// the first question is a scored one.
		bool firstScored = !StaticFunctions.SavedList[0].isTestQuestion;
		HashSet<string> asked = new HashSet<string>();
		string screen = null;
		for (int i = 0; i < 70; i++)
		{
			asked.Add(QuestionText());
			screen = Do("click " + (i == 0 ? Wrong() : Right()));
		}
		// Seventy distinct texts show that no question was asked twice.
		Assert.Equal(70, asked.Count);
		Assert.Contains("button: Avsluta provet", screen);
		// Item 0 in the overview was flagged and answered, so it shows FlagCircle; the last item
		// was only answered, so it shows Circle.
		Assert.Equal("FlagCircle", Find<Image>("0").sprite.name);
		Assert.Equal("Circle", Find<Image>("69").sprite.name);

		// Of the 70 questions, 65 are scored; a wrong first answer costs a point only when that
		// question is scored, giving 64, and otherwise all 65 scored answers are right.
		int points = firstScored ? 64 : 65;
		screen = Do("click Avsluta provet");
		Assert.Contains("text Status: Godkänd", screen);
		Assert.Contains("text Points: " + points + "/65", screen);
		// After grading, a wrong scored answer shows Err, while an unscored first question shows
		// Check even though its answer was wrong.
		Assert.Equal(firstScored ? "Err" : "Check", Find<Image>("0").sprite.name);
		Assert.Contains("button: Tillbaka", Do("click 0"));
		Assert.Contains("text Points: " + points + "/65", Do("click Tillbaka"));
		Assert.StartsWith("scene 0", Do("click Meny"));
		Assert.Equal(points, PlayerPrefs.GetInt("FinalTestScore"));
		string[] record = PlayerPrefs.GetString("Statistics").Split('|');
		// The saved record has 18 fields split by '|', and the last one holds the points.
		Assert.Equal(18, record.Length);
		Assert.Equal("" + points, record[17]);
	}

	[Fact]
	public void ExamEndsWhenTheTimeRunsOutAndCancellingItGoesBackToTheMenu()
	{
		Start();
		Do("click Teorifrågor");
		Do("click Teoriprov");
		// Moving the private start time 51 minutes back puts the exam past its 50 minutes, so the
		// next wait ends it with 0 points because nothing was answered.
		typeof(StaticFunctions).GetField("TimeStarted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.UtcNow.AddMinutes(-51));
		string screen = Do("wait 1");
		Assert.Contains("text Status: Underkänd", screen);
		Assert.Contains("text Points: 0/65", screen);
		Do("click Meny");

		Do("click Teoriprov");
		Assert.Contains("text Varning: Vill du avbryta?", Do("click Avbryt"));
		Assert.DoesNotContain("Vill du avbryta?", Do("click Nej"));
		Do("click Avbryt");
		Assert.StartsWith("scene 0", Do("click Ja"));
		Assert.False(StaticFunctions.FinalTestStarted);
		Assert.DoesNotContain("£", PlayerPrefs.GetString("Statistics"));
	}
}
