/*
 * Destroys enemies that enter this object's trigger and plays a random death clip from a temporary
 * object left at the enemy's position. A Throwable that touches the Terrain stops killing and
 * freezes in place by becoming kinematic.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
	bool canDestroy = true;
    public AudioClip[] childDieClips;
    AudioSource aSource;
	// Use this for initialization
	void Start()
    {

	}

	// Update is called once per frame
	void Update()
    {

	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Enemy") && canDestroy)
		{
            // The clip gets its own object, removed after 5 seconds, so it can keep playing after
            // the enemy is destroyed.
            GameObject soundCont = new GameObject("Sound Cont");
            soundCont.transform.position = other.gameObject.transform.position;
            AudioSource sc = soundCont.AddComponent<AudioSource>();
            sc.clip = childDieClips[Random.Range(0, childDieClips.Length)];
            sc.volume = .5f;
            sc.Play();
            Destroy(soundCont, 5);

            Destroy(other.gameObject);
		}
		else if (other.gameObject.name == "Terrain" && gameObject.CompareTag("Throwable"))
		{
			canDestroy = false;
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
		}
	}
}
