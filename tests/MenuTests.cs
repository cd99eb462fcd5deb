/*
 * Checks the main menu through Play's host commands. Prefs set before Start stand for saved
 * progress that the menu reads when it opens. The tests cover what the first start shows and how
 * it reads high scores, and that each submenu opens and goes back. They also check that the free
 * edition offers a purchase in place of statistics and own questions, that the settings toggle and
 * reset, and that the rating and buy prompts open store pages.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void StartShowsHighScoresSettingsAboutAtFirstStartAndTheSponsorForFourSeconds()
	{
		PlayerPrefs.SetInt("Människan", 20);
		PlayerPrefs.SetInt("FinalTestScore", 50);
		PlayerPrefs.SetInt("Sound", 1);
		string screen = Start();
		Assert.Contains("button: Uppdrag", screen);
		Assert.Contains("Om appen", screen);
		Assert.Contains("Sponsor", screen);
		MainMenu_Reworked menu = Script<MainMenu_Reworked>();
		// Index 2 holds the Människan score out of 26 and index 5 the final test out of 65; index
		// 13 has no key set, so it reads 0 out of 60.
		Assert.Equal("20/26", menu.Menu_HighScores[2].text);
		Assert.Equal("50/65", menu.Menu_HighScores[5].text);
		Assert.Equal("0/60", menu.Menu_HighScores[13].text);
		Assert.Equal("PÅ", menu.SoundText.text);
		Assert.Equal("Nej", menu.AnimatedMenues.text);
		Assert.Equal("PÅ", menu.AnimatedBG.text);
		// After four seconds of waiting, the sponsor is no longer on screen.
		Assert.DoesNotContain("Sponsor", Do("wait 4"));

		// A second start with Current_Menu set opens in the sign menu, and the about screen does
		// not show again.
		StaticFunctions.Current_Menu = "VagmarkenMenu";
		screen = Start();
		Assert.DoesNotContain("Om appen", screen);
		Assert.Contains("button: Bläddra bland märken", screen);
	}

	[Fact]
	public void EverySubmenuOpensAndGoesBackAndTheFreeEditionOnlyOffersToBuyStatisticsAndOwnQuestions()
	{
		Start();
		Assert.Contains("button: Fordonet", Do("click Teorifrågor"));
		Assert.Contains("button: Uppdrag", Do("click Tillbaka"));
		Assert.Contains("button: Bläddra bland märken", Do("click Vägmärken"));
		Assert.Contains("button: Uppdrag", Do("back"));
		Assert.Contains("button: Ljud", Do("click Inställningar"));
		Assert.Contains("button: Uppdrag", Do("back"));
		string screen = Do("click Statistik");
		Assert.Contains("button: Köp fullversionen", screen);
		Assert.DoesNotContain("button: Teoriprov", screen);
		Assert.Contains("button: Uppdrag", Do("click Tillbaka"));
		screen = Do("click Egna frågor");
		Assert.Contains("button: Köp fullversionen", screen);
		Assert.DoesNotContain("Skapa fråga", screen);
		screen = Do("back");
		Assert.Contains("button: Uppdrag", screen);
		Assert.DoesNotContain("Köp", screen);

		// A fade asked for while its group still fades waits and runs once the group is free.
		MainMenu_Reworked menu = Script<MainMenu_Reworked>();
		menu.TeorifrogorFromMenu();
		menu.MenuFromTeorifrogor();
		// Both calls land in Delayed_Commands while the first fade still runs. After a second the
		// later call has run as well, so the main menu is on screen instead of the question
		// categories.
		Assert.Equal(2, menu.Delayed_Commands.Count);
		screen = Do("wait 1");
		Assert.Contains("button: Uppdrag", screen);
		Assert.DoesNotContain("button: Fordonet", screen);

		Do("back");
		// Going back from the main menu asks the app to quit.
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void SettingsToggleSoundMenuSpeedAndBackgroundAndResetDeletesTheData()
	{
		PlayerPrefs.SetInt("Fordonet", 12);
		Start();
		Do("click Inställningar");
		MainMenu_Reworked menu = Script<MainMenu_Reworked>();
		Assert.Equal("AV", menu.SoundText.text);
		// With no Sound pref the sound reads AV; one click turns it on, plays the click and stores
		// 1.
		Assert.Contains("played: click", Do("click Ljud"));
		Assert.Equal("PÅ", menu.SoundText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Do("click Menyanimation");
		Assert.Equal("Sakta", menu.AnimatedMenues.text);
		// Two clicks step the menu speed to Sakta and then Normalt, which is stored as 2.
		Do("click Menyanimation");
		Assert.Equal("Normalt", menu.AnimatedMenues.text);
		Assert.Equal(2, PlayerPrefs.GetInt("MenuAnimation"));
		Do("click Bakgrund");
		Assert.Equal("AV", menu.AnimatedBG.text);
		Assert.False(StaticFunctions.AnimateBG);

		int firstDay = PlayerPrefs.GetInt("FirststartDay");
		// Reset clears the scores and settings but keeps FirststartDay. The menu is rebuilt, so
		// Script is called again to read the new score and background texts.
		Assert.Contains("button: Återställ allt", Do("click Återställ allt"));
		Assert.False(PlayerPrefs.HasKey("Fordonet"));
		Assert.Equal(firstDay, PlayerPrefs.GetInt("FirststartDay"));
		Assert.Equal("0/26", Script<MainMenu_Reworked>().Menu_HighScores[0].text);
		Assert.Equal("PÅ", Script<MainMenu_Reworked>().AnimatedBG.text);
	}

	[Fact]
	public void RatingAndBuyPromptsOpenTheirStorePages()
	{
		const string Store = "https://play.google.com/store/apps/details?id=com.veldavio.Ova_korkortsteori";
		bool rated = false, bought = false;
		// Each start picks one of the two prompts at random, so up to 40 starts are tried until
		// both have been seen.
		for (int i = 0; i < 40 && !(rated && bought); i++)
		{
			PlayerPrefs.DeleteAll();
			// The first start day is moved five days away from today and stays a valid day: the
			// 20th gives the 15th, and the 3rd gives the 8th. Together with a usage score of 25,
			// this brings up a prompt.
			PlayerPrefs.SetInt("FirststartDay", DateTime.Now.Day > 15 ? DateTime.Now.Day - 5 : DateTime.Now.Day + 5);
			PlayerPrefs.SetInt("UsageScore", 25);
			string screen = Start();
			// Each start shows the rating prompt at random, the buy prompt otherwise.
			Assert.NotEqual(screen.Contains("Betygsätt appen"), screen.Contains("Köp fullversionen"));
			if (screen.Contains("Betygsätt appen"))
			{
				Assert.Contains("opened: " + Store + "\n", Do("click Betygsätt appen"));
				// Rating sets the usage score to -100, so the next start shows no rating prompt.
				Assert.Equal(-100, PlayerPrefs.GetInt("UsageScore"));
				Assert.DoesNotContain("Betygsätt", Start());
				rated = true;
			}
			else
			{
				Assert.Contains("opened: " + Store + "_full\n", Do("click Köp fullversionen"));
				bought = true;
			}
		}
		Assert.True(rated && bought);

		// The September offer, as the menu shows it then.
		Script<MainMenu_Reworked>().FullOffer.SetActive(true);
		Assert.Contains("opened: " + Store + "_full\n", Do("click Köp nu"));
		Assert.DoesNotContain("Erbjudande", Do("click Nej tack"));
	}
}
