// Stand-in for the game's ad banner manager, an ad service that is not rebuilt: it only says that a banner was asked for.
using UnityEngine;

public class CybetorAdsManager
{
    public static CybetorAdsManager instance = new CybetorAdsManager();

    public void ShowBanner() => Debug.Log("Ad banner asked for");
}
