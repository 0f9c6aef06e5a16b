/*
 * Fades two text meshes together, setting both alphas each frame to a value bouncing between 0 and
 * 1 at a rate set by speed.
 */
using UnityEngine;

public class UIFader : MonoBehaviour
{
	public float speed;
	public TextMesh text1;
	public TextMesh text2;

	float localTime;
	Color curr1;
	Color curr2;
	
	void Start ()
	{
		localTime = Time.time;
	}
	
	void Update ()
	{
		curr1 = text1.color;
		curr1.a = Mathf.PingPong (localTime*speed, 1.0f);
		text1.color = curr1;
		curr2 = text2.color;
		curr2.a = curr1.a;
		text2.color = curr2;
		localTime += Time.deltaTime;
	}
}
