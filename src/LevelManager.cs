using UnityEngine;

/// <summary>
/// The level menu: the popup and its panels, the coins and mini game texts, and the latest
/// unlocked level, all brought up to what PlayerPrefs holds.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public GameObject PopUp;
    public GameObject NewWorldCanvas, InsufficientCoins, IAP, MiniGameCanvas, NoInternet, Loading;
    public TextMesh CoinsText, MiniGameText;
    public GameObject LatestLevel;

    public bool PopUpActive
    {
        get { return PopUp.activeSelf; }
    }

    void Start()
    {
        TotalHeartCheck();
    }

    public void PopUpShow()
    {
        PopUp.SetActive(true);
    }

    public void PopUpHide()
    {
        PopUp.SetActive(false);
    }

    public void CoinsTextSet()
    {
        CoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
    }

    public void MiniGameTextSet()
    {
        MiniGameText.text = PlayerPrefs.GetInt("MiniGame").ToString();
    }

    /// <summary>
    /// Level 1 is always open; level n is open when PlayerPrefs n is 1. The last open level found
    /// becomes LatestLevel.
    /// </summary>
    public void TotalHeartCheck()
    {
        CoinsTextSet();
        MiniGameTextSet();
        GameObject level;
        for (int i = 1; (level = GameObject.Find(i.ToString())) != null; i++)
        {
            if (i == 1 || PlayerPrefs.GetInt(i.ToString()) == 1)
            {
                level.GetComponent<LockedLevels>().UnLockLevels();
                LatestLevel = level;
            }
        }
    }
}
