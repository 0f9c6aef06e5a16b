using UnityEngine;

/// <summary>
/// Controls the ball and its shadow
/// </summary>
public class BallBehaviour : MonoBehaviour
{
	public Transform shadow;

	public GameObject debrisParticles;

	/// <summary>
	/// Removes the shadow too, since it is a separate object that would otherwise stay behind; no
	/// debris is spawned.
	/// </summary>
	public void WinningBall() {
		Destroy(shadow.gameObject);
		Destroy(gameObject);
	}

	public void DestroyBall() {
		// Debris is placed at z 0 and removed after 2 seconds.
		Destroy(Instantiate(debrisParticles,
		                    new Vector3(transform.position.x,transform.position.y,0),
		                    Quaternion.identity), 2);
		Destroy(shadow.gameObject);
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The shadow keeps its own z, so only its x and y follow the ball.
		shadow.position = new Vector3(transform.position.x, transform.position.y, shadow.position.z);
	}
}
