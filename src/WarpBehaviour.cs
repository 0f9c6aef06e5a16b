/*
 * Teleports anything entering this trigger to the exit transform's position.
 */
using UnityEngine;

public class WarpBehaviour : MonoBehaviour
{
	public Transform exit;
	void OnTriggerEnter2D(Collider2D other) {
		other.transform.position = exit.position;
	}
}
