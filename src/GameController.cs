/*
 * Runs a game session. While GameActive is true, it reads input, fires abilities on per-ability
 * cooldowns, and tracks a garden health value that starts at 100 and that enemies wear down. Each
 * active frame aims at the point where the mouse ray meets the ground plane y = 0, then adds
 * passive regeneration and subtracts damage per living enemy. At zero it ends the game, and it
 * pushes health and elapsed seconds to the UI. StartGame enables the spawners and starts the
 * camera glide, and CameraController sets GameActive on arrival. EndGame reverses this and clears
 * enemies and throwables.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    GameObject player;
    GameObject stockSlash;
    float slashStart;
    float slashDuration = 1.0f;
    public GameObject[] throwAbles;
    public GameObject rasenmaher;
    float throwableForce = 100;
    /// <summary>
    /// Regeneration adds to this value with no cap, so it can exceed 100.
    /// </summary>
    float gartenZustand = 100; // 0 - 100
    float dpsByEnemy = 0.5f; // Damage Per Second
    float dmgEnemyAtHouse = 5f;
    float passiveRegeneration = 0.5f;

    /// <summary>
    /// Each of these holds the Time.time at which its ability is usable again. An ability fires
    /// only once that time has passed.
    /// </summary>
    float speedBoostCdTill = 0;
    float throwCdTill = 0;
    float lawnCdTill = 0;
    float shoutCdTill = 0;

    float throwCd = 0.5f;
    float shoutCd = 5;
    float lawnCd = 5;
    float speedBoostDuration = 2;
    float speedBoostBaseCd = 5;
    float speedBoostSpeed = 3;

    float GameStartTime;
    Text TimeText;

    public bool GameActive = false;

    WeaponReload wr;


    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Player");
        stockSlash = GameObject.Find("StockSlash");
        stockSlash.SetActive(false);

        wr = GameObject.Find("Canvas").GetComponent<WeaponReload>();

        // ResetGame uses both player and wr, so it must run after they are found.
        ResetGame();

        TimeText = GameObject.Find("Time").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (GameActive)
        {

            Plane playerPlane = new Plane(Vector3.up, 0);
            Vector3 aimDirection = new Vector3();

            float hitdist = 0.0f;
            Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
            // If the mouse ray misses the plane, aimDirection stays zero, and a throw then gets no
            // force.
            if (playerPlane.Raycast(ray1, out hitdist))
            {
                Vector3 targetPoint = ray1.GetPoint(hitdist);
                aimDirection = targetPoint - player.transform.position;
                aimDirection.y = 0;
            }
            Debug.DrawRay(player.transform.position, aimDirection);

            // Each click restarts the slash window. The check further down hides the slash again
            // once slashDuration has passed.
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                slashStart = Time.time;
                stockSlash.SetActive(true);
                wr.WeaponsReload(1, slashDuration);
            }

            if (Input.GetKeyDown(KeyCode.Mouse1) && throwCdTill < Time.time)
            {
                // The prefab index is random, and the upper bound is exclusive, so every entry can
                // be picked. aimDirection is not normalized, so the force grows with the aim
                // distance: a target 5 units away gives a force of 500.
                GameObject throwable = Instantiate(throwAbles[Random.Range(0, throwAbles.Length)], player.transform.position, Quaternion.identity);
                throwable.GetComponent<Rigidbody>().AddForce(aimDirection * throwableForce);
                Destroy(throwable, 10);

                throwCdTill = Time.time + throwCd;
                wr.WeaponsReload(3, throwCd);
            }


            if (Input.GetKeyDown(KeyCode.E) && lawnCdTill < Time.time)
            {
                Vector3 instPos = player.transform.position;
                instPos.y = 0.65f;
                Instantiate(rasenmaher, instPos, Quaternion.LookRotation(aimDirection));

                lawnCdTill = Time.time + lawnCd;
                wr.WeaponsReload(4, lawnCd);
            }


            if (Input.GetKeyDown(KeyCode.Q) && shoutCdTill < Time.time)
            {
                GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
                foreach (GameObject enemy in enemys)
                {
                    enemy.GetComponent<EnemyController>().ReactToShout();
                }

                shoutCdTill = Time.time + shoutCd;
                wr.WeaponsReload(2, shoutCd);

                gameObject.GetComponent<AudioSource>().Play();
            }


            // The boost multiplies player speed by 3 for 2 seconds. The 5-second cooldown starts
            // at the press, so 3 seconds of waiting remain after the boost ends.
            if (Input.GetKeyDown(KeyCode.Space) && speedBoostCdTill < Time.time)
            {
                speedBoostCdTill = Time.time + speedBoostBaseCd;
                player.GetComponent<PlayerController>().SpeedBoost(speedBoostSpeed, speedBoostDuration);

                wr.WeaponsReload(5, speedBoostBaseCd);

            }



            // Before any click slashStart is 0, so this holds from the first second on.
            if (Time.time - slashDuration > slashStart)
            {
                stockSlash.SetActive(false);
            }

            RegenerateGarten(passiveRegeneration * Time.deltaTime);

            int anzahlGegner = GameObject.FindGameObjectsWithTag("Enemy").Length;
            // Damage scales with the enemy count. For example, 4 enemies cost 2 points per second
            // against 0.5 regenerated, a net loss of 1.5 per second.
            DamageGarten((anzahlGegner * dpsByEnemy) * Time.deltaTime);

            if (gartenZustand <= 0)
                EndGame();

            // Health is sent to the UI after the end check, so a final value below zero is still
            // shown.
            wr.SetHealthBar(gartenZustand);


            // Whole seconds since StartGame, truncated toward zero.
            TimeText.text = "" + (int)(Time.time - GameStartTime);
        }
    }

    void ResetGame()
    {
        player.transform.position = new Vector3(0, 1.25f, -12);
        gartenZustand = 100;

        wr.SetHealthBar(gartenZustand);
    }

    void RegenerateGarten(float amount)
    {
        gartenZustand += amount;
    }

    public void DamageGarten(float amount)
    {
        gartenZustand -= amount;
    }

    public void EnemyAtHouse()
    {
        // An enemy at the house costs a flat 5 points at once. The end check happens in the next
        // active Update.
        gartenZustand -= dmgEnemyAtHouse;
    }



    public void StartGame()
    {
        GameObject[] spawners = GameObject.FindGameObjectsWithTag("Spawner");
        foreach (GameObject spawner in spawners)
        {
            spawner.GetComponent<SpawnerController>().aktive = true;
        }
        ResetGame();
        Camera.main.GetComponent<CameraController>().StartMoveToStart();
        GameStartTime = Time.time;
    }

    public void EndGame()
    {
        GameActive = false;

        GameObject[] spawners = GameObject.FindGameObjectsWithTag("Spawner");
        foreach (GameObject spawner in spawners)
        {
            spawner.GetComponent<SpawnerController>().aktive = false;
        }

        Camera.main.GetComponent<CameraController>().StartMoveToMenue();

        GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in enemys)
        {
            // Enemies and throwables are removed after a one-second delay.
            Destroy(enemy, 1);
        }

        GameObject[] throwables = GameObject.FindGameObjectsWithTag("Throwable");
        foreach (GameObject throwable in throwables)
        {
            Destroy(throwable, 1);
        }

        player.GetComponent<PlayerController>().StopSound();
    }

}
