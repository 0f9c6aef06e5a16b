using UnityEngine;

public class MyTestComponent : MonoBehaviour {
	public int awakeCallIndex;					//awake callback index of the game
	
	/// <summary>
	/// Reached through Game's Initialize message; awakeCallIndex must be below Game.awakeHandlers.
	/// </summary>
	private void Initialize() {
		//register the awake method to be handled
		Game.RegisterAwakeEvent(awakeCallIndex,MyCustomAwake);
	}
	
	//our awake callback
	private void MyCustomAwake() {
		Debug.Log(name);
	}
}
