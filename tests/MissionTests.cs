/*
 * Walks through the missions. At first only mission 1 of the nine free ones is a button. Passing
 * it with 13 of 26 right raises the Mission pref to 2, while failing mission 2 leaves the pref at
 * 2.
 */
using System;
using UnityEngine;
using Xunit;

public class MissionTests : Play
{
	[Fact]
	public void MissionsListTheFreeNineAndPassingTheHighestUnlocksTheNextWhileFailingKeepsIt()
	{
		Start();
		string screen = Do("click Uppdrag");
		Assert.Contains("button: 1. Klara Fordonet med minst 50% rätt\ntext Text: 2. Uppnå 55% rätt på vägmarkringar\n", screen);
		Assert.Contains("text Text: 9. Uppnå 50% rätt på frågor om människan\nbutton: Tillbaka\n", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
		// Mission 2 is shown only as text, so a click on it throws.
		Assert.Throws<ArgumentException>(() => Do("click 2"));

		Assert.Contains("Kategori: Fordonet", Do("click 1"));
		// Mission 1 gives no feedback, so a wrong answer moves on; half right is enough.
		for (int i = 0; i < 26; i++)
			screen = Do("click " + (i < 13 ? Wrong() : Right()));
		Assert.Contains("text MissionStatus: Uppdrag avklarat! (color 0,1,0,1)", screen);
		Assert.Equal(2, PlayerPrefs.GetInt("Mission"));
		screen = Do("click Tillbaka");
		Assert.Contains("button: 2. Uppnå 55% rätt på vägmarkringar\ntext Text: 3.", screen);

		Assert.Contains("Kategori: Vägmarkeringar", Do("click 2"));
		// Twenty-five wrong and 25 right answers give 50%, below the 55% that mission 2 asks for.
		for (int i = 0; i < 25; i++)
		{
			Do("click " + Wrong());
			screen = Do("click " + Right());
		}
		Assert.Contains("text MissionStatus: Uppdrag misslyckat! (color 1,0,0,1)", screen);
		Assert.Contains("text Text: 3.", Do("click Tillbaka"));
		Assert.Equal(2, PlayerPrefs.GetInt("Mission"));
	}
}
