/*
 * Each frame, shows the locked or unlocked object for two environments from two integer
 * PlayerPrefs keys whose names are set in the inspector. A stored value of 1 shows the unlocked
 * object and hides the locked one. Any other value, including a missing key that GetInt reads as
 * 0, shows the locked one.
 */
using UnityEngine;

public class EnvLocking : MonoBehaviour
{
    public GameObject JungleLocked, JungleUnlocked, MountLocked, MountUnlocked;
    public string setStringValue1, setStringValue2;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Rechecked every frame, so a key written elsewhere while this object is active shows up
        // on the next frame.
        if (PlayerPrefs.GetInt(setStringValue1) == 1)
        {
            JungleLocked.gameObject.SetActive(false);
            JungleUnlocked.gameObject.SetActive(true);
        }
        else
        {
            JungleLocked.gameObject.SetActive(true);
            JungleUnlocked.gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt(setStringValue2) == 1)
        {
            MountLocked.gameObject.SetActive(false);
            MountUnlocked.gameObject.SetActive(true);
        }
        else
        {
            MountLocked.gameObject.SetActive(true);
            MountUnlocked.gameObject.SetActive(false);
        }
    }

    public void ShowRewardedAd()
    {

    }
}
