using UnityEngine;

/// <summary>
/// Copies only the gun's yaw, so this object turns with the gun without pitching or rolling.
/// </summary>
public class RotateWithGun : MonoBehaviour {

	public GameObject gun;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float yAngle = gun.transform.eulerAngles.y;
		Vector3 angles = gameObject.transform.eulerAngles;
		angles.y = yAngle;
		gameObject.transform.eulerAngles = angles;
	}
}
