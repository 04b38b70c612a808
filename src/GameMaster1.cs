/*
 * Runs one level's on-screen state machine: the string PanelName is checked every frame in Update,
 * which shows the matching panel and hides the other three, while button handlers and two delayed
 * coroutines change that string. During gameplay a countdown clock and the damage value are drawn.
 * Pausing, settings and the two end states mute every AudioSource and slow or freeze time. Resume,
 * Restart, MenuBack, Next and SettingBackClicked set the time scale back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameMaster1 : MonoBehaviour
{
    public GameObject GamePlayPanel;
    public GameObject PausePanel;
    public GameObject GameOverPanel;
    public GameObject LevelCompletPanel;
    public GameObject LoadingSplash;

    /// <summary>
    /// Update reacts only to "GamePlayPanel", "PausePanel", "LevelCompletPanel" or "GameOverPanel".
    /// Any other value leaves the panels as they are and does nothing.
    /// </summary>
    public string PanelName;
    public Text TimerTex;

    public float TimeLeft;
    public Text damageText;
    public Text scoreText;
    public float damage ;

    public float PlayerHealth;
    public float health;
    /// <summary>
    /// Makes the end-state mute pass run once per entry instead of every frame. Start and Resume
    /// set it to true.
    /// </summary>
    public bool togle;

    /// <summary>
    /// Zero-based index. Level 4 unlocks the key "ML5".
    /// </summary>
    public int level;


    void Awake()
    {
        // Music plays only when the stored string is exactly "True". Any other value, or a missing
        // key, stops it.
        if(PlayerPrefs.GetString("MusicOn")== "True")
        {
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().Stop();
        }
        
        
        TimeLeft = 1000f;
        damage = 100f;
        // Time.timeScale is global and survives scene loads, so it is reset after the pause and
        // end states have left it at 0.2 or 0.
        Time.timeScale = 1;
    
    
    }
    void Start ()
    {
        PanelName = "GamePlayPanel";

        LoadingSplash.gameObject.SetActive(false);
        togle = true;
    }
    void Update ()
    {
        // Each case turns its own panel on and the other three off, so assigning PanelName is
        // enough to switch screens.
        switch (PanelName)
        {

            case "GamePlayPanel":
                {
                    GamePlayPanel.gameObject.SetActive(true);
                    PausePanel.gameObject.SetActive(false);
                    GameOverPanel.gameObject.SetActive(false);
                    LevelCompletPanel.gameObject.SetActive(false);

                    TimeLeft -= Time.deltaTime;
                    // For example, TimeLeft 125.7 gives minutes 2 and seconds 5, which is drawn as
                    // "02:05".
                    float minutes = Mathf.Floor(TimeLeft / 60);
                    float seconds = Mathf.Floor(TimeLeft % 60);

                    TimerTex.text = string.Format("{0:00}:{1:00}", minutes, seconds);

                    damageText.text = damage.ToString();
                }
                break;
            case "PausePanel":
                {
                    GamePlayPanel.gameObject.SetActive(false);
                    PausePanel.gameObject.SetActive(true);
                    GameOverPanel.gameObject.SetActive(false);
                    LevelCompletPanel.gameObject.SetActive(false);
                    scoreText.text = ScoreManager.Instance.score.ToString();

                }
                break;
            case "LevelCompletPanel":
                {
                    GamePlayPanel.gameObject.SetActive(false);
                    PausePanel.gameObject.SetActive(false);
                    GameOverPanel.gameObject.SetActive(false);
                    LevelCompletPanel.gameObject.SetActive(true);
                    // Slows the game to a fifth of normal speed instead of stopping it.
                    Time.timeScale = 0.2f;


                    if (togle == true)
                    {
                        AudioSource[] allAudioSources = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
                            foreach (AudioSource audioS in allAudioSources) {
                            audioS.mute = true;
                        }

                        if (togle == true)
                        {
                            togle = false;
                        }


                        togle = false;
                    }

                    // Only the pass where i equals level writes a key, so a level outside 0–27
                    // unlocks nothing. This runs every frame while the panel is shown.
                    for (int i = 0; i < 28; i++)
                    {
                        if (i == level)
                        {
                            PlayerPrefs.SetInt("ML" + (i + 1), 1);


                        }
                    }

                }
                break;
            case "GameOverPanel":
                {
                    GamePlayPanel.gameObject.SetActive(false);
                    PausePanel.gameObject.SetActive(false);
                    GameOverPanel.gameObject.SetActive(true);
                    LevelCompletPanel.gameObject.SetActive(false);

                    Time.timeScale = 0.2f;
                    if (togle == true)
                    {
                        AudioSource[] allAudioSources = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
                            foreach (AudioSource audioS in allAudioSources) {
                            audioS.mute = true;
                        }

                        if (togle == true)
                    {
                        togle = false;
                    }
                    togle = false;
                }
                    
                }
                break;
        }
    }

    public void PausedHere()
    {
        // Mutes all audio and slows time. On the next frame Update shows the pause panel and the
        // score.
        AudioSource[] allAudioSources = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audioS in allAudioSources) {
            audioS.mute = true;
        }

        Time.timeScale = 0.2f;
        PanelName = "PausePanel";
    }
    public void SettingClicked()
    {
        // Freezing time makes Time.deltaTime 0, so the countdown stops. PanelName is left
        // unchanged, so the current panel stays visible.
        Time.timeScale = 0;
        AudioSource[] allAudioSources = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audioS in allAudioSources) {
            audioS.mute = true;
        }

    }
    public void SettingBackClicked()
    {
        // Reverses SettingClicked without changing which panel is shown.
        Time.timeScale = 1;

        AudioSource[] allAudioSources = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
            foreach (AudioSource audioS in allAudioSources) {
                audioS.mute = false;
            }
        

    }
    public void Resume()
    {
        AudioSource[] allAudioSources = FindObjectsOfType (typeof(AudioSource)) as AudioSource[];
            foreach (AudioSource audioS in allAudioSources) {
                audioS.mute = false;
            }
        // Switches back to gameplay only from the pause panel. Called from an end state, it
        // restores time and sound but keeps that panel.
        if (PausePanel.gameObject.activeSelf == true)
        {
            PanelName = "GamePlayPanel";
            
        }

        Time.timeScale = 1;
        // Re-arms the one-time mute for the next end state.
        togle = true;

    }
    public void Restart()
    {

        // Re-enables every AudioListener and resets time before reloading the current scene by its
        // build index.
        AudioListener[] allAudioListeners = FindObjectsOfType (typeof(AudioListener)) as AudioListener[];
            foreach (AudioListener listener in allAudioListeners) {
                listener.enabled = true;
            }

        Time.timeScale = 1;
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
        
    }
    public void MenuBack()
    {

        // Same reset as Restart, but loads the scene named "MainMenu".
        AudioListener[] allAudioListeners = FindObjectsOfType (typeof(AudioListener)) as AudioListener[];
            foreach (AudioListener listener in allAudioListeners) {
                listener.enabled = true;
            }

        Time.timeScale = 1;
        SceneManager.LoadSceneAsync("MainMenu");
        
    
    }
    public void Next()
    {


        // Reloads the active scene's build index.
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1;
        
    }
    public void RateUS()
    {
    }
    public void Continue()
    {
        // Restores the time scale only; sound and panel stay as they are.
        Time.timeScale = 1;

    }
    IEnumerator WaitFroWhile()
    {
        // WaitForSeconds uses scaled time, so at a time scale of 1 this waits two real seconds
        // before showing the level-complete panel.
        yield return new WaitForSeconds(2);
        PanelName = "LevelCompletPanel";
    }
    IEnumerator WaitFroWhileOver()
    {
        // Same two-second delay, then shows the game-over panel.
        yield return new WaitForSeconds(2);
        PanelName = "GameOverPanel";
    }
    void ShowAds()
    {
	}
}
