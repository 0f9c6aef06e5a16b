/*
 * After touches are held continuously for five seconds, disables this object's 2D collider for one
 * second; lifting every finger resets the timer to zero.
 */
using UnityEngine;
using System.Collections;

public class SliderBehaviour : MonoBehaviour
{
	bool holding;
	float timer;
	
	// Update is called once per frame
	void Update ()
	{
		if(holding && Input.touches.Length == 0) {
			holding = false;
			timer = 0;
		}
		if(!holding && Input.touches.Length > 0) {
			holding = true;
		}
		if(holding) {
			timer += Time.deltaTime;
		}
		// The timer restarts from zero here, so the tilt repeats every five seconds of holding.
		if(timer >= 5) {
			holding = false;
			timer = 0;
			StartCoroutine(Tilt());
		}
	}

	IEnumerator Tilt() {
		collider2D.enabled = false;
		yield return new WaitForSeconds(1);
		collider2D.enabled = true;
	}
}
