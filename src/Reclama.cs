/*
 * Starts an AppTrackerAndroid session, subscribes logging handlers to its module events and caches
 * the "inapp" module. It then requests that module every 5 seconds, beginning 5 seconds after
 * Start.
 */
using UnityEngine;

public class Reclama : MonoBehaviour {
	
	void Start () {
		InvokeRepeating("RUpdate",5,5);
		AppTrackerAndroid.startSession("YOUR_APP_KEY");
		AppTrackerAndroid.onModuleClosedEvent += onModuleClosedEvent;
		AppTrackerAndroid.onModuleFailedEvent += onModuleFailedEvent;
		AppTrackerAndroid.onModuleLoadedEvent += onModuleLoadedEvent;
		AppTrackerAndroid.onModuleCachedEvent += onModuleCachedEvent;
		AppTrackerAndroid.loadModuleToCache("inapp");
	}
	
	void RUpdate(){
		Debug.Log("Reclama");
		AppTrackerAndroid.loadModule("inapp");
	}
	
	
	#region Module Events
	/// <summary>
	/// These handlers only print the placement, plus the error and cached flag on failure; they
	/// change no state.
	/// </summary>
	void onModuleClosedEvent(string placement){
		print("onModuleClosed:" + placement);
	}
	
	
	void onModuleFailedEvent(string placement, string error, bool cached){
		print("onModuleFailed:" + placement + ":" + error + ":" + cached);
	}
	
	
	void onModuleLoadedEvent(string placement){
		print("onModuleLoaded:" + placement);
	}
	
	
	void onModuleCachedEvent(string placement){
		print("onModuleCached:" + placement);
	}
	#endregion
}
