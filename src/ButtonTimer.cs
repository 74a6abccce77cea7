/*
 * Drains this sprite's fill from 1 to 0 over TimerActiv seconds once the parent VCButtonBase
 * reports a press, then refills it and accepts a new press. Presses during the drain are ignored.
 */
using UnityEngine;

public class ButtonTimer : MonoBehaviour {
	    
	    public float TimerActiv; 		
		public bool Pressed;
		
		VCButtonBase Dbutton;
		
		UISprite button;
		
		float drainRate;
		float fill = 1;
		
		
		// Use this for initialization
		void Start () {									
			 button = gameObject.GetComponent<UISprite>();
			 Dbutton = gameObject.transform.parent.GetComponent<VCButtonBase>();
		}
		
		// Update is called once per frame
		void Update () {
			drainRate = 1 / TimerActiv;
			if (Dbutton.Pressed && !Pressed) {
				Pressed = true;
			}
			if (Pressed && fill > 0) {
				fill -= Time.deltaTime * drainRate;
			}
			if (fill <= 0) {
				fill = 1;
				Pressed = false;
			}
			button.fillAmount = fill;
			
		}
}
