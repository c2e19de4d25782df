using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the end-of-level panels and saves cash and level progress.
/// </summary>
public class GameStates : MonoBehaviour {
	
	public GameObject LevelCompPanel;
	public GameObject LevelFailPanel;

	/// <summary>
	/// One-shot guards so vibration and panels happen once per level.
	/// </summary>
	int completeCounter=0,failCounter=0;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void LevelComplete()
	{

		StartCoroutine (Waittocomplete ());    

	}


	/// <summary>
	/// Both the timer and the hit check call this on every frame after failure. failCounter makes only
	/// the first call act.
	/// </summary>
	public void LevelFail()
	{
		if (failCounter == 0) {
						Handheld.Vibrate ();
						LevelFailPanel.SetActive (true);
						AudioListener.volume = 0;

				}
		failCounter = 1;
	}
	IEnumerator Waittocomplete()
	{
		yield return  new WaitForSeconds(2f);
		LevelCompPanel.SetActive(true);
		AudioListener.volume=0;

		// This is outside the completeCounter guard, so each LevelComplete call adds 100 cash.
		PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt ("Cash") + 100);
		if (completeCounter == 0) {
						Handheld.Vibrate ();
			// opl holds the highest completed build index. For example, finishing build index 3
			// sets opl to 3. The "Level20" scene never raises it.
			if(Application.loadedLevelName != "Level20")
			{
				if (PlayerPrefs.GetInt ("opl") < Application.loadedLevel) {
					PlayerPrefs.SetInt ("opl", Application.loadedLevel);
				}
			}
				completeCounter = 1;
				}
	}

}
