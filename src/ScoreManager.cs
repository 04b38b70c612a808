using UnityEngine;

/// <summary>
/// The game's score, on the object named "GameMaster"; Instance is this script once it wakes.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public static ScoreManager Instance;
    public int score;

    void Awake()
    {
        Instance = this;
    }

    public void AddScore(int points)
    {
        score += points;
    }
}
