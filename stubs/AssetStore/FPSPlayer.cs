// Stands in for the player script of the first-person controller asset: only the health that
// GameMaster reads (0 to 100; under 5.1 is dead) and its transform.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100;
}
