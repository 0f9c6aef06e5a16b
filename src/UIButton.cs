/*
 * Tracks a press-and-release cycle on a sprite button driven by touches that UICamera routes to
 * it. A touch that begins over the button arms it, later frames of a touch still over it call
 * OnDrag, and the touch ending over it calls OnClick and then OnNormal. If no touch is over it,
 * OnIdle disarms it without a click, so releasing outside the button cancels the press.
 */
using UnityEngine;
using Talvolor;

public class UIButton : MonoBehaviour {

	public Sprite normalSprite;
	public Sprite clickSprite;

	[HideInInspector]
	public BoxCollider2D collider;
	protected SpriteRenderer renderer;

	private bool hasPressed;

	private void Awake() {
		renderer = GetComponent<SpriteRenderer>();
		collider = GetComponent<BoxCollider2D>();
	}

	public void OnHovering(Touch touch) {
		if(!hasPressed) {
			// Only a touch that starts over the button arms it, so a finger dragged onto the
			// button from elsewhere never clicks.
			if(touch.tapCount > 0 && touch.phase == TouchPhase.Began)
				hasPressed = true;
		} else {
			if(touch.phase != TouchPhase.Ended)
				OnDrag();
			else {
				hasPressed = false;
				OnClick();
				OnNormal();
			}
		}
	}

	public void OnIdle() {
		if(hasPressed) {
			hasPressed = false;
			OnNormal();
		}
	}
	
	protected virtual void OnNormal() { }
	protected virtual void OnClick() { }
	protected virtual void OnDrag() { }

	public virtual void OnClickAction() { }

	// Hier kommen die Zustände hin, die auch gehalten werden können (Kopieren -> ja, Einstellung -> geschlossen usw.)
	public virtual bool IsToggled() { return false; }
}
