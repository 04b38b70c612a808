/*
 * Shows exactly one of the _GameDataPause objects, chosen by the "CrossEnable" index kept in
 * PlayerPrefs so that it persists between sessions. Awake shows the saved entry. Slide and
 * DownloadGame advance the index, wrapping back to 0 after the last entry, save it and refresh
 * which object is active. DownloadGame also opens the given link.
 */
using UnityEngine;

public class CrossPromoManager : MonoBehaviour
{
    public GameObject[] _GameDataPause;
    public int current;

    void Awake()
    {
        // An unset key reads as 0. A stored index at or past the array length leaves every object
        // in its scene state.
        if (PlayerPrefs.GetInt("CrossEnable") < _GameDataPause.Length)
        {

            NextGame(PlayerPrefs.GetInt("CrossEnable"));
        }
        else
        {
            Debug.Log("Nothing");
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DownloadGame(string gamelink)
    {
          

         // With 3 entries, a stored 0 or 1 steps to 1 or 2, and a stored 2 wraps to 0.
         if(PlayerPrefs.GetInt ("CrossEnable") < _GameDataPause.Length - 1) {
            PlayerPrefs.SetInt ("CrossEnable", PlayerPrefs.GetInt ("CrossEnable") + 1);

        }
         else if (PlayerPrefs.GetInt ("CrossEnable") >= _GameDataPause.Length - 1) {
            PlayerPrefs.SetInt ("CrossEnable", 0);
        }
        NextGame(PlayerPrefs.GetInt("CrossEnable"));
          Debug.Log(PlayerPrefs.GetInt ("CrossEnable"));
          PlayerPrefs.Save ();
        Application.OpenURL(gamelink);

    }
    void NextGame(int index)
    {
        // Compares each slot with the stored index, which every caller also passes as index, and
        // hides all other entries.
        for (int i = 0; i < _GameDataPause.Length; i++)
        {
            if (i == PlayerPrefs.GetInt("CrossEnable"))
            {
                _GameDataPause[i].gameObject.SetActive(true);

            }
            else
            {
                _GameDataPause[i].gameObject.SetActive(false);

            }
        }
    }
    public void Slide()
    {


        if (PlayerPrefs.GetInt("CrossEnable") < _GameDataPause.Length - 1)
        {
            PlayerPrefs.SetInt("CrossEnable", PlayerPrefs.GetInt("CrossEnable") + 1);

        }
        else if (PlayerPrefs.GetInt("CrossEnable") >= _GameDataPause.Length - 1)
        {
            PlayerPrefs.SetInt("CrossEnable", 0);
        }
        NextGame(PlayerPrefs.GetInt("CrossEnable"));

        PlayerPrefs.Save();


    }
}
