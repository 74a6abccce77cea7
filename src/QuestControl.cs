/*
 * Runs a chain of kill quests. Every half second QuestUpdate shows the quest number and checks
 * whether all five remaining-kill counters are zero; if so, it pays the quest bonus into Score and
 * moves on. QuestSel then loads the next quest's two targets and bonus once, guarded by
 * StartQuest, and refreshes the labels on each tick, while LifeManager lowers the counters as
 * kills happen. Quests 0 to 20 run in order and the reached number is saved under QuestNumber.
 * Past 20, a random quest is chosen after each completion.
 */
using UnityEngine;

public class QuestControl : MonoBehaviour {
	
	public UILabel BonusLabel;
	
	public UILabel AmountName1;
	public UILabel AmountName2;
	
	public UILabel QuestBonus;
	
	public UILabel Num;
	
	/// <summary>
	/// Remaining kills per kind for the current quest. A quest is complete when all five reach 0.
	/// </summary>
	public int BEAR;
	public int BOAR;
	public int FOX;
	public int RABBIT;
	public int STAG;
	
	[SerializeField]
	int QuestNumber;
	/// <summary>
	/// Bonus for the current quest, 0 until QuestSel first sets it.
	/// </summary>
	int Bonus;
	
	/// <summary>
	/// Set once the quest number passes 20. From then on, each completion picks a random quest.
	/// </summary>
	bool OutOfRange;
	
	public bool StartQuest;
	
	public bool OnBonus;
	
	public Score Score;
	
	// Use this for initialization
	void Start () {
		// Starts right away and repeats every 0.5 seconds, apart from Update.
		InvokeRepeating("QuestUpdate",0,0.5f);
		
		QuestNumber = PlayerPrefs.GetInt("QuestNumber");
		
		// A saved number above 20 means the fixed quests were finished, so random selection starts
		// on the first completion tick.
		if (PlayerPrefs.GetInt("QuestNumber") > 20) {
		OutOfRange = true;
		}
		QuestBonus.alpha = 0;
	}
	
	// Update is called once per frame
	void Update () {
			
		// Alpha is set to 3 and falls by 1 per second, so OnBonus stays true for about 3 seconds.
		if (OnBonus && QuestBonus.alpha <= 0) {
			QuestBonus.alpha = 3;
		} else if (QuestBonus.alpha > 0) { 
			QuestBonus.alpha -= Time.deltaTime;
		}
		if (QuestBonus.alpha <= 0) {
			OnBonus = false;
		}
	}
	
	void QuestUpdate () {
		
		Num.text = "" + QuestNumber;
		
		if (PlayerPrefs.GetInt("QuestNumber") > 20) {
		OutOfRange = true;
		}
		
		// On the first tick all counters are still 0 and Bonus is 0, so this branch runs, pays
		// nothing and does not advance; QuestSel then loads the saved quest. For example, quest 0
		// asks for 3 rabbits and 1 fox, and after those kills the next tick adds 400 to profit and
		// moves to quest 1.
		if (BEAR == 0 && BOAR == 0 && FOX == 0 && RABBIT == 0 && STAG == 0) {
		StartQuest = false;
		// The bonus is paid even when OutOfRange, though the bonus label is raised only for
		// in-range quests.
		Score.profit += Bonus;
		QuestBonus.text = "Quest Bonus + " + Bonus;
			if (!OutOfRange) {
				if (Bonus != 0) {
				OnBonus = true;
				
				QuestNumber++;
				
				PlayerPrefs.SetInt("QuestNumber", QuestNumber);
				// Past quest 20 a random quest is picked on this tick, so quest 20's bonus is paid once.
				OutOfRange = QuestNumber > 20;
				}
			}
			if (OutOfRange) {
				// The upper bound is excluded, so random quests come from 0 to 19 and quest 20
				// does not come up again.
				QuestNumber = Random.Range(0,20);
			}
			
		}
		
		QuestSel();
	}
	
	void QuestSel () {
		 // Each case sets two counters and Bonus only while StartQuest is false, so the targets
		 // load once per quest while the labels refresh on every tick. The other three counters
		 // are already 0 from the completed quest.
		 switch (QuestNumber) {
	         case 0: {
					if (!StartQuest) {
						StartQuest = true;
						RABBIT = 3;
						FOX = 1;
						Bonus = 400;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "RABBIT - " + RABBIT;
					AmountName2.text = "FOX - " + FOX;
	            break;
	        }; 
	        case 1: {
					if (!StartQuest) {
						StartQuest = true;
						RABBIT = 4;
						FOX = 2;
						Bonus = 500;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "RABBIT - " + RABBIT;
					AmountName2.text = "FOX - " + FOX;
	            break;
				 
	        }; 
			 case 2: {
					if (!StartQuest) {
						StartQuest = true;
						RABBIT = 5;
						FOX = 2;
						Bonus = 500;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "RABBIT - " + RABBIT;
					AmountName2.text = "FOX - " + FOX;
	            break;
	        }; 
			 case 3: {
					if (!StartQuest) {
						StartQuest = true;
						RABBIT = 5;
						FOX = 3;
						Bonus = 600;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "RABBIT - " + RABBIT;
					AmountName2.text = "FOX - " + FOX;
	            break;
	        }; 
			 case 4: {
					if (!StartQuest) {
						StartQuest = true;
						RABBIT = 6;
						FOX = 5;
						Bonus = 700;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "RABBIT - " + RABBIT;
					AmountName2.text = "FOX - " + FOX;
	            break;
	        }; 
			 case 5: {
					if (!StartQuest) {
						StartQuest = true;
						RABBIT = 3;
						BOAR = 2;
						Bonus = 800;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "RABBIT - " + RABBIT;
					AmountName2.text = "BOAR - " + BOAR;
	            break;
	        }; 
			 case 6: {
					if (!StartQuest) {
						StartQuest = true;
						RABBIT = 5;
						BOAR = 2;
						Bonus = 800;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "RABBIT - " + RABBIT;
					AmountName2.text = "BOAR - " + BOAR;
	            break;
	        }; 
			 case 7: {
					if (!StartQuest) {
						StartQuest = true;
						RABBIT = 7;
						BOAR = 3;
						Bonus = 800;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "RABBIT - " + RABBIT;
					AmountName2.text = "BOAR - " + BOAR;
	            break;
	        }; 
			 case 8: {
					if (!StartQuest) {
						StartQuest = true;
						RABBIT = 7;
						BOAR = 5;
						Bonus = 900;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "RABBIT - " + RABBIT;
					AmountName2.text = "BOAR - " + BOAR;
	            break;
	        }; 
			 case 9: {
					if (!StartQuest) {
						StartQuest = true;
						BOAR = 3;
						FOX = 4;
						Bonus = 900;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "BOAR - " + BOAR;
					AmountName2.text = "FOX - " + FOX;
	            break;
	        }; 
			 case 10: {
					if (!StartQuest) {
						StartQuest = true;
						BOAR = 5;
						FOX = 6;
						Bonus = 1000;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "BOAR - " + BOAR;
					AmountName2.text = "FOX - " + FOX;
	            break;
	        }; 
			 case 11: {
					if (!StartQuest) {
						StartQuest = true;
						RABBIT = 4;
						STAG = 1;
						Bonus = 1000;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "RABBIT - " + RABBIT;
					AmountName2.text = "STAG - " + STAG;
	            break;
	        }; 
			 case 12: {
					if (!StartQuest) {
						StartQuest = true;
						FOX = 5;
						STAG = 2;
						Bonus = 1100;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "FOX - " + FOX;
					AmountName2.text = "STAG - " + STAG;
	            break;
	        }; 
			 
			 case 13: {
					if (!StartQuest) {
						StartQuest = true;
						FOX = 7;
						STAG = 2;
						Bonus = 1200;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "FOX - " + FOX;
					AmountName2.text = "STAG - " + STAG;
	            break;
	        }; 
			 
			 case 14: {
					if (!StartQuest) {
						StartQuest = true;
						BOAR = 3;
						STAG = 3;
						Bonus = 1300;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "BOAR - " + BOAR;
					AmountName2.text = "STAG - " + STAG;
	            break;
	        }; 
			 
			 case 15: {
					if (!StartQuest) {
						StartQuest = true;
						BOAR = 5;
						STAG = 4;
						Bonus = 1500;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "BOAR - " + BOAR;
					AmountName2.text = "STAG - " + STAG;
	            break;
	        }; 
			 
			 
			 case 16: {
					if (!StartQuest) {
						StartQuest = true;
						STAG = 5;
						BEAR = 1;
						Bonus = 1500;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "STAG - " + STAG;
					AmountName2.text = "BEAR - " + BEAR;
	            break;
	        }; 
			 case 17: {
					if (!StartQuest) {
						StartQuest = true;
						RABBIT = 8;
						BEAR = 1;
						Bonus = 1600;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "RABBIT - " + RABBIT;
					AmountName2.text = "BEAR - " + BEAR;
	            break;
	        }; 
			 case 18: {
					if (!StartQuest) {
						StartQuest = true;
						BOAR = 6;
						BEAR = 3;
						Bonus = 1700;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "BOAR - " + BOAR;
					AmountName2.text = "BEAR - " + BEAR;
	            break;
	        }; 
			 
			 case 19: {
					if (!StartQuest) {
						StartQuest = true;
						FOX = 8;
						BEAR = 3;
						Bonus = 1800;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "FOX - " + FOX;
					AmountName2.text = "BEAR - " + BEAR;
	            break;
	        }; 
			 
			 case 20: {
					if (!StartQuest) {
						StartQuest = true;
						STAG = 8;
						BEAR = 4;
						Bonus = 2000;
						BonusLabel.text = "Bonus - " + Bonus;
					}
					AmountName1.text = "STAG - " + STAG;
					AmountName2.text = "BEAR - " + BEAR;
	            break;
	        }; 
					
	         // A QuestNumber outside 0 to 20 loads no targets and leaves StartQuest false.
	         default: 
	            break;       
		 }
	}
}
