/*
 * Works like LifeMarker but reads distance and attack state from a LoserAiEnemy on the parent. A
 * UI Image shows the marker sprite when DistansPlayer exceeds DistansMarkerActiv squared and swaps
 * to a health bar while the enemy attacks. Its alpha fades in at 1 per second while either is
 * shown and fades out when neither is.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeMarkerLoser : MonoBehaviour {
	
	public Transform myTransform;
	
	public Image guiimage;
	
	public float DistansMarkerActiv;
	
	public Sprite MarkerSprite;
	public Sprite HealthSprite;
	
	
	
	public bool f;
	
	public Color colorAlfa;
	
	public bool Marker;
	public bool Health;
		
	
	LoserAiEnemy aiEnemy;	
	public HealthEnemy healthEnemy;
	
	public float health;
		
	// Use this for initialization
	void Start () {
		myTransform = transform;
		guiimage = gameObject.GetComponent<Image>();
		
		colorAlfa = new Color(1f, 1f, 1f);
		colorAlfa.a = 0;
		guiimage.color = colorAlfa;
		
		
		
		aiEnemy = transform.parent.GetComponent<LoserAiEnemy>();
		healthEnemy = transform.parent.GetComponent<HealthEnemy>();
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// A health of 100 gives a full fill. The bar snaps to health when an attack starts, then
		// only drains at 1 per second.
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
				guiimage.rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 3, 4);
				Marker = true;
			}			
		} else {
			Marker = false;
		}
		
		if (aiEnemy.Attack) {
			if (!Health) {
				guiimage.fillAmount = health;
				// Dropping Marker lets it be set again, with the marker sprite, once the attack
				// ends while the enemy is still far.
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
