/*
 * Shows an on-screen panel of six buttons that show or hide named parts of a model and switch a
 * head bone between normal and double scale. Start looks up each part once by name and hides every
 * one it finds, including the bone. Each button handler returns right after its action, so each
 * OnGUI pass carries out at most one action.
 */
using UnityEngine;

public class Rehandle : MonoBehaviour {

	private GameObject Head1;
	private GameObject Head2;
	private GameObject Dress;
	private GameObject Woman;
	private GameObject Suit;
	private GameObject HeadBone;

	/// <summary>
	/// One flag for the head bone's zoom state, flipped on every call to ZoomComponent.
	/// </summary>
	private bool isZoom;

	void Start () {

		Head1 = FindGameObjectByNameAndHideIt ("tou1");
		Head2 = FindGameObjectByNameAndHideIt ("tou2");
		Dress = FindGameObjectByNameAndHideIt ("dress");
		Woman = FindGameObjectByNameAndHideIt ("woman");
		Suit = FindGameObjectByNameAndHideIt ("suit");
		HeadBone = FindGameObjectByNameAndHideIt ("Bone.017");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Awake() {
		
	}//Awake end

	void OnGUI(){
	
		// The buttons form a 3-by-2 grid of 100-by-50 rectangles at the top-left of the screen.
		if (GUI.Button (new Rect (0, 0, 100, 50), "显示/隐藏头1")) {

			ChangeState (Head1);
			return;
		}
		if (GUI.Button (new Rect(100, 0, 100, 50), "显示/隐藏头2")) {

			ChangeState (Head2);
			return;
		}

		if (GUI.Button (new Rect(200, 0, 100, 50), "放大/缩小头")) {

			ZoomComponent(HeadBone);
			return;
		}

		if (GUI.Button (new Rect(0, 50, 100, 50), "显示/隐藏西装")) {
			
			ChangeState (Suit);
			return;
		}
		if (GUI.Button (new Rect(100, 50, 100, 50), "显示/隐藏女装")) {
			
			ChangeState (Woman);
			return;
		}
		if (GUI.Button (new Rect(200, 50, 100, 50), "显示/隐藏裙子")) {
			
			ChangeState (Dress);
			return;
		}
	}


	private void ChangeState(GameObject go){
		// Flips the object's own active flag; a parent's state is not checked.
		if (go.activeSelf == false) {

			go.SetActive (true);

			return;
		}

		go.SetActive (false);


	}

	void ZoomComponent(GameObject go){
		if (isZoom == false) {

			// Sets the scale to a fixed value rather than multiplying it, so repeated presses
			// switch between 2 and 1.
			go.transform.localScale = new Vector3 (2f, 2f, 2f);

			isZoom = true;
			return;
		}

		go.transform.localScale = new Vector3 (1f, 1f, 1f);

		isZoom = false;
	}


	private GameObject FindGameObjectByName(string gameObjectName){
		
		// Only active objects are searched and the first name match wins, so a part that is
		// already hidden is not found again.
		GameObject[] goArr = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		for(int x = 0; x < goArr.Length; x++)
		{
			if(goArr[x].name.Equals(gameObjectName))
			{
				return goArr[x];
			}
		}
		return null;
	}

	private GameObject FindGameObjectByNameAndHideIt(string gameObjectName){

		GameObject go = FindGameObjectByName (gameObjectName);

		if (go != null) {

			go.SetActive (false);

		}
		return go;

	}
}
