using UnityEngine;
using System;

public class CheckDailyBonuns : MonoBehaviour
{
	// gane object which contains DailyBonuUIController Script	
	public GameObject DailyBonus;							
	DailyBonusUiController refDailyBonusUIController;	

	void Start()
	{
		DateTime currentDate = System.DateTime.Now;

		if ( ! PlayerPrefs.HasKey("HasLogin"))			// if user has not login first time
		{
			print ("user has login first time");
			PlayerPrefs.SetString("LoginDayTime", currentDate.ToString());
			print ("use is login first time . give reward");
			Invoke("ShowDailyBonusPopUp", 1f);			// show daily bonus pop of

			Invoke("ShowRewardButton", 1f);				// show gift button 
		}
		else											// app is not running forst time
		{
			print ("pprevious time is :  " + Convert.ToDateTime(PlayerPrefs.GetString("LoginDayTime")));
			
			// we have stored data of first login time
			// subtract today's date fromlast logging date 

			TimeSpan ts = currentDate - Convert.ToDateTime( PlayerPrefs.GetString("LoginDayTime") );
			print ("time difference is : " + ts.Hours + " dfsd" + ts.TotalHours + "days : " + ts.TotalDays);

			if (ts.TotalHours > 24 || ts.TotalDays > 1) // user has login after 24 hours
			{
				print ("it is login after 24 hours");
				Invoke("ShowDailyBonusPopUp", 1f);		// show daily bonus pop up after 1 sec 
				Invoke("ShowRewardButton", 1f);			// show gift button
				
			}
		}


	}

	void Awake()
	{
		// take refernece of script DailyBonusUIController
		refDailyBonusUIController =  DailyBonus.GetComponent<DailyBonusUiController>();

	}
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ShowDailyBonusPopUp()
	{
		//  active gaem object to show daily Bonus pop up
		DailyBonus.SetActive(true);
	}
    public void ShowRewardButton()
    {
        if (refDailyBonusUIController!=null)
        {
            refDailyBonusUIController.ActiveRewardImage();

        }
    }

	//	current time status of gift
	public int CurrentGiftStatus()
	{
		// getter of int currentGiftCollected (total 6 gifts)
		int gifts =  PlayerPrefs.GetInt("CurrentGiftCollected",0);
		
		print ("current gift status is : " + gifts);
		
		return gifts;
	}
	// called when gift is colelcted
	public void RewardCollected(int reward)
	{	
		// mark that the user has logged in before
		PlayerPrefs.SetInt("HasLogin",0);	
		// get gift count
		int currentGiftNumber = PlayerPrefs.GetInt("CurrentGiftCollected",0);
		// increment gift count
		PlayerPrefs.SetInt("CurrentGiftCollected" , currentGiftNumber+1);
		
		int preamount = PlayerPrefs.GetInt("Cash");
		print ("cash before addition is : " + preamount);

		preamount = preamount + reward;          

        PlayerPrefs.SetInt("Cash" , preamount);
		
		preamount = PlayerPrefs.GetInt("Cash");
		print ("current after addition is : " + preamount);
		

		//	if user has collected all gifts
		if (currentGiftNumber >=6)
		{
			PlayerPrefs.SetInt("CurrentGiftCollected",0);
		}

		// set login time to current day
		ResetTime();

    }

	public void ResetTime()     // called when gift is collected
	{
		// reuse the date
		DateTime currentDate = System.DateTime.Now;
		// set current day as last gift collection time
		PlayerPrefs.SetString("LoginDayTime", currentDate.ToString());
	}
	
}
