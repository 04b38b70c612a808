/*
 * Drives the dinosaur, enemy, bullet, health bar and footstep scripts. Tests move the Player along
 * z, send ApplyDamage and run frames, at 1/60 s each unless a longer step is given. Results are
 * read from NavMeshAgent speed and destination, the current Animation clip, AudioSource state, the
 * healthFind value, the ScoreManager score and whether objects still exist.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : LevelTest
{
    static float Bar()
    {
        return Part<healthFind>("HealthBar").hitPoints;
    }

    [Fact]
    public void DinosaurWandersChasesBitesAndDies()
    {
        Build();
        // 130 frames is just over two seconds, which is enough for the dinosaur to be walking at 3
        // toward a waypoint at z 100 with x between 10 and 100.
        Frames(130);
        var agent = Part<NavMeshAgent>("Dino");
        Assert.Equal(3, agent.speed);
        Assert.Equal("walk", Part<Animation>("Dino").clipName);
        Assert.Equal(100, agent.destination.z);
        Assert.InRange(agent.destination.x, 10, 100);

        // At z 180 the dinosaur chases at 6 toward the player. At z 195 it stops, turns to face -z
        // and bites once, which brings the bar to 0.9.
        Move("Player", 180);
        Frames(1);
        Assert.Equal(6, agent.speed);
        Assert.Equal("run", Part<Animation>("Dino").clipName);
        Assert.Equal(180, agent.destination.z);

        Move("Player", 195);
        Frames(1);
        Assert.Equal(0, agent.speed);
        Assert.Equal("shoot", Part<Animation>("Dino").clipName);
        Assert.Equal(-1, Find("Dino").transform.forward.z);
        Assert.Equal(0.9f, Bar(), 3);

        // Three hits kill it. A fourth hit after death still raises BulletHit to 4, the kill adds
        // 20 to the score, and the object is gone within 270 frames.
        for (int i = 0; i < 3; i++)
        {
            Send("Dino", "ApplyDamage");
        }
        Frames(1);
        Assert.Equal(0, agent.speed);
        Assert.Equal("die", Part<Animation>("Dino").clipName);
        Assert.True(Part<Rigidbody>("Dino").isKinematic);
        Send("Dino", "ApplyDamage");
        Frames(250);
        Assert.Equal(4, Part<DinoAi>("Dino").BulletHit);
        Assert.Equal(20, ScoreManager.Instance.score);
        Frames(20);
        Assert.False(GameObject.Find("Dino"));
    }

    [Fact]
    public void DinosaurIdlesAtItsWaypoint()
    {
        Build();
        Frames(1);
        Find("Dino").transform.position = Part<DinoAi>("Dino").targetPosition.transform.position;
        Frames(1);
        Assert.Equal(0, Part<NavMeshAgent>("Dino").speed);
        Assert.Equal("idle", Part<Animation>("Dino").clipName);
    }

    [Theory]
    [InlineData("True", true)]
    [InlineData("", false)]
    public void DinosaurBitesEvery211SecondsWithSoundOnlyWhenOn(string sound, bool plays)
    {
        PlayerPrefs.SetString("SoundOn", sound);
        Build();
        // The first bite lands on arrival. The next bite has not come after 120 more frames (2 s)
        // but has after 130, which brings the bar to 0.8. An unenraged bite does not play Blood.
        Frames(130);
        Move("Player", 195);
        Frames(1);
        Assert.Equal(plays, Part<AudioSource>("Dino").isPlaying);
        Frames(120);
        Assert.Equal(0.9f, Bar(), 3);
        Frames(10);
        Assert.Equal(0.8f, Bar(), 3);
        Assert.False(Part<Animation>("Blood").isPlaying);
    }

    [Fact]
    public void EnragedDinosaurChasesFromAnyDistanceAndBitesWithBlood()
    {
        Build();
        // One hit before any frame makes the dinosaur run at 6 toward the player at z 0 from its
        // start. Its bites then play the Blood animation.
        Send("Dino", "ApplyDamage");
        Frames(1);
        Assert.Equal(6, Part<NavMeshAgent>("Dino").speed);
        Assert.Equal(0, Part<NavMeshAgent>("Dino").destination.z);

        Move("Player", 195);
        Frames(130);
        Assert.Equal("shoot", Part<Animation>("Dino").clipName);
        Assert.True(Part<Animation>("Blood").isPlaying);
        Assert.Equal(0.9f, Bar(), 3);
    }

    [Fact]
    public void EnemyPatrolsChasesAttacksAndEmptiesTheBarIn17Attacks()
    {
        Build();
        Frames(2);
        var agent = Part<NavMeshAgent>("Enemy");
        Assert.Equal(2, agent.speed);
        Assert.Equal("walk", Part<Animation>("Enemy").clipName);

        Move("Player", -190);
        Frames(1);
        Assert.Equal(4.5f, agent.speed);
        Assert.Equal("run", Part<Animation>("Enemy").clipName);
        Assert.Equal(-190, agent.destination.z);

        Move("Player", -198);
        // Each frame lasts 2.2 s here. Moving the player back to z 0 stops the attacks so the bar
        // can be read. Sixteen frames leave the fill between 0.01 and 0.03, and one more attacking
        // frame empties it.
        Frames(16, 2.2f);
        Assert.Equal(0, agent.speed);
        Assert.Equal("shoot", Part<Animation>("Enemy").clipName);
        Assert.True(Part<AudioSource>("Enemy").isPlaying);
        Assert.True(Part<Animation>("Blood").isPlaying);
        Move("Player", 0);
        Frames(1);
        Assert.InRange(Part<Image>("HealthBar").fillAmount, 0.01f, 0.03f);
        Move("Player", -198);
        Frames(1, 2.2f);
        Move("Player", 0);
        Frames(1);
        Assert.Equal(0, Part<Image>("HealthBar").fillAmount);
    }

    [Fact]
    public void HitEnemyPursuesBeyondItsAttackRangeAndDiesAtTheFifthHit()
    {
        Build();
        // Once hit, the enemy pursues at 4 to z -190. Five more hits (BulletHit 6) kill it, stop
        // its audio, add 50 to the score and, within 210 frames, remove it.
        Send("Enemy", "ApplyDamage");
        Move("Player", -190);
        Frames(1);
        Assert.Equal(4, Part<NavMeshAgent>("Enemy").speed);
        Assert.Equal(-190, Part<NavMeshAgent>("Enemy").destination.z);

        Part<AudioSource>("Enemy").Play();
        for (int i = 0; i < 5; i++)
        {
            Send("Enemy", "ApplyDamage");
        }
        Frames(200);
        Assert.False(Part<AudioSource>("Enemy").isPlaying);
        Assert.Equal("die", Part<Animation>("Enemy").clipName);
        Assert.Equal(6, Part<EnemyAi>("Enemy").BulletHit);
        Assert.Equal(50, ScoreManager.Instance.score);
        Frames(10);
        Assert.False(GameObject.Find("Enemy"));
    }

    [Theory]
    [InlineData(0, true, false)]
    [InlineData(5, false, false)]
    public void OnlyTheChosenEnemyLevelStaysActive(int level, bool first, bool second)
    {
        Build();
        // lvlNo is set before the first frame. A value of 0 keeps EnemyLevel1 active, and 5 leaves
        // both levels inactive.
        Part<EnemyManager>("EnemyManager").lvlNo = level;
        Frames(1);
        Assert.Equal(first, Find("EnemyLevel1").activeSelf);
        Assert.Equal(second, Find("EnemyLevel2").activeSelf);
    }

    [Fact]
    public void HealthBarShowsHitPoints()
    {
        Build();
        Part<healthFind>("HealthBar").hitPoints = 0.4f;
        Frames(1);
        Assert.Equal(0.4f, Part<Image>("HealthBar").fillAmount);
    }

    [Fact]
    public void BulletIsPushedOnEachEnableAndRemovedOnContact()
    {
        Build();
        // Each enable adds a push of 400 along z, so re-enabling the bullet gives 800. Contact
        // removes the bullet but not BulletParent.
        Assert.Equal(400, Part<Rigidbody>("Bullet").force.z);
        Find("Bullet").SetActive(false);
        Find("Bullet").SetActive(true);
        Assert.Equal(800, Part<Rigidbody>("Bullet").force.z);
        Send("Bullet", "OnCollisionEnter");
        Frames(1);
        Assert.False(GameObject.Find("Bullet"));
        Assert.True(GameObject.Find("BulletParent"));
    }

    [Fact]
    public void BulletAndItsParentExpire()
    {
        Build();
        // With BulletLife 5, the bullet survives 170 frames but not 190, and the parent lasts
        // until somewhere between 190 and 310 frames.
        Part<bulletParentDestroyer>("BulletParent").BulletLife = 5;
        Frames(170);
        Assert.True(GameObject.Find("Bullet"));
        Frames(20);
        Assert.False(GameObject.Find("Bullet"));
        Assert.True(GameObject.Find("BulletParent"));
        Frames(120);
        Assert.False(GameObject.Find("BulletParent"));
    }

    [Theory]
    [InlineData(1f, 5)]
    [InlineData(0f, 0)]
    public void FootstepsPlayWhileMoving(float speed, int steps)
    {
        Build();
        Part<MoveBehaviour>("Player").speed = speed;
        // A single named clip shows which clip the footsteps use. At speed 1, three seconds give
        // five steps; at speed 0 there are none.
        Part<footsound>("Player").footaudio = new[] { new AudioClip { name = "Step0" } };
        Frames(180);
        Assert.Equal(steps, Count("foot\n"));
        Assert.Equal(steps > 0, Part<AudioSource>("Player").isPlaying);
        Assert.Equal(steps > 0 ? "Step0" : null, Part<AudioSource>("Player").clip?.name);
    }

    [Fact]
    public void WaypointGizmoIsARedSphere()
    {
        Build();
        Send("Waypoint1", "OnDrawGizmos");
        Assert.Contains("Gizmos.DrawSphere (10.00, 0.00, 100.00) radius 1 RGBA(1, 0, 0, 1)", Log);
    }
}
