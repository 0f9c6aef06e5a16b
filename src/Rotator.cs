using UnityEngine;

public class Rotator : MonoBehaviour
{
	public float speed;
	
	// Update is called once per frame
	void Update ()
	{
		// speed is in degrees per second around the z axis.
		transform.eulerAngles += new Vector3(0, 0, speed*Time.deltaTime);
	}
}
