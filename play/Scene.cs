// The engine's part that the scene file would hold: the objects, prefabs and field values of the
// game's one scene, loaded by play and by the tests. Clips and art are blank placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene in code; Load has to run before Run, and each Load replaces whatever an
/// earlier one built.
/// </summary>
public static class Scene
{
    public static void Load()
    {
        // Empties the scene and clears time, input and the quit flag first, so a test can Load
        // again from the same start.
        Engine.Reset();
        // One array of die clips is shared by the throwable, the lawnmower and the slash.
        AudioClip[] dieClips = Clips("die 1", "die 2");

        GameObject enemy = Prefab("enemy", "Enemy", new Vector3(1, 1, 1), false);
        EnemyController walker = enemy.AddComponent<EnemyController>();
        walker.speed = 2;
        walker.usePoints = true;
        // The engine's motion step skips kinematic bodies, so enemies move only as their scripts
        // move them; having a body still lets them meet trigger colliders.
        enemy.AddComponent<Rigidbody>().isKinematic = true;
        enemy.AddComponent<TerrainPainter>();

        GameObject skateboard = Prefab("skateboard", "Enemy", new Vector3(1, 1, 1), false);
        skateboard.AddComponent<SkateboardController>().speed = 4;
        skateboard.AddComponent<EnemyController>();
        skateboard.AddComponent<Rigidbody>().isKinematic = true;

        GameObject throwable = Prefab("throwable", "Throwable", new Vector3(0.5f, 0.5f, 0.5f), true);
        // Not kinematic and with gravity left on, so a thrown copy falls under the engine's motion
        // step.
        throwable.AddComponent<Rigidbody>();
        throwable.AddComponent<WeaponController>().childDieClips = dieClips;

        // No Rigidbody, so a mower's trigger fires only against objects that have one, such as
        // enemies.
        GameObject lawnmower = Prefab("lawnmower", "Untagged", new Vector3(2, 1, 2), true);
        lawnmower.AddComponent<WeaponController>().childDieClips = dieClips;

        GameObject camera = Place("Main Camera", new Vector3(0, 3, -30));
        camera.tag = "MainCamera";
        // From z -30 the camera looks at z -40, straight along negative z toward the Start and End
        // boxes.
        camera.transform.LookAt(new Vector3(0, 3, -40));
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        GameController game = camera.AddComponent<GameController>();
        game.throwAbles = new[] { throwable };
        game.rasenmaher = lawnmower;
        camera.AddComponent<ButtonController>();
        camera.AddComponent<AudioSource>().clip = Clips("shout")[0];

        Place("GameMenuPosition", new Vector3(0, 3, -30));
        Place("LookAtMenu", new Vector3(0, 3, -40));
        Place("GameStartPosition", new Vector3(0, 15.25f, -20));
        Box(Place("Start", new Vector3(0, 3, -40)), new Vector3(4, 1, 0.2f), false);
        Box(Place("End", new Vector3(0, 1.5f, -40)), new Vector3(4, 1, 0.2f), false);

        GameObject player = Place("Player", new Vector3(0, 1.25f, -12));
        // Gravity is off: at y 1.25 the 2.5-high box spans 0 to 2.5, so it rests on the ground's
        // top at 0 without falling.
        player.AddComponent<Rigidbody>().useGravity = false;
        Box(player, new Vector3(1, 2.5f, 1), false);
        PlayerController walking = player.AddComponent<PlayerController>();
        walking.speed = 5;
        walking.walkingSounds = Clips("walk 1", "walk 2");
        player.AddComponent<AudioSource>();

        GameObject slash = Place("StockSlash", Vector3.zero);
        // The parent is set before the position, so position stores the offset (0, 0, 1.5) from
        // the player at z -12 and the slash then moves with the player; in the reverse order the
        // world point would be stored as the offset.
        slash.transform.parent = player.transform;
        slash.transform.position = new Vector3(0, 1.25f, -10.5f);
        Box(slash, new Vector3(3, 2, 2), true);
        slash.AddComponent<WeaponController>().childDieClips = dieClips;

        GameObject house = Place("Haus", new Vector3(0, 1, -20));
        Box(house, new Vector3(6, 4, 4), true);
        house.AddComponent<DestroyEnemyOnHouse>();

        GameObject terrain = Place("Terrain", new Vector3(-50, 0, -50));
        // Two alphamap layers of 64 by 64: layer 0 at full weight everywhere and layer 1 empty,
        // the layer whose nonzero cells play counts as trampled.
        float[,,] lawn = new float[64, 64, 2];
        for (int y = 0; y < 64; y++)
            for (int x = 0; x < 64; x++)
                lawn[y, x, 0] = 1;
        TerrainData data = new TerrainData { size = new Vector3(100, 10, 100), heightmapWidth = 64, heightmapHeight = 64 };
        data.SetAlphamaps(0, 0, lawn);
        terrain.AddComponent<Terrain>().terrainData = data;
        // From the object at -50, a centre of 50 puts the box at x and z -50 to 50 and y -1 to 0,
        // so its top is the ground at 0.
        Box(terrain, new Vector3(100, 1, 100), false).center = new Vector3(50, -0.5f, 50);

        // Two spawners at z 20, each with one prefab, with intervals 3 and 5.
        Spawner(new Vector3(-8, 0, 20), enemy, 3);
        Spawner(new Vector3(8, 0, 20), skateboard, 5);

        Place("Canvas", Vector3.zero).AddComponent<WeaponReload>();
        // These names must match the ones play's screen looks up.
        Bar("ImgLoadingBarSucessWalkingStick").AddComponent<ReloadWalkingStick>();
        Bar("ImgLoadingBarSucessScream").AddComponent<ReloadScream>();
        Bar("ImgLoadingBarSucessThrow").AddComponent<ReloadThrow>();
        Bar("ImgLoadingBarSucessLawnmower").AddComponent<ReloadLawnmower>();
        Bar("ImgLoadingBarSucessSpeedUp").AddComponent<ReloadSpeedUp>();
        Bar("ImgActualHealthBar").AddComponent<ActualHealth>();
        Place("Time", Vector3.zero).AddComponent<Text>();
        GameObject frame = Place("Selection", Vector3.zero);
        frame.AddComponent<RectTransform>().anchoredPosition = new Vector2(-140, 0);
        frame.AddComponent<SelectionChange>();
    }

    // Runs frames of 1/60 s for that long, or until a script quits.
    public static void Run(float seconds)
    {
        // The frame count is rounded, so wait 0.5 runs 30 frames and wait 0.005 (0.3 frames) runs
        // none; the quit check is made again before each frame.
        for (int i = 0; i < Math.Round(seconds / Engine.frameTime) && !Application.quit; i++)
            Engine.Step();
    }

    static GameObject Place(string name, Vector3 position)
    {
        GameObject placed = new GameObject(name);
        placed.transform.position = position;
        return placed;
    }

    // Kept out of the scene until instantiated.
    static GameObject Prefab(string name, string tag, Vector3 size, bool trigger)
    {
        GameObject prefab = new GameObject(name) { tag = tag };
        // The constructor joins each new object to the scene; taking the prefab out keeps it
        // inactive, unseen by Find and by every frame, while Instantiate makes copies of it that
        // join the scene.
        Engine.objects.Remove(prefab);
        Box(prefab, size, trigger);
        return prefab;
    }

    static Collider Box(GameObject owner, Vector3 size, bool trigger)
    {
        Collider box = owner.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Bar(string name)
    {
        GameObject bar = Place(name, Vector3.zero);
        bar.AddComponent<RectTransform>().sizeDelta = new Vector2(60, 10);
        bar.AddComponent<Graphic>();
        return bar;
    }

    static void Spawner(Vector3 position, GameObject prefab, float interval)
    {
        GameObject spawner = Place("Spawner", position);
        spawner.tag = "Spawner";
        SpawnerController spawning = spawner.AddComponent<SpawnerController>();
        spawning.EnemyList = new[] { prefab };
        spawning.interval = interval;
    }

    /// <summary>
    /// Clips carry only their names, and those names are what play prints for the sounds playing.
    /// </summary>
    static AudioClip[] Clips(params string[] names) => Array.ConvertAll(names, name => new AudioClip { name = name });
}
