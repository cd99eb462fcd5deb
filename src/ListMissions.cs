using UnityEngine;

using UnityEngine.UI;

using UnityEngine.SceneManagement;



/// <summary>
/// Fills canvas_Stats with one row per mission from Missions.MinMision to Missions.MaxMission; a
/// mission up to the highest unlocked one can be started.
/// </summary>
public class ListMissions : MonoBehaviour {

	public GameObject canvas_Stats;

	public GameObject Mission_Prefab;



	// Use this for initialization

	void Start () {

		// The "Mission" pref is the highest unlocked mission, which Stats advances; a first visit
		// unlocks the lowest.
		if (!PlayerPrefs.HasKey ("Mission")) {
			PlayerPrefs.SetInt ("Mission", Missions.MinMision);
		}
		StaticFunctions.MissionProgress = PlayerPrefs.GetInt ("Mission");

		for (int i = Missions.MinMision; i <= Missions.MaxMission; i++) {

			GameObject row = Instantiate<GameObject> (Mission_Prefab);
			row.transform.SetParent (canvas_Stats.transform, false);
			row.name = "" + i;
			row.GetComponentInChildren<Text> ().text = i + ". " + Missions.Missions_list [i].Text;
			row.GetComponent<Button> ().interactable = i <= StaticFunctions.MissionProgress;

			// Copied into a local so each row starts its own mission rather than the loop variable.
			int mission = i;
			row.GetComponent<Button> ().onClick.AddListener (() => { StartMission (mission); });
		}

	}

	public void StartMission(int mission){

		StaticFunctions.MissionInProgress = mission;
		Missions.LoadeMissionSettings (Missions.Missions_list [mission]);
		SceneManager.LoadScene (1);

	}

	public void BackToMenu(){

		SceneManager.LoadScene(0);

	}

}
