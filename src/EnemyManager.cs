using UnityEngine;

public class EnemyManager : MonoBehaviour
{
	public GameObject[] enemyLevels;
	public int lvlNo;

    // Use this for initialization
    void Start()
    {
		// Only the entry at index lvlNo stays active. If lvlNo is out of range, every level is
		// disabled.
		for (int i = 0; i < enemyLevels.Length; i++) {
			if (i == lvlNo) {
				enemyLevels [i].gameObject.SetActive (true);
			} else {
				enemyLevels [i].gameObject.SetActive (false);
			}
		}
    }

    // Update is called once per frame
    void Update()
    {

    }


}
