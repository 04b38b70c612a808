// Stands in for the movement script of the character-controller asset: only the speed and the
// seconds between steps that footsound reads.
using UnityEngine;

public class MoveBehaviour : MonoBehaviour
{
    public float speed;
    public float footStep = 0.5f;
}
