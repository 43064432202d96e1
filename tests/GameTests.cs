/*
 * Each test starts from a fresh scene: xUnit makes a new GameTests per test, and the constructor
 * clears PlayerPrefs and resets touch support and network reach, which are static and outlive
 * Build's clearing of objects. Tests press ButtomManager handlers through bm and then check prefs,
 * texts, active panels, the active scene and whether the rope is still found.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    readonly ButtomManager bm;
    readonly LevelManager lev;

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Input.touchSupported = false;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Program.Build();
        bm = ButtomManager.ins;
        lev = UnityEngine.Object.FindObjectOfType<LevelManager>();
    }

    /// <summary>
    /// Build adds Lock as a level's first child, so child 0 being active means the level is still
    /// locked.
    /// </summary>
    static bool Locked(int level) => GameObject.Find(level.ToString()).transform.GetChild(0).gameObject.activeSelf;

    static string ActiveScene => SceneManager.GetActiveScene().name;

    [Fact]
    public void UnlockOpensTheNextWorldEachTime()
    {
        // With 700 coins and a price of 300, the first unlock leaves 400 and the second 100;
        // levels 16 and 31 opening shows worlds of 15 levels each.
        PlayerPrefs.SetInt("TotalCoins", 700);
        bm.btnUnlock();
        Assert.Equal(1, PlayerPrefs.GetInt("16"));
        Assert.Equal(1, PlayerPrefs.GetInt("World2"));
        Assert.False(Locked(16));
        Assert.True(Locked(17));
        Assert.Equal("400", lev.CoinsText.text);
        Assert.True(lev.NewWorldCanvas.activeSelf && lev.PopUpActive);

        bm.btnUnlock();
        Assert.Equal(1, PlayerPrefs.GetInt("World3"));
        Assert.False(Locked(31));
        Assert.True(Locked(32));
        Assert.Equal("100", lev.CoinsText.text);

        PlayerPrefs.SetInt("TotalCoins", 700);
        // Level 120 is the last of world 8 at 15 levels a world; rerunning TotalHeartCheck makes
        // it the latest level, so the next unlock is expected to open World9.
        PlayerPrefs.SetInt("120", 1);
        lev.TotalHeartCheck();
        bm.btnUnlock();
        Assert.Equal(1, PlayerPrefs.GetInt("World9"));
    }

    [Fact]
    public void UnlockWithExactlyThePriceShowsInsufficientCoins()
    {
        // Coins equal to the price are expected to fail, so unlocking needs more than 300.
        PlayerPrefs.SetInt("TotalCoins", 300);
        bm.btnUnlock();
        Assert.True(lev.InsufficientCoins.activeSelf && lev.PopUpActive);
        Assert.False(lev.NewWorldCanvas.activeSelf);
        Assert.Equal(300, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(Locked(2));
    }

    [Fact]
    public void CoinButtonsAddCoinsButTheStoreIsUnpaid()
    {
        bm.btnPopUpShow();
        bm.SetCion(500);
        Assert.Equal("500", lev.CoinsText.text);
        Assert.False(lev.PopUpActive);
        bm.Coins500();
        Assert.Equal("1000", lev.CoinsText.text);
        Assert.False(bm.obj.activeSelf);
        // Coins1500 reaches the stub Purchaser, which adds nothing, so the total stays 1000.
        bm.Coins1500();
        Assert.Equal(1000, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void PopUpButtonsAndTheShop()
    {
        bm.btnPopUpShow();
        Assert.True(lev.PopUpActive);
        // Set by hand so the check below sees btnIAPShow hide the other panels.
        lev.NewWorldCanvas.SetActive(true);
        bm.btnIAPShow();
        Assert.True(lev.IAP.activeSelf && lev.PopUpActive);
        Assert.False(lev.NewWorldCanvas.activeSelf);
        bm.btnPopUpHide();
        Assert.False(lev.PopUpActive);
    }

    [Fact]
    public void RestartNextLevelAndHome()
    {
        bm.btnNextLevel();
        Assert.Equal("Level1", ActiveScene);
        // Four restarts count Reset up to 4; the fifth is expected to set it back to 0 and still
        // reload Level1.
        for (int i = 0; i < 4; i++)
            bm.btnRestart();
        Assert.Equal(4, PlayerPrefs.GetInt("Reset"));
        bm.btnRestart();
        Assert.Equal(0, PlayerPrefs.GetInt("Reset"));
        Assert.Equal("Level1", ActiveScene);

        SceneManager.LoadScene("MiniGame");
        // MiniGame is the last scene in the build list, so next level is expected to stay there.
        bm.btnNextLevel();
        Assert.Equal("MiniGame", ActiveScene);
        bm.btnHome();
        Assert.Equal("LevelMenu", ActiveScene);
    }

    [Fact]
    public void WatchVideoNeedsTheInternet()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        bm.btnWatchVideo();
        Assert.True(lev.NoInternet.activeSelf);
        Assert.False(lev.Loading.activeSelf);
        Assert.False(UnityAdManager.UnityAdInstance.forminigame);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        bm.btnWatchVideo();
        Assert.True(lev.Loading.activeSelf);
        Assert.False(lev.NoInternet.activeSelf);
        Assert.True(UnityAdManager.UnityAdInstance.forminigame);
    }

    [Fact]
    public void MiniGameUsesUpPlays()
    {
        PlayerPrefs.SetInt("MiniGame", 2);
        bm.btnMiniGameLoad();
        Assert.Equal("1", lev.MiniGameText.text);
        Assert.Equal("MiniGame", ActiveScene);

        PlayerPrefs.SetInt("MiniGame", 0);
        bm.btnHome();
        bm.btnMiniGameLoad();
        Assert.True(lev.MiniGameCanvas.activeSelf && lev.PopUpActive);
        Assert.Equal("LevelMenu", ActiveScene);
    }

    [Fact]
    public void MouseSwipeCutsTheRopeItCrosses()
    {
        // The camera gives 2 × 3 / 600 = 0.01 units a pixel around (400,300), so y 100 maps to
        // world y -2, below the rope's 0 to 2, and y 400 maps to 1, crossing the rope at x 0.
        Program.Swipe(new Vector2(300, 100), new Vector2(500, 100));
        Assert.NotNull(GameObject.Find("Rope"));
        Assert.False(AudioManger._AudioInstance.Cut.isPlaying);

        Program.Swipe(new Vector2(300, 400), new Vector2(500, 400));
        Assert.Null(GameObject.Find("Rope"));
        Assert.True(AudioManger._AudioInstance.Cut.isPlaying);
        Assert.False(GameObject.Find("Particles").GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void TouchMovedAcrossTheRopeCutsIt()
    {
        Input.touchSupported = true;
        var blade = GameObject.Find("Blade");
        // An empty touch list must leave the rope whole; the Moved touch then ends at (500,400)
        // with a delta of (200,0), the same screen path as the mouse swipe that cuts the rope.
        Input.touches = new Touch[0];
        blade.SendMessage("FixedUpdate");
        Assert.NotNull(GameObject.Find("Rope"));
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(500, 400), deltaPosition = new Vector2(200, 0) } };
        blade.SendMessage("FixedUpdate");
        Assert.Null(GameObject.Find("Rope"));
    }
}
