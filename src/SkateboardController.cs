using UnityEngine;

/// <summary>
/// Moves straight toward the house at constant speed, with no waypoints.
/// </summary>
public class SkateboardController : MonoBehaviour
{
    public int speed;
    private GameObject house;

    // Use this for initialization
    void Start()
    {
        house = GameObject.Find("Haus");
        Vector3 houseSmooth = house.transform.position;
        // Uses the board's own height so LookAt only turns it horizontally and it does not tilt
        // into the ground.
        houseSmooth.y = transform.position.y;
        transform.LookAt(houseSmooth);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += Time.deltaTime * transform.forward * speed;
    }
}
