/*
 * Checks the game's rules end to end: each test loads the scene through SceneTest, drives it with
 * keys, single frames and seconds of play, and reads back tagged objects, the health bar and
 * rigidbody velocities. Waits add up, so each one counts from the frames stepped before it.
 */
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : SceneTest
{
    [Fact]
    public void HealthBarIsSixTenthsOfTheGardenGreenAboveFiftyYellowToFiftyRedToTwentyFive()
    {
        Engine.Step();
        WeaponReload canvas = GameObject.Find("Canvas").GetComponent<WeaponReload>();
        (float health, Color color)[] cases = { (50.5f, Color.green), (50, Color.yellow), (25.5f, Color.yellow), (25, Color.red) };
        foreach (var (health, color) in cases)
        {
            canvas.SetHealthBar(health);
            Engine.Step();
            // The width is 0.6 per health point, so 50.5 gives 30.3.
            Assert.Equal(0.6f * health, Width("ImgActualHealthBar"), 0.001f);
            Assert.Equal(color, ColorOf("ImgActualHealthBar"));
        }
    }

    [Fact]
    public void ThrowIsRefusedWithinHalfASecondAndAcceptedAfter()
    {
        StartRun();
        Press(KeyCode.Mouse1);
        Scene.Run(0.3f);
        Press(KeyCode.Mouse1);
        // The second press comes about 0.3 s after the first, inside the half second, so it is
        // refused.
        Assert.Equal(1, Count("Throwable"));
        Scene.Run(0.3f);
        Press(KeyCode.Mouse1);
        Assert.Equal(2, Count("Throwable"));
    }

    [Fact]
    public void DiagonalsWalkAtThreeQuartersAndTheSpeedUpEndsAfterTwoSeconds()
    {
        StartRun();
        Input.SetKey(KeyCode.W, true);
        Input.SetKey(KeyCode.D, true);
        Engine.Step();
        // Holding two keys gives 3.75 on each axis.
        Near(new Vector3(3.75f, 0, 3.75f), Player.GetComponent<Rigidbody>().velocity);
        Press(KeyCode.Space);
        // Space triples this to 11.25.
        Near(new Vector3(11.25f, 0, 11.25f), Player.GetComponent<Rigidbody>().velocity);
        Scene.Run(2);
        Near(new Vector3(3.75f, 0, 3.75f), Player.GetComponent<Rigidbody>().velocity);
        Press(KeyCode.Space);
        // Pressing Space right after the boost ends leaves the walking speed unchanged.
        Near(new Vector3(3.75f, 0, 3.75f), Player.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void RunEndsAtZeroAndANewRunStartsFromTheMenu()
    {
        StartRun();
        Spawn(0, new Vector3(0, 0.5f, 10));
        Press(KeyCode.Mouse1);
        Input.SetKey(KeyCode.W, true);
        Engine.Step();
        Game.DamageGarten(200);
        Engine.Step();
        Assert.False(Game.GameActive);
        Assert.All(Spawners, s => Assert.False(s.aktive));
        Assert.False(Player.GetComponent<AudioSource>().isPlaying);
        // The placed enemy is still there in the frame the run ends, and it is gone a second
        // later.
        Assert.Equal(1, Count("Enemy"));
        Scene.Run(1);
        Assert.Equal(0, Count("Enemy"));
        Assert.Equal(0, Count("Throwable"));
        Input.SetKey(KeyCode.W, false);
        Scene.Run(4);
        Near(new Vector3(0, 3, -30), Camera.main.transform.position);
        StartRun();
        Assert.True(Game.GameActive);
        // 60 is 0.6 × 100, a full bar again.
        Assert.Equal(60, Width("ImgActualHealthBar"), 0.5f);
    }

    [Fact]
    public void ScreamedEnemyHeadsTowardItsSpawnThenStillReachesTheHouse()
    {
        StartRun();
        // With the spawners off, the placed enemy is the only one.
        foreach (SpawnerController spawner in Spawners)
            spawner.aktive = false;
        Vector3 spawn = new Vector3(0, 0.5f, 0);
        GameObject enemy = Spawn(0, spawn);
        Scene.Run(2);
        float distance = Vector3.Distance(spawn, enemy.transform.position);
        Press(KeyCode.Q);
        Scene.Run(0.2f);
        Assert.True(Vector3.Distance(spawn, enemy.transform.position) < distance);
        Scene.Run(60);
        Assert.DoesNotContain(enemy, Engine.objects);
        Assert.True(Game.GameActive);
    }
}
