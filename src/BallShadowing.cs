using UnityEngine;


/// <summary>
/// Every Unity message method here has an empty body.
/// </summary>
public class BallShadowing : MonoBehaviour {

	void Awake(){
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {

	}
	
	void OnGUI(){
	}

	void OnBecameInvisible() {
	}

	void OnLevelWasLoaded(int level) {
	}

	void OnApplicationQuit(){
	}
}
