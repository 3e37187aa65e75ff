/*
 * Walks an enemy through a queue of waypoints that ends at the object named "Haus". Start builds
 * the path. Update faces the first waypoint, drops it once within 0.5 units, and moves forward at
 * speed. ReactToShout pushes a retreat point onto the front of the queue, after which the enemy
 * resumes its old path.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public int speed;
    public bool usePoints;
    private Vector3[] points;
    private GameObject house;
    private Vector3 spawnPoint;

    // Use this for initialization
    void Start()
    {
        house = GameObject.Find("Haus");
        points = PointsBetweenEnemyAndHouse();
        transform.LookAt(points[0]);
        spawnPoint = gameObject.transform.position;
        spawnPoint.y = 0.5f;
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(points[0]);

        if (Vector3.Distance(gameObject.transform.position, points[0]) < 0.5)
        {
            Vector3[] newPoints = new Vector3[points.Length - 1];

            for (int i = 1; i < points.Length; i++)
            {
                newPoints[i - 1] = points[i];
            }
            points = newPoints;
        }

        transform.position += Time.deltaTime * transform.forward * speed;
    }

    private Vector3[] PointsBetweenEnemyAndHouse()
    {
        // Integer Random.Range excludes the maximum, so this gives 4 to 9 points. With usePoints
        // false the only point is the house, which makes a straight line.
        int countPoints = Random.Range(4, 10);
        if (!usePoints)
            countPoints = 1;

        Vector3 hPos = house.transform.position;
        hPos.y = 0.5f;
        Vector3 direction = hPos - transform.position;
        float magnitude = direction.magnitude;
        direction = direction.normalized;

        Vector3[] newPoints = new Vector3[countPoints];
        newPoints[countPoints - 1] = hPos;
        Vector3 nextPoint = transform.position;
        nextPoint.y = 0.5f;
        for (int i = 0; i < countPoints - 1; i++)
        {
            // Each step advances 1/countPoints of the straight distance, then adds x jitter of -4
            // to 3 and z jitter of 0 to 0.5. The jitter accumulates because nextPoint carries
            // over: with 5 points over 50 units, each step moves 10 units along the line plus the
            // offsets so far.
            nextPoint += magnitude / countPoints * direction;
            nextPoint.x += Random.Range(-4, 4);
            nextPoint.z += Random.Range(0.0f, 0.5f);
            newPoints[i] = nextPoint;
        }

        return newPoints;
    }

    public void ReactToShout()
    {
        Vector3[] newPoints = new Vector3[points.Length + 1];

        // The retreat target is the midpoint between the current position and the spawn point,
        // kept at height 0.5 like every other waypoint.
        Vector3 retreatPoint = Vector3.Lerp(gameObject.transform.position, spawnPoint, 0.5f);
        retreatPoint.y = 0.5f;

        newPoints[0] = retreatPoint;

        for (int i = 1; i < newPoints.Length; i++)
        {
            newPoints[i] = points[i - 1];
        }

        points = newPoints;
    }
}
