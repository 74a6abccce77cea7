using UnityEngine;

/// <summary>
/// Shows a cooldown on the button sprite: once the parent button is pressed, the fill drains from 1
/// to 0 over TimerActiv seconds, then resets.
/// </summary>
public class ButtonTimer : MonoBehaviour {
	    
	    public float TimerActiv; 		
		public bool Pressed;
		
		VCButtonBase Dbutton;
		
		UISprite button;
		
		float timefloat;
		float timer2 = 1;
		
		
		// Use this for initialization
		void Start () {									
			 button = gameObject.GetComponent<UISprite>();
			 Dbutton = gameObject.transform.parent.GetComponent<VCButtonBase>();
		}
		
		// Update is called once per frame
		void Update () {
			// Drain rate per second; TimerActiv 2 gives 0.5, so the fill empties in two seconds.
			timefloat = 1 / TimerActiv;
			if (Dbutton.Pressed && !Pressed) {
				Pressed = true;
			}
			if (Pressed && timer2 > 0) {
				timer2 -= Time.deltaTime * timefloat;
			}
			// Reaching zero re-arms the button, so a press held through the reset starts a new
			// cycle on the next frame.
			if (timer2 <= 0) {
				timer2 = 1;
				Pressed = false;
			}
			button.fillAmount = timer2;
			
		}
}
