/*
 * Sets every child sprite to opaque white with Change, or to alpha 123 of 255 with ChangeBack.
 */
using UnityEngine;

public class goods : MonoBehaviour {
	
	public string id;
	
	public void Change() {
		foreach(SpriteRenderer sprite in this.GetComponentsInChildren<SpriteRenderer>()) {
			sprite.color = new Color32(255,255,255,255);
		}
	}
	
	public void ChangeBack() {
		foreach(SpriteRenderer sprite in this.GetComponentsInChildren<SpriteRenderer>()) {
			sprite.color = new Color32(255,255,255,123);
		}
	}
	
}
