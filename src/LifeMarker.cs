/*
 * Drives a UI Image on a child of an enemy, switching it between a distance marker and a health
 * bar. Its alpha fades in while either is shown and fades out when neither is. The marker turns on
 * when AiEnemy.DistansPlayer exceeds DistansMarkerActiv squared, for example 400 when it is 20. An
 * attack swaps in the health sprite, which takes priority.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeMarker : MonoBehaviour {
	
	public Transform myTransform;
	
	public Image guiimage;
	
	public float DistansMarkerActiv;
	
	public Sprite MarkerSprite;
	public Sprite HealthSprite;
	
	
	
	public bool f;
	
	public Color colorAlfa;
	
	public bool Marker;
	public bool Health;
		
	
	AiEnemy aiEnemy;	
	public HealthEnemy healthEnemy;
	
	public float health;
		
	// Use this for initialization
	void Start () {
		myTransform = transform;
		guiimage = gameObject.GetComponent<Image>();
		
		colorAlfa = new Color(1f, 1f, 1f);
		colorAlfa.a = 0;
		guiimage.color = colorAlfa;
		
		
		
		aiEnemy = transform.parent.GetComponent<AiEnemy>();
		healthEnemy = transform.parent.GetComponent<HealthEnemy>();
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// healthEnemy is read on a 0 to 100 scale, so 40 becomes a fill of 0.4. The bar only
		// drains, at 1 per second, and is held full while hidden.
		health = healthEnemy.healthEnemy / 100f;
		
		if (Health) {
			if (guiimage.fillAmount > health){
				guiimage.fillAmount -= Time.deltaTime;
			}
		} else {
			guiimage.fillAmount = 1;
		}
		
		
		if (Marker || Health) {
			AlfaOn();
		} else {
			AlfaOff();
		}
		
		if (aiEnemy.DistansPlayer > DistansMarkerActiv * DistansMarkerActiv) {
			if (!Marker && !Health) {
				guiimage.sprite = MarkerSprite;
				guiimage.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 5, 4);
				Marker = true;
			}			
		} else {
			Marker = false;
		}
		
		if (aiEnemy.Attack) {
			if (!Health) {
				// Starts the bar at the current health instead of draining it from 1.
				guiimage.fillAmount = health;
				// The marker is switched off, so it is set again once the attack ends.
				Marker = false;
				guiimage.sprite = HealthSprite;
				guiimage.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 1, 1);
				Health = true;
			}						
		} else {
			Health = false;
		}
		
		
	}
		
	void AlfaOff () {
		if (colorAlfa.a > 0) {
			colorAlfa.a -= Time.deltaTime;
		} else {
			return;
		}
		guiimage.color = colorAlfa;
	}
	
	void AlfaOn () {
		if (colorAlfa.a < 1) {
			colorAlfa.a += Time.deltaTime;
		} else {
			return;
		}
		guiimage.color = colorAlfa;
	}
}
