/*
 * Menu button for one stage: shows a locked, completed or unlocked sprite, and on a touch inside
 * its collider loads that stage's scene if unlocked.
 */
using UnityEngine;

public class StageButton : MonoBehaviour
{
	public int stageIndex;
	public SpriteRenderer spriteRenderer;
	void Start () {
		// The scene index is the stage index plus 2, so stageIndex 2 maps to stages[0].
		Stage s = LevelManager.Instance.stages[stageIndex-2];
		spriteRenderer.sprite = s.locked? StageManager.instance.locked : s.completed? StageManager.instance.completed : StageManager.instance.unlocked;
	}

	// Update is called once per frame
	void Update ()
	{
		for(int i=0;i<Input.touches.Length;i++)
		{
			if(Input.touches[i].phase == TouchPhase.Began)
			{
				if(collider2D.OverlapPoint( Camera.main.ScreenToWorldPoint(Input.touches[i].position)))
				{
					if(!LevelManager.Instance.stages[stageIndex-2].locked){
					LevelManager.Instance.currentStage = stageIndex-2;
					Application.LoadLevel(stageIndex);
					}
                // Once a touch hits this button, later touches in the same frame are not checked.
                return;
				}
			}
		}
	}
}
