/*
 * Switches between two scene setups: background1 with poleList1 active, or background2 with
 * poleList2 active. Start picks the first setup, each new touch flips it, and Escape loads scene
 * 1.
 */
using UnityEngine;

public class ToggleChange : MonoBehaviour
{
	public SpriteRenderer backgroundManager;

	public Sprite background1;
	public Sprite background2;
	public GameObject[] poleList1;
	public GameObject[] poleList2;

	void Start(){
		for(int i=0;i<poleList1.Length;i++){
			poleList1[i].SetActive(true);
		}
		for(int j=0;j<poleList2.Length;j++){
			poleList2[j].SetActive(false);
		}
		backgroundManager.sprite = background1;
	}

	// Update is called once per frame
	void Update ()
	{
		// Each touch that begins this frame flips once, so two new touches in one frame cancel
		// out.
		for(int i=0;i<Input.touches.Length;i++){
			if(Input.touches[i].phase == TouchPhase.Began){
				OnClickAction();
			}
		}
		if(Input.GetKey(KeyCode.Escape)) {
			Application.LoadLevel(1);
		}
	}

	void OnClickAction(){
		// The current sprite decides the direction; any sprite other than background2 switches to
		// the second setup.
		if(backgroundManager.sprite == background2){
			for(int i=0;i<poleList1.Length;i++){
				poleList1[i].SetActive(true);
			}
			for(int j=0;j<poleList2.Length;j++){
				poleList2[j].SetActive(false);
			}
			backgroundManager.sprite = background1;
		}
		else{
			for(int i=0;i<poleList2.Length;i++){
				poleList2[i].SetActive(true);
			}
			for(int j=0;j<poleList1.Length;j++){
				poleList1[j].SetActive(false);
			}
			backgroundManager.sprite = background2;
		}
	}
}
