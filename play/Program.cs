// play: does the engine's part. It loads the scene, reads one command a line from standard input
// (down KEY, up KEY, mouse X Y, wait SECONDS) and prints the screen after each wait.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Float parsing of the mouse and wait arguments and the formatting of printed numbers follow this
// culture, so a dot is the decimal mark on any machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scene.Load();
string line;
// ReadLine gives null at the end of input, which ends the loop; repeated spaces are dropped by the
// split, and a blank line is skipped.
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    // A command is taken only with its exact word count and parsable arguments; anything else,
    // such as "wait" alone or "down F" (F is no KeyCode), goes to the error line.
    if ((words[0] == "down" || words[0] == "up") && words.Length == 2 && Key(words[1], out KeyCode key))
        Input.SetKey(key, words[0] == "down");
    else if (words[0] == "mouse" && words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y))
        Input.mousePosition = new Vector3(x, y, 0);
    else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds))
    {
        Scene.Run(seconds);
        // Checked before printing, so no screen follows the wait in which a script quit.
        if (Application.quit)
            break;
        PrintScreen();
    }
    else
        Console.Error.WriteLine("unknown command or key: " + line);
}
if (Application.quit)
    Console.WriteLine("Application.Quit: play ends");

// Number keys are typed 1 to 5.
static bool Key(string word, out KeyCode key) => Enum.TryParse(char.IsDigit(word[0]) ? "Alpha" + word : word, true, out key) && Enum.IsDefined(key);

static void PrintScreen()
{
    Camera camera = Camera.main;
    GameObject player = GameObject.Find("Player");
    float[,,] lawn = GameObject.Find("Terrain").GetComponent<Terrain>().terrainData.GetAlphamaps(0, 0, 64, 64);
    Console.WriteLine($"time {Time.time:F2}  camera {camera.transform.position}  run active {camera.GetComponent<GameController>().GameActive}");
    Console.WriteLine($"player {player.transform.position}  velocity {player.GetComponent<Rigidbody>().velocity}");
    Console.WriteLine($"garden health bar {Bar("ImgActualHealthBar")}  Time \"{GameObject.Find("Time").GetComponent<Text>().text}\"");
    Console.WriteLine($"enemies {GameObject.FindGameObjectsWithTag("Enemy").Length}  throwables {GameObject.FindGameObjectsWithTag("Throwable").Length}"
        + $"  mowers {Engine.objects.Count(o => o.name == "lawnmower(Clone)")}  StockSlash {(GameObject.Find("StockSlash") != null ? "shown" : "hidden")}");
    Console.WriteLine("reload bars " + string.Join("  ", new[] { "WalkingStick", "Scream", "Throw", "Lawnmower", "SpeedUp" }.Select(n => n + " " + Bar("ImgLoadingBarSucess" + n))));
    Console.WriteLine($"selection frame x {GameObject.Find("Selection").GetComponent<RectTransform>().anchoredPosition.x}");
    Console.WriteLine("sounds playing: " + string.Join(", ", Engine.objects.Select(o => o.GetComponent<AudioSource>()).Where(a => a != null && a.isPlaying).Select(a => a.clip.name)));
    // Counts alphamap cells whose second layer has any weight; index i maps to row i / 64 and
    // column i % 64, so i = 130 reads lawn[2, 2, 1].
    Console.WriteLine($"trampled cells {Enumerable.Range(0, 64 * 64).Count(i => lawn[i / 64, i % 64, 1] > 0)}");
    Console.WriteLine();
}

static string Bar(string name)
{
    GameObject bar = GameObject.Find(name);
    Color color = bar.GetComponent<Graphic>().color;
    // Only exact matches of the three colours get a name; any other colour, a faded one included,
    // prints as none.
    string colorName = color.Equals(Color.red) ? "red" : color.Equals(Color.yellow) ? "yellow" : color.Equals(Color.green) ? "green" : "none";
    // Width with one decimal, so a bar still at its Scene.Load width reads 60.0.
    return $"{bar.GetComponent<RectTransform>().sizeDelta.x:F1} {colorName}";
}
