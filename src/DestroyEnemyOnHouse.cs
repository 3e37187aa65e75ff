using UnityEngine;

/// <summary>
/// House trigger that removes enemies and charges the garden a flat penalty.
/// </summary>
public class DestroyEnemyOnHouse : MonoBehaviour
{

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
        if (other.gameObject.CompareTag("Enemy"))
        {
            Destroy(other.gameObject);
            GameObject.Find("Main Camera").GetComponent<GameController>().EnemyAtHouse();
        }
    }
}
