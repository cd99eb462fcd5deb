/*
 * Builds a scrollable board of past exam results from which the player can restart practice in a
 * weak category. On Start, LoadeStatistics reads the saved records, resizes Canvas_image for their
 * count and calls SpawStats once per record. SpawStats clones the Stats prefab and places it by
 * index. It fills the clone's Date, Score and three button children from GetStatsInfo, which picks
 * the three categories with the most points. A button click passes a category number to
 * StartAcordinglyToCategory, whose matching starter writes quiz settings into PlayerPrefs, plays a
 * sound and loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class StatisticsScrean : MonoBehaviour {

	/// <summary>
	/// Prefab cloned once per saved record; SpawStats fills only children named Date, practice,
	/// Score, b1, b2 and b3.
	/// </summary>
	public GameObject Stats;
	public GameObject canvas;
	public GameObject Canvas_image;
	private float fotterSize = 30;

	void Start () {
		LoadeStatistics ();
		
	}
	/// <summary>
	/// Gets the stats info.
	/// </summary>
	/// <returns>The stats info.</returns>
	/// <param name="record">One saved exam record.</param>
	Dictionary<int,string> GetStatsInfo(string record){
		// A record needs at least 18 '|'-separated fields: indexes 0 to 15 are 'category
		// number:points' pairs, 16 is the date and 17 the score, and fewer fields throw
		// IndexOutOfRangeException here.
		string[] fields = record.Split ('|');
		string date = fields [16];
		string score = fields [17];
		List<string> categoryErrors = new List<string> ();
		for (int category  = 0; category <= 15; category++) {
			categoryErrors.Add (fields [category]);
		}
		int shownCount = 3; //how big list of stats you want to see.
		// The loop below fills keys 1 to 3 with the top categories; keys 4 and 5 hold the date and
		// score that SpawStats reads.
		Dictionary<int ,string> Result = new Dictionary<int, string> () { { 1, null}, {2,null},{3,null},{4,date},{5,score}};
		// Selection by repeated maximum: each pass takes the entry with the most points and
		// removes it, so the next pass finds the runner-up. With pairs 3:5, 7:2, 1:5, pass 1 takes
		// 3:5, because the later 1:5 only ties and the test is strictly greater. Pass 2 takes 1:5
		// and pass 3 takes 7:2.
		for(int ii = 1; ii <= shownCount; ii++){
			int best_number = -1;
			int best_point = -1;
			int remove_pointer = -1;
			for (int iii = 0; iii < categoryErrors.Count; iii++) {
				string[] pair = categoryErrors [iii].Split (':');
				int point = 0;
				int number = 0;
				// Only an entry whose two parts both parse as integers can be picked.
				if(int.TryParse(pair[0],out number) && int.TryParse(pair[1],out point)){
					if (point > best_point) {
						best_point = point;
						best_number = number;
						remove_pointer = iii;
					}
				}
			}
			// Stored as 'name:points:number'; SpawStats splits it to build the button label and
			// the click handler's category.
			Result[ii] = StaticFunctions.GetCategory (true, best_number) +":"+ best_point+":"+best_number;
			categoryErrors.RemoveAt (remove_pointer);
		}
		return Result;
	}
	/// <summary>
	/// Spaws Statics Info until next line.
	/// </summary>
	/// <param name="StatsString">Stats string.</param>
	/// <param name="totalNumberOfStats">Total number of stats.</param>
	/// <param name="possition">Possition.</param>
	void SpawStats(string StatsString, int totalNumberOfStats, int possition){
		GameObject Stats_local = Instantiate(this.Stats);
		// Passing false for worldPositionStays keeps the prefab's local layout under Canvas_image.
		Stats_local.transform.SetParent (Canvas_image.transform, false);
		int Size = Screen.height;
		int hight = Size/2;
		Stats_local.GetComponent<RectTransform> ().sizeDelta = new Vector2(0,hight);

		// Each card is half the screen tall and moves up one card height per index. It then moves
		// down a quarter of the screen for each record beyond two, and a further tenth of the
		// screen. Example with Screen.height 1000, four records and possition 1: hight is 500 and
		// GetMod(2,4) is 2, so y changes by 500 - 2*250 - 100 = -100.
		Stats_local.GetComponent<Transform> ().localPosition = new Vector3(Stats_local.GetComponent<Transform>().localPosition.x,Stats_local.GetComponent<Transform>().localPosition.y + hight*possition - GetMod(2, totalNumberOfStats)*(hight/2) - Size/10 ,Stats_local.GetComponent<Transform>().localPosition.z);
		Dictionary<int,string> hightestCategories = GetStatsInfo (StatsString);
		// Counts buttons hidden for zero points; when all three are hidden, the practice label
		// shows a success message.
		int emptycount = 0;
		Text practiceText = null;
		// Children are matched by exact name, so a renamed child in the prefab is left unfilled.
		for (int i = 0; i < Stats_local.GetComponent<Transform> ().childCount; i++) {
			if (Stats_local.GetComponent<Transform> ().GetChild (i).name == "Date") {
				Stats_local.GetComponent<Transform> ().GetChild (i).GetComponent<Text> ().text = "Date: " + hightestCategories[4];
			} else if (Stats_local.GetComponent<Transform> ().GetChild (i).name == "practice") {
				practiceText = Stats_local.GetComponent<Transform> ().GetChild (i).GetComponent<Text> ();
			} else if (Stats_local.GetComponent<Transform> ().GetChild (i).name == "Score") {
				Stats_local.GetComponent<Transform> ().GetChild (i).GetComponent<Text> ().text = "Score: " + hightestCategories[5];
			} else if (Stats_local.GetComponent<Transform> ().GetChild (i).name == "b1") {
				try{ 
					string[] result = hightestCategories[1].Split (':');
					Stats_local.GetComponent<Transform> ().GetChild (i).GetComponent<Button> ().GetComponentInChildren<Text> ().text = result[0] + ", antal fel: "+result[1];
					// The lambda captures this branch's own result array, so each button starts
					// the quiz for its own category number, result[2].
					Stats_local.GetComponent<Transform> ().GetChild (i).GetComponent<Button> ().onClick.AddListener (() => { StartAcordinglyToCategory (result [2]); });
					if (result [1] == "0") {
						Stats_local.GetComponent<Transform> ().GetChild (i).gameObject.SetActive (false);
						emptycount++;
					}
				}
				catch{
					Stats_local.GetComponent<Transform> ().GetChild (i).GetComponent<GameObject> ().SetActive (false);
				}
			} 
			else if (Stats_local.GetComponent<Transform> ().GetChild (i).name == "b2") {
				try{ 
					string[] result = hightestCategories[2].Split (':');
					Stats_local.GetComponent<Transform> ().GetChild (i).GetComponent<Button> ().GetComponentInChildren<Text> ().text = result[0] + ", antal fel: "+result[1];
					Stats_local.GetComponent<Transform> ().GetChild (i).GetComponent<Button> ().onClick.AddListener (() => { StartAcordinglyToCategory (result [2]); });
					if (result [1] == "0") {
						Stats_local.GetComponent<Transform> ().GetChild (i).gameObject.SetActive (false);
						emptycount++;
					}
				}
				catch{
					Stats_local.GetComponent<Transform> ().GetChild (i).GetComponent<GameObject> ().SetActive (false);
				}
			} 
			else if (Stats_local.GetComponent<Transform> ().GetChild (i).name == "b3") {
				try{ 
					string[] result = hightestCategories[3].Split (':');
					Stats_local.GetComponent<Transform> ().GetChild (i).GetComponent<Button> ().GetComponentInChildren<Text> ().text = result[0] + ", antal fel: "+result[1];
					Stats_local.GetComponent<Transform> ().GetChild (i).GetComponent<Button> ().onClick.AddListener (() => { StartAcordinglyToCategory (result [2]); });
					if (result [1] == "0") {
						Stats_local.GetComponent<Transform> ().GetChild (i).gameObject.SetActive (false);
						emptycount++;
					}
				}
				catch{
					Stats_local.GetComponent<Transform> ().GetChild (i).GetComponent<GameObject> ().SetActive (false);
				}
			} 
		}
		// Reached only when b1, b2 and b3 were all hidden; if no child is named practice,
		// practiceText stays null and the catch skips the message.
		if (emptycount >= 3) {
			try{
				practiceText.text = "full pott!";
				practiceText.color = new Color (0, 0.7f, 0.1f);
			}catch{
			}
		}

	}
	/// <summary>
	/// Gets the mod.
	/// </summary>
	/// <returns>The mod.</returns>
	/// <param name="num">Number of lines we want to see.</param>
	/// <param name="comp">How long the list is.</param>
	private int GetMod(int num, int comp){
		// Returns how far comp exceeds num, floored at zero: GetMod(2,5) is 3, while GetMod(2,2)
		// and GetMod(2,1) are 0. Both callers pass num 2, so the first two records add no extra
		// height or offset.
		if (comp-num > 0) {
			return (comp-num);	
		} 
		return 0;
	}
	/// <summary>
	/// Loades the statistics.
	/// </summary>
	void LoadeStatistics(){
		
		string[] records = null;
		//Load Statistics from PlayerPrefs
		records = StaticFunctions.GetStatistics ();
		//Enlargen Board
		if(records != null){ 

			Debug.Log ("Delta: " + Canvas_image.GetComponent<RectTransform> ().sizeDelta);
			// The height is set outright rather than added to, so it does not build up across
			// calls. The next line subtracts half a screen per record beyond two: with
			// Screen.height 1000 and five records, the result is -2000 - 500*3 = -3500.
			Canvas_image.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, Screen.height * -2);
			Debug.Log ("Delta: " + Canvas_image.GetComponent<RectTransform> ().sizeDelta);
			Canvas_image.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, Canvas_image.GetComponent<RectTransform> ().sizeDelta.y - (Screen.height/2)*GetMod (2, records.Length));
			Debug.Log ("Delta: " + Canvas_image.GetComponent<RectTransform> ().sizeDelta);
		}
		//Spawn Statistics onto Board
		if (records != null) {
			for (int i = 0; i < records.Length; i++) {
				SpawStats (records [i], records.Length, i);
			}
		}

	}
	/// <summary>
	/// Go to Main Screan
	/// </summary>
	public void GoToMenu()
	{
		SceneManager.LoadScene (0);
	}
	/// <summary>
	/// Multiple starts to all categories
	/// </summary>
	/// <param name="Cate">Category</param>
	public void StartAcordinglyToCategory(string Cate){
		// Only the strings "1" to "13" start a quiz; any other value returns without doing
		// anything.
		if (Cate == "1") {
			StartHumanQuestions ();
			return;
		}
		if (Cate == "2") {
			StartCarQuestions ();
			return;
		}
		if (Cate == "3") {
			ReglerochSignaler ();
			return;
		}
		if (Cate == "4") {
			Svoraforholanden ();
			return;
		}
		if (Cate == "5") {
			StartEcoDriveQuestions ();
			return;
		}
		if (Cate == "6") {
			StartLokaliseringsmarken ();
			return;
		}
		if (Cate == "7") {
			StartAnvisningsmarken ();
			return;
		}
		if (Cate == "8") {
			StartForbudsmarken ();
			return;
		}
		if (Cate == "9") {
			StartPabudsmarken ();
			return;
		}
		if (Cate == "10") {
			StartTillagstavlor ();
			return;
		}
		if (Cate == "11") {
			StartVarningsmarken ();
			return;
		}
		if (Cate == "12") {
			StartVajningspliktsmarken ();
			return;
		}
		if (Cate == "13") {
			StartVagmarkeringar ();
			return;
		}
	}

	/// <summary>
	/// Each starter below differs only in its type number. It stores Type, restarts at question 1,
	/// sets QuestionToUse to -1, endofSet to that set's question count and Correct to 1. It then
	/// plays the menu sound and loads scene 1 after all prefs are written.
	/// </summary>
	public void StartHumanQuestions()
	{
		PlayerPrefs.SetInt ("Type",1);
		PlayerPrefs.SetInt ("QuestionNumber", 1);
		PlayerPrefs.SetInt ("QuestionToUse", -1);
		PlayerPrefs.SetInt ("endofSet", StaticFunctions.GetNumberOfQuestionInSet(1));
		PlayerPrefs.SetInt ("Correct", 1);
		PlayMenuSound ();
		startGame ();
	}
	public void StartCarQuestions()
	{
		PlayerPrefs.SetInt ("Type",2);
		PlayerPrefs.SetInt ("QuestionNumber", 1);
		PlayerPrefs.SetInt ("QuestionToUse", -1);
		PlayerPrefs.SetInt ("endofSet", StaticFunctions.GetNumberOfQuestionInSet(2));
		PlayerPrefs.SetInt ("Correct", 1);
		PlayMenuSound ();
		startGame ();
	}

	public void ReglerochSignaler(){
		PlayerPrefs.SetInt ("Type",3);
		PlayerPrefs.SetInt ("QuestionNumber", 1);
		PlayerPrefs.SetInt ("QuestionToUse", -1);
		PlayerPrefs.SetInt ("endofSet", StaticFunctions.GetNumberOfQuestionInSet(3));
		PlayerPrefs.SetInt ("Correct", 1);
		PlayMenuSound ();
		startGame ();

	}
	public void Svoraforholanden(){
		PlayerPrefs.SetInt ("Type",4);
		PlayerPrefs.SetInt ("QuestionNumber", 1);
		PlayerPrefs.SetInt ("QuestionToUse", -1);
		PlayerPrefs.SetInt ("endofSet", StaticFunctions.GetNumberOfQuestionInSet(4));
		PlayerPrefs.SetInt ("Correct", 1);
		PlayMenuSound ();
		startGame ();
	}
	public void StartEcoDriveQuestions()
	{
		PlayerPrefs.SetInt ("Type",5);
		PlayerPrefs.SetInt ("QuestionNumber", 1);
		PlayerPrefs.SetInt ("QuestionToUse", -1);
		PlayerPrefs.SetInt ("endofSet", StaticFunctions.GetNumberOfQuestionInSet(5));
		PlayerPrefs.SetInt ("Correct", 1);
		PlayMenuSound ();
		startGame ();
	}
	public void StartLokaliseringsmarken()
	{
		PlayerPrefs.SetInt ("Type",6);
		PlayerPrefs.SetInt ("QuestionNumber", 1);
		PlayerPrefs.SetInt ("QuestionToUse", -1);
		PlayerPrefs.SetInt ("endofSet", StaticFunctions.GetNumberOfQuestionInSet(6));
		PlayerPrefs.SetInt ("Correct", 1);
		PlayMenuSound ();
		startGame ();
	}
	public void StartAnvisningsmarken()
	{
		PlayerPrefs.SetInt ("Type",7);
		PlayerPrefs.SetInt ("QuestionNumber", 1);
		PlayerPrefs.SetInt ("QuestionToUse", -1);
		PlayerPrefs.SetInt ("endofSet", StaticFunctions.GetNumberOfQuestionInSet(7));
		PlayerPrefs.SetInt ("Correct", 1);
		PlayMenuSound ();
		startGame ();
	}
	public void StartForbudsmarken()
	{
		PlayerPrefs.SetInt ("Type",8);
		PlayerPrefs.SetInt ("QuestionNumber", 1);
		PlayerPrefs.SetInt ("QuestionToUse", -1);
		PlayerPrefs.SetInt ("endofSet", StaticFunctions.GetNumberOfQuestionInSet(8));
		PlayerPrefs.SetInt ("Correct", 1);
		PlayMenuSound ();
		startGame ();
	}
	public void StartPabudsmarken()
	{
		PlayerPrefs.SetInt ("Type",9);
		PlayerPrefs.SetInt ("QuestionNumber", 1);
		PlayerPrefs.SetInt ("QuestionToUse", -1);
		PlayerPrefs.SetInt ("endofSet", StaticFunctions.GetNumberOfQuestionInSet(9));
		PlayerPrefs.SetInt ("Correct", 1);
		PlayMenuSound ();
		startGame ();
	}
	public void StartTillagstavlor()
	{
		PlayerPrefs.SetInt ("Type",10);
		PlayerPrefs.SetInt ("QuestionNumber", 1);
		PlayerPrefs.SetInt ("QuestionToUse", -1);
		PlayerPrefs.SetInt ("endofSet", StaticFunctions.GetNumberOfQuestionInSet(10));
		PlayerPrefs.SetInt ("Correct", 1);
		PlayMenuSound ();
		startGame ();
	}
	public void StartVarningsmarken()
	{
		PlayerPrefs.SetInt ("Type",11);
		PlayerPrefs.SetInt ("QuestionNumber", 1);
		PlayerPrefs.SetInt ("QuestionToUse", -1);
		PlayerPrefs.SetInt ("endofSet", StaticFunctions.GetNumberOfQuestionInSet(11));
		PlayerPrefs.SetInt ("Correct", 1);
		PlayMenuSound ();
		startGame ();
	}
	public void StartVajningspliktsmarken()
	{
		PlayerPrefs.SetInt ("Type",12);
		PlayerPrefs.SetInt ("QuestionNumber", 1);
		PlayerPrefs.SetInt ("QuestionToUse", -1);
		PlayerPrefs.SetInt ("endofSet", StaticFunctions.GetNumberOfQuestionInSet(12));
		PlayerPrefs.SetInt ("Correct", 1);
		PlayMenuSound ();
		startGame ();
	}
	public void StartVagmarkeringar()
	{
		PlayerPrefs.SetInt ("Type",13);
		PlayerPrefs.SetInt ("QuestionNumber", 1);
		PlayerPrefs.SetInt ("QuestionToUse", -1);
		PlayerPrefs.SetInt ("endofSet", StaticFunctions.GetNumberOfQuestionInSet(13));
		PlayerPrefs.SetInt ("Correct", 1);
		PlayMenuSound ();
		startGame ();
	}
	/// <summary>
	/// Plays the sound with id 2 at half volume.
	/// </summary>
	void PlayMenuSound(){
		StaticFunctions.PlaySound (StaticFunctions.GetSoundAtID (2), 0.5f);
	}
	/// <summary>
	/// Starts the game.
	/// </summary>
	public void startGame()
	{
		SceneManager.LoadScene (1);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
