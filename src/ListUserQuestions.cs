/*
 * Shows the player's own questions stored in PlayerPrefs. "OwnQuestionIndex" holds ID$Type entries
 * joined by '£', and each question's text lives under "Question"+ID. SpawnQuestions groups the
 * entries by type 0 to 4. It lays out a blank top row, then one row per question with Edit and
 * Remove buttons, then blank filler rows up to at least 16 slots. Remove deletes both the stored
 * text and the index entry, then reloads scene 7. Edit and CreatQuestion pass an ID through
 * StaticFunctions.EditOwnQuestion and load scene 8.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

using UnityEngine.Events;

using UnityEngine.EventSystems;

using UnityEngine.SceneManagement;



public class ListUserQuestions : MonoBehaviour {

	public GameObject canvas_Stats;

	public GameObject Question_Prefab;

	public GameObject EmptyIm;



	// Use this for initialization

	void Start () {

		SpawnQuestions();


	}

	/// <summary>
	/// Rebuilds the index string from GetQuestionArray and skips every entry with this ID. Entries
	/// that GetQuestionArray dropped are also lost. Example: "3$0£5$2" with ID 3 gives "5$2£", then
	/// "5$2".
	/// </summary>
	void DeleteItemQuestionArray(int ID){

		string QuestionIndex = string.Empty;

		List<PlayerDefinedQuestionID> questionArray = GetQuestionArray ();

		for (int i = 0; i < questionArray.Count; i++) {

			if (questionArray[i].ID == ID) {

				Debug.Log ("removed item ID" + ID);

			} else {

				QuestionIndex = QuestionIndex + string.Empty + questionArray [i].ID + "$" + questionArray[i].Type + "£";

			}

		}

		if(QuestionIndex.Length>0){

			// Drops the trailing '£'. If every entry was removed, an empty string is stored.
			QuestionIndex = QuestionIndex.Remove(QuestionIndex.Length-1);

		}



		PlayerPrefs.SetString ("OwnQuestionIndex", QuestionIndex);

	}

	void SpawnQuestions(){


		List<PlayerDefinedQuestionID> listOfQuestions = GetQuestionArray ();

		// Two extra slots hold the blank top row and at least one blank bottom row. The total is
		// raised to 16 when fewer.
		int Rows = listOfQuestions.Count+2;
		int MIN_NumberOfRows = 16;

		if (Rows < MIN_NumberOfRows) {

			Rows = MIN_NumberOfRows;

		}

		float ImageHeight = Screen.height;

		List<PlayerDefinedQuestionID> T1List = new List<PlayerDefinedQuestionID> (); 

		List<PlayerDefinedQuestionID> T2List = new List<PlayerDefinedQuestionID> (); 

		List<PlayerDefinedQuestionID> T3List = new List<PlayerDefinedQuestionID> (); 

		List<PlayerDefinedQuestionID> T4List = new List<PlayerDefinedQuestionID> (); 

		List<PlayerDefinedQuestionID> T5List = new List<PlayerDefinedQuestionID> (); 



		List<List<PlayerDefinedQuestionID>> QuestionsByType = new List<List<PlayerDefinedQuestionID>> (){ 

			T1List

			,T2List

			,T3List

			,T4List

			,T5List

		};

		// Types above 4 match no branch. Such questions are counted in Rows but get no row.
		for (int i = 0; i < listOfQuestions.Count; i++) {

			if (listOfQuestions [i].Type == 0) {

				T1List.Add (listOfQuestions [i]);

			} else if (listOfQuestions [i].Type == 1) {

				T2List.Add (listOfQuestions [i]);

			} else if (listOfQuestions [i].Type == 2) {

				T3List.Add (listOfQuestions [i]);

			} else if (listOfQuestions [i].Type == 3) {

				T4List.Add (listOfQuestions [i]);

			} else if (listOfQuestions [i].Type == 4) {

				T5List.Add (listOfQuestions [i]);

			}

		}






		List<Text> editText = new List<Text> ();

		int rowIndex = 0;

		// Always true here. It places the blank top row in slot 0.
		if (rowIndex == 0) {

			GameObject row = Instantiate<GameObject> (EmptyIm);
			row.transform.SetParent (canvas_Stats.transform, false);
			Debug.Log ("AddedTopEmptyIm");
			row.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, ImageHeight / 10);
			// All rows share this formula. With Rows 16 and a 1000-pixel screen, startH = 100*8 -
			// 50 = 750, so slot k sits at 750 - 100k and slot 15 at -750.
			float startH = (ImageHeight / 10 * (Rows / 2f)) - (ImageHeight * 0.05f);

			row.GetComponent<Transform> ().localPosition = new Vector3 (row.GetComponent<Transform> ().localPosition.x, row.GetComponent<Transform> ().localPosition.y + startH - (ImageHeight/10 * rowIndex), row.GetComponent<Transform> ().localPosition.z);

			rowIndex++;
		}

		for (int i_main=0; i_main < QuestionsByType.Count; i_main++) {

			for (int i = 0; i < QuestionsByType[i_main].Count; i++) {

				GameObject row = Instantiate<GameObject> (Question_Prefab);
				row.transform.SetParent (canvas_Stats.transform, false);
				Debug.Log ("AddedObject");
				row.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, ImageHeight / 10);
				float startH = (ImageHeight / 10 * (Rows / 2f)) - (ImageHeight * 0.05f);

				row.GetComponent<Transform> ().localPosition = new Vector3 (row.GetComponent<Transform> ().localPosition.x, row.GetComponent<Transform> ().localPosition.y + startH - (ImageHeight/10 * rowIndex), row.GetComponent<Transform> ().localPosition.z);

				// The ID is copied to a local so each button's closure keeps this row's ID. The
				// loop variables i_main and i are shared across iterations and would hold their
				// final values by click time.
				int questionID = QuestionsByType[i_main][i].ID;

				for (int ii = 0; ii < row.GetComponent<Transform> ().childCount; ii++) {
					if (row.GetComponent<Transform> ().GetChild (ii).name == "QCategory") {
						row.GetComponent<Transform> ().GetChild (ii).GetComponent<Text> ().text = IDTranslator(QuestionsByType[i_main][i].Type);
					} else if (row.GetComponent<Transform> ().GetChild (ii).name == "Desk") {

						string key = "Question" + QuestionsByType [i_main] [i].ID;

						string storedQuestion = PlayerPrefs.GetString (key, string.Empty);

						// Expects each listed ID to have a stored value containing a '$'. The text
						// after the first '$' is shown. An empty or '$'-less value has no index 1.
						row.GetComponent<Transform> ().GetChild (ii).GetComponent<Text> ().text =  storedQuestion.Split('$')[1];

						editText.Add (row.GetComponent<Transform> ().GetChild (ii).GetComponent<Text> ());
					} else if (row.GetComponent<Transform> ().GetChild (ii).name == "Edit") {
						row.GetComponent<Transform> ().GetChild (ii).GetComponent<Button> ().onClick.AddListener(delegate { EditQuestion (questionID); });
					} else if (row.GetComponent<Transform> ().GetChild (ii).name == "Remove") {
						row.GetComponent<Transform> ().GetChild (ii).GetComponent<Button> ().onClick.AddListener(delegate { DeleteQuestion (questionID); });
					}

				}
				rowIndex++;


			}

		}

		// bottomRowAdded is false on the first check, so at least one blank row is added even when
		// the questions fill 16 or more slots. With 3 questions, rowIndex is 4 and blanks fill
		// slots 4 to 15. With 20 questions, one blank goes in slot 21.
		for (bool bottomRowAdded = false; rowIndex < MIN_NumberOfRows || !bottomRowAdded; rowIndex++,bottomRowAdded=true) {

			GameObject row = Instantiate<GameObject> (EmptyIm);
			row.transform.SetParent (canvas_Stats.transform, false);
			Debug.Log ("AddedEmptyIm");
			row.GetComponent<RectTransform> ().sizeDelta = new Vector2 (0, ImageHeight / 10);
			float startH = (ImageHeight / 10 * (Rows / 2f)) - (ImageHeight * 0.05f);

			row.GetComponent<Transform> ().localPosition = new Vector3 (row.GetComponent<Transform> ().localPosition.x, row.GetComponent<Transform> ().localPosition.y + startH - (ImageHeight/10 * rowIndex), row.GetComponent<Transform> ().localPosition.z);

		}

		// Rows/10 is integer division. With 16 rows and a 1000-pixel screen the height is 1*1000 -
		// 500 = 500.
		canvas_Stats.GetComponent<RectTransform>().sizeDelta = new Vector2(0, ImageHeight *(Rows/10) - ImageHeight/2);

		canvas_Stats.GetComponent<Transform> ().localPosition = new Vector3 (canvas_Stats.GetComponent<Transform> ().localPosition.x, canvas_Stats.GetComponent<Transform> ().localPosition.y+ImageHeight, canvas_Stats.GetComponent<Transform> ().localPosition.z);

		StartCoroutine(TextSizeChek(editText));


	}



	/// <summary>
	/// Removes the stored text, then the index entry, clears the StaticFunctions flag, and reloads
	/// scene 7 so the list is rebuilt without the removed row.
	/// </summary>
	void DeleteQuestion(int i){

		Debug.Log ("Delete!"+i);

		string key = "Question" + i;

		PlayerPrefs.DeleteKey (key);

		DeleteItemQuestionArray (i);

		StaticFunctions.LoadedNumberEachOfUserQuestions = false;

		SceneManager.LoadScene(7);

	}


	/// <summary>
	/// The ID travels through a static field, which keeps its value across the scene load.
	/// </summary>
	public void EditQuestion(int ID_Q){

		StaticFunctions.EditOwnQuestion = ID_Q;

		SceneManager.LoadScene(8);

	}


	/// <summary>
	/// Maps types 0 to 4 to category labels. Any other value falls back to the type-0 label.
	/// </summary>
	string IDTranslator(int id){

		if (id == 0) {
		
			return "Fordonet";
		
		} else if (id == 1) {
		
			return "Människan";
		
		} else if (id == 2) {
		
			return "Miljö & eco-drive";
		
		} else if (id == 3) {
		
			return "Regler & Signaler";
		
		} else if (id == 4) {
		
			return "Förrädiska situationer";
		
		}

		return "Fordonet";


	}

	/// <summary>
	/// Parses the index. For example, "3$0£5$2" gives (3,0) and (5,2). A failed TryParse sets its
	/// out value to 0, not -1, so the check only drops entries whose numbers parse as negative. An
	/// entry without '$' has no index 1.
	/// </summary>
	public List<PlayerDefinedQuestionID> GetQuestionArray(){

		string QuestionIndex = PlayerPrefs.GetString ("OwnQuestionIndex", string.Empty);

		List<PlayerDefinedQuestionID> listQ = new List<PlayerDefinedQuestionID> (); 

		if (QuestionIndex.Length > 0) {

			string[] entries = QuestionIndex.Split ('£');

			for (int i = 0; i < entries.Length; i++) {

				string[] idAndType = entries [i].Split ('$');

				int ID = -1;
				int.TryParse (idAndType [0], out ID);
				int Type = -1;
				int.TryParse (idAndType [1], out Type);

				if (ID > -1 && Type > -1) {

					listQ.Add (new PlayerDefinedQuestionID (ID, Type));

				}


			}

		}

		return listQ;

	}



	// Update is called once per frame

	void Update () {



	}

	/// <summary>
	/// Like the shared-size pass in the sign list, except that labels whose best fit is below 12
	/// keep their own size. With sizes 20, 14 and 9, the first two become 14 and the third is left
	/// alone. If no label reaches 12, nothing changes.
	/// </summary>
	public IEnumerator TextSizeChek(List<Text> editText){
		yield return new WaitForSeconds(0.01f);

		List<Text> resizedTexts = new List<Text> ();
		int sizeTS = 0;
		int MinSize = 10000;
		int MIN_MinSize = 12;
		for (int i = 0; i < editText.Count; i++) {
			sizeTS = editText [i].cachedTextGenerator.fontSizeUsedForBestFit;
			if(sizeTS<MinSize && sizeTS >=MIN_MinSize ){
				MinSize = sizeTS;
			}
			if(sizeTS >=MIN_MinSize ){
				resizedTexts.Add(editText [i]);
			}
		}
		for (int i = 0; i < resizedTexts.Count; i++) {
			resizedTexts [i].fontSize = MinSize;
			resizedTexts [i].resizeTextMaxSize = MinSize;
		}
	}

	public void BackToMenu(){

		SceneManager.LoadScene(0);

	}
	/// <summary>
	/// -1 is a value no stored ID takes, because GetQuestionArray keeps only IDs above -1.
	/// </summary>
	public void CreatQuestion(){
		StaticFunctions.EditOwnQuestion = -1;
		SceneManager.LoadScene(8);
	}
}
