using UnityEngine;

public class StageMenuBehaviour : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
	{
		// Escape returns to scene 0.
		if(Input.GetKey(KeyCode.Escape)) {
			Application.LoadLevel(0);
		}
	}
}
