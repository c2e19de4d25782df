/*
 * Runs the play scene's HUD and buttons. On load it shows a loading panel and holds the countdown
 * timer off, then turns on the car that GameManager.Instance.Vehicle picks and points both RCC
 * cameras at it. Each frame it shows the remaining hits and, once they run out, calls
 * GameStates.LevelFail and freezes the player car. Next and Replay share a static counter that
 * rotates through three ad sources before loading a scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class GamePlayButtons : MonoBehaviour {

	/// <summary>
	/// Remaining hits before the level fails; VehicleScript lowers it by one for each hurdle
	/// collision through HitsDec.
	/// </summary>
	public int Hits=0;
	public Text HitText;
	/// <summary>
	/// Static, so the ad rotation carries over scene loads: 0 shows a Unity Ads video, 1 an AdMob
	/// interstitial, 2 a Chartboost interstitial, then back to 0. Pressing Replay, Replay, Next
	/// walks through those three in order.
	/// </summary>
	public static int Counter=0;


	public GameObject Car1,Car2,Car3,Car4,Car5,Car6,Car7,Car8,Car9,Car10;
	private Transform Player;

	public GameObject PausePanel;

	int counterValue=0;

	public GameObject Loading;
	void Awake()
	{

		// The coroutine runs up to its first yield right away, so the timer is switched off during
		// Awake, before its first Update.
		StartCoroutine(WaitForLoading());
	}
	// Use this for initialization
	void Start () {

		if(GameManager.Instance.Sounds==0)
		{
			AudioListener.volume=0;
		}

		if(GameManager.Instance.Sounds==1)
		{
			AudioListener.volume=1;
		}


		// timeScale persists across scene loads, and ReplayBtn and NextBtn do not reset it, so
		// this undoes a pause carried into the scene.
		Time.timeScale=1;

		// Only values 1 to 10 activate a car; any other value leaves every car inactive and the
		// cameras unassigned.
		if(GameManager.Instance.Vehicle==1)
		{
			Car1.SetActive(true);

			GameObject.Find("RCCCamera").GetComponent<RCC_Camera> ().playerCar = Car1.transform;
			GameObject.Find("RCC_FixedCamera").GetComponent<RCC_FixedCamera>().  currentCar = Car1.transform;

		}

		if(GameManager.Instance.Vehicle==2)
		{
			Car2.SetActive(true);

			GameObject.Find("RCCCamera").GetComponent<RCC_Camera> ().playerCar = Car2.transform;
			GameObject.Find("RCC_FixedCamera").GetComponent<RCC_FixedCamera>().  currentCar = Car2.transform;

		}
		if(GameManager.Instance.Vehicle==3)
		{
			Car3.SetActive(true);

			GameObject.Find("RCCCamera").GetComponent<RCC_Camera> ().playerCar = Car3.transform;
			GameObject.Find("RCC_FixedCamera").GetComponent<RCC_FixedCamera>().  currentCar = Car3.transform;

		}

		if(GameManager.Instance.Vehicle==4)
		{
			Car4.SetActive(true);

			GameObject.Find("RCCCamera").GetComponent<RCC_Camera> ().playerCar = Car4.transform;
			GameObject.Find("RCC_FixedCamera").GetComponent<RCC_FixedCamera>().  currentCar = Car4.transform;

		}
		if(GameManager.Instance.Vehicle==5)
		{
			Car5.SetActive(true);

			GameObject.Find("RCCCamera").GetComponent<RCC_Camera> ().playerCar = Car5.transform;
			GameObject.Find("RCC_FixedCamera").GetComponent<RCC_FixedCamera>().  currentCar = Car5.transform;

		}
		if(GameManager.Instance.Vehicle==6)
		{
			Car6.SetActive(true);

			GameObject.Find("RCCCamera").GetComponent<RCC_Camera> ().playerCar = Car6.transform;
			GameObject.Find("RCC_FixedCamera").GetComponent<RCC_FixedCamera>().  currentCar = Car6.transform;

		}
		if(GameManager.Instance.Vehicle==7)
		{
			Car7.SetActive(true);

			GameObject.Find("RCCCamera").GetComponent<RCC_Camera> ().playerCar = Car7.transform;
			GameObject.Find("RCC_FixedCamera").GetComponent<RCC_FixedCamera>().  currentCar = Car7.transform;

		}
		if(GameManager.Instance.Vehicle==8)
		{
			Car8.SetActive(true);

			GameObject.Find("RCCCamera").GetComponent<RCC_Camera> ().playerCar = Car8.transform;
			GameObject.Find("RCC_FixedCamera").GetComponent<RCC_FixedCamera>().  currentCar = Car8.transform;

		}
		if(GameManager.Instance.Vehicle==9)
		{
			Car9.SetActive(true);

			GameObject.Find("RCCCamera").GetComponent<RCC_Camera> ().playerCar = Car9.transform;
			GameObject.Find("RCC_FixedCamera").GetComponent<RCC_FixedCamera>().  currentCar = Car9.transform;

		}

		if(GameManager.Instance.Vehicle==10)
		{
			Car10.SetActive(true);

			GameObject.Find("RCCCamera").GetComponent<RCC_Camera> ().playerCar = Car10.transform;
			GameObject.Find("RCC_FixedCamera").GetComponent<RCC_FixedCamera>().  currentCar = Car10.transform;

		}
	}

	// Update is called once per frame
	void Update () {
		HitText.text  = Hits.ToString();


		// At zero or fewer hits this runs on every frame; LevelFail acts only on its first call,
		// while the car stays disabled and kinematic.
		if(Hits<=0)
		{
			GameObject.Find("Canvas").GetComponent<GameStates>().LevelFail();
			( GameObject.FindGameObjectWithTag("Player").GetComponent<RCC_CarControllerV3>()).enabled=false;
			GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().isKinematic=true;
		}
	}

	public void PauseBtn()
	{
		StartCoroutine(waitpause());


	}
	IEnumerator waitpause()
	{

		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		// The wait uses scaled time while timeScale is still 1, letting the click sound play
		// before time stops and audio is muted.
		yield return  new WaitForSeconds(0.5f);
		Time.timeScale=0;
		AudioListener.volume=0;

		PausePanel.SetActive(true);
	}

	public void ResumeBtn()
	{

		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Time.timeScale=1;
		// Restores the volume chosen in MainMenu, where Sounds is set to 0 or 1.
		AudioListener.volume=GameManager.Instance.Sounds;
		PausePanel.SetActive(false);
	}
	public void NextBtn()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		if (Counter == 0) {

			if(Advertisement.IsReady()){
				Advertisement.Show();
			}
			Counter++;

		} else if (Counter == 1) {
			GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().ShowInterstitial();
			Counter++;

		} else if (Counter == 2) {

			if(Chartboost.hasInterstitial(CBLocation.Default))
			{
				Chartboost.showInterstitial(CBLocation.Default);
			}
			else
			{
				// With nothing cached, no ad is shown on this press; the request prepares one for
				// a later turn, and the counter still returns to 0.
				Chartboost.cacheInterstitial(CBLocation.Default);

			}
			Counter = 0;
		}

		Application.LoadLevel("LevelsScene");

	}

	public void ReplayBtn()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		if (Counter == 0) {

			if(Advertisement.IsReady()){
				Advertisement.Show();
			}
			Counter++;

		} else if (Counter == 1) {
			GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().ShowInterstitial();
			Counter++;

		} else if (Counter == 2) {

			if(Chartboost.hasInterstitial(CBLocation.Default))
			{
				Chartboost.showInterstitial(CBLocation.Default);
			}
			else
			{
				Chartboost.cacheInterstitial(CBLocation.Default);

			}
			Counter = 0;
		}

		// Reloads the current scene by build index, so Hits and the timer start again from their
		// scene values.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void MainMenuBtn()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		if(Advertisement.IsReady()){
			Advertisement.Show();
		}
		// Clears a pause left by waitpause so the next scene does not open frozen.
		Time.timeScale=1;
		Application.LoadLevel("MainMenu");

	}

	public void HitsDec()
	{
		Hits--;
	}
	IEnumerator WaitForLoading()
	{
		GameObject.Find("Canvas").GetComponent<timerscript>().enabled=false;
		Loading.SetActive(true);
		// The panel shows for four seconds, then the timer waits one more second before it starts
		// counting.
		yield return  new WaitForSeconds(4f);
		Loading.SetActive(false);
		yield return  new WaitForSeconds(1f);
		GameObject.Find("Canvas").GetComponent<timerscript>().enabled=true;
	}
}
