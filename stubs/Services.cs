// Stand-ins for the ad and billing services that the scripts call. They show no ad and take no
// payment: each says on the console what was asked, and the store answers unpaid.
using UnityEngine;

public class Android_Unity_Ads : MonoBehaviour
{
    public static int ShiPin_Id, ChaPing_Id;
    public static Android_Unity_Ads m_Android_Unity_Ads;
    void Awake() { m_Android_Unity_Ads = this; }
    public void ShiPinShow() { Debug.Log("ad: video " + ShiPin_Id + " asked, none shown"); }
    public static void ChaPingShow() { Debug.Log("ad: interstitial " + ChaPing_Id + " asked, none shown"); }
}

public class UnityAdManager : MonoBehaviour
{
    public static UnityAdManager UnityAdInstance;
    public bool forminigame;
    void Awake() { UnityAdInstance = this; }
    public void ShowAd(string placement) { Debug.Log("ad: '" + placement + "' asked, none shown"); }
}

public class Purchaser : MonoBehaviour
{
    public static Purchaser instance;
    void Awake() { instance = this; }
    public void Consumable1500coins() { Unpaid("1500 coins"); }
    public void Consumable2500coins() { Unpaid("2500 coins"); }
    public void NonConsumable4000coins() { Unpaid("4000 coins"); }
    void Unpaid(string product) { Debug.Log("store: " + product + " not paid, no coins added"); }
}
