using UnityEngine;



public class KeepSound : MonoBehaviour {



	// Use this for initialization

	void Start () {



	}



	// Update is called once per frame

	void Update () {



	}



	void Awake(){



		// Keeps this object, and any audio on it, alive when a new scene loads.
		DontDestroyOnLoad(transform.gameObject);



	}



}
