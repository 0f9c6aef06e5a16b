/*
 * Any collision destroys the colliding ball with debris, then reloads the current scene after half
 * a second.
 */
using UnityEngine;
using System.Collections;

public class SpikesBehaviour : MonoBehaviour
{
	void OnCollisionEnter2D (Collision2D collision) {
		collision.gameObject.GetComponent<BallBehaviour>().DestroyBall();
		StartCoroutine(Restart());
	}
	IEnumerator Restart(){
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(Application.loadedLevel);
	}
}
