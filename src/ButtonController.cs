/*
 * Handles menu input: Escape quits, and a left click raycasts from the mouse into the 3D scene and
 * acts on the name of the hit object. "Start" starts the game through the main camera's
 * GameController, and "End" quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonController : MonoBehaviour
{
    public bool doStart;
    public bool doEnd;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            RaycastHit hit;
            // Only objects with colliders can be hit, so a click on empty space does nothing.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                if (hit.transform.gameObject.name == "Start")
                {
                    Camera.main.GetComponent<GameController>().StartGame();
                }
                if (hit.transform.gameObject.name == "End")
                {
                    Application.Quit();
                }
            }
        }
    }
}
