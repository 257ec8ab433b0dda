/*
 * Spawns passing traffic once the parent Street reports isOnLevel: each physics step advances a
 * tick counter, and when it passes SpawnRate, one of three car prefabs picked at random is
 * instantiated at the spawner's position and rotation. Each new car's CarsPassing component is
 * given the direction that matches this spawner's SpawnDirection. The spawner is inactive when it
 * starts and in this code is only ever switched on.
 */
using UnityEngine;

public class CarSpawner : MonoBehaviour
{
    public GameObject YellowCar;
    public GameObject RedCar;
    public GameObject GreenCar;
    /// <summary>
    /// Ticks counted since the last spawn; it starts at SpawnRate so the first active step spawns a
    /// car at once.
    /// </summary>
    int SpawnTimer;
    public int SpawnRate;
    private Transform tempTrans;
    public enum Direction { left, right };
    /// <summary>
    /// Mapped by name onto the separate CarsPassing.Direction enum for each spawned car.
    /// </summary>
    public Direction SpawnDirection;
    public bool SpawnerActive;

    public Street StreetScript;

    // Use this for initialization
    void Start()
    {
        //for debugging the selection process set to false by default here
        SpawnerActive = false;

        SpawnTimer = SpawnRate;
        // tempTrans refers to the YellowCar object's own transform, which Start then moves to the
        // spawner.
        tempTrans = YellowCar.transform;

        tempTrans.position = gameObject.transform.position;
    }

    private void Update()
    {
        // Looks up the Street in the parents on every frame and turns spawning on once isOnLevel
        // is true; turning it off again is never done here.
        if (gameObject.GetComponentInParent<Street>().isOnLevel)
            SpawnerActive = true;
    }

    void FixedUpdate()
    {
        if (SpawnerActive)
        {
            SpawnTimer++;
            // After a reset, SpawnRate + 1 ticks are needed before the next spawn, e.g. SpawnRate
            // 50 gives a car every 51 physics steps.
            if (SpawnTimer > SpawnRate)
            {
                SpawnTimer = 0;
                //spawn a random colored car
                // The integer Range excludes its upper bound, so the pick is 1, 2 or 3.
                switch (Random.Range(1, 4))
                {
                    case 1:
                        tempTrans.rotation = new Quaternion(0, 90, 0, 0);
                        if (SpawnDirection == Direction.left)
                        {
                            GameObject Spawn = Instantiate(YellowCar, gameObject.transform.position, gameObject.transform.rotation);
                            // The new car's direction must be set here, because CarsPassing reads
                            // CarDirection on each physics step to choose which way to push.
                            Spawn.GetComponent<CarsPassing>().CarDirection = CarsPassing.Direction.left;
                        }
                        else
                        {
                            GameObject Spawn = Instantiate(YellowCar, gameObject.transform.position, gameObject.transform.rotation);
                            Spawn.GetComponent<CarsPassing>().CarDirection = CarsPassing.Direction.right;
                        }
                        break;

                    case 2:
                        tempTrans.rotation = new Quaternion(0, 90, 0, 0);
                        if (SpawnDirection == Direction.left)
                        {
                            GameObject Spawn = Instantiate(RedCar, gameObject.transform.position, gameObject.transform.rotation);
                            Spawn.GetComponent<CarsPassing>().CarDirection = CarsPassing.Direction.left;
                        }
                        else
                        {
                            GameObject Spawn = Instantiate(RedCar, gameObject.transform.position, gameObject.transform.rotation);
                            Spawn.GetComponent<CarsPassing>().CarDirection = CarsPassing.Direction.right;
                        }
                        break;

                    case 3:
                        tempTrans.rotation = new Quaternion(0, 90, 0, 0);
                        if (SpawnDirection == Direction.left)
                        {
                            GameObject Spawn = Instantiate(GreenCar, gameObject.transform.position, gameObject.transform.rotation);
                            Spawn.GetComponent<CarsPassing>().CarDirection = CarsPassing.Direction.left;
                        }
                        else
                        {
                            GameObject Spawn = Instantiate(GreenCar, gameObject.transform.position, gameObject.transform.rotation);
                            Spawn.GetComponent<CarsPassing>().CarDirection = CarsPassing.Direction.right;
                        }
                        break;
                }
            }
        }
    }
}
