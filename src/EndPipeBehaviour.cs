/*
 * On trigger entry, removes the ball, marks the stage complete, then loads the next scene after
 * two seconds, or scene 0 at the last stage.
 */
using UnityEngine;
using System.Collections;

public class EndPipeBehaviour : MonoBehaviour
{
	void OnTriggerEnter2D (Collider2D other) {
		other.GetComponent<BallBehaviour>().WinningBall();
		LevelManager.Instance.CompleteStage();
		if(LevelManager.Instance.UnlockNextStage()) {
			StartCoroutine(GoToNext());
		}
		else {
			Application.LoadLevel(0);
		}
	}
	IEnumerator GoToNext(){
		yield return new WaitForSeconds(2);
		// Scene 0 also loads when no next build index exists.
		if(Application.levelCount>Application.loadedLevel+1){
			LevelManager.Instance.currentStage++;
			Application.LoadLevel(Application.loadedLevel+1);
		}
		else{
			Application.LoadLevel(0);
		}
	}
}
