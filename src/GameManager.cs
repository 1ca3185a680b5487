/*
 * Keeps the chosen level and bike as statics, while coins live in PlayerPrefs and read as 10 when
 * unset.
 */
using UnityEngine;

public  class GameManager : MonoBehaviour {
    public static int selectedlevel = 1;
	public static int selectedbike = 1; 
	public static int SavedCoins
	{      
		get
		{
            return PlayerPrefs.GetInt("BMX_RACERCOINS", 10);	
		}
		set
		{
            PlayerPrefs.SetInt("BMX_RACERCOINS",value);
		}
	}
}
