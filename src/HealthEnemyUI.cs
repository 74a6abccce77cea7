/*
 * Shows the current enemy's health bar, built from four sprites found by name in Start. The public
 * fields healthEnemyUI, AttackEnemy and EnemyName drive it. Update fades all four sprites in at
 * two alpha units per second while AttackEnemy is set and the wolf is alive, and fades them out
 * otherwise. It resizes FrontUi only when health changes.
 */
using UnityEngine;

/// <summary>
/// Контроллер UI интерфейса для отоброжения здоровья противника
/// </summary>
public class HealthEnemyUI : MonoBehaviour 
{
    //спрайты
    public UISprite FrontUi;   
    public UISprite EnemyUi;   
    public UISprite BackUi;   
    public UISprite HealthUi;   
    public int healthEnemyUI; 
    public bool AttackEnemy;
    public string EnemyName; 

    //моё магическое вычисление процентов из значения полоски и здоровья
    public float   from;
    public float   to;
    private float  step;
    public float   healthmem;

    public float Alfa;

    public bool WolfDeath;
    
    void Start() 
    {

        GameObject go = GameObject.Find("Health Enemy");
        HealthUi = go.GetComponent<UISprite>();

        go = GameObject.Find("Back Enemy");
        BackUi = go.GetComponent<UISprite>();

        go = GameObject.Find("Front Enemy");
        FrontUi = go.GetComponent<UISprite>();

        go = GameObject.Find("Enemy");
        EnemyUi = go.GetComponent<UISprite>();

        // Width per health point. With from 20 and to 220, step is 2, so health 50 gives a width
        // of 120.
        step = (to - from) / 100;

        healthEnemyUI = 100;

        // Applies the starting Alfa so the bar begins at the Inspector value.
        AlphaRec();

        // Clears the name sprite until Update finds EnemyName set.
        EnemyUi.spriteName = null;

    }

	void Update ()
	{

        if (EnemyName != null) { EnemyUi.spriteName = EnemyName; }

        WolfDeath = HealthWolf.deathwolf;

        //делаем прозрачность спрайтов интерфейса по необходимости
        if (AttackEnemy && !WolfDeath) { if (Alfa < 1) { Alfa = Alfa + Time.deltaTime * 2; AlphaRec(); } }
        else { if (Alfa > 0) { Alfa = Alfa - Time.deltaTime * 2; AlphaRec(); } }

        //процент жизни
        if (healthmem != healthEnemyUI) 
        {
            // The cast truncates, so fractional widths round toward zero.
            FrontUi.width = (int)(from + step * healthEnemyUI);
            healthmem = healthEnemyUI;        
        }
	}

    private void AlphaRec()
    {
        FrontUi.alpha = Alfa;
        EnemyUi.alpha = Alfa;
        BackUi.alpha = Alfa;
        HealthUi.alpha = Alfa;
    }
}
