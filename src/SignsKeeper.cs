using UnityEngine;

/// <summary>
/// Holds the road-sign sprites per category, assigned in the inspector.
/// </summary>
public class SignsKeeper : MonoBehaviour {


	public Sprite[] lokaliseringsmarken;


	public Sprite[] anvisningsmarken;



	public Sprite[] förbudsmarken;



	public Sprite[] pabudsmarken;


	public Sprite[] tillagstavlor;



	public Sprite[] varningsmarken;


	public Sprite[] vajningsplikt;




	public Sprite[] vagmarkeringar;





	// Use this for initialization
	void Start () {
		// Needs at least two sprites in lokaliseringsmarken, otherwise this index throws.
		Debug.Log ("Name is:" + lokaliseringsmarken [1].name);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
