/*
 * Each On call alternates the tween forward and backward, tracked by X.
 */
using UnityEngine;

public class QuestPos : MonoBehaviour {
	
	public UITweener Tween;
	
	public bool X;		
	
	public void On () {
		if (!X) {
		X = true;
		
		Tween.PlayForward();
		
		} else {
		Tween.PlayReverse();
		X = false;
		}
		
	}
}
