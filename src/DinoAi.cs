/*
 * Drives one dinosaur through a NavMesh agent and legacy Animation clips, choosing its behaviour
 * each frame from BulletHit, the hit count that ApplyDamage raises. At 1 it wanders between ten
 * waypoints found by name, chases the tagged player inside 35 units and attacks inside 10. At 2 or
 * 3 it chases from any distance. At 4 it plays its death clip, stops and is scheduled for
 * destruction. Attacks take 0.1 from the scene's healthFind hit points at most once per fireDelay
 * seconds, and the death adds 20 score once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class DinoAi : MonoBehaviour
{
    private NavMeshAgent agent;
    public float Speed = 1;
    public AudioClip Attacksound;
    public GameObject[] Targets;
    public GameObject targetPosition;
    public GameObject Player;
    public float PlayerDistance;
    /// <summary>
    /// Frames left before a new waypoint is picked; while it is 0 or less, the next patrol frame
    /// picks one, so an inspector value of 0 makes the first Update choose.
    /// </summary>
    public int timethink;
    public bool run;
    private int index;
    private float distance;
    public float attacktime = 15;
    /// <summary>
    /// Hit count: 1 is unhurt, 2 and 3 enraged, 4 dead; ApplyDamage never raises it past 4.
    /// </summary>
    public int BulletHit = 1;
    public Transform BloodSpawn;
    public bloodFind Blood;
    /// <summary>
    /// Seconds since the last attack, grown by scaled deltaTime every frame and reset to 0 only
    /// when an attack lands.
    /// </summary>
    private float fireCounter;
    public float fireDelay;
    public static float health;
    /// <summary>
    /// Stays true until the death branch has added its score, so the 20 points are given once even
    /// though that branch runs every frame while the object still exists.
    /// </summary>
    private bool togle;

    void Start()
    {
        togle = true;
        // Overrides any inspector value, so attacks land on the first frame past 2.11 seconds
        // since the previous one.
        fireDelay = 2.11f;
        Player = GameObject.FindGameObjectWithTag("Player");
        Targets = new GameObject[10];
        // Fills all ten slots from objects named Waypoint1 to Waypoint10; GameObject.Find returns
        // null for a name with no active match.
        for (int i = 0; i < 10; i++)
        {
            Targets[i] = GameObject.Find("Waypoint" + (i + 1));
        }
        agent = GetComponent<NavMeshAgent>();
    }
    void Update()
    {
        Blood = FindObjectOfType<bloodFind>();
        fireCounter += Time.deltaTime;
        PlayerDistance = Vector3.Distance(Player.transform.position, transform.position);
        if (BulletHit == 1)
        {
            // A distance of exactly 35 or exactly 10 matches none of the three branches, so that
            // frame leaves the agent as it was.
            if (PlayerDistance > 35)
            {
                // The frame that picks a waypoint moves nothing; the following 200 to 399 frames
                // steer toward it, since Random.Range on ints excludes its upper bound.
                if (timethink <= 0)
                {
                    timethink = Random.Range(200, 400);
                    index = Random.Range(0, Targets.Length);
                    targetPosition = Targets[index];
                }
                else
                {
                    timethink--;
                    distance = Vector3.Distance(targetPosition.transform.position, transform.position);
                    // Within 2 units the agent idles in place until timethink runs out; then a new
                    // index, possibly the same one, is drawn.
                    if (distance < 2)
                    {
                        gameObject.GetComponent<Animation>().CrossFade("idle", 0.5f);
                        agent.speed = 0;
                        agent.SetDestination(transform.position);
                    }
                    else
                    {
                        gameObject.GetComponent<Animation>().CrossFade("walk", 0.5f);
                        agent.speed = 3;
                        agent.SetDestination(targetPosition.transform.position);
                    }

                }
            }

            else if (PlayerDistance < 35 && PlayerDistance > 10)
            {
                agent.SetDestination(Player.transform.position);
                gameObject.GetComponent<Animation>().CrossFade("run", 1.0f);
                agent.speed = 6;

            }
            else if (PlayerDistance < 10)
            {
                agent.SetDestination(Player.transform.position);
                // Speed 0 with the player as destination holds the dinosaur still while LookAt
                // turns it to face the player.
                agent.speed = 0;
                gameObject.GetComponent<Animation>().CrossFade("shoot", 0.1f);
                transform.LookAt(Player.transform.position);
                // Example: with fireDelay 2.11, a counter of 2.12 plays the sound if the SoundOn
                // preference is the string True, takes 0.1 from healthFind.hitPoints and restarts
                // the count.
                if (fireCounter > fireDelay)
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        gameObject.GetComponent<AudioSource>().PlayOneShot(Attacksound);
                    }
                    FindObjectOfType<healthFind>().hitPoints -= 0.1f;
                    fireCounter = 0;
                }
            }
        }
        else if (BulletHit >= 2 && BulletHit < 4)
        {
            if (PlayerDistance > 10)
            {
                agent.SetDestination(Player.transform.position);
                gameObject.GetComponent<Animation>().CrossFade("run", 1.0f);
                agent.speed = 6;
            }
            else if (PlayerDistance < 10)
            {
				gameObject.GetComponent<Animation>().CrossFade("shoot", 0.1f);
				agent.SetDestination(Player.transform.position);
                agent.speed = 0;
                transform.LookAt(Player.transform.position);
                if (fireCounter > fireDelay)
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        gameObject.GetComponent<AudioSource>().PlayOneShot(Attacksound);
                    }
                    Blood.GetComponent<Animation>().Play();
                    FindObjectOfType<healthFind>().hitPoints -= 0.1f;
                    fireCounter = 0;
                }
            }
        }
        else if (BulletHit >= 4)
        {
            agent.speed = 0;
            gameObject.GetComponent<Animation>().CrossFade("die", 0.1f);
            Destroy(gameObject, 4.4f);
			// Kinematic keeps physics from moving the body while the death clip plays.
			this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            if (togle)
            {
                ScoreManager.Instance.AddScore(20);
                togle = false;
            }
        }
    }
    /// <summary>
    /// Called once per bullet hit: 1 becomes 2, then 3, then 4, so three hits kill, and later calls
    /// only log.
    /// </summary>
    public void ApplyDamage()
    {
        if (BulletHit < 4)
        {
            BulletHit++;
        }
        Debug.Log("Got hit");
    }

   

    


}
