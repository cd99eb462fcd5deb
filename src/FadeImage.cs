/*
 * Fades this object's UI Image in as black, then back out, and destroys the object once its alpha
 * drops to zero or below.
 */
using UnityEngine;



public class FadeImage : MonoBehaviour {



	int upp = 1;



	// Use this for initialization

	void Start () {



	}



	// Update is called once per frame

	void Update () {

		print (gameObject.name);

		if (upp == 1) {

			if (gameObject.GetComponent<UnityEngine.UI.Image> ().color.a < 0.9f) {

				// Each step closes a tenth of the gap to opaque: alpha 0 becomes 0.1, then 0.19,
				// and so on until it reaches 0.9.
				gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color (0, 0, 0, gameObject.GetComponent<UnityEngine.UI.Image> ().color.a+((1-gameObject.GetComponent<UnityEngine.UI.Image> ().color.a)*0.1f));

			} else {

				upp = 0;

			}

		} else {

			if (gameObject.GetComponent<UnityEngine.UI.Image> ().color.a > 0f) {

				// Fading out subtracts a tenth of (1 - alpha), so it starts slowly near 0.9 (a
				// step of 0.01) and speeds up as alpha falls.
				gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color (0, 0, 0, gameObject.GetComponent<UnityEngine.UI.Image> ().color.a-((1-gameObject.GetComponent<UnityEngine.UI.Image> ().color.a)*0.1f));

			} else {
				
				Destroy (gameObject);
			}

		}

	}
}
