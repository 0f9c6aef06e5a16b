/*
 * Holds the three stage-button sprites, reachable through the instance assigned in Awake.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {

	public static StageManager instance;

	public Sprite locked;
	public Sprite unlocked;
	public Sprite completed;

	void Awake(){
		instance = this;
	}
}
