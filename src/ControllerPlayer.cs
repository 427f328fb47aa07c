/*
 * Drives the game's menu and in-game HUD with Unity's immediate-mode GUI, switches between a menu
 * camera and the player and spawner objects, keeps the kill count in PlayerPrefs, and shows Google
 * Mobile Ads. Start begins loading an interstitial that shows itself when loaded, caches the
 * screen size and restores the saved kill count. Update handles keyboard shortcuts and creates a
 * banner after enough clicks. OnGUI redraws either the menu or the HUD on every GUI event, chosen
 * by the shared menu flag.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// ExecuteInEditMode makes Unity run these callbacks in the editor as well, so the GUI layout can
/// be seen outside Play mode.
/// </summary>
[ExecuteInEditMode]
public class ControllerPlayer : MonoBehaviour
{
    /// <summary>
    /// The screen size is read once in Start, so the layout does not follow later resolution or
    /// orientation changes.
    /// </summary>
    private float screenW;
    private float screenH;
    private InterstitialAd ad;
    private bool bannerShown = false;
    /// <summary>
    /// Counts left-mouse presses in both menu and game, and is only compared against 5 to trigger
    /// the banner.
    /// </summary>
    private int clickCount = 0;
    /// <summary>
    /// True while the menu is shown: Start, Escape and the Back button set it, the Play button
    /// clears it, and OnGUI branches on it.
    /// </summary>
    public bool menu;
    public GameObject MenuCam;
    public GameObject Player;
    public GameObject spawner;
    public Texture2D PlayTexture;
    public Texture2D BackTexture;
    public Texture2D DeadTexture;
    public Texture2D DeadInGameTexture;
    public Texture2D ExitTexture;
    public Texture2D NextTextureDeactive;
    public Texture2D NextTextureActive;
    /// <summary>
    /// A value of 0 means no stage is selected, so the Play button stays hidden until the stage
    /// card is pressed.
    /// </summary>
    public int Stage = 0;
    /// <summary>
    /// Kill total shown in the menu and HUD, restored in Start and written by SaveGame. At 10000 or
    /// more the next-stage button switches to its active texture.
    /// </summary>
    public int CountKillCyborg = 0;
    public GUISkin style;
    /// <summary>
    /// These are layout divisors, not pixels: each rectangle is screenW/posxN, screenH/posyN,
    /// screenW/widtN, screenH/heighN, so on a 1920x1080 screen posx1=4 and widt1=2 give x=480 and
    /// width 960. They must be nonzero.
    /// </summary>
    public float posx0;
    public float widt0;
    public float heigh0;
    public float posy0;
    public float posx1;
    public float widt1;
    public float heigh1;
    public float posy1;
    public float posx2;
    public float widt2;
    public float heigh2;
    public float posy2;
    public float posx3;
    public float widt3;
    public float heigh3;
    public float posy3;
    public float posx4;
    public float widt4;
    public float heigh4;
    public float posy4;
    public float posx5;
    public float widt5;
    public float heigh5;
    public float posy5;
    public float posx6;
    public float widt6;
    public float heigh6;
    public float posy6;
    public float posx7;
    public float widt7;
    public float heigh7;
    public float posy7;
    public float posx8;
    public float widt8;
    public float heigh8;
    public float posy8;
    public float posx9;
    public float widt9;
    public float heigh9;
    public float posy9;
    public float posx10;
    public float widt10;
    public float heigh10;
    public float posy10;
    public float posx11;
    public float widt11;
    public float heigh11;
    public float posy11;
    /// <summary>
    /// Appended after the kill count in the menu progress label, matching the 10000-kill threshold.
    /// </summary>
    private string stageOneComplete = " / 10000";

    private void Start()
    {
        // Loading starts at once and OnAdLoaded shows the interstitial when loading completes,
        // with no user action needed.
        ad = new InterstitialAd("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
        AdRequest adRequest = new AdRequest.Builder().Build();
        this.ad.LoadAd(adRequest);
        this.ad.OnAdLoaded += this.OnAdLoaded;

        this.menu = true;
        this.screenW = Screen.width;
        this.screenH = Screen.height;

        // Without a saved kill key the count keeps its inspector value.
        if (PlayerPrefs.HasKey("kill"))
        {
            LoadGame();
        }
    }

    private void Update()
    {
        // Wipes every PlayerPrefs key, including the saved kill count, but leaves CountKillCyborg
        // in memory until the next SaveGame or restart.
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
        }

        // Escape does the same as the HUD Back button: menu camera and listener on, player and
        // spawner off.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.menu = true;
            this.MenuCam.GetComponent<Camera>().enabled = true;
            this.MenuCam.GetComponent<AudioListener>().enabled = true;
            this.Player.active = false;
            this.spawner.active = false;
        }

        if(Input.GetKeyDown(KeyCode.Mouse0))
        {
            clickCount++;
        }

        // bannerShown stays true after the first banner, so only one banner is ever created, after
        // the fifth left click.
        if (bannerShown == false)
        {
            if(clickCount >= 5)
            {
                BannerView banner = new BannerView("ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY", AdSize.Banner, AdPosition.Top);
                AdRequest mybanner = new AdRequest.Builder().Build();
                banner.LoadAd(mybanner);
                bannerShown = true;
            }
        }
    }

    private void OnGUI()
    {
        GUI.skin = this.style;

        if (this.menu)
        {
            // GUI draws in call order, so these two empty boxes lie behind the widgets drawn after
            // them.
            GUI.Box(new Rect((this.screenW / this.posx1), (this.screenH / this.posy1), (this.screenW / this.widt1), (this.screenH / this.heigh1)), string.Empty);
            GUI.Box(new Rect((this.screenW / this.posx11), (this.screenH / this.posy11), (this.screenW / this.widt11), (this.screenH / this.heigh11)), string.Empty);
            // Stage card for stage 1; pressing it reveals the Play button.
            if (GUI.Button(new Rect((this.screenW / this.posx6), (this.screenH / this.posy6), (this.screenW / this.widt6), (this.screenH / this.heigh6)), this.DeadTexture))
            {
                this.Stage = 1;
            }
            GUI.Label(new Rect((this.screenW / this.posx7), (this.screenH / this.posy7), (this.screenW / this.widt7), (this.screenH / this.heigh7)), this.CountKillCyborg.ToString());
            GUI.Label(new Rect((this.screenW / this.posx9), (this.screenH / this.posy9), (this.screenW / this.widt9), (this.screenH / this.heigh9)), "Стадия 1");
            // The 75 and 250 offsets are fixed pixels and do not scale with the screen, unlike the
            // divisor-based positions.
            GUI.Label(new Rect((this.screenW / this.posx9), (this.screenH / this.posy9) + 75, (this.screenW / this.widt9), (this.screenH / this.heigh9)), "Убейте 10000 киборгов, чтобы разблокировать следующий уровень.");

            GUI.Label(new Rect((this.screenW / this.posx9), (this.screenH / this.posy9) + 250, (this.screenW / this.widt9), (this.screenH / this.heigh9)), "Убийств: " + CountKillCyborg + stageOneComplete);
            GUI.Label(new Rect((this.screenW / this.posx10), (this.screenH / this.posy10), (this.screenW / this.widt10), (this.screenH / this.heigh10)), "Выбор стадии");

            // Below 10000 kills the next-stage button uses its inactive texture.
            if (CountKillCyborg < 10000)
            {
                if (GUI.Button(new Rect((this.screenW / this.posx8), (this.screenH / this.posy8), (this.screenW / this.widt8), (this.screenH / this.heigh8)), this.NextTextureDeactive))
                {

                }
            }
            else
            {
                if (GUI.Button(new Rect((this.screenW / this.posx8), (this.screenH / this.posy8), (this.screenW / this.widt8), (this.screenH / this.heigh8)), this.NextTextureActive))
                {

                }
            }

            // Stage starts at 0, so the Play button appears only once the stage card sets Stage to 1.
            if (this.Stage == 1)
            {
                if (GUI.Button(new Rect((this.screenW / this.posx0), (this.screenH / this.posy0), (this.screenW / this.widt0), (this.screenH / this.heigh0)), this.PlayTexture))
                {
                    // Play hands over to the game: menu camera and listener off, player and
                    // spawner on.
                    this.MenuCam.GetComponent<Camera>().enabled = false;
                    this.MenuCam.GetComponent<AudioListener>().enabled = false;
                    this.Player.active = true;
                    this.spawner.active = true;
                    this.menu = false;
                }
            }

            // Application.Quit has no effect when running in the editor.
            if (GUI.Button(new Rect((this.screenW / this.posx5), (this.screenH / this.posy5), (this.screenW / this.widt5), (this.screenH / this.heigh5)), this.ExitTexture))
            {
                Application.Quit();
            }
        }
        else
        {
            // HUD branch; Back returns to the menu the same way Escape does.
            if (GUI.Button(new Rect((this.screenW / this.posx2), (this.screenH / this.posy2), (this.screenW / this.widt2), (this.screenH / this.heigh2)), this.BackTexture))
            {
                this.MenuCam.GetComponent<Camera>().enabled = true;
                this.MenuCam.GetComponent<AudioListener>().enabled = true;
                this.Player.active = false;
                this.spawner.active = false;
                this.menu = true;

            }
            // Shows DeadTexture with the kill count drawn next to it.
            GUI.DrawTexture(new Rect((this.screenW / this.posx3), (this.screenH / this.posy3), (this.screenW / this.widt3), (this.screenH / this.heigh3)), this.DeadTexture);
            GUI.Label(new Rect((this.screenW / this.posx4), (this.screenH / this.posy4), (this.screenW / this.widt4), (this.screenH / this.heigh4)), this.CountKillCyborg.ToString());
        }

    }

    /// <summary>
    /// Subscribed in Start; shows the interstitial once loading has finished.
    /// </summary>
    public void OnAdLoaded(object sender, EventArgs args)
    {
        ad.Show();
    }

    /// <summary>
    /// Stores the kill count under the kill key and flushes PlayerPrefs to disk, so LoadGame can
    /// read it back in Start.
    /// </summary>
    public void SaveGame()
    {
        PlayerPrefs.SetInt("kill", CountKillCyborg);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Called only when the kill key exists, so GetInt's default of 0 is not what gets loaded.
    /// </summary>
    void LoadGame()
    {
        CountKillCyborg = PlayerPrefs.GetInt("kill");
    }
}
