/*
 * On click, shows the click sprite for 0.1 seconds, restores the normal sprite, then runs
 * OnClickAction.
 */
using UnityEngine;
using System.Collections;

public class UIChangeToggle : UIButton
{	
	protected override void OnClick ()
	{
		renderer.sprite = clickSprite;
		StartCoroutine(CheckSprite());
	}
	
	IEnumerator CheckSprite() {
		yield return new WaitForSeconds(0.1f);
		renderer.sprite = normalSprite;
		OnClickAction();
	}
}
