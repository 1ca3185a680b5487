// Stand-in for the ad and billing service: it shows no ads and takes no payments. Interstitials are
// only printed, a reward video counts as watched to the end (a test ad), and every purchase answers
// unpaid, so nothing is ever unlocked through it.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public enum PageType { LC, LF, Upgrade }

    public static AdManager instance;
    public float LcAdDelay = 1;
    public float LfAdDelay = 1;

    void Awake()
    {
        instance = this;
    }

    public void RunActions(PageType page, int level, int coins)
    {
        print("Ad: interstitial " + page + " level " + level + " coins " + coins);
    }

    public void ShowRewardVideoWithCallback(Action<bool> done)
    {
        print("Ad: reward video watched");
        done(true);
    }

    public void BuyItem(int item, bool consumable, GameObject caller)
    {
        print("Billing: item " + item + " not paid, nothing unlocked");
    }
}
