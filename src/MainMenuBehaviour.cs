using UnityEngine;

public class MainMenuBehaviour : MonoBehaviour
{
	
	// Update is called once per frame
	void Update ()
	{
		// Any touch goes to scene 1; Escape quits while held.
		if(Input.touches.Length > 0) {
			Application.LoadLevel(1);
		}
		if(Input.GetKey(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
