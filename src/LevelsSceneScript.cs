/*
 * Shows the level-select screen. Start applies the saved sound setting, clears any pause and
 * unlocks buttons up to the furthest level stored in PlayerPrefs under "opl", which GameStates
 * raises when a level is completed. Each LevelN handler plays the click sound and loads build
 * index N, Back may show a Unity Ads video before going to car selection, and Escape goes to the
 * main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelsSceneScript : MonoBehaviour {
	
	public static int Counter=0;
	public GameObject[] levels;
	public GameObject Loading;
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

		Time.timeScale=1;
		// opl holds the build index of the furthest completed scene and reads as 0 when unset; the
		// loop is inclusive, so opl=3 unlocks levels[0] through levels[3], four buttons, and opl=0
		// still unlocks levels[0]. The levels array needs at least opl+1 entries or the loop
		// throws.
		for(int unlocked=PlayerPrefs.GetInt("opl"), i=0;i<=unlocked;i++)
		{
			levels[i].GetComponent<Button>().interactable=true;
			// Each unlocked entry needs a child named "Glow" with a TweenRotation and one named
			// "Lock" with an Image; the glow tween is enabled and the lock icon hidden.
			levels[i].transform.FindChild("Glow").GetComponent<TweenRotation>().enabled=true;
			levels[i].transform.FindChild("Lock").GetComponent<Image>().enabled=false;
			
		}

	}

	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown (KeyCode.Escape)) {

						Application.LoadLevel ("MainMenu");
				}

	}

	public void Level1()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		// Build index N must be the scene for level N, since GameStates saves progress by that
		// same index. Application.LoadLevel switches at the end of the frame, so the Loading panel
		// turned on after it still shows until the switch.
		Application.LoadLevel(1);
		Loading.SetActive(true);
	}

	public void Level2()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(2);
		Loading.SetActive(true);
	}
	public void Level3()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(3);
		Loading.SetActive(true);
	}
	public void Level4()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(4);
		Loading.SetActive(true);
	}

	public void Level5()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(5);
		Loading.SetActive(true);
	}
	public void Level6()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(6);
		Loading.SetActive(true);
	}
	public void Level7()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(7);
		Loading.SetActive(true);
	}
	public void Level8()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(8);
		Loading.SetActive(true);
	}
	
	public void Level9()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(9);
		Loading.SetActive(true);
	}

	public void Level10()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(10);
		Loading.SetActive(true);
	}
	public void Level11()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(11);
		Loading.SetActive(true);
	}
	public void Level12()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(12);
		Loading.SetActive(true);
	}
	public void Level13()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(13);
		Loading.SetActive(true);
	}
	
	public void Level14()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(14);
		Loading.SetActive(true);
	}

	public void Level15()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(15);
		Loading.SetActive(true);
	} public void Level16()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(16);
		Loading.SetActive(true);
	}
	public void Level17()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(17);
		Loading.SetActive(true);
	}
	public void Level18()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(18);
		Loading.SetActive(true);
	}
	public void Level19()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(19);
		Loading.SetActive(true);
	}
	public void Level20()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		Application.LoadLevel(20);
		Loading.SetActive(true);
	}


	public void Back()
	{
		GameObject.Find("ButtonSound").GetComponent<AudioSource>().Play();
		// The video plays only when one is already loaded; otherwise the scene changes with no ad.
		if(Advertisement.IsReady()){
			Advertisement.Show();
		}


		Application.LoadLevel("CarSelection");
		Loading.SetActive(true);


	}

}
