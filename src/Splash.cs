using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Sound is switched back on at every launch, overriding a mute chosen earlier.
		GameManager.Instance.Sounds = 1;
		Time.timeScale = 1;

		StartCoroutine (Wait());

	}
	
	// Update is called once per frame
	void Update () {


	}
	IEnumerator Wait()
	{
	
		
		yield return  new WaitForSeconds(3f);
		Application.LoadLevel("MainMenu");
	}
}
