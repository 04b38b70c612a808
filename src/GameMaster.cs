/*
 * Runs a level's user interface as a state machine keyed by the PanelName string: button handlers
 * change PanelName, Time.timeScale and the mute state of every AudioSource, and Update re-applies
 * the matching panel every frame. Update also mirrors the FPSPlayer hit points into a fill image
 * and text, forces the game-over panel whenever health is below 5.1, and shows an interstitial
 * once per 180 seconds of scaled play. The game-over and level-complete cases freeze time while
 * GameOverBool or LevelCompletBool is true, and togle and IsOver keep their mute, ad and
 * interstitial steps from repeating every frame. ActiveGo, run from Start, hides children named
 * Ads1 and related items and shifts the layout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameMaster : MonoBehaviour
{
    public GameObject GamePlayPanel;
    public GameObject PausePanel;
    public GameObject GameOverPanel;
    public GameObject LevelCompletPanel;
    public GameObject LoadingSplash;
    public string PanelName;
    public int LevelNo;
    public Text TimerTex;
    public float TimeLeft;
    public Text HealthText;
    public Image healthimage;
    public FPSPlayer PlayerHealth;
    public float health;
    /// <summary>
    /// One-shot gate for the mute-and-ad step of the game-over and level-complete cases; only
    /// Resume and Next set it back to true.
    /// </summary>
    public bool togle;
    public GameObject StartPoint;
    private bool LevelCompletBool = true;
    private bool GameOverBool = true;
    /// <summary>
    /// Horizontal offset added to the local x position of panel children when items are hidden in
    /// ActiveGo.
    /// </summary>
    private int addwight = 180;
    private int usernum;
    /// <summary>
    /// Time.timeScale is global and survives a scene load, so it is set back to 1 here in case the
    /// previous scene ended frozen.
    /// </summary>
    void Awake()
    {
        if (!PlayerHealth)
        {
            Debug.Log("Assign fps player script to game manager");
        }
        if (PlayerPrefs.GetString("MusicOn") == "True")
        {
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().Stop();
        }
        GameOverBool = true;
        LevelCompletBool = true;
        Time.timeScale = 1;
    }
    void Start()
    {
        
        PanelName = "GamePlayPanel";
        LoadingSplash.gameObject.SetActive(false);
        togle = true;
        // The runtime clock starts from one frame's deltaTime and then grows in Update.
        myruntime = Time.deltaTime;
        AdsManager.Instance.ShowApplovinBannerAtTop();
        ActiveGo();
        
        adPeriodsShown.Clear();
    }
    /// <summary>
    /// Arms GameOvershowAd; the gameplay and pause cases set it true every frame, so each later
    /// arrival at game over or level complete can show the interstitial again.
    /// </summary>
    bool IsOver = true;
    /// <summary>
    /// Length in seconds of one interstitial period.
    /// </summary>
    float cooltime=180f;
    float myruntime;

    /// <summary>
    /// Indices of the 180-second periods whose interstitial has already been shown.
    /// </summary>
    List<int> adPeriodsShown = new List<int>();
    void Update()
    {
        myruntime += Time.deltaTime;
        // Time.deltaTime is 0 while frozen, so only running play counts. The modulo is 0 during
        // the first second of each period, and the list keeps that second from firing twice.
        // Example: at 180.4 s, 180.4 % 180 = 0.4 gives 0, period 1 is new, so the ad shows; at
        // 180.9 s period 1 is already listed; at 360.2 s period 2 shows. The >= 1 test excludes
        // the start.
        if (myruntime >= 1 && (int)(myruntime % cooltime) == 0 && !adPeriodsShown.Contains((int)(myruntime / cooltime)))
        {
            adPeriodsShown.Add((int)(myruntime / cooltime));
            YAdsController.ShowInsert(YAdsController.InsertAdType.结算_普通插屏, "插屏_游戏结算");
        }
        
        health = PlayerHealth.hitPoints;
        // Hit points are read on a 0 to 100 scale: 73.6 gives a fill of 0.736 and the text 73.
        healthimage.fillAmount = health / 100f;
        HealthText.text = Mathf.Floor(health).ToString();


        // Checked every frame before the switch, so while health stays below 5.1 no handler can
        // leave the game-over panel; GameOverResume restores health first.
        if (health < 5.1)    // If player is Dead than we should call Load the Game Over Panel
        {
            PanelName = "GameOverPanel";
        }
        // Update still runs while timeScale is 0, so panel changes made by button handlers take
        // effect even when frozen. A PanelName matching no case changes nothing.
        switch (PanelName)
        {        // Here we are updating all the panels in accordance with PanelName defined in Start Method


            case "GamePlayPanel":

                GamePlayPanel.gameObject.SetActive(true);
                IsOver = true;
                PausePanel.gameObject.SetActive(false);
                GameOverPanel.gameObject.SetActive(false);
                LevelCompletPanel.gameObject.SetActive(false);


                break;

            case "PausePanel":
                IsOver = true;
                GamePlayPanel.gameObject.SetActive(false);
                PausePanel.gameObject.SetActive(true);
                GameOverPanel.gameObject.SetActive(false);
                LevelCompletPanel.gameObject.SetActive(false);

                break;

            case "GameOverPanel":
                GamePlayPanel.gameObject.SetActive(false);
                PausePanel.gameObject.SetActive(false);
                GameOverPanel.gameObject.SetActive(true);
                LevelCompletPanel.gameObject.SetActive(false);
                // GameOverBool and LevelCompletBool are cleared before leaving the scene, so a
                // pending load is not run with a frozen timeScale, and GameOverBool by the
                // continue, so time runs on this screen.
                if (GameOverBool)
                {
                    // Applied every frame while the flag is true, so ClickHereToContinue or
                    // MenuBack must clear it for time to keep running.
                    Time.timeScale = 0;
                }
                // Called every frame here, but IsOver lets it show only on the first call.
                GameOvershowAd();
                if (togle)
                {
                    AudioSource[] audios = GameObject.FindObjectsOfType<AudioSource>();
                    foreach (var item in audios)
                    {
                        item.mute = true;
                    }
                    // A value of 0, which is also what GetInt returns for a missing key, shows the
                    // ad.
                    if (PlayerPrefs.GetInt("adsRemoved") == 0)
                    {
                        AdsManager.Instance.ShowUnityAdd();
                    }
                    togle = false;
                }
                break;

            case "LevelCompletPanel":
                GamePlayPanel.gameObject.SetActive(false);
                PausePanel.gameObject.SetActive(false);
                GameOverPanel.gameObject.SetActive(false);
                LevelCompletPanel.gameObject.SetActive(true);
                // Freezes every frame until MenuBack or OnGun clears the flag; reaching this panel
                // relies on WaitFroWhile.
                if (LevelCompletBool)
                {
                    Time.timeScale = 0;
                }
                GameOvershowAd();
                if (togle)
                {
                    AudioSource[] audios = GameObject.FindObjectsOfType<AudioSource>();
                    foreach (var item in audios)
                    {
                        item.mute = true;
                    }
                    if (PlayerPrefs.GetInt("adsRemoved") == 0)
                    {
                        AdsManager.Instance.ShowUnityAdd();
                    }
                    togle = false;
                }
                break;
        }

    }


    /// <summary>
    /// Unfreezes time without changing PanelName, and clears GameOverBool so the game-over screen
    /// that low health still forces does not freeze it again; GameOverResume sets it back.
    /// </summary>
    public void ClickHereToContinue()   // This method will call when the player click on Game Over Panel
    {
        GameOverBool = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Mutes every source and freezes time; the pause case in Update then shows the panel.
    /// </summary>
    public void PausedHere()         // This mehtod will call when the player will press Pause button. 
    {
        PanelName = "PausePanel";
        AudioSource[] audios = GameObject.FindObjectsOfType<AudioSource>();
        foreach (var item in audios)
        {
            item.mute = true;
        }

        Time.timeScale = 0;
    }
    /// <summary>
    /// Freezes and mutes without changing PanelName, so the current panel stays as it is.
    /// </summary>
    public void SettingClicked() // This mehtod will call when the player will press Setting button.
    {
        Time.timeScale = 0;
        AudioSource[] audios = GameObject.FindObjectsOfType<AudioSource>();
        foreach (var item in audios)
        {
            item.mute = true;
        }
    }

    public void SettingBackClicked() // This mehtod will call when the player will press back button from setting.
    {
        Time.timeScale = 1;
        AudioSource[] audios = GameObject.FindObjectsOfType<AudioSource>();

        foreach (var item in audios)
        {
            item.mute = false;
        }
    }


    /// <summary>
    /// Returns to gameplay only when the pause panel is showing. From game over or level complete
    /// PanelName stays, and Update refreezes time on the next frame while that panel's flag is
    /// true.
    /// </summary>
    public void Resume()          // This mehtod will call when the player will press Resume button.
    {
        AudioSource[] audios = GameObject.FindObjectsOfType<AudioSource>();
        foreach (var item in audios)
        {
            item.mute = false;
        }

        if (PausePanel.activeSelf)
        {
            PanelName = "GamePlayPanel";
        }
        Time.timeScale = 1;
        togle = true;
    }

    /// <summary>
    /// Sets timeScale back to 1 before reloading the active scene because the value carries into
    /// the new scene.
    /// </summary>
    public void Restart()         // This mehtod will call when the player will press Restart button.
    {
        AudioListener[] audioListeners = FindObjectsOfType<AudioListener>();
        for (int i = 0; i < audioListeners.Length; i++)
        {
            audioListeners[i].enabled = true;
        }
        Time.timeScale = 1;
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
    }


    /// <summary>
    /// Clears both freeze flags before waiting, so Update cannot set timeScale back to 0 during the
    /// 4-second delay.
    /// </summary>
    public void MenuBack()        // This mehtod will call when the player will press Main Menu button.
    {
        AudioListener[] audioListeners = FindObjectsOfType<AudioListener>();
        for (int i = 0; i < audioListeners.Length; i++)
        {
            audioListeners[i].enabled = true;
        }
        GameOverBool = false;
        LevelCompletBool = false;
        Time.timeScale = 1;
        StartCoroutine("LoadScene", "MainMenu");
        if (PlayerPrefs.GetInt("adsRemoved") == 0)
        {
            AdsManager.Instance.ShowUnityApplovin();
        }

    }

    public void Next()            // This mehtod will call when the player will press Next button.
    {
        AudioSource[] audios = GameObject.FindObjectsOfType<AudioSource>();
        foreach (var item in audios)
        {
            item.mute = false;
        }
        PanelName = "GamePlayPanel";
        Time.timeScale = 1;
        togle = true;
    }
    /// <summary>
    /// WaitForSeconds counts scaled time, so the 4 seconds pass only while timeScale is above 0.
    /// </summary>
    IEnumerator LoadScene(string scene)
    {
        yield return new WaitForSeconds(4);
        SceneManager.LoadSceneAsync(scene);
    }

    /// <summary>
    /// Setting timeScale after starting the coroutine is enough, since the coroutine's wait only
    /// begins counting on a later frame.
    /// </summary>
    public void OnGun()            // This mehtod will call when the player will press Wepon button
    {
        GameOverBool = false;
        LevelCompletBool = false;
        StartCoroutine("LoadScene", "Inventory");
        Time.timeScale = 1;
    }

    public void BusSimulator()  // 3rd Row First
    {
    }

    public void ToyTruck()    // 3rd Row Second
    {
    }

    public void WildHunter()    // 4th Row First
    {
    }

    public void DuckHunter()  // 4th Row Second
    {
    }

    public void Rabbithunter()   // 5th Row First
    {
    }

    public void DinosaurHunter3D()    // 5th Row Second
    {
    }

    public void RateUS()	//Last Row Second
    {
    }

    void PlayerSpawnpoint()
    {

    }

    public void Ondeath()
    {
        ScoreManager.Instance.AddScore(30);
    }

    public void GameOverResume()             // This method will be called when the player will move at Special point after Game Over Menu.
    {
        // Adds exactly the missing amount, so health ends at 100 whatever it was: 4.2 plus 95.8
        // gives 100, clearing the below-5.1 check that forces game over.
        PlayerHealth.hitPoints += 100 - PlayerHealth.hitPoints;
        AudioSource[] audios = GameObject.FindObjectsOfType<AudioSource>();
        foreach (var item in audios)
        {
            item.mute = false;
        }
        Time.timeScale = 1;
        // Re-arms the freeze so a later game over stops time again.
        GameOverBool = true;
        PlayerHealth.transform.position = StartPoint.transform.position;
        // Returns to gameplay only from the game-over screen. Sources are unmuted here, as in
        // Resume.
        if (GameOverPanel.activeSelf)
        {
            PanelName = "GamePlayPanel";
        }
    }
    /// <summary>
    /// Switches to the level-complete panel after 2 seconds of scaled time.
    /// </summary>
    IEnumerator WaitFroWhile()
    {
        yield return new WaitForSeconds(2);
        PanelName = "LevelCompletPanel";
    }
    /// <summary>
    /// Hides items on the three panels by child name: for each panel it checks for an Ads1 direct
    /// child first and otherwise searches children named Panel. FindChild with a plain name checks
    /// direct children only.
    /// </summary>
    public void ActiveGo()
    {
        IsOver = true;

        #region Pause Ads Remover Button
        if (PausePanel != null)
        {
            bool status = true;
            Transform remover = PausePanel.transform.FindChild("Ads1");
            // A direct Ads1 child on the pause panel is hidden and every child except Image moves
            // right by 180.
            if (remover != null)
            {
                remover.gameObject.SetActive(false);
                status = false;
                for (int i = 0; i < PausePanel.transform.childCount; i++)
                {
                    Transform childValue = PausePanel.transform.GetChild(i);
                    if (childValue.name != "Image")
                        childValue.localPosition = new Vector3(childValue.localPosition.x + addwight, childValue.localPosition.y, childValue.localPosition.z);
                }
            }
            // Without a direct Ads1, the first Panel child holding one has it hidden, and the
            // search stops there.
            if (status)
            {
                for (int i = 0; i < PausePanel.transform.childCount; i++)
                {
                    if (PausePanel.transform.GetChild(i).gameObject.name == "Panel")
                    {
                        Transform remover2 = PausePanel.transform.GetChild(i).FindChild("Ads1");
                        if (remover2 != null)
                        {
                            remover2.gameObject.SetActive(false);
                            break;
                        }
                    }
                }
            }
        }
        #endregion
        #region LevelCompletPanel Ads Remover Button
        if (LevelCompletPanel != null)
        {
            bool status = true;
            Transform remover = LevelCompletPanel.transform.FindChild("Ads1");
            if (remover != null)
            {
                remover.gameObject.SetActive(false);
                status = false;
            }
            if (status)
            {
                for (int i = 0; i < LevelCompletPanel.transform.childCount; i++)
                {
                    if (LevelCompletPanel.transform.GetChild(i).gameObject.name == "Panel")
                    {
                        // Each Panel child is moved right by 180 before its Ads1 is looked for; if
                        // none is found, its Image (1) child is hidden and the loop goes on.
                        LevelCompletPanel.transform.GetChild(i).localPosition = new Vector3(LevelCompletPanel.transform.GetChild(i).localPosition.x + addwight, LevelCompletPanel.transform.GetChild(i).localPosition.y, LevelCompletPanel.transform.GetChild(i).localPosition.z);
                        Transform remover2 = LevelCompletPanel.transform.GetChild(i).FindChild("Ads1");
                        if (remover2 != null)
                        {
                            remover2.gameObject.SetActive(false);
                            break;
                        }
                        Transform remover3 = LevelCompletPanel.transform.GetChild(i).FindChild("Image (1)");
                        if (remover3 != null)
                        {
                            remover3.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        #endregion
        #region GameOverPanel Ads Remover Button
        if (GameOverPanel != null)
        {
            Transform bannerbar;
            // BannerBar is looked up as a sibling of the game-over panel under the same parent.
            bannerbar = GameOverPanel.transform.parent.FindChild("BannerBar");

            if (bannerbar != null)
            {
                bannerbar.gameObject.SetActive(false);
            }

            bool status = true;
            Transform remover = GameOverPanel.transform.FindChild("Ads1");
            if (remover != null)
            {
                remover.gameObject.SetActive(false);
                status = false;
            }
            if (status)
            {


                // Unlike the level-complete loop, this one never breaks early, so every Panel
                // child is shifted and has its Ads1, Rate and Image (1) children hidden.
                for (int i = 0; i < GameOverPanel.transform.childCount; i++)
                {
                    if (GameOverPanel.transform.GetChild(i).gameObject.name == "Panel")
                    {
                        GameOverPanel.transform.GetChild(i).localPosition = new Vector3(GameOverPanel.transform.GetChild(i).localPosition.x + addwight, GameOverPanel.transform.GetChild(i).localPosition.y, GameOverPanel.transform.GetChild(i).localPosition.z);
                        Transform remover2 = GameOverPanel.transform.GetChild(i).FindChild("Ads1");
                        if (remover2 != null)
                        {
                            remover2.gameObject.SetActive(false);
                        }
                        Transform rate = GameOverPanel.transform.GetChild(i).FindChild("Rate");
                        if (rate != null)
                        {
                            rate.gameObject.SetActive(false);
                        }
                        Transform remover3 = GameOverPanel.transform.GetChild(i).FindChild("Image (1)");
                        if (remover3 != null)
                        {
                            remover3.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        #endregion

    }
    void LoadSceneWait()
    {
        SceneManager.LoadSceneAsync("MainMenu");
    }
    
    /// <summary>
    /// Shows the interstitial once per arming of IsOver, then disarms it until a gameplay or pause
    /// frame arms it again.
    /// </summary>
    void GameOvershowAd()
    {
        if (IsOver)
        {

            YAdsController.ShowInsert(YAdsController.InsertAdType.结算_普通插屏, "插屏_游戏结算");
        }
        IsOver = false;
    }

}
