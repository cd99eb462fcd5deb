/*
 * Shows the result screen after a quiz and records its outcome. Start first saves any new high
 * score through UpdateScores, then turns the PlayerPrefs score and endofSet into a percentage. If
 * a mission is active, it is marked passed or failed against its required percentage, and a pass
 * can unlock the next mission level. The score and category labels are filled last, and GoToMenu
 * later routes back by quiz Type and mission state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Stats : MonoBehaviour {

	public Text FScore;//FinalScore;
	public Text FCategory;
	public Text MissionStatus;
	public Text NewRecord;

	// Use this for initialization
	void Start () {
		UpdateScores ();
		MissionFile Mission_status = MissionChek ();
		float ExpectedScore = PlayerPrefs.GetInt ("endofSet");
		float Score = PlayerPrefs.GetInt ("score");
		// Float division keeps a partial score's fraction: 45 of 50 gives 90. With endofSet 0 the
		// result is infinity or NaN rather than an exception.
		float Procent = Score / ExpectedScore * 100;
		Debug.Log ("Pros: " + Score / ExpectedScore + " " + Score + " " + ExpectedScore + " " + Procent.ToString ("#.##"));
		if (Mission_status != null) {
			if (Procent >= Mission_status.RequiermentProcentage) {
				MissionStatus.text = "Uppdrag avklarat!";
				MissionStatus.color = new Color (0, 1, 0);
				//update which level you are now on in missions
				int unlock = PlayerPrefs.GetInt ("Mission");
				// Only clearing the highest unlocked mission or a later one moves the stored level
				// forward. With Mission at 3, finishing mission 3 stores 4, while replaying
				// mission 2 leaves it at 3.
				if (StaticFunctions.MissionInProgress >= unlock) {
					PlayerPrefs.SetInt ("Mission", unlock + 1);
					StaticFunctions.MissionProgress = unlock+1;
				}
			} else {
				MissionStatus.text = "Uppdrag misslyckat!";
				MissionStatus.color = new Color (1, 0, 0);
			}
		} else {
			MissionStatus.text = string.Empty;
		}


		string RealCategory = StaticFunctions.GetCategory (true, -1); //Get Category

		// The "0.##" format drops trailing zeros.
		string FinalScore = "Antal rätt: "+ Score +"/"+ ExpectedScore+" (" + Procent.ToString ("0.##") + "%)";
		FScore.text = FinalScore;
		FCategory.text = RealCategory;
	
		// Counts every visit to this screen in UsageScore.
		try{
			int UseCount = PlayerPrefs.GetInt ("UsageScore");
			//Update usagecount
			PlayerPrefs.SetInt ("UsageScore", UseCount+1);
		}catch{
		}
	}
	MissionFile MissionChek(){
		// MissionInProgress 0 means no mission; an id missing from Missions_list also gives null,
		// which Start shows as an empty status.
		if (StaticFunctions.MissionInProgress != 0) {
			if (Missions.Missions_list.ContainsKey (StaticFunctions.MissionInProgress)) {
				return Missions.Missions_list [StaticFunctions.MissionInProgress];
			}
		}
		return null;
	}
	/// <summary>
	/// Update High Socres
	/// </summary>
	void UpdateScores(){
		// Types 20 to 29 never update a high score. The high score is kept under the category name
		// as its PlayerPrefs key, and a null name skips saving.
		if (PlayerPrefs.GetInt ("Type") < 20 || PlayerPrefs.GetInt ("Type") >= 30) {
			int HighScore = 0;
			string score_type = StaticFunctions.GetCategory (true, (PlayerPrefs.GetInt ("Type")));
			try {
				HighScore = PlayerPrefs.GetInt (StaticFunctions.GetCategory (true, (PlayerPrefs.GetInt ("Type"))));
			} catch {
			}
			Debug.Log ("Old Score: " + HighScore + score_type);
			if (PlayerPrefs.GetInt ("score") > HighScore) {
				try {
					if (score_type != null) {
						PlayerPrefs.SetInt (score_type, PlayerPrefs.GetInt ("score"));
						NewRecord.text = "Nytt rekord!";
					}
				} catch {
					Debug.Log("Error when saving score");

				}
			}
		}
	}
	/// <summary>
	/// Goes to menu.
	/// </summary>
	public void GoToMenu(){
		// Routes by Type: below 6 goes to TrafikreglarMenu, 6 to 13 to VagmarkenMenu and 20 to 29
		// to EgnaFrogorTest, all in scene 0. An active mission overrides Type, resets the question
		// prefs and loads scene 6. Other types, such as 14 to 19, fall back to TrafikreglarMenu.
		if (PlayerPrefs.GetInt ("Type") < 6 && StaticFunctions.MissionInProgress == 0) {
			StaticFunctions.Current_Menu = "TrafikreglarMenu";
			SceneManager.LoadScene (0);
		} else if (PlayerPrefs.GetInt ("Type") > 5 && PlayerPrefs.GetInt ("Type") < 14 && StaticFunctions.MissionInProgress == 0) {
			StaticFunctions.Current_Menu = "VagmarkenMenu";
			SceneManager.LoadScene (0);
		} else if (PlayerPrefs.GetInt ("Type") >= 20 && PlayerPrefs.GetInt ("Type") < 30 && StaticFunctions.MissionInProgress == 0) {
			StaticFunctions.Current_Menu = "EgnaFrogorTest";
			SceneManager.LoadScene (0);
		} else if (StaticFunctions.MissionInProgress != 0) {
			
			StaticFunctions.Current_Menu = "MainMenu";
			StaticFunctions.ResetQuestionEnginePrefs ();
			SceneManager.LoadScene (6);
		} else {
			StaticFunctions.Current_Menu = "TrafikreglarMenu";
			SceneManager.LoadScene (0);
		}

	}

	// Update is called once per frame
	void Update () {

	}
}
