/*
 * Runs the level-complete screen. Each time it is enabled it adds 100 coins, slides its panels and
 * buttons in with staggered delays, plays a sound and moves the selected level on to the next one.
 * It also marks that next level unlocked in a saved string and schedules an ad after the ad
 * manager's delay. The buttons replay the level just played, open the menu, or open the menu on
 * its level list, and a rewarded video can add 200 coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class Complete : MonoBehaviour
{
    public Text _displaycoins;
    string LOCKKEY = "BMXRACERLEVELLOCKS";
    public static Complete ins;
    [Header("Anim Props")]
    public GameObject welldone;
    public GameObject greatjob;
    public GameObject replay;
    public GameObject home;
    public GameObject nxt;
    public GameObject vid;
    public GameObject coins;
    int playedlevel;

    void Start()
    {
        ins = this;
    }
    void OnEnable()
    {
        // The 100 coins are added on every enable, and the display shows the total read back from
        // storage.
        GameManager.SavedCoins += 100;
        _displaycoins.text = GameManager.SavedCoins.ToString();
        iTween.MoveFrom(greatjob, iTween.Hash("x", 1000, "time", 0.2f, "easeType", iTween.EaseType.easeOutSine, "islocal", true));
        iTween.MoveFrom(welldone, iTween.Hash("x", -1000, "time", 0.2f, "easeType", iTween.EaseType.easeOutSine, "islocal", true));
        iTween.MoveFrom(vid, iTween.Hash("x", -1000, "time", 0.2f, "easeType", iTween.EaseType.easeOutSine, "islocal", true));
        iTween.MoveFrom(coins, iTween.Hash("x", 1000, "time", 0.2f, "easeType", iTween.EaseType.easeOutSine, "islocal", true));

        iTween.MoveFrom(replay, iTween.Hash("y", -1000, "time", 0.2f, "delay", 0.2f, "easeType", iTween.EaseType.easeOutSine, "islocal", true));
        iTween.MoveFrom(home, iTween.Hash("y", -1000, "time", 0.2f, "delay", 0.4f, "easeType", iTween.EaseType.easeOutSine, "islocal", true));
        iTween.MoveFrom(nxt, iTween.Hash("y", -1000, "time", 0.2f, "delay", 0.7f, "easeType", iTween.EaseType.easeOutSine, "islocal", true));
        if (RPlayer.Instance)
        {
            RPlayer.Instance.PlayClip3();
        }
        // Remembered here because the next lines advance selectedlevel; replay uses this to load
        // the finished level again.
        playedlevel = GameManager.selectedlevel;
        // Level 25 is treated as the last one, so it neither advances nor unlocks and the next
        // button is hidden.
        if (GameManager.selectedlevel < 25)
        {
            GameManager.selectedlevel++;
            SetUnlockLevel(GameManager.selectedlevel);

        }
        else
        {
            nxt.SetActive(false);
        }
        if (AdManager.instance)
        {
            Invoke("ShowAd", AdManager.instance.LcAdDelay);
        }
        print("SHOWING LEVEL COMPLETE AD");
    }
    public void updateCoinsNew()
    {
        _displaycoins.text = GameManager.SavedCoins.ToString();
    }
    void ShowAd()
    {
        // For levels below 25, selectedlevel was already advanced, so selectedlevel - 1 is the
        // level just finished.
        AdManager.instance.RunActions(AdManager.PageType.LC, GameManager.selectedlevel - 1, GameManager.SavedCoins);
    }
    public void OnReplayClick()
    {
        // Clearing the stored checkpoint makes the replay start from the beginning instead of the
        // last checkpoint.
        CheckPointController.Reset();
        GameManager.selectedlevel = playedlevel;
        Application.LoadLevel("Level " + GameManager.selectedlevel);
    }
    public void OnHomeClick()
    {

        Application.LoadLevel("Menu");
    }
    public void OnNextClick()
    {

            MoveToLevels();

    }

    public void MoveToLevels()
    {
        // The menu reads this static value after loading and opens on the level list.
        UIManager.Externalload = UIManager.DefaultPage.showLevels;
        Application.LoadLevel("Menu");
    }

    public void SetUnlockLevel(int lno)
    {

        // One character per level, where '1' means unlocked. With lno 3 and the default "1000...",
        // index 2 is set and the result is "1010..."; an lno beyond the string's length leaves it
        // unchanged.
        string arr = PlayerPrefs.GetString(LOCKKEY, "1000000000000000000000000");
        string tempstr = string.Empty;
        for (int i = 0; i < arr.Length; i++)
        {
            if (lno == i+1)
            {
                tempstr += "1";
            }
            else
            {
                tempstr += arr[i];
            }
        }
        PlayerPrefs.SetString(LOCKKEY, tempstr);
    }


    public void watchvid_200()
    {
        AdManager.instance.ShowRewardVideoWithCallback((bool result) =>
        {
            if (result)
            {
                GameManager.SavedCoins += 200;
                updateCoinsNew();

            }
        });
    }

    public void OnCoinsClick()
    {
    }
}
