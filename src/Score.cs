/*
 * Fills one Text element at scene start from PlayerPrefs and StaticFunctions values. Type 14 shows
 * the question count and remaining time, refreshed each second by UpdateTimer, or blank text once
 * StaticFunctions.FinalTestDone is true. Other types show the question count, points and category.
 */
using UnityEngine;
using UnityEngine.UI;



public class Score : MonoBehaviour {



	public Text txt;
	int  QuestionType;

	// Use this for initialization
	void Start () 
	{
		int Points=0;
		try
		{
			Points = PlayerPrefs.GetInt ("score");
			QuestionType = PlayerPrefs.GetInt ("Type");
		}
		catch
		{ }
		if (QuestionType == 14) {
			if (StaticFunctions.FinalTestDone == false) {
				txt.GetComponent<Transform> ().SetAsLastSibling ();
				txt.text = "Fråga: " + (PlayerPrefs.GetInt ("QuestionNumber")) + "/" + (PlayerPrefs.GetInt ("endofSet")) + " Tid Kvar: " + StaticFunctions.GetTimeLeft();
				// A delay of 0 runs the first refresh at once, and the call then repeats every
				// second while this component lives.
				InvokeRepeating ("UpdateTimer", 0, 1);
			}else{
				txt.text =  "";
			}
		}else{
			txt.GetComponent<Transform> ().SetAsLastSibling ();
			txt.text = "Fråga: " + (PlayerPrefs.GetInt ("QuestionNumber")) + "/" + (PlayerPrefs.GetInt ("endofSet")) + " Poäng: " + Points + "  Kategori: "+StaticFunctions.GetCategory();
		}
	}
	// Update is called once per frame
	void Update () 
	{
		
	}

	void UpdateTimer()
	{
		// FinalTestQuestionNumber counts from zero, so index 69 shows as 70/70. Past that index
		// only the time is shown.
		if (StaticFunctions.FinalTestQuestionNumber <= 69) {
			txt.text = "Fråga: " + (StaticFunctions.FinalTestQuestionNumber + 1) + "/70  Tid Kvar: " + StaticFunctions.GetTimeLeft ();
		}else 
			txt.text = " Tid Kvar: " + StaticFunctions.GetTimeLeft ();
	}
}
