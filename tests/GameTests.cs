using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, then the rules those rest on. Each starts a fresh run in
/// the menu scene, built by example/ as the start builds it.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Random.InitState(1);
        Engine.Builder = Scenes.Build;
        Engine.Load(0);
    }

    /// <summary>
    /// StartGame from the menu, with the enemy spawners held back.
    /// </summary>
    static void Level()
    {
        Find<Menu>().StartGame();
        // Run(0) only performs the load that StartGame asked for, playing no frame. The spawners
        // are woken but switched off before any frame calls their Start or Update.
        Engine.Run(0);
        foreach (GameObject spawns in Named("EnemySpawns")) spawns.SetActive(false);
        Engine.Run(1);
    }

    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    static GameObject[] Named(string name) => Engine.Objects.Where(go => go.name == name).ToArray();
    static GameObject At(string name, float x, float y) => Named(name).Single(go => go.transform.position.x == x && go.transform.position.y == y);
    static string Text(string name) => Named(name)[0].GetComponent<Text>().text;
    static bool Shown(string panel) => Named(panel)[0].activeSelf;
    /// <summary>
    /// Each frame is 0.02 s, so 0.3 s is 15 frames; rounding keeps a float product just below a
    /// whole number from losing a frame.
    /// </summary>
    static void Seconds(float seconds) => Engine.Run((int)System.Math.Round(seconds * 50));

    /// <summary>
    /// Keys count as pressed only in the first frame, then as held until released after the last
    /// frame.
    /// </summary>
    static void Hold(float seconds, params KeyCode[] keys)
    {
        foreach (KeyCode key in keys) Engine.Hold(key);
        Seconds(seconds);
        foreach (KeyCode key in keys) Engine.Release(key);
    }

    /// <summary>
    /// A clone of the level's prefab, or of its scene object, of that name.
    /// </summary>
    static GameObject Place(string name, float x, float y, float heading = 0) =>
        Object.Instantiate(Scenes.Prefabs.TryGetValue(name, out GameObject prefab) ? prefab : Named(name)[0], new Vector3(x, y, 0), Quaternion.Euler(0, 0, heading));

    /// <summary>
    /// Direction comes from Transform.up = (-sin, cos): heading 0 flies up, 90 left, 180 down and
    /// 270 right.
    /// </summary>
    static GameObject Fire(string bullet, float x, float y, float heading)
    {
        GameObject shot = Place(bullet, x, y, heading);
        if (shot.GetComponent<Bullet>() is Bullet own) own.Direction = shot.transform.up;
        else shot.GetComponent<EnemyBullet>().Direction = shot.transform.up;
        return shot;
    }

    /// <summary>
    /// Seeds Random so that its next draws from min to max are these values.
    /// </summary>
    static void Rolls(int min, int max, params int[] values)
    {
        // Tries seeds 0, 1, 2 and onward until the first draws equal the wanted values, then
        // reseeds so the game's own draws repeat them. The range must match the game's
        // Random.Range, whose max is excluded: (0, 101) gives 0 to 100.
        for (int seed = 0; ; seed++)
        {
            Random.InitState(seed);
            if (values.All(value => Random.Range(min, max) == value))
            {
                Random.InitState(seed);
                return;
            }
        }
    }

    static void KillPlayer()
    {
        // The shot starts 0.6 above the player, beyond the 0.45 half-sum of their boxes. At 0.06 a
        // frame it touches within three frames, well inside 0.2 s.
        Vector3 at = Find<Player>().transform.position;
        Fire("EnemyBullet", at.x, at.y + 0.6f, 180);
        Seconds(0.2f);
    }

    [Fact]
    public void MainMenu()
    {
        PlayerPrefs.SetInt("score", 700);
        Find<Menu>().StartGame();
        Engine.Run(1);
        Assert.Equal(1, Engine.Scene);
        // StartGame is expected to overwrite the stale score of 700 with 0 and save scene 1 and
        // two reserve lives.
        Assert.Equal(new[] { 0, 1, 2 }, new[] { "score", "scene", "life" }.Select(PlayerPrefs.GetInt));
        Engine.Load(0);
        Find<Menu>().Exit();
        Engine.Run(1);
        Assert.Equal("Application.Quit", Engine.Stopped);
    }

    [Fact]
    public void Drive()
    {
        Level();
        Transform tank = Find<Player>().transform;
        Hold(1, KeyCode.W, KeyCode.A);
        // The first step still follows the old heading (up); A wins over W.
        Assert.Equal(90, tank.eulerAngles.z);
        // At 1.5 units a second the tank moves 0.03 a frame; 49 of the 50 frames moved it left.
        Assert.Equal(-4 - 49 * 0.03f, tank.position.x, 3);
        Assert.Equal(1, Find<Player>().Animat.GetFloat("Speed"));
        Hold(0.1f, KeyCode.S, KeyCode.D);
        Assert.Equal(270, tank.eulerAngles.z);
        Hold(0.1f, KeyCode.S, KeyCode.W);
        Assert.Equal(0, tank.eulerAngles.z);
        Hold(0.1f, KeyCode.S);
        Assert.Equal(180, tank.eulerAngles.z);
        Seconds(0.1f);
        Assert.Equal(0, Find<Player>().Animat.GetFloat("Speed"));
    }

    [Fact]
    public void Shoot()
    {
        Level();
        Find<Player>().Demage = 2;
        Hold(1, KeyCode.Space);
        // One shot a second, fired half a unit ahead and flying 5 units a second.
        Transform bullet = Assert.Single(Named("Bullet(Clone)")).transform;
        // The shot starts at -8, half a unit ahead of the tank at -8.5, and moves 0.1 a frame for
        // 49 frames: -8 + 4.9 = -3.1.
        Assert.Equal(-8 + 49 * 0.1f, bullet.position.y, 3);
        // The tank at y -6 is behind the first shot, so only a new shot can reach it. HP 3 less
        // Demage 2 leaves 1, and that second shot is spent, leaving a single bullet.
        var tank = Place("CommonTank", -4, -6).GetComponent<CommonTank>();
        Hold(0.5f, KeyCode.Space);
        Assert.Equal(1, tank.Lives);
        Assert.Single(Named("Bullet(Clone)"));
    }

    [Fact]
    public void EnemyTanks()
    {
        Level();
        // Heading 90 faces left, so the x values after one second show speeds of 1, 2 and 0.5. The
        // four shots come from CommonTank and FastTank, since BoomTank has no Bull set.
        GameObject common = Place("CommonTank", 10, 5, 90), fast = Place("FastTank", 10, 3, 90), boom = Place("BoomTank", 10, 7, 90);
        Seconds(1);
        Assert.Equal(new[] { 9f, 8f, 9.5f }, new[] { common, fast, boom }.Select(tank => (float)System.Math.Round(tank.transform.position.x, 3)));
        Assert.Equal(4, Named("EnemyBullet(Clone)").Length);
    }

    [Fact]
    public void EnemyFire()
    {
        Level();
        Player player = Find<Player>();
        player.Lives = 2;
        // The shot flies down 3 units a second, from -4 to -7 in one second, and meets the player
        // at -8.5 in the next half second; with Lives 2 the player loses one and stays.
        Transform bullet = Fire("EnemyBullet", -4, -4, 180).transform;
        Seconds(1);
        Assert.Equal(-7, bullet.position.y, 3);
        Seconds(0.5f);
        Assert.True(bullet == null);
        Assert.Equal(1, player.Lives);
        Assert.True(player);
    }

    [Fact]
    public void TankDeath()
    {
        Level();
        var prefab = Scenes.Prefabs["FastTank"].GetComponent<FastTank>();
        // The prefab is changed before cloning, so the clone copies a certain LifeBonus drop; the
        // score of 1000 is FastTank's quality.
        prefab.Droping = new[] { Scenes.Prefabs["LifeBonus"] };
        prefab.Chances = new[] { 1f };
        GameObject tank = Place("FastTank", -4, -6.5f);
        Hold(0.5f, KeyCode.Space);
        Assert.True(tank == null);
        Assert.Single(Named("TankExplos(Clone)"));
        Assert.Single(Named("LifeBonus(Clone)"));
        Assert.Equal(1000, scoreUpdate.score);
    }

    [Fact]
    public void Blasts()
    {
        Level();
        // All four lie within the blast's 3x3 box at (-8, -3), which spans x -9.5 to -6.5 and y
        // -4.5 to -1.5.
        GameObject green = Place("Green", -8, -2), brick = Place("Brick", -9, -3.5f), water = At("Water", -8, -3);
        var tank = Place("CommonTank", -7, -2, 90);
        GameObject blast = Place("Explose", -8, -3);
        Engine.Run(1);
        Assert.All(new[] { green, brick, water, tank }, gone => Assert.True(gone == null));
        Seconds(0.4f);
        Assert.Single(Named("TankExplos(Clone)"));
        Seconds(0.2f);
        Assert.Empty(Named("TankExplos(Clone)"));
        // The blast lasts past 1.7 s of frames and is gone by 1.9 s; a blast over the base then
        // ends the game.
        Seconds(1.1f);
        Assert.True(blast);
        Seconds(0.2f);
        Assert.True(blast == null);
        Place("Explose", 0, -8.5f);
        Engine.Run(2);
        Assert.True(Shown("game over"));
    }

    [Fact]
    public void EnemySpawners()
    {
        Level();
        // With no reserve lives and the player destroyed, none respawns, and counting the Tank tag
        // counts only enemies.
        Find<PlayerSpawn>().Lifes = 0;
        Object.Destroy(Find<Player>().gameObject);
        foreach (GameObject spawns in Named("EnemySpawns")) spawns.SetActive(true);
        // Each spawner makes one tank in the first frame; the next pair comes later than 14.92 s
        // and by 19.12 s.
        Engine.Run(1);
        Assert.Equal(2, Engine.Objects.Count(go => go.tag == "Tank"));
        Seconds(14.9f);
        Assert.Equal(2, Engine.Objects.Count(go => go.tag == "Tank"));
        Seconds(4.2f);
        Assert.Equal(4, Engine.Objects.Count(go => go.tag == "Tank"));
    }

    [Fact]
    public void PlayerSpawner()
    {
        Level();
        Assert.Equal(" LIfes:   X 2", Text("Lives"));
        foreach (int reserve in new[] { 1, 0 })
        {
            // Each kill takes one reserve life, saved as the life pref and shown in the Lives
            // text, until a kill with none left shows game over.
            KillPlayer();
            Assert.True(Find<Player>());
            Assert.Equal(reserve, PlayerPrefs.GetInt("life"));
            Assert.Equal(" LIfes:   X " + reserve, Text("Lives"));
        }
        Assert.False(Shown("game over"));
        KillPlayer();
        Assert.True(Find<Player>() == null);
        Assert.True(Shown("game over"));
    }

    [Fact]
    public void Pickups()
    {
        Level();
        Player player = Find<Player>();
        foreach (string pickup in new[] { "ArmorBonus", "LifeBonus", "DemageBonus", "BonusSpeed", "ShootRateBonus", "ScoreBonus" })
        {
            // All six sit on the player, so each trigger fires in the first step the clones take
            // part in.
            Place(pickup, -4, -8.5f);
        }
        Engine.Run(2);
        // Armour gives Lives 2, LifeBonus raises Lifes from 2 to 3, speed is 1.5 + 1, ScoreBonus
        // adds 2000, and ShootRate is divided by 1.5.
        Assert.Equal((2, 3, 2, 2.5f, 2000), (player.Lives, Find<PlayerSpawn>().Lifes, player.Demage, player.speed, scoreUpdate.score));
        Assert.Equal(1 / 1.5f, player.ShootRate, 4);
        // After 20 s the speed and fire-rate boosts have run out, and every pickup clone has been
        // used up.
        Seconds(20);
        Assert.Equal(1.5f, player.speed);
        Assert.Equal(1, player.ShootRate, 4);
        Assert.DoesNotContain(Engine.Objects, go => go.name.Contains("Bonus"));
    }

    [Fact]
    public void BaseHit()
    {
        Level();
        Fire("EnemyBullet", 0, -8.5f, 0);
        Engine.Run(2);
        Assert.Equal("Loose", Find<Base>().GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0, Find<PlayerSpawn>().Lifes);
        Assert.True(Find<Player>() == null);
        Assert.True(Shown("game over"));
    }

    [Fact]
    public void Score()
    {
        Level();
        Place("ScoreBonus", -4, -8.5f);
        Engine.Run(2);
        Assert.Equal(" Score: 2000", Text("Score"));
        // The reloaded level makes a new Score text that still shows 2000, so the score outlives a
        // load.
        SceneManager.LoadScene(1);
        Engine.Run(2);
        Assert.Equal(" Score: 2000", Text("Score"));
    }

    [Fact]
    public void LevelGoal()
    {
        Level();
        Assert.Equal(" Need point: 10000", Text("Need"));
        // Five pickups at 2000 each reach the 10000 needed.
        for (int i = 0; i < 5; i++) Place("ScoreBonus", -4, -8.5f);
        Engine.Run(2);
        Assert.True(Shown("victory"));
        // Run adds 0.5 to due each frame, so a fixed step comes only every second frame.
        Assert.Equal(0.5f, Time.timeScale);
        Seconds(9.8f);
        // Fired once: the next scene is saved a single time.
        Assert.Equal((1, 2), (Engine.Scene, PlayerPrefs.GetInt("scene")));
        // Scene 2 is not built, so Load sets Stopped, yet Engine.Scene reads 2.
        Seconds(0.4f);
        Assert.Equal(2, Engine.Scene);
    }

    [Fact]
    public void PauseAndGameOver()
    {
        Level();
        // Hold(0.02) is one frame, so Escape counts as pressed exactly once.
        Hold(0.02f, KeyCode.Escape);
        Assert.True(Shown("pause"));
        float time = Time.fixedTime, y = Find<Player>().transform.position.y;
        // Frozen: no fixed step moves the tank, yet Update still takes Escape.
        Hold(1, KeyCode.W);
        Assert.Equal((time, y), (Time.fixedTime, Find<Player>().transform.position.y));
        Hold(0.02f, KeyCode.Escape);
        Assert.False(Shown("pause"));
        Hold(0.02f, KeyCode.Escape);
        Find<PauseMenu>().Resume();
        Assert.Equal((false, 1f), (Shown("pause"), Time.timeScale));
        Hold(0.02f, KeyCode.Escape);
        Find<PauseMenu>().loadMenu();
        Engine.Run(1);
        Assert.Equal((0, 1f), (Engine.Scene, Time.timeScale));
        Level();
        Hold(0.02f, KeyCode.Escape);
        Assert.True(Shown("pause"));
        Hold(0.02f, KeyCode.Escape);
        // A shot on the base gives game over. StartGame from the pause menu must then restart with
        // the panel hidden, two lives and score 0.
        Fire("EnemyBullet", 0, -8.5f, 0);
        Engine.Run(2);
        Find<PauseMenu>().StartGame();
        Engine.Run(2);
        Assert.Equal((false, 2, " Score: 0"), (Shown("game over"), Find<PlayerSpawn>().Lifes, Text("Score")));
        Find<PauseMenu>().Exit();
        // Quit sets Stopped at once, with no frame run.
        Assert.Equal("Application.Quit", Engine.Stopped);
    }

    [Fact]
    public void DropRollBrackets()
    {
        Level();
        var tank = Place("CommonTank", 10, 5, 90).GetComponent<CommonTank>();
        // Chances 0.2 and 0.3 act as brackets 0 to 20 and 20 to 50 on a roll from 0 to 100.
        tank.Drops = new[] { Scenes.Prefabs["LifeBonus"], Scenes.Prefabs["ScoreBonus"] };
        tank.DropChance = new[] { 0.2f, 0.3f };
        // Brackets laid end to end, each closed at its start: a roll on the shared edge drops the later item alone.
        foreach (var (roll, drops) in new[] { (10, "LifeBonus(Clone)"), (20, "ScoreBonus(Clone)"), (40, "ScoreBonus(Clone)"), (60, "") })
        {
            int before = Engine.Objects.Count;
            Rolls(0, 101, roll);
            tank.Drop();
            // Instantiate appends to Engine.Objects, so the objects past the old count are exactly
            // what this Drop made.
            Assert.Equal(drops, string.Join(" ", Engine.Objects.Skip(before).Select(go => go.name)));
        }
    }

    [Fact]
    public void SpawnerTypeAndColourBrackets()
    {
        Level();
        // Only the spawner at x -10 runs, so every tank seen comes from it.
        GameObject spawner = Named("EnemySpawns")[0];
        spawner.SetActive(true);
        // A roll on an edge goes to the lower type and the lower colour.
        Rolls(1, 101, 50, 50);
        Engine.Run(1);
        Assert.Single(Named("CommonTank(Clone)"));
        var spawns = spawner.GetComponent<EnemySpawns>();
        // The type table forces FastTank, and its colours at indices 2 and 3, 0 and 1, force
        // Bonus.
        spawns.ChanceType = new[] { 0f, 1f, 0f };
        spawns.ChanceColor = new[] { 1f, 0f, 0f, 1f, 1f, 0f };
        Seconds(19.1f);
        Assert.Single(Named("FastTankBonus(Clone)"));
    }

    [Fact]
    public void EnemyTanksTurnOnContact()
    {
        Level();
        // Heading 270 faces right. A 0.7 box at x 13.7 reaches 14.05, past the wall's inner edge
        // at 14, so each tank is in contact from its first step and must turn.
        GameObject[] tanks = { Place("CommonTank", 13.7f, 5, 270), Place("FastTank", 13.7f, 3, 270), Place("BoomTank", 13.7f, 1, 270) };
        Engine.Run(2);
        Assert.All(tanks, tank => Assert.Contains(tank.transform.eulerAngles.z, new[] { 0f, 90f, 180f }));
    }

    [Fact]
    public void EnemyShotCooldowns()
    {
        Level();
        Place("CommonTank", 10, 5, 90);
        Place("FastTank", 10, 3, 90);
        // Shots fired at heading 90 keep their y, which tells the shooter: 5 for CommonTank, 3 for
        // FastTank.
        int Shots(float y) => Named("EnemyBullet(Clone)").Count(shot => shot.transform.position.y == y);
        // CommonTank every 1.5 s; FastTank three shots 0.4 s apart, a tick to reset, then FireRate (2 s).
        foreach (var (seconds, common, fast) in new[] { (1f, 1, 3), (0.6f, 2, 3), (1.6f, 3, 3), (0.3f, 3, 4) })
        {
            Seconds(seconds);
            Assert.Equal((common, fast), (Shots(5), Shots(3)));
        }
    }

    [Fact]
    public void BoomTankFuse()
    {
        Level();
        Player player = Find<Player>();
        // The 1.5 reach of the 3x3 trigger plus the player's 0.35 makes 1.85, more than the 1.7
        // gap, so the fuse lights in the first step. The 0.7 bodies never touch.
        GameObject boom = Place("BoomTank", -4, -6.8f, 90);
        var sprite = boom.GetComponent<SpriteRenderer>();
        Engine.Run(1);
        float x = boom.transform.position.x;
        Seconds(0.3f);
        Assert.Equal(x, boom.transform.position.x);
        Assert.False(sprite.enabled);
        // Leaving the trigger and coming back keeps the lit fuse's deadline.
        Hold(0.3f, KeyCode.S);
        Hold(0.3f, KeyCode.W);
        // 1.6 s of frames after lighting, past ExplosionTime 1.5, an Explose replaces the tank and
        // kills the player; the score of 800 is BoomTank's quality.
        Seconds(0.7f);
        Assert.True(boom == null);
        Assert.Single(Named("Explose(Clone)"));
        Engine.Run(1);
        Assert.Equal((true, 800), (player == null, scoreUpdate.score));
    }

    [Fact]
    public void BulletsStopAtWhatTheyHit()
    {
        Level();
        GameObject[] bricks = { At("Brick", -2, 0), At("Brick", 2, 0) };
        var tank = Place("CommonTank", 10, -5, 90).GetComponent<CommonTank>();
        // Pairs: two shots into the middle bricks, two into the steel block spanning x 5 to 7,
        // player and enemy shots meeting head on, an enemy shot into the enemy tank, and two shots
        // outside the ±15 by ±10 bounds.
        GameObject[] shots =
        {
            Fire("Bullet", -2, -1, 0), Fire("EnemyBullet", 2, -1, 0),
            Fire("Bullet", 5.5f, -4, 0), Fire("EnemyBullet", 6.5f, -4, 0),
            Fire("Bullet", -10, -5, 0), Fire("EnemyBullet", -10, -4, 180),
            Fire("EnemyBullet", 10, -6, 0), Fire("Bullet", 15.5f, 0, 270), Fire("EnemyBullet", 0, -10.5f, 180),
        };
        Seconds(0.5f);
        Assert.All(shots.Concat(bricks), gone => Assert.True(gone == null));
        Assert.True(At("Steel", 6, -3));
        Assert.Equal(3, tank.Lives);
    }

    [Fact]
    public void UntouchedPickupsExpireAndBlink()
    {
        Level();
        var armor = Place("ArmorBonus", 10, -6).GetComponent<SpriteRenderer>();
        GameObject speed = Place("BonusSpeed", 10, -7);
        // BonusSpeed is still there at 9.9 s and gone by 10.1 s.
        Seconds(9.9f);
        Assert.True(speed);
        Seconds(0.2f);
        Assert.True(speed == null);
        Seconds(14.8f);
        Assert.True(armor.enabled);
        var seen = Enumerable.Range(0, 50).Select(_ => { Engine.Run(1); return armor.enabled; }).ToList();
        // Counts the changes across the 50 samples, plus one if the first sample is already hidden
        // after the shown state before, and expects five.
        Assert.Equal(5, seen.Zip(seen.Skip(1)).Count(pair => pair.First != pair.Second) + (seen[0] ? 0 : 1));
        Seconds(4.2f);
        Assert.True(armor == null);
    }
}
