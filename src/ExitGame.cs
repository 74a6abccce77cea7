/*
 * Quits the running application through Application.Quit when exit is invoked.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {
	
	public void exit () {
		Application.Quit();
	}
}
