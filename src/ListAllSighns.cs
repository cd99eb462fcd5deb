/*
 * Builds a scrolling list with one row per sprite in Sighns inside canvas_Stats. Each row is a
 * copy of Sighn_Prefab that shows the sprite and its name, and rows are stacked downward at a
 * tenth of the screen height. After the rows exist, a coroutine gives every name label the same
 * font size. BackToMenu returns to scene 0.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

using UnityEngine.Events;

using UnityEngine.EventSystems;

using UnityEngine.SceneManagement;



public class ListAllSighns : MonoBehaviour {

	public GameObject canvas_Stats;

	public GameObject Sighn_Prefab;

	public Sprite[] Sighns;





	// Use this for initialization

	void Start () {

		SpawnSighns ();


	}

	void SpawnSighns(){

		int Rows = Sighns.Length;

		float ImageHeight = Screen.height;

		List<Text> editText = new List<Text> ();

		for (int i = 0; i < Rows; i++) {

			GameObject row = Instantiate<GameObject>(Sighn_Prefab);
			// DeltaH and DeltaH_a are read only for the log line below.
			float DeltaH = row.GetComponent<RectTransform>().sizeDelta[1];
			row.transform.SetParent(canvas_Stats.transform,false);

			row.GetComponent<RectTransform>().sizeDelta = new Vector2(0,ImageHeight/10);
			float DeltaH_a = row.GetComponent<RectTransform>().sizeDelta[1];
			// Centres the stack on the parent. With 6 rows and a 1000-pixel screen, startH = 100*3
			// - 50 = 250, so row 0 moves up 250 and each later row sits 100 lower.
			float startH = (ImageHeight/10 * (Rows/2f))-(ImageHeight*0.05f);

			row.GetComponent<Transform> ().localPosition = new Vector3 (row.GetComponent<Transform> ().localPosition.x, row.GetComponent<Transform> ().localPosition.y+startH - (ImageHeight/10 * i), row.GetComponent<Transform> ().localPosition.z);

			for (int ii = 0; ii < row.GetComponent<Transform> ().childCount; ii++) {
				if (row.GetComponent<Transform> ().GetChild (ii).name == "Sighn") {
					row.GetComponent<Transform> ().GetChild (ii).GetComponent<Image> ().sprite = Sighns[i];
					} else if(row.GetComponent<Transform>().GetChild(ii).name == "Desk"){
					row.GetComponent<Transform>().GetChild(ii).GetComponent<Text>().text = Sighns[i].name;

					editText.Add( row.GetComponent<Transform>().GetChild(ii).GetComponent<Text>());
					// Rows whose sprite carries one of these category names get a reddish tint,
					// which sets them apart from the individual signs.
					if (Sighns [i].name == "Anvisningsmärken" || Sighns [i].name == "Förbudsmärken" || Sighns [i].name == "Lokaliseringsmärken" || Sighns [i].name == "Påbudsmärken" || Sighns [i].name == "Tilläggstavlor" || Sighns [i].name == "Varningsmärken" || Sighns [i].name == "Vägmarkeringar" || Sighns [i].name == "Väjningspliktsmärken") {
						row.GetComponent<Image> ().color = new Color (0.95f,0.5f,0.5f);
					}
					}

				}

			Debug.Log("DeltaH: "+DeltaH+"; Height:"+ImageHeight+"DeltaH_a: "+DeltaH_a);

		}
		Debug.Log("Delta_Canvas: "+canvas_Stats.GetComponent<RectTransform>().sizeDelta);
		Debug.Log ("Rows: " + Rows + "; " + ImageHeight);

		// Rows/10 is integer division. With 25 rows and a 1000-pixel screen the height is 2*1000 -
		// 500 = 1500.
		canvas_Stats.GetComponent<RectTransform>().sizeDelta = new Vector2(0, ImageHeight *(Rows/10) - ImageHeight/2);

		canvas_Stats.GetComponent<Transform> ().localPosition = new Vector3 (canvas_Stats.GetComponent<Transform> ().localPosition.x, canvas_Stats.GetComponent<Transform> ().localPosition.y+ImageHeight, canvas_Stats.GetComponent<Transform> ().localPosition.z);

		// Sizes are read in a coroutine after a short wait. This lets the labels be laid out
		// first, so fontSizeUsedForBestFit holds real values.
		StartCoroutine(TextSizeChek(editText));


	}

	// Update is called once per frame

	void Update () {



	}

	/// <summary>
	/// Finds the smallest best-fit size among the labels and sets fontSize and resizeTextMaxSize to
	/// it, so all labels match. MinSize starts at 10000 as a sentinel. An empty list changes
	/// nothing.
	/// </summary>
	public IEnumerator TextSizeChek(List<Text> editText){
		yield return new WaitForSeconds(0.01f);
		int sizeTS = 0;
		int MinSize = 10000;
		for (int i = 0; i < editText.Count; i++) {
			sizeTS = editText [i].cachedTextGenerator.fontSizeUsedForBestFit;
			if (sizeTS < MinSize) {
				MinSize = sizeTS;
			}
		}
		for (int i = 0; i < editText.Count; i++) {
			editText [i].fontSize = MinSize;
			editText [i].resizeTextMaxSize = MinSize;
		}
	}

	public void BackToMenu(){

		SceneManager.LoadScene(0);

	}

}
