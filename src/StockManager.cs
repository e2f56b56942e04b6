/*
 * Persistent singleton that reports through the network manager whether stock is enabled. Once an
 * hour, for as long as it lives, it asks the network manager to fetch game info again.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;

[AddComponentMenu("Game/Stock Manager")]
public class StockManager : Singleton<StockManager> {

    public StockManager(){
	}
	static bool started = false;
	void Awake () {
		if (!started) {
				started = true;
				DontDestroyOnLoad(gameObject);
				StartCoroutine (CorUpdateGameInfo ());
		} 
		else {
				Destroy (gameObject);
				return;
		}
	}

	public bool StockEnabled(){
		return Singleton<NetworkManager>.GetSingleton(false).IsStockEnabled();
	}

	IEnumerator CorUpdateGameInfo() {
		while (true) {
			// The first fetch comes only after a full hour has passed.
			yield return new WaitForSeconds (3600);
			Singleton<NetworkManager>.GetSingleton(false).GetGameInfo();
		}
	}
}
