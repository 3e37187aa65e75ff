/*
 * Scene tests that drive the game with simulated mouse, keys and time, then check positions,
 * velocities, sounds, spawned objects and the widths and colours of UI bars. Each test begins from
 * a freshly loaded scene. Most tests call StartRun first so the run is active before input is
 * given. Scene.Run advances seconds of game time, while Engine.Step advances a single frame; the
 * order of input, step and assertion within each test decides what has happened by the time of
 * each check.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of ../shared/jobs.md.
public class JobTests : SceneTest
{
    [Fact]
    public void StartClickResetsTheGardenAndBeginsTheRunWhenTheCameraArrives()
    {
        // Damaging the garden first shows that the start click restores the health bar to its full
        // 60 width.
        Game.DamageGarten(30);
        Player.transform.position = Vector3.zero;
        Input.mousePosition = new Vector3(400, 300, 0);
        Press(KeyCode.Mouse0);
        // The click also reactivates every spawner, even before the run begins.
        Assert.All(Spawners, s => Assert.True(s.aktive));
        Near(new Vector3(0, 1.25f, -12), Player.transform.position);
        // The run stays inactive while the camera flies in; two seconds later it is active.
        Assert.False(Game.GameActive);
        Scene.Run(2);
        Assert.True(Game.GameActive);
        Near(new Vector3(0, 15.25f, -20), Camera.main.transform.position);
        Assert.Equal(60, Width("ImgActualHealthBar"), 0.5f);
    }

    [Fact]
    public void EscapeOrAClickOnEndQuits()
    {
        Press(KeyCode.Escape);
        Assert.True(Application.quit);
        // Reloading the scene clears the quit flag, so the click at (400, 222) is tested on its
        // own.
        Scene.Load();
        Input.mousePosition = new Vector3(400, 222, 0);
        Press(KeyCode.Mouse0);
        Assert.True(Application.quit);
    }

    [Fact]
    public void CameraFliesAndTurnsAtItsSpeedsThenFollowsThePlayer()
    {
        Input.mousePosition = new Vector3(400, 300, 0);
        Press(KeyCode.Mouse0);
        Scene.Run(0.5f);
        // 0.5 s of flight moves the camera 5 units from (0, 3, -30), a speed of 10 units per
        // second.
        Assert.Equal(5, Vector3.Distance(new Vector3(0, 3, -30), Camera.main.transform.position), 0.01f);
        // The forward vector equals (0, 0, -1) pitched down by 0.5 radians, a turn rate of 1
        // radian per second.
        Near(new Vector3(0, -System.MathF.Sin(0.5f), -System.MathF.Cos(0.5f)), Camera.main.transform.forward);
        Scene.Run(1.5f);
        Input.SetKey(KeyCode.D, true);
        Scene.Run(1);
        // Once the flight ends, the camera holds an offset of (0, 14, -8) from the moving player
        // and looks 60 degrees down.
        Near(Player.transform.position + new Vector3(0, 14, -8), Camera.main.transform.position);
        Near(Quaternion.Euler(60, 0, 0) * Vector3.forward, Camera.main.transform.forward);
    }

    [Fact]
    public void HeldKeysWalkWithAWalkingSound()
    {
        StartRun();
        Input.SetKey(KeyCode.W, true);
        Scene.Run(0.5f);
        // Holding W gives a velocity of 5 along +z.
        Near(new Vector3(0, 0, 5), Player.GetComponent<Rigidbody>().velocity);
        Assert.True(Player.GetComponent<AudioSource>().isPlaying);
        Input.SetKey(KeyCode.W, false);
        // A single frame after release is enough to stop both the motion and the walking sound.
        Engine.Step();
        Near(Vector3.zero, Player.GetComponent<Rigidbody>().velocity);
        Assert.False(Player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SlashShowsForASecondAndKillsTheEnemyItTouches()
    {
        StartRun();
        // The enemy stands 2 units ahead of the player's start at z = -12.
        GameObject enemy = Spawn(0, new Vector3(0, 0.5f, -10));
        Engine.Step();
        Press(KeyCode.Mouse0);
        Assert.NotNull(GameObject.Find("StockSlash"));
        Engine.Step();
        Assert.DoesNotContain(enemy, Engine.objects);
        Assert.True(GameObject.Find("Sound Cont").GetComponent<AudioSource>().isPlaying);
        // The walking-stick bar is red during its reload and green again after one second.
        Assert.Equal(Color.red, ColorOf("ImgLoadingBarSucessWalkingStick"));
        Scene.Run(1);
        Assert.Null(GameObject.Find("StockSlash"));
        Assert.Equal(Color.green, ColorOf("ImgLoadingBarSucessWalkingStick"));
    }

    [Fact]
    public void ThrowableFliesTowardTheCursorKillsThenLandsInert()
    {
        StartRun();
        GameObject enemy = Spawn(0, new Vector3(0, 0.5f, -11.5f));
        Input.mousePosition = new Vector3(400, 400, 0);
        Press(KeyCode.Mouse1);
        GameObject thrown = GameObject.FindGameObjectsWithTag("Throwable").Single();
        Vector3 velocity = thrown.GetComponent<Rigidbody>().velocity;
        // A cursor above the screen centre throws straight along +z with no sideways drift.
        Assert.True(velocity.z > 5 && System.MathF.Abs(velocity.x) < 0.01f, $"velocity {velocity}");
        Assert.Equal(Color.red, ColorOf("ImgLoadingBarSucessThrow"));
        Engine.Step();
        Assert.DoesNotContain(enemy, Engine.objects);
        Scene.Run(1);
        Assert.True(thrown.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0.25f, thrown.transform.position.y, 0.2f);
        // An enemy placed on the landed throwable survives, so the throwable no longer kills once
        // it rests.
        GameObject passer = Spawn(0, new Vector3(thrown.transform.position.x, 0.5f, thrown.transform.position.z));
        Scene.Run(0.1f);
        Assert.Contains(passer, Engine.objects);
        // Within about ten seconds of the throw, the throwable is removed.
        Scene.Run(9);
        Assert.DoesNotContain(thrown, Engine.objects);
    }

    [Fact]
    public void LawnmowerStandsAtThePlayerFacingTheCursorAndKills()
    {
        StartRun();
        GameObject enemy = Spawn(0, new Vector3(0, 0.5f, -12));
        Input.mousePosition = new Vector3(700, 300, 0);
        Press(KeyCode.E);
        Engine.Step();
        GameObject mower = Engine.objects.Single(o => o.name == "lawnmower(Clone)");
        // The mower takes the player's x and z at a height of 0.65.
        Near(new Vector3(0, 0.65f, -12), mower.transform.position);
        // A cursor right of centre turns the mower toward +x while keeping it level.
        Assert.True(mower.transform.forward.x > 0.5f && mower.transform.forward.y == 0, $"forward {mower.transform.forward}");
        Assert.DoesNotContain(enemy, Engine.objects);
        Assert.Equal(Color.red, ColorOf("ImgLoadingBarSucessLawnmower"));
        Scene.Run(4);
        // A second press four seconds later adds no second mower.
        Press(KeyCode.E);
        Assert.Single(Engine.objects, o => o.name == "lawnmower(Clone)");
    }

    [Fact]
    public void ScreamTurnsEnemiesTowardTheirSpawnWithACooldown()
    {
        StartRun();
        Vector3 spawn = new Vector3(0, 0.5f, 0);
        GameObject enemy = Spawn(0, spawn);
        Scene.Run(2);
        Press(KeyCode.Q);
        // The scream points the enemy back at its spawn point after two seconds of walking away
        // from it.
        Near((spawn - enemy.transform.position).normalized, enemy.transform.forward);
        Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
        Scene.Run(1);
        Press(KeyCode.Q);
        Assert.Equal(Color.red, ColorOf("ImgLoadingBarSucessScream"));
        // One second after a scream, a second press leaves the bar red at 12 wide, a fifth of the
        // full 60.
        Assert.Equal(0.6f * 20, Width("ImgLoadingBarSucessScream"), 1f);
    }

    [Fact]
    public void SpeedUpTriplesTheSpeed()
    {
        StartRun();
        Input.SetKey(KeyCode.W, true);
        Press(KeyCode.Space);
        // Space while walking raises the speed from 5 to 15.
        Near(new Vector3(0, 0, 15), Player.GetComponent<Rigidbody>().velocity);
        Assert.Equal(Color.red, ColorOf("ImgLoadingBarSucessSpeedUp"));
    }

    [Fact]
    public void GardenRegeneratesLosesPerEnemyAndAtTheHouse()
    {
        StartRun();
        float width = Width("ImgActualHealthBar");
        Scene.Run(0.5f);
        // Each health point is 0.6 bar units, so regaining 0.25 points in 0.5 s is 0.15 units.
        Assert.Equal(width + 0.6f * 0.25f, Width("ImgActualHealthBar"), 0.02f);
        for (int i = 0; i < 3; i++)
            Spawn(0, new Vector3(0, 0.5f, 40));
        width = Width("ImgActualHealthBar");
        Scene.Run(0.5f);
        // Three enemies in the garden give a net loss of 0.5 points in 0.5 s, which outweighs
        // regeneration.
        Assert.Equal(width - 0.6f * 0.5f, Width("ImgActualHealthBar"), 0.02f);
        GameObject atHouse = Spawn(0, new Vector3(0, 0.5f, -20));
        width = Width("ImgActualHealthBar");
        Engine.Step();
        Assert.DoesNotContain(atHouse, Engine.objects);
        // An enemy reaching the house at z = -20 is removed at once and costs 5 points, 3 bar
        // units.
        Assert.Equal(width - 0.6f * 5, Width("ImgActualHealthBar"), 0.05f);
        // The player walking into the house costs nothing.
        Player.transform.position = new Vector3(0, 1.25f, -20);
        width = Width("ImgActualHealthBar");
        Engine.Step();
        Assert.Equal(width, Width("ImgActualHealthBar"), 0.05f);
    }

    [Fact]
    public void TimeTextShowsWholeSecondsSinceTheStartClick()
    {
        StartRun();
        Scene.Run(1.5f);
        // The expected "3" counts time spent inside StartRun as well as the 1.5 s run here.
        Assert.Equal("3", GameObject.Find("Time").GetComponent<Text>().text);
    }

    [Fact]
    public void SpawnersMakeTheirFirstPrefabEachIntervalOnlyWhileActive()
    {
        // With the run not yet started, seven seconds produce no enemies.
        Scene.Run(7);
        Assert.Equal(0, Count("Enemy"));
        StartRun();
        Scene.Run(3.5f);
        Assert.Equal(2, Engine.objects.Count(o => o.name == "enemy(Clone)"));
        Assert.Equal(1, Engine.objects.Count(o => o.name == "skateboard(Clone)"));
    }

    [Fact]
    public void WalkersAndSkateboardsReachTheHouse()
    {
        // Prefab index 0 is the walker and index 1 is the skateboard.
        GameObject walker = Spawn(0, new Vector3(-8, 0.5f, 20));
        GameObject board = Spawn(1, new Vector3(8, 0.5f, 20));
        Scene.Run(1);
        Vector3 toHouse = new Vector3(0, 0.5f, -20) - new Vector3(8, 0.5f, 20);
        // The skateboard covers 4 units in one second on a straight line to the house at (0, 0.5,
        // -20).
        Near(new Vector3(8, 0.5f, 20) + toHouse.normalized * 4, board.transform.position);
        Scene.Run(60);
        Assert.DoesNotContain(walker, Engine.objects);
        Assert.DoesNotContain(board, Engine.objects);
    }

    [Fact]
    public void ReloadBarsGrowRedThenTurnGreen()
    {
        string[] bars = { "WalkingStick", "Scream", "Throw", "Lawnmower", "SpeedUp" };
        Scene.Run(0.05f);
        foreach (string bar in bars)
        {
            // At 0.05 s every bar is half full (30) and red; by 0.15 s all are full (60) and
            // green.
            Assert.Equal(30, Width("ImgLoadingBarSucess" + bar), 0.5f);
            Assert.Equal(Color.red, ColorOf("ImgLoadingBarSucess" + bar));
        }
        Scene.Run(0.1f);
        foreach (string bar in bars)
        {
            Assert.Equal(60, Width("ImgLoadingBarSucess" + bar));
            Assert.Equal(Color.green, ColorOf("ImgLoadingBarSucess" + bar));
        }
    }

    [Fact]
    public void NumberKeysMoveTheSelectionFrame()
    {
        RectTransform frame = GameObject.Find("Selection").GetComponent<RectTransform>();
        Press(KeyCode.Alpha3);
        // Each slot lies 70 units right of the previous one, starting at -140 for key 1, so key 3
        // is at 0 and key 5 at 140.
        Assert.Equal(-140 + 140, frame.anchoredPosition.x);
        Press(KeyCode.Alpha5);
        Assert.Equal(-140 + 280, frame.anchoredPosition.x);
        Press(KeyCode.Alpha1);
        Assert.Equal(-140, frame.anchoredPosition.x);
    }

    // The trail follows the alphamap's grid, also where the heightmap's differs.
    [Theory]
    [InlineData(64)]
    [InlineData(129)]
    public void WalkingEnemiesTrampleALawnTrail(int heightmapResolution)
    {
        TerrainData lawn = GameObject.Find("Terrain").GetComponent<Terrain>().terrainData;
        // A resolution of 64 matches the 64 by 64 alphamap read below, while 129 differs from it.
        lawn.heightmapWidth = lawn.heightmapHeight = heightmapResolution;
        Spawn(0, new Vector3(-8, 0.5f, 20));
        Scene.Run(2);
        float[,,] map = lawn.GetAlphamaps(0, 0, 64, 64);
        int trampled = 0;
        for (int y = 0; y < 64; y++)
            for (int x = 0; x < 64; x++)
                if (map[y, x, 1] == 1 && map[y, x, 0] == 0)
                    trampled++;
        // More than one trampled cell shows a trail was made, not just a single spot.
        Assert.True(trampled > 1, $"{trampled} cells trampled");
    }
}
