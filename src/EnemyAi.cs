/*
 * Drives an enemy on a NavMesh through states set by BulletHit, which ApplyDamage raises by one
 * per hit up to 6. At 1, the enemy wanders between named waypoints while the player is far, runs
 * at the player within 30 units and shoots within 3. From 2 to 5, it always chases and shoots at
 * close range. At 6, it plays its death, awards score once and is destroyed. Attacks lower the
 * shared healthFind.hitPoints and play the bloodFind object's animation, and both objects are
 * looked up every frame.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class EnemyAi : MonoBehaviour
{
    private NavMeshAgent agent;
    public float Speed = 1f;
    public float attacktime = 15f;
    public int BulletHit = 1;
    public AudioClip Attacksound;
    public AudioClip dieSound;
    public GameObject[] Targets;
    public GameObject targetPosition;
    public GameObject Player;
    public float PlayerDistance;
    public int timethink;
    private int index;
    private float distance;
    public Transform BloodSpawn;
    public bloodFind Blood;
    private float fireCounter;
    public float fireDelay;
    public healthFind health;
    bool togle;
    // Use this for initialization
    void Start()
    {

        togle = true;
        // Replaces any inspector value, so attacks come at most once per 2.11 seconds of
        // fireCounter.
        fireDelay = 2.11f;
        Player = GameObject.FindGameObjectWithTag("Player");
        // Expects scene objects named Waypoint1 to Waypoint20, and GameObject.Find gives null for
        // any that is missing.
        Targets = new GameObject[20];
        for (int i = 0; i < 20; i++)
        {
            Targets[i] = GameObject.Find("Waypoint" + (i + 1));

        }
        agent = GetComponent<NavMeshAgent>();


    }

    // Update is called once per frame
    void Update()
    {
        // Looked up again every frame, and the attack code needs both objects to exist in the
        // scene.
        health = FindObjectOfType<healthFind>();
        Blood = FindObjectOfType<bloodFind>();
        fireCounter += Time.deltaTime;
        PlayerDistance = Vector3.Distance(Player.transform.position, transform.position);


        // State 1 is unhurt. At exactly 30 or exactly 3 units from the player, none of the
        // branches below matches and the agent keeps last frame's orders.
        if (BulletHit == 1)
        {
            if (PlayerDistance > 30)
            {
                // timethink counts Update calls, not seconds. Each frame lowers it by 1, and at 0
                // a new random waypoint is picked and held for 100 to 399 frames, because integer
                // Random.Range excludes its upper bound.
                if (timethink <= 0)
                {
                    timethink = Random.Range(100, 400);
                    index = Random.Range(0, Targets.Length);
                    targetPosition = Targets[index];
                }
                else
                {
                    timethink -= 1;
                    distance = Vector3.Distance(targetPosition.transform.position, transform.position);

                    // Within 2 units of the chosen waypoint, the enemy stops and idles until the
                    // countdown picks another.
                    if (distance < 2)
                    {
                        gameObject.GetComponent<Animation>().CrossFade("idle", 0.5f);
                        agent.speed = 0;
                        agent.SetDestination(transform.position);
                    }
                    else
                    {
                        gameObject.GetComponent<Animation>().CrossFade("walk", 0.5f);
                        agent.speed = 2;
                        agent.SetDestination(targetPosition.transform.position);
                    }




                }
            }
            else if (PlayerDistance < 30 && PlayerDistance > 3)
            {

                // The countdown still runs in this band, but the agent runs at the player rather
                // than at the waypoint. On the frame it rolls a new waypoint, it issues no move.
                if (timethink <= 0)
                {
                    timethink = Random.Range(200, 400);
                    index = Random.Range(0, Targets.Length);
                    targetPosition = Targets[index];
                }
                else
                {
                    timethink -= 1;
                    distance = Vector3.Distance(targetPosition.transform.position, transform.position);


                    gameObject.GetComponent<Animation>().CrossFade("run", 0.5f);
                    agent.speed = 4.5f;
                    agent.SetDestination(Player.transform.position);

                }


            }
            else if (PlayerDistance < 3)
            {
                // Speed 0 keeps the agent in place while LookAt turns the body to face the player.
                agent.SetDestination(Player.transform.position);
                agent.speed = 0;
                gameObject.GetComponent<Animation>().CrossFade("shoot", 1);
                transform.LookAt(Player.transform.position);
                // For example, when fireCounter reaches 2.2 s, which is above 2.11, one shot lands
                // and the counter restarts at 0.
                if (fireCounter > fireDelay)
                {
                    gameObject.GetComponent<AudioSource>().PlayOneShot(Attacksound);
                    // healthFind shows hitPoints in the bar's fill, clamped to 0..1, so from full
                    // the bar empties on the 17th attack (1 / 0.061 ≈ 16.4).
                    health.hitPoints -= 0.061f;
                    Blood.GetComponent<Animation>().Play();
                    fireCounter = 0;
                }
            }


        }

        else if (BulletHit >= 2 && BulletHit < 6)
        {
            // Once hit, the enemy ignores waypoints: beyond 3 units it runs at the player, and
            // close in it creeps at 0.1 so it stays near while shooting.
            if (PlayerDistance > 3)
            {
                agent.SetDestination(Player.transform.position);
                gameObject.GetComponent<Animation>().CrossFade("run", 1);

                agent.speed = 4;
            }
            else if (PlayerDistance <= 3)
            {
                gameObject.GetComponent<Animation>().CrossFade("shoot", 1);

                agent.SetDestination(Player.transform.position);
                agent.speed = 0.1f;
                transform.LookAt(Player.transform.position);

                if (fireCounter > fireDelay)
                {
                    gameObject.GetComponent<AudioSource>().PlayOneShot(Attacksound);

                    health.hitPoints -= 0.061f;
                    Blood.GetComponent<Animation>().Play();
                    fireCounter = 0;
                }
            }

        }
        else if (BulletHit >= 6)
        {
            // This branch runs every frame after the sixth hit. Making the rigidbody kinematic
            // stops physics from moving the body during the 3.4 s before destruction.
            gameObject.GetComponent<AudioSource>().Stop();
            agent.speed = 0;
            gameObject.GetComponent<Animation>().CrossFade("die", 0.1f);
            Destroy(gameObject, 3.4f);
            gameObject.GetComponent<Rigidbody>().isKinematic = true;

            // togle limits the 50-point award to the first dying frame.
            if (togle)
            {
                GameObject.Find("GameMaster").GetComponent<ScoreManager>().AddScore(50);
                togle = false;
            }



        }





    }

    public void ApplyDamage()
    {
     
        // Caps BulletHit at 6, the dying state, so further hits change nothing.
        if (BulletHit < 6)
        {
            BulletHit = BulletHit + 1;
        }
        Debug.Log("Got hit");




    }
}
