/*
 * Drives the main menu: Escape or Exit quits, Play opens car selection, and three buttons open
 * external store and social pages after the click sound.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {


	public GameObject SoundOffBtn;
	public GameObject SoundOnBtn;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)) {

						Application.Quit ();
				}
		
		// Volume and toggle visibility are re-synced from GameManager.Instance.Sounds on every
		// frame, so SoundsOn and SoundsOff only change that value and the screen follows on the
		// next Update; at 1 the Off button shows, at 0 the On button.
		if(GameManager.Instance.Sounds==0)
		{
			AudioListener.volume=0;
			SoundOffBtn.SetActive(false);
			SoundOnBtn.SetActive(true);
		}
		
		if(GameManager.Instance.Sounds==1)
		{
			AudioListener.volume=1;
			SoundOffBtn.SetActive(true);
			SoundOnBtn.SetActive(false);
		} 

	}
	
	public void PlayBtn()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

		Application.LoadLevel("CarSelection");
	}

	public void RateUs()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();

		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.stuntgame");
	}

	public void MoreFun()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void FaceBookBtn()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		
		Application.OpenURL ("https://www.facebook.com/ExamplePage/");
	}
	
	public void Exit()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.Quit();

	}

	public void SoundsOn()
	{
		GameManager.Instance.Sounds = 1;
	}
	public void SoundsOff()
	{
		GameManager.Instance.Sounds=0;
	}
}
