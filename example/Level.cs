using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds the level scene in code, as the engine would load it, with the objects named as the
/// scripts look them up. Art is not drawn and sound not played: clips and images are blank.
/// </summary>
public static class Level
{
    /// <summary>Loads "Level1" (build index 1) with GameMaster, or GameMaster1 when named, as its level manager.</summary>
    public static void Build(string manager)
    {
        Host.Load("Level1", 1, () =>
        {
            var canvas = Make("Canvas");
            var gamePlay = Make("GamePlayPanel", canvas);
            var pause = Make("PausePanel", canvas);
            Make("Ads1", pause);
            Make("Image", pause);
            var complete = Make("LevelCompletPanel", canvas);
            var completeButtons = Make("Panel", complete);
            Make("Ads1", completeButtons);
            Make("Image (1)", completeButtons);
            var over = Make("GameOverPanel", canvas);
            var overButtons = Make("Panel", over);
            Make("Ads1", overButtons);
            Make("Rate", overButtons);
            Make("Image (1)", overButtons);
            var splash = Make("LoadingSplash", canvas);
            Make("BannerBar", canvas);

            var player = Make("Player");
            player.tag = "Player";
            player.AddComponent<AudioListener>();
            var fps = player.AddComponent<FPSPlayer>();
            player.AddComponent<AudioSource>();
            var steps = player.AddComponent<footsound>();
            steps.move = player.AddComponent<MoveBehaviour>();
            steps.footaudio = new[] { Clip("Step0"), Clip("Step1"), Clip("Step2") };

            var master = Make("GameMaster");
            master.AddComponent<AudioSource>();
            master.AddComponent<ScoreManager>();
            if (manager == "GameMaster1")
            {
                var level = master.AddComponent<GameMaster1>();
                level.GamePlayPanel = gamePlay;
                level.PausePanel = pause;
                level.GameOverPanel = over;
                level.LevelCompletPanel = complete;
                level.LoadingSplash = splash;
                level.TimerTex = Make("TimerText", canvas).AddComponent<Text>();
                level.damageText = Make("DamageText", canvas).AddComponent<Text>();
                level.scoreText = Make("ScoreText", canvas).AddComponent<Text>();
                level.level = 1;
            }
            else
            {
                var level = master.AddComponent<GameMaster>();
                level.GamePlayPanel = gamePlay;
                level.PausePanel = pause;
                level.GameOverPanel = over;
                level.LevelCompletPanel = complete;
                level.LoadingSplash = splash;
                level.HealthText = Make("HealthText", canvas).AddComponent<Text>();
                level.healthimage = Make("HealthImage", canvas).AddComponent<Image>();
                level.PlayerHealth = fps;
                level.StartPoint = Make("StartPoint");
            }
            Make("UnityCallback").AddComponent<YAdsController>();

            var bar = Make("HealthBar", canvas);
            bar.AddComponent<healthFind>().health = bar.AddComponent<Image>();
            var blood = Make("Blood", canvas);
            blood.AddComponent<Animation>();
            blood.AddComponent<bloodFind>();

            for (int i = 1; i <= 20; i++)
            {
                Make("Waypoint" + i).AddComponent<DrawGizmos>();
                GameObject.Find("Waypoint" + i).transform.position = new Vector3(i * 10, 0, 100);
            }

            var enemies = Make("EnemyManager").AddComponent<EnemyManager>();
            enemies.enemyLevels = new[] { Make("EnemyLevel1"), Make("EnemyLevel2") };
            Enemy<DinoAi>("Dino", enemies.enemyLevels[0], new Vector3(0, 0, 200)).Attacksound = Clip("Roar");
            var enemy = Enemy<EnemyAi>("Enemy", enemies.enemyLevels[0], new Vector3(0, 0, -200));
            enemy.Attacksound = Clip("Growl");
            enemy.dieSound = Clip("Cry");
            Enemy<DinoAi>("Dino2", enemies.enemyLevels[1], new Vector3(200, 0, 0));

            var promo = Make("CrossPromo").AddComponent<CrossPromoManager>();
            promo._GameDataPause = new[] { Make("Promo1", promo.gameObject), Make("Promo2", promo.gameObject), Make("Promo3", promo.gameObject) };

            var locks = Make("EnvLocking").AddComponent<EnvLocking>();
            locks.JungleLocked = Make("JungleLocked", locks.gameObject);
            locks.JungleUnlocked = Make("JungleUnlocked", locks.gameObject);
            locks.MountLocked = Make("MountLocked", locks.gameObject);
            locks.MountUnlocked = Make("MountUnlocked", locks.gameObject);
            locks.setStringValue1 = "ML2";
            locks.setStringValue2 = "ML3";

            var bullet = Make("Bullet", Make("BulletParent"));
            bullet.transform.parent.gameObject.AddComponent<bulletParentDestroyer>();
            bullet.AddComponent<Rigidbody>();
            bullet.AddComponent<BulletScript>();
        });
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.parent = parent == null ? null : parent.transform;
        return made;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static T Enemy<T>(string name, GameObject level, Vector3 position) where T : Component
    {
        var made = Make(name, level);
        made.transform.position = position;
        made.AddComponent<NavMeshAgent>();
        made.AddComponent<Animation>();
        made.AddComponent<AudioSource>();
        made.AddComponent<Rigidbody>();
        return made.AddComponent<T>();
    }
}
