/*
 * Sends a color's hue out as a drag point's x, and a drag's x back up through the parent as the
 * hue.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ColorHuePicker : MonoBehaviour {

	void SetColor(HSBColor color) {
		SendMessage("SetDragPoint", new Vector3(color.h, 0, 0));
	}

	void OnDrag(Vector3 point) {
		transform.parent.BroadcastMessage("SetHue", point.x);
	}
}
