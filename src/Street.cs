/*
 * Hides each street below the road at Start and raises it into place once the player comes near.
 * Update starts the rise when the player's z passes the street's z minus renderDistance, and
 * destroys the street once the player is renderDistance/2 beyond it. FixedUpdate shows the meshes
 * and lifts the street 0.5 units per step until y reaches 5, then sets isOnLevel, which
 * ObstacleManager waits for.
 */
using UnityEngine;

public class Street : MonoBehaviour
{
    private Transform player;
    public int renderDistance = 350;
    public Type StreetType;
    private bool isRising;

    public bool isOnLevel;

    public MeshRenderer[] meshes;

    void Start ()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        meshes = gameObject.GetComponentsInChildren<MeshRenderer>();

        isRising = false;

        // Example: from y 0 with an upright rotation the street drops to -70 and needs 150 fixed
        // steps of 0.5 to reach 5.
        gameObject.transform.Translate(Vector3.down * 70f);

        StreetType = Type.Cross;
        for (int i = 0; i <= meshes.Length-1; i++)
        {
            meshes[i].enabled = false;
        }
    }

    void Update ()
    {
		if(player.position.z > gameObject.transform.position.z - renderDistance)
        {
            isRising = true;
        }

        // Integer division: 350 / 2 = 175.
        if (player.position.z > gameObject.transform.position.z + renderDistance / 2)
        {
            Destroy(gameObject);
        }
    }

    void FixedUpdate()
    {
        if (isRising)
        {
            for(int i=0; i <= meshes.Length-1; i++)
            {
                meshes[i].enabled = true;
            }
            SpawnStreet();
        }
    }

    public void SpawnStreet()
    {
        if (gameObject.transform.position.y < 5)
        {
            gameObject.transform.Translate(Vector3.up * 0.5f);
        }
        else
        {
            isOnLevel = true;
            isRising = false;
        }
    }

    public void RemoveStreet()
    {

    }

    public enum Type
    {
        Straight,
        Cross
    }

}
