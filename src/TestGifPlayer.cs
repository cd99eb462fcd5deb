/*
 * Cycles randomly chosen GIFs on an AnimatedGifPlayer with fades, driven by a per-Update counter
 * while the ABG PlayerPrefs value is 1. Each cycle fades the RawImage in over Frames 6 to 10 and
 * out just before Time_loop_end. It then picks a new file, hides the image, subscribes GifRedy to
 * OnReady and calls Init one Update later. GifRedy restarts the counter and turns AutoPlay on, and
 * switching ABG away from 1 pauses playback. Timing counts Updates, not seconds, so it scales with
 * frame rate.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using OldMoatGames;

public class TestGifPlayer : MonoBehaviour {
	AnimatedGifPlayer AnimatedGifPlayer;
	List<string> EventL = new List<string>(){"p1_Giffed.gif","p2_Giffed.gif"};
	/// <summary>
	/// Updates counted since the current GIF became ready; checks use exact equality, so each fade
	/// step fires once per cycle.
	/// </summary>
	int Frame = 20;
	int Time_loop = 1;//Time_loop -> 0 play for nothing, else 1 or higer
	/// <summary>
	/// Holds the last ABG value read; starting at 5 makes the first read count as a change unless
	/// the stored value is 5.
	/// </summary>
	int ABG_old = 5;//Playmode Normal 0, easy = 1; or use it as a focus mode in the futur....
	int Time_loop_end = 1200;
	int EnableFrameAColor = 10;
	/// <summary>
	/// Gate for Update: the body runs while this is above 100. An exception resets it to 0, which
	/// pauses the logic for about 101 Updates before it retries.
	/// </summary>
	int FrameDebug = 101;
	// Use this for initialization
	void Awake () {
		AnimatedGifPlayer = GetComponent<AnimatedGifPlayer>();
		AnimatedGifPlayer.StopAllCoroutines ();
		// A file name already set on the component is kept; otherwise one entry of EventL is
		// chosen.
		if (AnimatedGifPlayer.FileName == null) {
			int ranIndex = Random.Range (0, EventL.Count);
			AnimatedGifPlayer.FileName = EventL [ranIndex];
		}
	}
	public void GifRedy(){
		// Time_loop stays 1 in this class, so every cycle after a GifRedy call lasts 900 Updates;
		// before that the end is the initial 1200.
		if (Time_loop == 0) {
			Time_loop_end = 1200;
		} else {
			Time_loop_end = 900;
		}
		Frame = 0;
		AnimatedGifPlayer.AutoPlay = true;
	}

	// Update is called once per frame
	void Update () {
		if (FrameDebug > 100) {
			try{
				int ABG_local = PlayerPrefs.GetInt ("ABG");
				bool state_changed = false;
				if (ABG_old != ABG_local) {
					ABG_old = ABG_local;
					state_changed = true;
				}
				if (ABG_local == 1) { //If Active then
					Frame++;
					if (state_changed) {
						// On switching on, Frame jumps 100 Updates before the end so a new GIF
						// loads soon. With Time_loop_end 1200, Frame becomes 1100 and the swap
						// happens 100 Updates later.
						Frame = (Time_loop_end - 100);
					}
					// The fade-in steps alpha from 0.2 to 1.0 over Frames 6 to 10 and keeps the
					// colour channels.
					if (Frame == EnableFrameAColor-4) {
						GetComponent<RawImage> ().color = new Color (GetComponent<RawImage> ().color.r, GetComponent<RawImage> ().color.g, GetComponent<RawImage> ().color.b, 0.2f);
					}
					if (Frame == EnableFrameAColor-3) {
						GetComponent<RawImage> ().color = new Color (GetComponent<RawImage> ().color.r, GetComponent<RawImage> ().color.g, GetComponent<RawImage> ().color.b, 0.4f);
					}
					if (Frame == EnableFrameAColor-2) {
						GetComponent<RawImage> ().color = new Color (GetComponent<RawImage> ().color.r, GetComponent<RawImage> ().color.g, GetComponent<RawImage> ().color.b, 0.6f);
					}
					if (Frame == EnableFrameAColor-1) {
						GetComponent<RawImage> ().color = new Color (GetComponent<RawImage> ().color.r, GetComponent<RawImage> ().color.g, GetComponent<RawImage> ().color.b, 0.8f);
					}
					if (Frame == EnableFrameAColor) {
						GetComponent<RawImage> ().color = new Color (GetComponent<RawImage> ().color.r, GetComponent<RawImage> ().color.g, GetComponent<RawImage> ().color.b, 1.0f);
					}
					if (Frame == (Time_loop_end-4)) {
						GetComponent<RawImage> ().color = new Color (GetComponent<RawImage> ().color.r, GetComponent<RawImage> ().color.g, GetComponent<RawImage> ().color.b, 0.8f);
					}
					if (Frame == (Time_loop_end-3)) {
						GetComponent<RawImage> ().color = new Color (GetComponent<RawImage> ().color.r, GetComponent<RawImage> ().color.g, GetComponent<RawImage> ().color.b, 0.6f);
					}
					if (Frame == (Time_loop_end-2)) {
						GetComponent<RawImage> ().color = new Color (GetComponent<RawImage> ().color.r, GetComponent<RawImage> ().color.g, GetComponent<RawImage> ().color.b, 0.4f);
					}
					if (Frame == (Time_loop_end-1)) {
						GetComponent<RawImage> ().color = new Color (GetComponent<RawImage> ().color.r, GetComponent<RawImage> ().color.g, GetComponent<RawImage> ().color.b, 0.2f);
					}
					// End of cycle: the image is hidden at alpha 0 with AutoPlay off before the
					// new file is initialised on the next Update.
					if (Frame == Time_loop_end) {
						int ranIndex = Random.Range (0, EventL.Count);
						AnimatedGifPlayer.FileName = EventL [ranIndex];
						GetComponent<RawImage> ().color = new Color (GetComponent<RawImage> ().color.r, GetComponent<RawImage> ().color.g, GetComponent<RawImage> ().color.b, 0);
						AnimatedGifPlayer.AutoPlay = false;
						// Subscribed once: the handler of an earlier cycle is taken off first.
						AnimatedGifPlayer.OnReady -= GifRedy;
						AnimatedGifPlayer.OnReady += GifRedy;
						Debug.Log ("TimeScale : " + AnimatedGifPlayer.TimeScale + AnimatedGifPlayer.FileName);
					}
					// After Init, Frame keeps rising and matches no step until GifRedy resets it
					// to 0.
					if (Frame == (Time_loop_end + 1)) {
						AnimatedGifPlayer.Init ();

					}
				} else if (state_changed) {
					AnimatedGifPlayer.AutoPlay = false;
					AnimatedGifPlayer.Pause ();
				}
			}catch{
				FrameDebug = 0;
			}
		}else{
			FrameDebug += 1;
		}
	}
}
