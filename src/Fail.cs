/*
 * Runs the level-failed screen. If no checkpoint has been reached, the fail page is shown at once.
 * Otherwise a resume offer appears first, and its ring image drains each frame until it empties or
 * is closed; then the fail page plays a sound, slides and scales its items in and schedules an ad.
 * A resume after a rewarded video reloads the level, and the static checkpoint index then puts the
 * bike back at that checkpoint. The static failplayonce flag stops the screen from replaying on
 * later enables until a button clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fail : MonoBehaviour
{
    public static Fail obj = null;
    public GameObject instantpage;
    public GameObject failpage;
    public Text _displaycoins;
    public Image colorround;
    int closetime = 5;
    bool prelevactive;
    [Header("Anim Props")]
    public GameObject crashvid;
    public GameObject fail;
    public GameObject betterluck;
    public GameObject watchvid;
    public GameObject coins;
    public GameObject vid2;
    public GameObject homebtn;
    public GameObject replaybtn;

    public GameObject watchVideoBtn;
    public GameObject FreeResumesBtn;
    public GameObject ResumeNow;
    /// <summary>
    /// Static, so it stays set across enables and scene loads; every button that leaves the screen
    /// sets it back to false.
    /// </summary>
    public static bool failplayonce;

    void Start()
    {
        obj = this;
    }

    void Update()
    {
        // Only true while the resume offer is showing.
        if (prelevactive)
        {
            // Image clamps fillAmount to 0..1, so the exact check against zero can hold; from a
            // full ring this takes about 286 frames.
            colorround.fillAmount -= 0.0035f;
            if (colorround.fillAmount == 0)
            {
                ShowFail();
                prelevactive = false;
            }
        }
    }

    void OnEnable()
    {

        if (failplayonce)
        {
            return;
        }



        Debug.Log("triggered " + CheckPointController.obj.TriggeredIndex());
        // A negative index means no checkpoint was reached, so there is nothing to resume from and
        // the offer is skipped.
        if (CheckPointController.obj.TriggeredIndex() < 0)
        {
            failplayonce = true;
            closetime = 0;
            ShowFail();
            return;
        }


        prelevactive = true;
        instantpage.SetActive(true);
        failpage.SetActive(false);
        iTween.MoveFrom(crashvid, iTween.Hash("x", -1000, "time", 0.2f, "islocal", true, "easeType", iTween.EaseType.easeOutSine));
        failplayonce = true;
        if (RPlayer.Instance)
        {
            RPlayer.Instance.PlayClip2();
        }


        closetime = 20;
        Invoke("RunTimer", 1f);

        // The offer shows only the watch-video resume button.
        FreeResumesBtn.SetActive(false);
        watchVideoBtn.SetActive(true);
        ResumeNow.SetActive(false);
    }

    public void updateCoinsNew()
    {
        _displaycoins.text = GameManager.SavedCoins.ToString();
    }

    void RunTimer()
    {
    }

    void ShowFail()
    {
        if (RPlayer.Instance)
        {
            RPlayer.Instance.PlayClip4();
        }

        instantpage.SetActive(false);
        failpage.SetActive(true);
        iTween.MoveFrom(fail, iTween.Hash("x", 1000, "time", 0.2f, "islocal", true, "easeType", iTween.EaseType.easeOutSine));
        iTween.MoveFrom(betterluck, iTween.Hash("x", -1000, "time", 0.2f, "islocal", true, "easeType", iTween.EaseType.easeOutSine));
        iTween.MoveFrom(watchvid, iTween.Hash("y", -1000, "time", 0.2f, "islocal", true, "easeType", iTween.EaseType.easeOutSine));
        iTween.MoveFrom(coins, iTween.Hash("x", -1000, "time", 0.2f, "islocal", true, "easeType", iTween.EaseType.easeOutSine));
        iTween.MoveFrom(vid2, iTween.Hash("x", 1000, "time", 0.2f, "islocal", true, "easeType", iTween.EaseType.easeOutSine));
        iTween.ScaleFrom(replaybtn, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easeType", iTween.EaseType.easeInOutBack, "islocal", true));
        iTween.ScaleFrom(homebtn, iTween.Hash("x", 0, "y", 0, "time", 0.25f, "easeType", iTween.EaseType.easeInOutBack, "islocal", true));
        _displaycoins.text = GameManager.SavedCoins.ToString();


        if (AdManager.instance)
        {
            Invoke("ShowAd", AdManager.instance.LfAdDelay);
        }
    }



    public void OnCloseIns()
    {
        // Stopping the pending timer call and the countdown keeps Update from calling ShowFail a
        // second time.
        CancelInvoke("RunTimer");
        prelevactive = false;
        ShowFail();
    }
    void ShowAd()
    {
        // selectedlevel is one-based, so the ad manager gets a zero-based level index.
        AdManager.instance.RunActions(AdManager.PageType.LF, GameManager.selectedlevel - 1, GameManager.SavedCoins);
    }


    public void ResumeOnVideoInsClick()
    {
        iTween.PunchScale(watchvid, iTween.Hash("x", 1.5f, "y", 0.5f, "islocal", true, "time", 1.5f));
        // The level reloads only when the video reports success; a failed or skipped video leaves
        // the offer showing.
        AdManager.instance.ShowRewardVideoWithCallback((bool result) =>
        {
            if (result)
            {
                resumeGameDone();
            }
        });
        UIManager.clickvidbtn = "Video_ResumeLevel";
    }
    public void FreeResumes()
    {
        Debug.Log("Free Resumes Btn");

    }
    public void resumeGameDone()
    {
        // Cleared before the reload so the fail screen can run again in the new scene; the
        // checkpoint index is kept, so play resumes there.
        failplayonce = false;
        Application.LoadLevel("Level " + GameManager.selectedlevel);
    }
    public void ResumeOnVidFailClick()
    {
        failplayonce = false;
        print("Request for Resume..");

    }
    public void OnHomeClick()
    {
        failplayonce = false;
        Application.LoadLevel("Menu");
    }
    public void OnReplayClick()
    {
        failplayonce = false;
        // The menu opens on its level list.
        UIManager.Externalload = UIManager.DefaultPage.showLevels;
        Application.LoadLevel("Menu");
    }
    public void WatchVideo_200coinsClick()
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

    public void OnCoinsShopClick()
    {
    }
}
