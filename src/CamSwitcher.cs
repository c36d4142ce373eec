/*
 * Enables one camera from the array at a time, cycling on C, and quits on Escape.
 */
using UnityEngine;

public class CamSwitcher : MonoBehaviour {
	
	public Camera[] cameras;
	public int currentCam;

	void Start ()
	{
		foreach (Camera c in cameras)
			c.enabled = false;
		
		cameras[currentCam].enabled = true;

        Cursor.visible = false;
	    Cursor.lockState = CursorLockMode.Locked;
	}

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.C))
		{
			cameras[currentCam].enabled = false;
			// Modulo wraps the index: with three cameras, 2 becomes 0.
			currentCam = (currentCam + 1)%cameras.Length;
			cameras[currentCam].enabled = true;
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
