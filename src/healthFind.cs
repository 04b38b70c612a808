using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Marker located by EnemyAi; the fill mirrors hitPoints (0 to 1) every frame.
/// </summary>
public class healthFind : MonoBehaviour {

    public Image health;
    public float hitPoints = 1;
	// Use this for initialization
	void Start () {
  
    }
	
	// Update is called once per frame
	void Update () {
        health.fillAmount = hitPoints;
	}
}
