/*
 * Counts down by scaled delta time, so a zero timeScale pauses it; 75.4 seconds shows "01:15". At
 * zero or below it shows "00:00" and each frame calls LevelFail and freezes the player car.
 */
using UnityEngine;
using UnityEngine.UI;

public class timerscript : MonoBehaviour {
	public float time;
	public Text timetext;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		time -= Time.deltaTime;
		int minutes = (int)time / 60;
		int seconds = (int)(time) % 60;
		if(time > 0)
		{
			timetext.text = string.Format("{0:00}:{1:00}", minutes, seconds);
		}
		else{
				GameObject.Find("Canvas").GetComponent<GameStates>().LevelFail();
				(	GameObject.FindGameObjectWithTag("Player").GetComponent<RCC_CarControllerV3>()).enabled=false;
				GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic=true;
			timetext.text ="00:00";
		}
	}
}
