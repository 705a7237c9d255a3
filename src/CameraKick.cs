using UnityEngine;

public class CameraKick : MonoBehaviour {

	// The weapon held in front of the camera; GUI_Controller picks it up from the main camera.
	public GameObject weaponObj;
}
