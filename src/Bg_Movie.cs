/*
 * Plays a background animation by loading numbered textures from Resources/Experimental as sprites
 * onto BGplay's Image while StaticFunctions.AnimateBG is set. Start picks a random frame range
 * from EventL. When a run ends, the last frame is held for a countdown and then a new range is
 * picked.
 */
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;



public class Bg_Movie : MonoBehaviour {
	public GameObject BGplay;
	int imgStart = 16702;
	int imgEnd = 17432;


	int CurrentNum = 16702;
	/// <summary>
	/// Countdown between frame steps. After the first 5 frames it resets to updateInter, so a new
	/// sprite is shown on every 4th Update.
	/// </summary>
	int uppdate = 5;
	int updateInter = 3;
	int Delay=50;
	Sprite ShownSprite;
	List<Dictionary<string,int>> EventL = new List<Dictionary<string,int>>(){
		new Dictionary<string,int>(){{"imgStart",16702 },{"imgEnd",17432 }},
		new Dictionary<string,int>(){{"imgStart",22817},{"imgEnd",23217}}
    };

	// Use this for initialization
	void Start () {
		getEvent ();
	}

	public void getEvent(){
		Dictionary<string,int> EventSelected = EventL[ UnityEngine.Random.Range(0, EventL.Count)];
		imgStart = EventSelected["imgStart"];
		CurrentNum = imgStart;
		imgEnd = EventSelected["imgEnd"];
	}

	// Update is called once per frame
	void Update () {
		if (StaticFunctions.AnimateBG) {
			if (uppdate == 0) {
				uppdate = updateInter;
				Image background = BGplay.GetComponent<Image> ();
				background.sprite = GetSprite (CurrentNum);
				// Each frame's sprite is made for it alone, so the one it replaces is destroyed.
				if (ShownSprite != null) {
					Destroy (ShownSprite);
				}
				ShownSprite = background.sprite;
				// Frames advance by 5. Both ranges in EventL span multiples of 5 (730 and 400), so
				// CurrentNum lands exactly on imgEnd.
				if (CurrentNum < imgEnd) {
					CurrentNum = CurrentNum + 5;
				} else {
					if (Delay <= 0) {
						// Range(int,int) excludes its upper bound, so the next hold lasts 20 to
						// 199 ticks.
						Delay = UnityEngine.Random.Range (20, 200);
						getEvent ();
						CurrentNum = imgStart;
					} else {
						Delay--;
					}
				}
			} else {
				uppdate--;
			}
		}
	}

	Sprite GetSprite(int frameNumber){
		Texture2D texture = Resources.Load("Experimental/"+ frameNumber) as Texture2D;
		Sprite output = Sprite.Create(texture,new Rect(0,0,texture.width,texture.height),new Vector2(0,0),1);
		Resources.UnloadAsset (texture);
		return output;
	}
}
