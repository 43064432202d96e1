/*
 * Routes UI button clicks to a LevelManager that Start finds, and keeps a static reference so
 * other code can reach this component. Coins, unlock flags and counters live in PlayerPrefs.
 * Unlocking reads a price from a sibling TextMesh, deducts it, sets every level key up to a
 * bracket limit to 1 and tells each level object to unlock; a shortfall opens a popup instead. The
 * other handlers request ads, adjust stored counters and reload or switch scenes. Start must run
 * before any handler, since every handler uses lev.
 */
using UnityEngine;

public class ButtomManager : MonoBehaviour
{
    LevelManager lev;
    /// <summary>
    /// Set in Awake, so a later instance overwrites it.
    /// </summary>
    public static ButtomManager ins;
    public GameObject obj;
    private void Awake()
    {
        ins = this;
    }

     void Start()
    {
        // Looked up once; if a handler runs before Start, or the scene has no LevelManager, lev is
        // null.
        lev = FindObjectOfType<LevelManager>();
    }

    void Update()
    {
        
    }

    public void btnPopUpHide()
    {
        lev.PopUpHide();


    }
    public void btnPopUpShow()
    {
        lev.PopUpShow();
    }
    public void btnUnlock()
    {
        // The price is the text of the first child of the parent's fourth child, parsed as an int;
        // text that is not a number makes int.Parse throw before anything else changes.
        int NeedsCoins = int.Parse(transform.parent.GetChild(3).GetChild(0).GetComponent<TextMesh>().text);
        btnPopUpHide();
        
        // Needs strictly more coins than the price: with 100 coins and a price of 100, the else
        // branch runs.
        if (PlayerPrefs.GetInt("TotalCoins") > NeedsCoins)
        {
            FindObjectOfType<PopUpScript>().HideAll();
            // The popup is opened only when LevelManager reports that none is active.
            if (!lev.PopUpActive)
            {
                btnPopUpShow();
            }
            lev.NewWorldCanvas.SetActive(true);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - NeedsCoins);
            lev.CoinsTextSet();

            // The latest level's object name is read as its number, and the first bracket it falls
            // below sets how far to unlock. For name 20, the check against 16 fails and the check
            // against 31 passes, so keys 1 to 31 are set and World3 becomes 1. From 126 upward no
            // bracket matches and only the coins are deducted.
            if (int.Parse(lev.LatestLevel.name) < 16)
            {
                for (int i = 1; i < 17; i++)
                {
                    PlayerPrefs.SetInt(i.ToString(), 1);
                    PlayerPrefs.SetInt("World2", 1);
                    // Each level number also needs a scene object with exactly that name and a
                    // LockedLevels component, because GameObject.Find returns null when no object
                    // matches.
                    GameObject.Find(i.ToString()).GetComponent<LockedLevels>().UnLockLevels();
                }

            }
            else if (int.Parse(lev.LatestLevel.name) < 31)
            {
                for (int i = 1; i < 32; i++)
                {
                    PlayerPrefs.SetInt(i.ToString(), 1);
                    PlayerPrefs.SetInt("World3", 1);

                    GameObject.Find(i.ToString()).GetComponent<LockedLevels>().UnLockLevels();
                }
            }
            else if (int.Parse(lev.LatestLevel.name) < 46)
            {
                for (int i = 1; i < 47; i++)
                {
                    PlayerPrefs.SetInt(i.ToString(), 1);
                    PlayerPrefs.SetInt("World4", 1);

                    GameObject.Find(i.ToString()).GetComponent<LockedLevels>().UnLockLevels();
                }
            }
            else if (int.Parse(lev.LatestLevel.name) < 61)
            {
                for (int i = 1; i < 62; i++)
                {
                    PlayerPrefs.SetInt(i.ToString(), 1);
                    PlayerPrefs.SetInt("World5", 1);

                    GameObject.Find(i.ToString()).GetComponent<LockedLevels>().UnLockLevels();
                }
            }
            else if (int.Parse(lev.LatestLevel.name) < 76)
            {
                for (int i = 1; i < 77; i++)
                {
                    PlayerPrefs.SetInt(i.ToString(), 1);
                    PlayerPrefs.SetInt("World6", 1);

                    GameObject.Find(i.ToString()).GetComponent<LockedLevels>().UnLockLevels();
                }
            }
            else if (int.Parse(lev.LatestLevel.name) < 91)
            {
                for (int i = 1; i < 92; i++)
                {
                    PlayerPrefs.SetInt(i.ToString(), 1);
                    PlayerPrefs.SetInt("World7", 1);

                    GameObject.Find(i.ToString()).GetComponent<LockedLevels>().UnLockLevels();
                }
            }
            else if(int.Parse(lev.LatestLevel.name) < 116)
            {
                for (int i = 1; i < 117; i++)
                {
                    PlayerPrefs.SetInt(i.ToString(), 1);
                    PlayerPrefs.SetInt("World8", 1);

                    GameObject.Find(i.ToString()).GetComponent<LockedLevels>().UnLockLevels();
                }
            }
            else if (int.Parse(lev.LatestLevel.name) < 126)
            {
                for (int i = 1; i < 127; i++)
                {
                    PlayerPrefs.SetInt(i.ToString(), 1);
                    PlayerPrefs.SetInt("World9", 1);

                    GameObject.Find(i.ToString()).GetComponent<LockedLevels>().UnLockLevels();
                }
            }
          
            // Runs after whichever unlock branch was taken.
            lev.TotalHeartCheck();
           
        }
        else
        {
            // With too few coins the balance stays unchanged; the popup opens if needed and the
            // insufficient-coins panel is shown.
            if (!lev.PopUpActive)
            {
                btnPopUpShow();
            }
            lev.InsufficientCoins.SetActive(true);
        }

    }

   /// <summary>
   /// Adds to the stored total, so a negative argument subtracts; then the text is refreshed and
   /// the popup hidden.
   /// </summary>
   public void SetCion(int coins)
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + coins);
        lev.CoinsTextSet();
        btnPopUpHide();
    }
    public void SetShiping()
    {
        Android_Unity_Ads.ShiPin_Id = 0;
        Android_Unity_Ads.m_Android_Unity_Ads.ShiPinShow();
    }
    /// <summary>
    /// Grants 500 coins locally through SetCion and then disables obj.
    /// </summary>
    public void Coins500()
    {
        SetCion(500);
        lev.CoinsTextSet();
        btnPopUpHide();
        obj.SetActive(false);
    }
    /// <summary>
    /// CoinsTextSet runs as soon as the Purchaser call returns.
    /// </summary>
    public void Coins1500()
    {
        Purchaser.instance.Consumable1500coins();
        lev.CoinsTextSet();
        btnPopUpHide();
    }

    public void Coins2500()
    {
        Purchaser.instance.Consumable2500coins();
        lev.CoinsTextSet();
        btnPopUpHide();
    }
    public void Coins4000()
    {
        Purchaser.instance.NonConsumable4000coins();
        lev.CoinsTextSet();
        btnPopUpHide();
    }

    /// <summary>
    /// Reset counts restarts: stored values 0 to 3 are incremented, and 4 or more resets to 0 and
    /// requests an ad. Starting from 0, the fifth restart shows the ad.
    /// </summary>
    public void btnRestart()
    {
        if (PlayerPrefs.GetInt("Reset") < 4)
        {
            PlayerPrefs.SetInt("Reset", PlayerPrefs.GetInt("Reset") + 1);
        }
        else
        {
            PlayerPrefs.SetInt("Reset", 0);
            if (UnityAdManager.UnityAdInstance != null)
            {
                UnityAdManager.UnityAdInstance.ShowAd("");
            }

        }

        // The current scene reloads by build index in both cases.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        
    }
    /// <summary>
    /// Only requests an ad; nothing here quits the application.
    /// </summary>
    public void btnExitGame()
    {
        if (UnityAdManager.UnityAdInstance != null)
        {
            UnityAdManager.UnityAdInstance.ShowAd("");
        }

    }
    /// <summary>
    /// HideAll runs before the IAP panel is activated.
    /// </summary>
    public void btnIAPShow() 
    {
        FindObjectOfType<PopUpScript>().HideAll();
        btnPopUpShow();
        lev.IAP.SetActive(true);
        print(1);
    }

    public void btnWatchVideo()
    {
        FindObjectOfType<PopUpScript>().HideAll();
        lev.MiniGameCanvas.SetActive(false);


        // With no network only the NoInternet panel is shown. Otherwise Loading is shown, and
        // forminigame is set after ShowAd is called.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            lev.NoInternet.SetActive(true);

        }
        else
        {
            lev.Loading.SetActive(true);
            if (UnityAdManager.UnityAdInstance != null)
            {
                UnityAdManager.UnityAdInstance.ShowAd("");
                UnityAdManager.UnityAdInstance.forminigame = true;
            }

        }

    }

    public void btnMiniGameLoad()
    {
        // MiniGame is a stored count of plays, and each load spends one, e.g. 2 becomes 1 before
        // the MiniGame scene loads; at 0 or below the mini-game canvas opens instead.
        if (PlayerPrefs.GetInt("MiniGame") > 0)
        {
            PlayerPrefs.SetInt("MiniGame", PlayerPrefs.GetInt("MiniGame") - 1);
            lev.MiniGameTextSet();
            
            if (UnityAdManager.UnityAdInstance != null)
            {
                UnityAdManager.UnityAdInstance.ShowAd("");
            }

            UnityEngine.SceneManagement.SceneManager.LoadScene("MiniGame");
        }
        else
        {
            if (!lev.PopUpActive)
            {
                btnPopUpShow();
            }
            lev.MiniGameCanvas.SetActive(true);
        }

    }
    /// <summary>
    /// Closes the insufficient-coins panel, then follows the normal mini-game load path.
    /// </summary>
    public void btnMiniGameLoadUnlockBush()
    {
        lev.InsufficientCoins.SetActive(false);
        btnMiniGameLoad();
    }
    public void btnNextLevel()
    {
        if (UnityAdManager.UnityAdInstance != null)
        {
            UnityAdManager.UnityAdInstance.ShowAd("");
        }
        int ActiveSceneIndex = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

        // Loads the next build index only when one exists; on the last scene only a log line is
        // written, and the scene stays as it is.
        if (ActiveSceneIndex + 1 < UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(ActiveSceneIndex + 1);
            Debug.Log("Next Scene Loaded after 3 Secs");
        }
        else
        {
            Debug.Log("Load The Next Scene In Build Settings");
        }



    }
    /// <summary>
    /// An ad is requested first, then the LevelMenu scene loads by name.
    /// </summary>
    public void btnHome()
    {
        if (UnityAdManager.UnityAdInstance != null)
        {
            UnityAdManager.UnityAdInstance.ShowAd("");
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene("LevelMenu");
    }
}
