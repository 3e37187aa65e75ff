using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is global, as the engine's is: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the scene anew through play's loading code and drives it with input and frames
// as play does.
public abstract class SceneTest
{
    protected SceneTest() => Scene.Load();

    protected static GameController Game => Camera.main.GetComponent<GameController>();
    protected static GameObject Player => GameObject.Find("Player");
    protected static SpawnerController[] Spawners => GameObject.FindGameObjectsWithTag("Spawner").Select(s => s.GetComponent<SpawnerController>()).ToArray();
    protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    // Holds the key for one frame.
    protected static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Step();
        Input.SetKey(key, false);
    }

    // Clicks Start and waits for the camera to reach the start position.
    protected static void StartRun()
    {
        Input.mousePosition = new Vector3(400, 300, 0);
        Press(KeyCode.Mouse0);
        Scene.Run(2);
    }

    // An instance of a spawner's prefab: 0 a walking enemy, 1 a skateboard.
    protected static GameObject Spawn(int spawner, Vector3 position) => Object.Instantiate(Spawners[spawner].EnemyList[0], position, Quaternion.identity);

    protected static float Width(string bar) => GameObject.Find(bar).GetComponent<RectTransform>().sizeDelta.x;
    protected static Color ColorOf(string bar) => GameObject.Find(bar).GetComponent<Graphic>().color;

    protected static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) => Assert.True(Vector3.Distance(expected, actual) < within, $"expected {expected}, got {actual}");
}
