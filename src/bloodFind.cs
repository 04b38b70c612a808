using UnityEngine;

/// <summary>
/// Marker component; EnemyAi finds it with FindObjectOfType and plays its Animation on each hit to
/// the player.
/// </summary>
public class bloodFind : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
