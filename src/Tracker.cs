using UnityEngine;

public class Tracker : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void LateUpdate () {
		// Set in LateUpdate so it runs after other Update moves: the height stays pinned at -250
		// and only yaw is kept.
		int fixHeight = -250;
		Vector3 pos = gameObject.transform.position;
		pos.y = fixHeight;
		gameObject.transform.position = pos;
		gameObject.transform.eulerAngles = new Vector3(0, gameObject.transform.eulerAngles.y, 0F);
	}
}
