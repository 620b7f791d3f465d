/*
 * Moves and turns the main camera to a stored pose, either once at startup when activateOnStart is
 * set or each time this object's collider is clicked.
 */
using UnityEngine;

//Point camera to scene 
public class CameraSelector : MonoBehaviour {
	
	public Vector3 cameraPosition;
	public Vector3 cameraRotation;
	public bool activateOnStart;

	// Use this for initialization
	void Start () {		
		if (activateOnStart == true) {
			// Rotation is taken as Euler angles in degrees.
			Camera.main.transform.rotation = Quaternion.Euler(cameraRotation);
			Camera.main.transform.position = cameraPosition;
			
		}
	}

	void OnMouseDown () {	
		Camera.main.transform.rotation = Quaternion.Euler(cameraRotation);
		Camera.main.transform.position = cameraPosition;
		
	}
}
