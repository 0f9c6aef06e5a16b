/*
 * Each frame, finds which touches fall on which UI buttons and forwards them. Buttons are
 * collected once in Awake, so buttons created later are not tracked. For each button with an
 * enabled renderer, a world-space box is built from the transform position plus the collider's
 * center and size, and each touch is projected into the world and tested against it. The first
 * touch inside goes to OnHovering, otherwise the button gets OnIdle.
 */
using UnityEngine;
using Talvolor;

public class UICamera : MonoBehaviour {

	private UIButton[] buttons;
	private Bounds boundsHelper;
	private Vector3 boundsCenterHelper, boundsSizeHelper;

	private void Awake() {
		buttons = FindObjectsOfType<UIButton>();
	}

	// Every UI frame
	private void Update () {
		// With no touches the method returns before any OnIdle call, so an armed button stays
		// armed until a frame that has touches.
		if(buttons.Length == 0 || Input.touches.Length == 0)
			return;

		bool pressing = false;

		for(int i = 0; i<buttons.Length; i++) {
			pressing = false;

			if(!buttons[i].renderer.enabled)
				continue;

			boundsCenterHelper = buttons[i].transform.position + (Vector3)buttons[i].collider.center;
			boundsSizeHelper = buttons[i].collider.size;

			// Set the Bounds if they changed
			if(boundsHelper.center != boundsCenterHelper) boundsHelper.center = boundsCenterHelper;
			if(boundsHelper.size != boundsSizeHelper) boundsHelper.size = boundsSizeHelper;

			for(int j = 0; j<Input.touches.Length; j++) {
				Vector3 touchPosition = camera.ScreenToWorldPoint(Input.touches[j].position);
				// Setting the touch's depth to the button's own z makes the containment test
				// depend only on x and y.
				touchPosition.z = buttons[i].transform.position.z;
				
				if(boundsHelper.Contains(touchPosition)) {
					buttons[i].OnHovering(Input.touches[j]);
					pressing = true;
					// Only the first touch over a button is forwarded, so a second finger on the
					// same button is ignored that frame.
					break;
				}
			}

			if(pressing)
				continue;

			buttons[i].OnIdle();
			pressing = false;
		}
	}
}
