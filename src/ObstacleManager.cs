/*
 * Fills its Street with random obstacles and at most one pickup or fuel item. Obstacles spawn
 * once, when the street is level and the player is within its renderDistance; their count is the
 * player's CarManager Difficulty, rounded. Pickups spawn once, as soon as the street is level.
 * Each item lands at a random x between the player's road borders, at height 6, and at a random z
 * within half StreetLength of the street centre.
 */
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
    public GameObject Fence;
    public GameObject Cement;
    public GameObject Car;
    public GameObject Pickup;
    public GameObject Fuel;

    public GameObject Player;
    public Street ThisStreet;

    public float StreetLength;
    private int ObstacleSpawnRate;
    private int Randomizer;

    private bool hasSpawnedObstacles;
    private bool hasSpawnedPickups;

    private void Awake()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        ThisStreet = gameObject.GetComponent<Street>();

        StreetLength = 30f;

        hasSpawnedObstacles = false;
    }

    void Update ()
    {
        // Mathf.RoundToInt rounds halves to even, so Difficulty 2.5 gives 2 obstacles and 2.6
        // gives 3; zero or less spawns none.
        ObstacleSpawnRate = Mathf.RoundToInt(Player.GetComponent<CarManager>().Difficulty);

        if (ThisStreet != null)
        {
            if (Player.transform.position.z > (gameObject.transform.position.z - ThisStreet.renderDistance) && !hasSpawnedObstacles && ThisStreet.isOnLevel)
            {
                hasSpawnedObstacles = true;
                for(int i=0; i<ObstacleSpawnRate; i++)
                {
                    SpawnObstacle();
                }
            }

            if(ThisStreet.isOnLevel && !hasSpawnedPickups)
            {
                hasSpawnedPickups = true;
                // Pickup has a 1 in 3 chance; otherwise fuel has 1 in 5, which is 2/15 overall,
                // and nothing spawns in the remaining 8/15.
                if(Random.Range(0,3) == 0)
                {
                    Spawn(Pickup);
                }
                else if (Random.Range(0, 5) == 0)
                {
                    Spawn(Fuel);
                }
            }
        }
    }

    void SpawnObstacle()
    {
        switch (Random.Range(0, 3))
        {
            case 0: Spawn(Fence);
                break;

            case 1: Spawn(Cement);
                break;

            case 2: Spawn(Car);
                break;
        }
    }

    void Spawn(GameObject prefab)
    {
        float x1 = Random.Range(Player.GetComponent<CarManager>().BorderLeft, Player.GetComponent<CarManager>().BorderRight);
        float y1 = 6.0f;
        float z1 = Random.Range(gameObject.transform.position.z - StreetLength / 2, gameObject.transform.position.z + StreetLength / 2);

        Instantiate(prefab, new Vector3(x1, y1, z1), prefab.transform.rotation);
    }
}
