/*
 * Builds a column of sponsor entries when the scene starts: one SponsorTab copy per dictionary in
 * StaticFunctions.Sponsors, each a quarter of the screen height, stacked top to bottom under
 * Canvas_image. An entry's button opens that dictionary's URL, its child named Text shows the
 * Description, and its child named Logo takes the Loggos sprite chosen by ImgID. tillbakaTillMeny
 * loads the scene with build index 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class SponsorsList : MonoBehaviour {


	public GameObject Canvas_image;


	public GameObject SponsorTab;



	public Sprite[] Loggos;





	// Use this for initialization
	void Start () {
		BuildSponsorList ();
	}
	
	// Update is called once per frame
	void Update () {}





	void OpenPage(string url)
	{
		Debug.Log ("Oppen page: " + url);
		Application.OpenURL (url);
	}

	public void tillbakaTillMeny()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene (0);
	}


	void BuildSponsorList()
	{
		int CanvasHeight=Screen.height/2;
		int SponsorSize=Screen.height/4;
		Debug.Log ("SponsorSize: "+SponsorSize);
		// The container's height fits every entry, and it is moved down by half that height, up by
		// half the screen and down 20 more. With Screen.height 1000 and one sponsor, SponsorSize
		// is 250, the height is 250 and the shift is -125+500-20 = +355.
		Canvas_image.GetComponent<RectTransform>().sizeDelta=new Vector2(0, SponsorSize*StaticFunctions.Sponsors.Count);
		Canvas_image.GetComponent<Transform>().localPosition=new Vector3(Canvas_image.GetComponent<Transform>().localPosition.x, Canvas_image.GetComponent<Transform>().localPosition.y-SponsorSize*StaticFunctions.Sponsors.Count/2+CanvasHeight-20, Canvas_image.GetComponent<Transform>().localPosition.z);

		for (int i = 0; i < StaticFunctions.Sponsors.Count; i++)
		{
			GameObject newSponsor=Instantiate (SponsorTab);

			newSponsor.GetComponent<RectTransform>().sizeDelta=new Vector2(0, SponsorSize);
			// Entry i sits at (total/2 - size/2 + 20) - i*size, all in integer maths. With size
			// 250 and two sponsors that gives 145 and -105, one size apart from the top. SetParent
			// with false keeps this local position relative to Canvas_image.
			newSponsor.GetComponent<Transform>().localPosition=new Vector3(newSponsor.GetComponent<Transform>().localPosition.x, newSponsor.GetComponent<Transform>().localPosition.y+(SponsorSize*StaticFunctions.Sponsors.Count/2-SponsorSize/2+20)-i*SponsorSize, newSponsor.GetComponent<Transform>().localPosition.z);

			// This per-iteration copy gives each click handler its own dictionary. Capturing the
			// shared loop variable i would make every handler see its final value.
			Dictionary<string, string> sponsor=StaticFunctions.Sponsors[i];
			newSponsor.GetComponent<Transform>().GetComponent<Button> ().onClick.AddListener(() => {
				OpenPage(sponsor["URL"]);
			});

			for (int j = 0; j < newSponsor.GetComponent<Transform>().childCount; j++)
			{
				if (newSponsor.GetComponent<Transform>().GetChild(j).name=="Text") 
				{
					newSponsor.GetComponent<Transform>().GetChild (j).GetComponent<Text> ().text = StaticFunctions.Sponsors [i] ["Description"];
				}

				if (newSponsor.GetComponent<Transform>().GetChild(j).name=="Logo") 
				{
					int n;
					// An ImgID that is not an integer leaves the prefab's logo sprite unchanged.
					if (int.TryParse(sponsor["ImgID"], out n)) {
						newSponsor.GetComponent<Transform>().GetChild (j).GetComponent<Image> ().sprite = Loggos[n];
					}

				}
			}

			newSponsor.transform.SetParent (Canvas_image.transform, false);
		}
	}
}
