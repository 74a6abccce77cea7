/*
 * Visible tracks whether any camera currently renders this object, through Unity's visibility
 * callbacks.
 */
using UnityEngine;

public class VisibleCharacter : MonoBehaviour {
	public bool Visible;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnBecameInvisible(){
		Visible = false;
	}
	
	void OnBecameVisible(){
		Visible = true;
	}
}
