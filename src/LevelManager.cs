/*
 * Process-wide stage progress: a lazily created singleton holding six stages, the first unlocked,
 * and the index of the stage being played.
 */
using UnityEngine;

[System.Serializable]
public class LevelManager
{
	private static LevelManager instance;

	public Stage[] stages;

	public int currentStage = 0;

	private LevelManager() {
		instance = this;
		stages = new Stage[6];
		stages[0] = new Stage();
		stages[0].locked = false;
		for(int i = 1; i < stages.Length; i++){
			stages[i] = new Stage();
		}
	}

	public static LevelManager Instance{
		get{
			if(instance==null){
				instance = new LevelManager();
			}
			return instance;
		}
	}

	public void CompleteStage() {
		stages[currentStage].completed = true;
	}
	public bool UnlockNextStage() {
		// At the last stage, index 5, nothing is unlocked and false is returned.
		if(currentStage+1 == stages.Length)	{
			return false;
		}
		stages[currentStage+1].locked = false;
		return true;
	}
}
