/*
 * Runs a per-second trial clock that persists across scenes and launches, and shows a nag screen
 * once the count passes allowedTime unless the game is unlocked. The count is read from the
 * timeout preference in OnEnable and advanced by a self-restarting coroutine. It is saved when the
 * limit passes or the app quits. Unlocking writes the Game Unlocked preference, and its presence
 * stops the clock from starting on later launches; purchases go through a sibling Purchaser
 * component.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using NorsatroIAP;

public class TrialIAP : MonoBehaviour
{
	public GameObject NagScreen;
	public int countdownTimer;
	
	public int allowedTime;
	
	public static TrialIAP current;
	
	public bool gameUnlocked;
	
	void OnEnable()
	{
		
		//trial
		if (!PlayerPrefs.HasKey("Game Unlocked"))
		{
			if(!PlayerPrefs.HasKey("timeout"))
			{
				PlayerPrefs.SetInt("timeout",0);
				countdownTimer = PlayerPrefs.GetInt("timeout");
				StartCoroutine(CountingTimer());
			}
			else
			{
				countdownTimer = PlayerPrefs.GetInt("timeout");
				StartCoroutine(CountingTimer());
			}
		}
	}
		
	void Awake()
	{
		// Keeps a single instance: a second copy destroys itself, and the first survives scene
		// loads through DontDestroyOnLoad.
		if (current != null && current != this) 
		{
		Destroy(gameObject);
		return;
		}

		DontDestroyOnLoad(gameObject);
		current = this;
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.R))
		{
			countdownTimer = 0;
			PlayerPrefs.SetInt("timeout", 0);
			StartCoroutine(CountingTimer());
		}
	}
	
	/// <summary>
	/// Each run waits one second, adds one and starts the next run. With allowedTime 60 and a count
	/// of 0, the 61st tick passes the limit, saves 61 and raises the nag screen.
	/// </summary>
	IEnumerator CountingTimer()
	{
		yield return new WaitForSeconds(1.0f);
		countdownTimer += 1;
		if (countdownTimer <= allowedTime)
		{
			StartCoroutine(CountingTimer());
		}
		else
		{
			PlayerPrefs.SetInt("timeout", countdownTimer);
			// postavi ekran sa iskacucom pozivom na kupovinu
			if (!PlayerPrefs.HasKey("Game Unlocked"))
			{
				NagScreen.SetActive(true);
			}
		}
	}
	
	void OnApplicationQuit()
	{
		PlayerPrefs.SetInt("timeout",countdownTimer);
	}
	
	public void OnUnlockGame()
	{
		NagScreen.SetActive(false);
		if (GameObject.Find("UnlockButton") != null)
		{
			GameObject.Find("UnlockButton").SetActive(false);
		}
		gameUnlocked = true;
		// Any value under this key counts as unlocked, since the checks use HasKey.
		PlayerPrefs.SetInt("Game Unlocked", 1);
	}
	
	// metoda koja poziva kupovinu iapa, stavi u odgovarajuci button
	public void OnPurchase()
	{
		gameObject.GetComponent<Purchaser>().BuyNonConsumable();
		
	}
	
	public void OnGameExit()
	{
		Application.Quit();
		
	}
	
	public void OnRestorePurchase()
	{
		gameObject.GetComponent<Purchaser>().RestorePurchases();
	}
	
	public void OnExitGame()
	{
		Application.Quit();
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(10, 10, 400, 600), "Vrednost BUY " + PlayerPrefs.GetInt("Game Unlocked"));
		GUI.Label(new Rect(10,30,400,20), countdownTimer.ToString());
		if (GUI.Button(new Rect(10,40,100,20),"Reset timer"))
		{
			countdownTimer = 0;
			PlayerPrefs.SetInt("timeout", 0);
			StartCoroutine(CountingTimer());
			NagScreen.SetActive(false);
		}
		
		if (GUI.Button (new Rect (10,70, 400,20), "Reset purchase"))
		{
			PlayerPrefs.DeleteKey("Game Unlocked");
			PlayerPrefs.DeleteKey("timeout");
			
			countdownTimer = 0;
			PlayerPrefs.SetInt("timeout", 0);
			StartCoroutine(CountingTimer());
			NagScreen.SetActive(false);
		}
		
		if (GUI.Button (new Rect (10, 300, 400, 20), "Buy Nonconsumable"))
		{
			gameObject.GetComponent<Purchaser>().BuyNonConsumable();
		}
	}
}
