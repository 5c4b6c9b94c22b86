/*
 * Builds each scene as a fresh array of objects when the engine asks for it by number. Scene 0
 * holds only the menu, scene 1 the level, and any other number gives null, which the engine takes
 * as the end of the run. Loading the level first remakes every prefab in Prefabs, then lays out
 * the HUD, hidden panels, spawners, the base with its bricks, and the walls. Add and Make size
 * each object's collider. Prefabs stay out of the returned array, so a prefab's own scripts never
 * run; only its clones made through Instantiate join the scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes and prefabs, built in code as the engine loads them: scene 0 is the main menu,
/// scene 1 the level, inside the bullets' bounds (x within 15, y within 10). Sprites are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The prefabs of the level last built, by name.
    /// </summary>
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    public static GameObject[] Build(int n)
    {
        var scene = new List<GameObject>();
        if (n == 0)
        {
            Add(scene, "Menu").AddComponent<Menu>();
            return scene.ToArray();
        }
        if (n != 1)
        {
            // Null makes Engine.Load set Stopped, so loading scene 2 after the victory ends the
            // run.
            return null;
        }
        // Cleared and remade on every load of scene 1, so a prefab field changed during one play
        // of the level, as TankDeath does, is gone after the next load.
        MakePrefabs();
        var score = Add(scene, "Score");
        score.AddComponent<Text>();
        score.AddComponent<scoreUpdate>();
        var lives = Add(scene, "Lives");
        lives.AddComponent<Text>();
        lives.AddComponent<LivesString>();
        var level = Add(scene, "Leveling").AddComponent<Leveling>();
        level.need = Add(scene, "Need");
        level.need.AddComponent<Text>();
        // Panels start inactive, so the report and the tests read them as hidden until something
        // calls SetActive(true) on them.
        level.Victory = Panel(scene, "victory");
        var pause = Add(scene, "PauseMenu").AddComponent<PauseMenu>();
        pause.pauseMenu = Panel(scene, "pause");
        pause.gameOver = Panel(scene, "game over");

        // PlayerSpawn was given no size, so it has no collider and never takes part in contacts;
        // it holds the prefab itself, not a clone.
        Add(scene, "PlayerSpawn", -4, -8.5f).AddComponent<PlayerSpawn>().PlayerTank = Prefabs["PlayerTank"];
        foreach (float x in new[] { -10f, 10f })
        {
            // Each spawner gets its own arrays, so a test can change the odds of one without
            // touching the other.
            var spawns = Add(scene, "EnemySpawns", x, 8).AddComponent<EnemySpawns>();
            // Type-major groups of two colours: the second of each type carries the drop table.
            spawns.Tanks = new[] { "CommonTank", "CommonTankBonus", "FastTank", "FastTankBonus", "BoomTank", "BoomTankBonus" }.Select(name => Prefabs[name]).ToArray();
            // One chance per type, summing to 1; ChanceColor has one entry per entry of Tanks, so
            // indices 2 and 3 are the two FastTank colours.
            spawns.ChanceType = new[] { 0.5f, 0.25f, 0.25f };
            spawns.ChanceColor = new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
        }

        var home = Add(scene, "Base", 0, -8.5f, "Base", 1, 1);
        home.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Base" };
        home.AddComponent<Base>().Loose = new Sprite { name = "Loose" };
        // Bricks flank the base at y -8.5, roof it at y -7.5, and form a row of five at y 0.
        // Overlap uses a strict less-than, so bricks 1 apart, equal to their summed half-sizes,
        // never touch each other.
        foreach (var (x, y) in new[] { (-1f, -8.5f), (1f, -8.5f), (-1f, -7.5f), (0f, -7.5f), (1f, -7.5f), (-2f, 0f), (-1f, 0f), (0f, 0f), (1f, 0f), (2f, 0f) })
        {
            Add(scene, "Brick", x, y, "Brick", 1, 1);
        }
        // The 30x1 strips span x -15 to 15 at y 9 to 10 and -10 to -9; the 1x20 strips span x 14
        // to 15 and -15 to -14. That leaves a free field of x within 14 and y within 9.
        Add(scene, "Steel", 0, 9.5f, "Steel", 30, 1);
        Add(scene, "Steel", 0, -9.5f, "Steel", 30, 1);
        Add(scene, "Steel", -14.5f, 0, "Steel", 1, 20);
        Add(scene, "Steel", 14.5f, 0, "Steel", 1, 20);
        // The tests clone Water, Brick and Green from these scene objects, since none of them is a
        // prefab.
        Add(scene, "Steel", 6, -3, "Steel", 2, 1);
        Add(scene, "Water", -8, -3, "Water", 2, 1);
        // As a trigger, Green gets only OnTriggerEnter2D, once per contact, and never collision
        // callbacks.
        Add(scene, "Green", -8, 4, "Green", 2, 2).GetComponent<Collider2D>().isTrigger = true;
        return scene.ToArray();
    }

    static void MakePrefabs()
    {
        Prefabs.Clear();
        // Made with no size, so it has no collider and never takes part in contacts.
        var wreck = Make("TankExplos");
        wreck.AddComponent<TankExplos>();
        // The 3x3 box reaches 1.5 units each way: centred at (-8, -3), it covers x -9.5 to -6.5
        // and y -4.5 to -1.5.
        var blast = Make("Explose", "Explose", 3);
        blast.AddComponent<Explose>();
        var bullet = Make("Bullet", "Bullet", 0.2f).AddComponent<Bullet>();
        var enemyBullet = Make("EnemyBullet", "Bullet", 0.2f).AddComponent<EnemyBullet>();
        // Each pickup prefab is named after its script type; the six chances of 0.125 sum to 0.75.
        GameObject[] pickups = { Pickup<ArmorBonus>(), Pickup<LifeBonus>(), Pickup<DemageBonus>(), Pickup<BonusSpeed>(), Pickup<ShootRateBonus>(), Pickup<ScoreBonus>() };
        float[] chances = { 0.125f, 0.125f, 0.125f, 0.125f, 0.125f, 0.125f };

        // Instantiate maps only a prefab's own object and components to the clone, so Bull and
        // expl in every clone keep pointing at these shared prefabs.
        var player = Tank("PlayerTank", "TankP").AddComponent<Player>();
        player.Animat = player.gameObject.AddComponent<Animator>();
        player.Bull = bullet;
        player.expl = wreck;
        player.Chances = new float[0];
        player.Droping = new GameObject[0];

        // The plain colour gets empty drop tables and the Bonus colour the six pickups, giving
        // names such as FastTank and FastTankBonus.
        foreach (string colour in new[] { "", "Bonus" })
        {
            float[] odds = colour == "" ? new float[0] : chances;
            GameObject[] drops = colour == "" ? new GameObject[0] : pickups;
            var common = Tank("CommonTank" + colour, "Tank").AddComponent<CommonTank>();
            common.HP = 3;
            common.quality = 500;
            common.Bull = enemyBullet;
            common.expl = wreck;
            common.Chances = odds;
            common.Droping = drops;

            var fast = Tank("FastTank" + colour, "Tank").AddComponent<FastTank>();
            fast.HP = 1;
            fast.quality = 1000;
            fast.FireRate = 2;
            fast.Bull = enemyBullet;
            fast.expl = wreck;
            fast.Chances = odds;
            fast.Droping = drops;

            var boom = Tank("BoomTank" + colour, "Tank").AddComponent<BoomTank>();
            // The wider trigger beside its body lights the fuse when the player comes near.
            Box(boom.gameObject, 3, 3).isTrigger = true;
            boom.HP = 2;
            boom.quality = 800;
            boom.ExplosionTime = 1.5f;
            boom.expl = blast;
            boom.Chances = odds;
            boom.Droping = drops;
        }
    }

    /// <summary>
    /// A prefab: an object kept outside the scene, only cloned.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", float size = 0)
    {
        var go = new GameObject(name) { tag = tag };
        if (size > 0)
        {
            Box(go, size, size);
        }
        Prefabs[name] = go;
        return go;
    }

    /// <summary>
    /// Every tank gets a 0.7 solid box. Enemies are tagged Tank and the player TankP, so the tests
    /// can count enemies by tag.
    /// </summary>
    static GameObject Tank(string name, string tag)
    {
        var go = Make(name, tag, 0.7f);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject Pickup<T>() where T : MonoBehaviour, new()
    {
        var go = Make(typeof(T).Name);
        Box(go, 0.6f, 0.6f).isTrigger = true;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// A width of 0 leaves the object without a collider; height is used only together with a
    /// width.
    /// </summary>
    static GameObject Add(List<GameObject> scene, string name, float x = 0, float y = 0, string tag = "Untagged", float width = 0, float height = 0)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        if (width > 0)
        {
            Box(go, width, height);
        }
        scene.Add(go);
        return go;
    }

    static GameObject Panel(List<GameObject> scene, string name)
    {
        var go = Add(scene, name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The size is the full width and height; Overlap compares the distance between centres with
    /// half the summed sizes.
    /// </summary>
    static Collider2D Box(GameObject go, float width, float height)
    {
        var box = go.AddComponent<Collider2D>();
        box.size = new Vector3(width, height, 0);
        return box;
    }
}
