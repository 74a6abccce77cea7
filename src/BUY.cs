/*
 * Sells upgrade steps paid from a "Score" balance kept in PlayerPrefs. Each successful buy()
 * subtracts Price and raises a fill bar by 0.1, saving it under PlayerPrefsName.
 */
using UnityEngine;

public class BUY : MonoBehaviour 
{
    public string PlayerPrefsName;
    public UISprite SpriteFon;
    public UILabel Score;
    public UILabel PriceLabel;
    public int  Price;
    private int score;

    void Start () 
    {

        SpriteFon.fillAmount = PlayerPrefs.GetFloat(PlayerPrefsName);
        score = PlayerPrefs.GetInt("Score");
        Score.text = "" + score;
        PriceLabel.text = "" + Price;
	
	}

    public void buy()
    {
        score = PlayerPrefs.GetInt("Score");
        // The balance is re-read from PlayerPrefs here. A purchase is refused when the balance is
        // too low or the bar is full.
        if (Price > score || SpriteFon.fillAmount >= 1) {return;} 
      
        
        score = score - Price;
        Score.text = "" + score;
        PlayerPrefs.SetInt("Score", score);
        SpriteFon.fillAmount = SpriteFon.fillAmount + 0.1f;
        PlayerPrefs.SetFloat(PlayerPrefsName, SpriteFon.fillAmount);
    }
}
