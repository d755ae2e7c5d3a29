// Stand-in for the ads and in-app purchase service, which is not rebuilt here: it shows no ad, and
// every purchase answers unpaid; nothing is bought, unlocked or credited.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    public enum PageType { InGame, Upgrade }

    void Awake()
    {
        instance = this;
    }

    public void RunActions(PageType page, int first, int second)
    {
        Debug.Log("AdManager stand-in: no ad on page " + page);
    }

    /// <summary>Always unpaid: the callback, where one is given, hears that the purchase failed.</summary>
    public void BuyItem(int item, bool unlockAll, Action<bool> onDone)
    {
        Debug.Log("AdManager stand-in: purchase of item " + item + " not paid");
        onDone?.Invoke(false);
    }
}
