/*
 * Logs left clicks. Each press raycasts from the main camera up to 100 units and logs the name of
 * any object hit, and OnMouseDown logs the hit point.
 */
using UnityEngine.EventSystems;



using UnityEngine;



public class ClickImage : MonoBehaviour {



	// Use this for initialization

	void Start () {



	}



	// Update is called once per frame

	void Update () {

		if (Input.GetMouseButtonDown(0))

		{

			Debug.Log("Click");

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			RaycastHit hit;

			if (Physics.Raycast(ray, out hit, 100))

			{

				Debug.Log(hit.transform.gameObject.name);

			}



			// The last message is logged only when the pointer is not over a UI element.
			if (EventSystem.current.IsPointerOverGameObject())

				return;





			Debug.Log("just a left-click!");

		}

	}

	void  OnMouseDown()
	{
		RaycastHit hit;
		Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100);
		Debug.Log("RayTest: "+hit.point);
	}
}
