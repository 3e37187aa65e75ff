/*
 * Moves the player with WASD while the main camera's GameController reports GameActive, by setting
 * the Rigidbody velocity each frame. Diagonal input is scaled down, and a timed boost from
 * SpeedBoost multiplies the speed. A walking clip starts when any movement key is held and stops
 * when none is; this is tracked by comparing the current flag with the previous frame's.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed = 300.0f;
    GameObject player;
    GameController gc;
    float boostSpeed;
    float boostedTill;

    AudioSource aSource;
    bool playSound = false;
    bool playSoundOld = false;
    public AudioClip[] walkingSounds;

    // Use this for initialization
    void Start()
    {
        player = gameObject;
        gc = Camera.main.GetComponent<GameController>();

        aSource = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (gc.GameActive)
        {

            Vector3 curmove = Vector3.zero;

            bool forw = false;
            bool back = false;
            bool left = false;
            bool right = false;

            playSound = false;

            if (Input.GetKey(KeyCode.W))
            {
                forw = true;
                curmove += Vector3.forward;
                playSound = true;
            }

            if (Input.GetKey(KeyCode.S))
            {
                back = true;
                curmove += Vector3.back;
                playSound = true;
            }

            if (Input.GetKey(KeyCode.A))
            {
                left = true;
                curmove += Vector3.left;
                playSound = true;
            }

            if (Input.GetKey(KeyCode.D))
            {
                right = true;
                curmove += Vector3.right;
                playSound = true;
            }

            // A diagonal sum has a length of about 1.41, and times 0.75 that is about 1.06, close
            // to straight speed. Opposite keys cancel: W plus S sums to zero, though the walking
            // sound still plays.
            if ((forw && left) || (forw && right) || (back && left) || (back && right))
            {
                curmove *= 0.75f;
            }

            float speedtouse;
            // Later calls to SpeedBoost replace both the end time and the multiplier.
            if (boostedTill > Time.time)
            {
                speedtouse = speed * boostSpeed;
            }
            else
            {
                speedtouse = speed;
            }


            // A random clip is chosen only on the change into walking, so the clip is not
            // restarted every frame.
            if (playSound && !playSoundOld)//start walking sound
            {
                playSoundOld = true;
                aSource.clip = walkingSounds[Random.Range(0, walkingSounds.Length)];
                aSource.Play();
            }
            if (!playSound && playSoundOld)//stop walking sound
            {
                playSoundOld = false;
                aSource.Stop();
            }

            // Setting velocity directly also sets vertical velocity to zero each frame. With speed
            // 300, straight movement runs at 300 units per second.
            player.GetComponent<Rigidbody>().velocity = curmove * speedtouse;
        }
    }

    public void SpeedBoost(float boostSpeed, float duration)
    {
        boostedTill = Time.time + duration;

        this.boostSpeed = boostSpeed;
    }

    public void StopSound()
    {
        aSource.Stop();
        // Clearing the flag lets the next walk start a fresh clip.
        playSoundOld = false;
    }

}
