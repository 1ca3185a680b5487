/*
 * Drives a bike selection panel that shows one bike at a time with a lock overlay, where the
 * player pages through bikes, buys them with coins, or unlocks some by sharing. Lock state
 * persists in PlayerPrefs as a string of '0'/'1' characters, one per bike. IsBikeLocked reads that
 * string and UnlockBikeNo rewrites it, and ConditionalBike is called after each change to redraw.
 * The 1-based selectedbike is shared by Start, the two navigation handlers and HiddenUnlockInapp,
 * which keep the prev/next buttons and the hidden in-app object in step with it. UsingBike stores
 * the chosen bike in GameManager and loads the matching level scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Upgrade : MonoBehaviour
{
    /// <summary>
    /// Locker objects, index-parallel to bikes: ConditionalBike loops over bikes.Length and indexes
    /// lockrs with the same i, so lockrs must be at least as long as bikes. Each locker's child 0
    /// is shown for a locked bike and child 1 for an unlocked one.
    /// </summary>
    public GameObject[] lockrs;
    /// <summary>
    /// Bike display objects indexed by bike number minus one; ConditionalBike leaves at most one of
    /// them active.
    /// </summary>
    public GameObject[] bikes;
    /// <summary>
    /// Together with prev, its interactable flag is set in Start and in both navigation handlers,
    /// so paging stops at bike 1 and at maxBikes.
    /// </summary>
    public Button nxt;
    public Button prev;
    public Text _displaycoins;
    /// <summary>
    /// Disabled in OnEnable once the stored lock string equals the all-'1' value checked there.
    /// </summary>
    public Button unlockall;

    /// <summary>
    /// Panels that OnEnable slides in from above with staggered delays.
    /// </summary>
    [Header("Anim Prop")]
    public GameObject title;
    public GameObject watchvid;
    public GameObject back;
    public GameObject coins;

    public GameObject cycle1;
    public GameObject cycle2;
    public GameObject cycle3;
    public GameObject cycle4;
    public GameObject cycle5;
    public GameObject cycle6;
    public GameObject cycle7;
    public GameObject cycle8;

    public GameObject cst1;
    public GameObject cst2;
    public GameObject cst3;
    public GameObject cst4;
    public GameObject cst5;

    public Text[] vtext;

    /// <summary>
    /// Assigned in Start, so it stays null until this component has started once; a later instance
    /// that starts overwrites it.
    /// </summary>
    public static Upgrade mee;

    /// <summary>
    /// Active while the selected bike is locked and inactive otherwise; see HiddenUnlockInapp.
    /// </summary>
    [SerializeField] private GameObject hiddenInapp;

    /// <summary>
    /// 1-based bike number: bike n maps to bikes[n - 1], lockrs[n - 1] and character n - 1 of the
    /// lock string.
    /// </summary>
    int selectedbike = 1;
    /// <summary>
    /// PlayerPrefs key for the lock string; OnEnable reads the same key through a literal, so both
    /// must change together.
    /// </summary>
    string UNLOCKBIKEKEY = "BMXBIKEUNLOCKERSKEY";
    /// <summary>
    /// Upper limit for OnNextBikeClick; ConditionalBike has branches only for 1 through 19.
    /// </summary>
    int maxBikes = 19;

    /// <summary>
    /// Unity runs this once, after the first OnEnable, so the HiddenUnlockInapp call here overrides
    /// the hide that OnEnable did on first open.
    /// </summary>
    void Start()
    {
        mee = this;
        ConditionalBike(selectedbike);

        HiddenUnlockInapp();

        // selectedbike is still at its initial value of 1, so the first branch runs: prev is
        // disabled and nxt is enabled.
        if (selectedbike == 1)
        {
            prev.interactable = false;
            nxt.interactable = true;
        }
        else if (selectedbike == 5)
        {
            prev.interactable = true;
            nxt.interactable = false;
        }
        else
        {
            prev.interactable = true;
            nxt.interactable = true;
        }


    }

    /// <summary>
    /// Runs on every activation of the panel, unlike Start.
    /// </summary>
    void OnEnable()
    {
        // Re-reads the coin total here because coins may have changed while the panel was
        // inactive.
        _displaycoins.text = GameManager.SavedCoins.ToString();
        // MoveFrom places each object at local y = 700 and tweens it back to where it was placed
        // over 1 second. The delays of 0, 0.2, 0.4 and 0.6 seconds make back, watchvid, title and
        // coins arrive one after another.
        iTween.MoveFrom(back, iTween.Hash("y", 700, "time", 1, "delay", 0f, "easeType", iTween.EaseType.easeOutSine, "islocal", true));
        iTween.MoveFrom(watchvid, iTween.Hash("y", 700, "time", 1, "delay", 0.2f, "easeType", iTween.EaseType.easeOutSine, "islocal", true));
        iTween.MoveFrom(title, iTween.Hash("y", 700, "time", 1, "delay", 0.4f, "easeType", iTween.EaseType.easeOutSine, "islocal", true));
        iTween.MoveFrom(coins, iTween.Hash("y", 700, "time", 1, "delay", 0.6f, "easeType", iTween.EaseType.easeOutSine, "islocal", true));
        // This is an exact string compare against twenty '1' characters. Any other stored value,
        // including the empty string GetString returns for a missing key, leaves the button
        // interactable.
        if (PlayerPrefs.GetString("BMXBIKEUNLOCKERSKEY") == "11111111111111111111")
        {
            unlockall.interactable = false;
        }
        for (int i = 0; i < vtext.Length; i++)
        {
        }
        // Hidden on every enable. On the first enable, Start then shows it again if bike 1 is
        // locked. On later enables it stays hidden until a navigation click calls
        // HiddenUnlockInapp.
        hiddenInapp.SetActive(false);

        // Skipped when no AdManager instance exists. Otherwise it passes the upgrade page type and
        // the zero-based level index, selectedlevel - 1.
        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.Upgrade,GameManager.selectedlevel-1,0);
        }

    }

    /// <summary>
    /// Copies GameManager.SavedCoins into the label again; this is public, so it can be called from
    /// outside after a coin change.
    /// </summary>
    public void UpdateCoins()
    {
        _displaycoins.text = GameManager.SavedCoins.ToString();
    }

    public void UnlockAllBikes()
    {


    }

    /// <summary>
    /// Redraws the panel for bike number no. It first deactivates every bike and locker, then
    /// activates only index no - 1 and picks the locker child from IsBikeLocked. Each branch for 1
    /// through 19 does the same steps, and any other number leaves everything hidden. Example: no =
    /// 3 with a lock string of "1010..." shows bikes[2] and lockrs[2] with child 1, the unlocked
    /// display, active.
    /// </summary>
    void ConditionalBike(int no)
    {
        // Clearing everything first ensures that only the requested bike is visible, whatever was
        // shown before.
        for (int i = 0; i < bikes.Length; i++)
        {
            lockrs[i].SetActive(false);
            bikes[i].SetActive(false);
        }

        if (no == 1)
        {
            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);

            // Child 0 is the locked display and child 1 the unlocked one; after either branch
            // exactly one of them is active.
            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }


        }
        else if (no == 2)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);


            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }



        }
        else if (no == 3)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);

            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }



        }
        else if (no == 4)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);

            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }



        }
        else if (no == 5)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);
            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }



        }
        else if (no == 6)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);

            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }



        }
        else if (no == 7)
        {


            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);

            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }



        }
        else if (no == 8)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);
            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }


        }
        else if (no == 9)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);
            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }



        }
        else if (no == 10)
        {
            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);
            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }



        }
        else if (no == 11)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);

            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }



        }
        else if (no == 12)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);
            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }


        }
        else if (no == 13)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);

            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }



        }
        else if (no == 14)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);

            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }


        }
        else if (no == 15)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);

            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }



        }
        else if (no == 16)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);

            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }


        }
        else if (no == 17)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);

            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }



        }
        else if (no == 18)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);

            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }



        }
        else if (no == 19)
        {

            lockrs[no - 1].SetActive(true);
            bikes[no - 1].SetActive(true);
            if (IsBikeLocked(no))
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(true);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                lockrs[no - 1].transform.GetChild(0).gameObject.SetActive(false);
                lockrs[no - 1].transform.GetChild(1).gameObject.SetActive(true);
            }

        }
        


        // Only the bike just activated passes activeInHierarchy. MoveFrom snaps it to local (0, 0)
        // and tweens it back to its placed position in 0.2 seconds. If the panel itself is
        // inactive, activeInHierarchy is false and no tween runs.
        for (int i = 0; i < bikes.Length; i++)
        {
            if (bikes[i].activeInHierarchy)
            {
                iTween.MoveFrom(bikes[i], iTween.Hash("y", 0, "x", 0, "time", 0.2f, "easeType", iTween.EaseType.linear, "islocal", true));
            }

        }


    }

    /// <summary>
    /// Plays the click clip if an RPlayer exists, then deactivates this panel. Because the panel is
    /// deactivated, OnEnable replays the slide-in when it is shown again.
    /// </summary>
    public void OnBackClick()
    {
        if (RPlayer.Instance)
        {
            RPlayer.Instance.PlayClip1();
        }
        this.gameObject.SetActive(false);
        UIManager.Instance.ShowLevelSelection();
       
        
    }

    public void OnCoinsClick()
    {
        this.gameObject.SetActive(false);
        UIManager.Instance.ShowShop();
        // Records this panel as UIManager.PrevPage after asking UIManager to show the shop.
        UIManager.Instance.PrevPage = gameObject;
        if (RPlayer.Instance)
        {
            RPlayer.Instance.PlayClip1();
        }
    }
    /// <summary>
    /// Only plays the click clip; this method grants no coins.
    /// </summary>
    public void OnVideo_200_Coins()
    {
        if (RPlayer.Instance)
        {
            RPlayer.Instance.PlayClip1();
        }
    }

    public void OnPrevBikeClick()
    {
        // The clamp applies only when the value is already below 1; otherwise the value is
        // pre-decremented, for example 3 becomes 2. Start and this handler disable prev at bike 1,
        // so the button cannot be clicked there.
        selectedbike = selectedbike < 1 ? 1 : --selectedbike;
        ConditionalBike(selectedbike);
        print("selected bikd prev:" + selectedbike);
        // Reaching bike 1 disables prev. nxt is enabled in both branches because stepping back
        // always leaves a bike ahead.
        if (selectedbike == 1)
        {
            prev.interactable = false;
            nxt.interactable = true;
        }
        else
        {
            nxt.interactable = true;
        }


        if (RPlayer.Instance)
        {
            RPlayer.Instance.PlayClip1();
        }
        // Called after selectedbike changes, so the hidden object matches the new bike's lock
        // state.
        HiddenUnlockInapp();
    }


    /// <summary>
    /// Reads the lock string on each call, so it reflects any unlocks made since the last check.
    /// </summary>
    private void HiddenUnlockInapp()
    {
        if (IsBikeLocked(selectedbike))
        {
            hiddenInapp.SetActive(true);
        }
        else
        {
            hiddenInapp.SetActive(false);
        }

    }

    public void OnNextBikeClick()
    {
        // Clamps at maxBikes; otherwise the value is pre-incremented. For example, 18 becomes 19,
        // which then disables nxt below.
        selectedbike = selectedbike >= maxBikes ? maxBikes : ++selectedbike;
        ConditionalBike(selectedbike);
        print("selected bikd nxt:" + selectedbike);
        // Uses >= to match the clamp above, so nxt stays disabled at the last bike.
        if (selectedbike >= maxBikes)
        {
            nxt.interactable = false;
            prev.interactable = true;
        }
        else
        {
            prev.interactable = true;
        }
        if (RPlayer.Instance)
        {
            RPlayer.Instance.PlayClip1();
        }
        HiddenUnlockInapp();
    }
    public void ShareSecondBike()
    {
        print("share second Bike");
        // Invoke looks up the method by name after 3 seconds, so renaming sharedSecondBike breaks
        // this without any compile error.
        Invoke("sharedSecondBike", 3);
    }
    public void ShareFourthBike()
    {
        print("share fourth Bike");
        // Invoke also resolves this by name; sharedFourthBike must keep exactly this spelling.
        Invoke("sharedFourthBike", 3);
    }

    /// <summary>
    /// Unlocks bike 2 and redraws the panel showing it, whatever bike is currently selected;
    /// selectedbike itself is not changed.
    /// </summary>
    void sharedSecondBike()
    {
        UnlockBikeNo(2);
        ConditionalBike(2);

    }
    /// <summary>
    /// Same as sharedSecondBike, but for bike 4; selectedbike is left unchanged.
    /// </summary>
    void sharedFourthBike()
    {
        UnlockBikeNo(4);
        ConditionalBike(4);

    }

    /// <summary>
    /// Charges a fixed price based on the bike number: 500 for bike 2, 1000 for 3, 1500 for 4 and
    /// 2000 for 5 through 20. With enough coins it deducts the price, unlocks the bike and redraws;
    /// otherwise it calls AdManager.instance.BuyItem. Example: with 1200 coins, bike 3 leaves 200
    /// and unlocks, while bike 4 goes to BuyItem. Any other number only reaches the label refresh
    /// and the click sound.
    /// </summary>
    public void OnBuyClick(int bikeno)
    {


        if (bikeno == 2)
        {
            // The comparison is >=, so having exactly the price is enough: 500 coins buys bike 2
            // and leaves 0.
            if (GameManager.SavedCoins >= 500)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 500;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else {

                // This path passes item id 1 whatever the bike number is, and unlocks nothing
                // here.
                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }

        if (bikeno == 3)
        {
            if (GameManager.SavedCoins >= 1000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 1000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }

        if (bikeno == 4)
        {
            if (GameManager.SavedCoins >= 1500)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 1500;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }

        if (bikeno == 5)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }

        if (bikeno == 6)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }

        if (bikeno == 7)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }
        if (bikeno == 8)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }

        if (bikeno == 9)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }

        if (bikeno == 10)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }
        if (bikeno == 11)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }

        if (bikeno == 12)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }
        if (bikeno == 13)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }
        if (bikeno == 14)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }
        if (bikeno == 15)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }
        if (bikeno == 16)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }
        if (bikeno == 17)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }
        if (bikeno == 18)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }

        if (bikeno == 19)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }
        if (bikeno == 20)
        {
            if (GameManager.SavedCoins >= 2000)
            {
                GameManager.SavedCoins = GameManager.SavedCoins - 2000;
                UnlockBikeNo(bikeno);
                ConditionalBike(bikeno);
            }
            else
            {

                AdManager.instance.BuyItem(1, true, gameObject);
            }
            
        }


        print("req unlock bikeno:" + bikeno);

        // Runs after whichever branch matched, so the label shows the balance after any deduction.
        _displaycoins.text = GameManager.SavedCoins.ToString();
        if (RPlayer.Instance)
        {
            RPlayer.Instance.PlayClip1();
        }
    }

    /// <summary>
    /// Zero-based bike index, recorded by WatchVideoUnlock.
    /// </summary>
    int currentWatchIndex;

    public void WatchVideoUnlock(int bno)
    {
        if (RPlayer.Instance)
        {
            RPlayer.Instance.PlayClip1();
        }
        // Converts the 1-based bno to a zero-based index; for example, 4 stores 3.
        currentWatchIndex = bno - 1;
    }

    public void checkVideoUnlockButtons()
    {
    }

    /// <summary>
    /// Character no - 1 of the lock string decides the result: '1' means unlocked and any other
    /// character means locked. With no saved value, the default has only its first character set to
    /// '1', so bike 1 starts unlocked and bikes 2 onward start locked. no must be between 1 and the
    /// string length, or the string indexer throws.
    /// </summary>
    public bool IsBikeLocked(int no)
    {
        bool isloc = false;
        string tt = PlayerPrefs.GetString(UNLOCKBIKEKEY, "100000000000000000000");
        if (tt[no - 1] == '1')
        {
            isloc = false;
        }
        else
        {
            isloc = true;
        }

        print("Bikelock:" + no + "is:" + isloc + "str:" + tt);
        return isloc;
    }

    void UnlockBikeNo(int no)
    {

        // Uses the same default as IsBikeLocked, so the first unlock on a fresh install starts
        // from that default string.
        string ss = PlayerPrefs.GetString(UNLOCKBIKEKEY, "100000000000000000000");

        string ff = string.Empty;
        // Rebuilds the string one character at a time, writing '1' at index no - 1 and copying
        // every other character. Example: the default "1000..." with no = 3 becomes "1010...".
        // Unlocking the same number again changes nothing, and a number beyond the string length
        // leaves the string unchanged.
        for (int i = 0; i < ss.Length; i++)
        {
            if (no - 1 == i)
            {
                ff += "1";
            }
            else
            {
                ff += ss[i];
            }
        }
        // Saved immediately; IsBikeLocked reads PlayerPrefs rather than a cached copy, so the
        // ConditionalBike call that follows sees the change.
        PlayerPrefs.SetString(UNLOCKBIKEKEY, ff);
        print("lockeed string.. got:" + ff + " bike index " + no);
    }



    /// <summary>
    /// Unlocks bikes 1 through 5 only, then redraws the currently selected bike so its locker
    /// matches.
    /// </summary>
    public void UnlockAllBikes_int()
    {
        for (int i = 1; i <= 5; i++)
        {
            UnlockBikeNo(i);

        }
        ConditionalBike(selectedbike);
    }


    /// <summary>
    /// Stores the chosen bike in GameManager, shows the loading screen, then changes scene. For
    /// level 1, the Help scene loads while the PlayerPrefs key bmxracerhelpkey is absent; otherwise
    /// the level loads after a 1-second Invoke. Other levels load at once.
    /// </summary>
    public void UsingBike(int no)
    {
        GameManager.selectedbike = no;

        if (GameManager.selectedlevel == 1)
        {
            if (PlayerPrefs.HasKey("bmxracerhelpkey") == false)
            {
                UIManager.Instance.ShowLoading();
                Application.LoadLevel("Help");
            }
            else
            {

                UIManager.Instance.ShowLoading();
                // Invoke finds the method by name, so LoadLevel must keep that name.
                Invoke("LoadLevel", 1f);
            }
        }
        else
        {
            UIManager.Instance.ShowLoading();
            LoadLevel();
        }




    }

    void LoadLevel()
    {
        // The scene name is "Level " followed by the number; for example, selectedlevel 3 loads
        // "Level 3". That scene must be in the build settings.
        Application.LoadLevel("Level " + GameManager.selectedlevel);
    }



}
