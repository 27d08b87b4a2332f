/*
 * Wraps the admob plugin behind a static Instance set in Awake. Awake also keeps the object across
 * scene loads, initialises the plugin with the two ids and preloads an interstitial, ignoring any
 * failure.
 */
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
public string BannerId;
public string InterstitialId;
public static AdManager Instance { get; set; }


void Awake()
{
Instance = this;
DontDestroyOnLoad(gameObject);
    try
    {
        admob.Admob.Instance().initAdmob(this.BannerId, this.InterstitialId);
        admob.Admob.Instance().loadInterstitial();
    }
    catch (Exception)
    {
       
    }
}

public void ShowBanner()
{
admob.Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner, admob.AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
}

public void ShowInterstitial()
{
// The interstitial is shown only when the plugin reports it loaded; otherwise the call does
// nothing.
if (admob.Admob.Instance().isInterstitialReady())
{
admob.Admob.Instance().showInterstitial();
}
}
}
