/*
 * Runs on the car object and keeps one entry of Tasks active at a time, advancing index when the
 * car enters a "Task" trigger or N is pressed. Hurdle collisions cost one hit through
 * GamePlayButtons, and a "FinalTask" trigger freezes the car, stops the timer and, about three
 * seconds later, calls GameStates.LevelComplete.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class VehicleScript : MonoBehaviour {
	public GameObject[] Tasks; public int index;
	public GameObject Arrow1;
	public GameObject Arrow2;
	// Use this for initialization
	void Start () {
		index = 0;
		ActiveNextTask (index);
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.N)) {
			index += 1;
			if(index < Tasks.Length)
			{
				ActiveNextTask(index);
			}
		}

		// These checks run every frame. With three tasks, index 2 swaps Arrow1 for Arrow2, and
		// index 3, one past the end, hides Arrow2 too.
		if(index==(Tasks.Length-1))
		{
			Arrow1.GetComponent<Arrow1>().enabled=false;
			Arrow1.SetActive(false);	
			Arrow2.SetActive(true);	
		}

		if(index==(Tasks.Length))
		{
			Arrow2.GetComponent<Arrow2>().enabled=false;
			Arrow2.SetActive(false);		
		} 

	}

	void ActiveNextTask(int taskIndex)
	{
		for (int i = 0; i < Tasks.Length; i++)
		{
			if( i == taskIndex)
			{
				Tasks[i].SetActive(true);
			}
			else
			{
				Tasks[i].SetActive(false);
			}
		}
	}

	IEnumerator OnTriggerEnter(Collider trig)
	{
		if(trig.gameObject.tag == "Task")
		{
			print("Task ");
			yield return new WaitForSeconds(0.05f);
			GameObject.Find("Coin").GetComponent<AudioSource>().Play();
			index += 1;
			// Past the last entry no task is activated, so the last one stays shown.
			if(index < Tasks.Length)
				{
					ActiveNextTask(index);
				}
		}
		if(trig.gameObject.tag == "FinalTask")
		{
			print ("Final Task");			
			yield return new WaitForSeconds(0.05f);
			GameObject.Find("Coin").GetComponent<AudioSource>().Play();
			Destroy(trig.gameObject);
			GameObject.Find("Canvas").GetComponent<timerscript>().enabled=false;
			gameObject.GetComponent<RCC_CarControllerV3>().enabled=false;
			gameObject.GetComponent<Rigidbody>().isKinematic=true;
			
			yield return new WaitForSeconds(1f);
			GameObject.Find("Complete").GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(2f);
			GameObject.Find("Canvas").GetComponent<GameStates>().LevelComplete();
		}
		
	}

	public void OnCollisionEnter(Collision Col) {
		if (Col.collider.tag == "Hurdle") {
			print ("Hurdle");
			GameObject.Find ("Canvas").GetComponent<GamePlayButtons>().HitsDec ();
		}
	}
}
