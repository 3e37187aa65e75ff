/*
 * Moves the camera in three modes set by flags: gliding to a menu pose, gliding to a start pose,
 * and tracking the player from a fixed offset. StartMoveToStart and StartMoveToMenue set the
 * flags. Each frame, Update moves position and rotation by speed times frame time. Arriving at the
 * start pose switches to follow mode and sets GameActive on the main camera's GameController,
 * which is what lets gameplay input run.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	GameObject player;

	float camMoveSpeed = 10.0f;
	float camRotSpeed = 1.0f;
	bool moveToMenue;
	bool moveToStart;
	bool followPlayer;

	GameObject gameStartPosition;
	GameObject gameMenuPosition;
	GameObject lookAtMenu;

	// Use this for initialization
	void Start()
	{
		player = GameObject.Find("Player");

		gameStartPosition = GameObject.Find("GameStartPosition");
		gameMenuPosition = GameObject.Find("GameMenuPosition");
		lookAtMenu = GameObject.Find("LookAtMenu");
	}

	// Update is called once per frame
	void Update()
	{
		float cameraMoveDistance = camMoveSpeed * Time.deltaTime;
		float cameraRotateDistance = camRotSpeed * Time.deltaTime;

		if (followPlayer)
		{
			// The follow pose is 14 units above and 8 behind the player, tilted 60 degrees down. A
			// player at (0, 1.25, -12) puts the camera at (0, 15.25, -20).
			Vector3 playerPosition = player.transform.position;
			playerPosition.y += 14;
			playerPosition.z -= 8;
			gameObject.transform.rotation = Quaternion.Euler(60, 0, 0);
			gameObject.transform.position = playerPosition;
		}

		if (moveToMenue)
		{
			gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, gameMenuPosition.transform.position, cameraMoveDistance);

			Vector3 newDir = Vector3.RotateTowards(gameObject.transform.forward, lookAtMenu.transform.position - gameObject.transform.position, cameraRotateDistance, 0.0f);
			gameObject.transform.rotation = Quaternion.LookRotation(newDir);
		}

		if (moveToStart)
		{
			gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, gameStartPosition.transform.position, cameraMoveDistance);

			Vector3 newDir = Vector3.RotateTowards(gameObject.transform.forward, player.transform.position - gameObject.transform.position, cameraRotateDistance, 0.0f);
			gameObject.transform.rotation = Quaternion.LookRotation(newDir);

			// MoveTowards lands exactly on the target, so this 0.5 tolerance fires once the camera
			// arrives. It then hands over to follow mode and starts gameplay.
			if (Vector3.Distance(gameObject.transform.position, gameStartPosition.transform.position) < 0.5f)
			{
				moveToStart = false;
				followPlayer = true;
				Camera.main.GetComponent<GameController>().GameActive = true;
			}
		}
	}


	public void StartMoveToMenue()
	{
		moveToMenue = true;
		moveToStart = false;
		followPlayer = false;
	}

	public void StartMoveToStart()
	{
		moveToStart = true;
		moveToMenue = false;
	}
}
