/*
 * Builds the level once at Start by instantiating AmountOfStreets street prefabs in a row as
 * children of this object. Each is chosen at random among one cross and five straight prefabs.
 * Each street is placed at a cursor that starts at Origin and steps streetLength along its local
 * -z after every placement, and StreetArray keeps the instances in order. Crosses come only from
 * one of the six random cases, which never puts a cross right after another cross.
 */
using UnityEngine;

public class StreetManager : MonoBehaviour
{

    public float streetLength;

    public GameObject Street1Cross;
    public GameObject Street2Straight;
    public GameObject Street3Straight;
    public GameObject Street4Straight;
    public GameObject Street5Straight;
    public GameObject Street6Straight;

    public GameObject Player;
    public GameObject[] StreetArray;

    public float renderDistanceBack = 20f;
    public float renderDistanceFront = 60f;
    
    public Transform Origin;
    Transform tempPos;

    Transform test;

    public int AmountOfStreets;


    private void Awake()
    {
        Debug.Log("Generating Streets...");
        Player = GameObject.FindGameObjectWithTag("Player");
        // Sized from AmountOfStreets in Awake, so that value must be set before the object wakes;
        // 0 yields no streets.
        StreetArray = new GameObject[AmountOfStreets];
    }

    // Use this for initialization
    void Start ()
    {
        GenerateStreets();
    }
	
	void GenerateStreets()
    {
        // tempPos refers to the same Transform as Origin, so the Translate below moves the Origin
        // object itself. With streetLength 30 and three streets, they land at local z offsets 0,
        // -30 and -60, and Origin ends 90 units from where it began.
        tempPos = Origin;

        for (int i = 0; i < StreetArray.Length; i++)
        {
            // Each case has a 1 in 6 chance; case 0 is the only source of a cross.
            switch (Random.Range(0, 6))
            {
                case 0:

                    if (i > 0 && StreetArray[i - 1] != null)
                    {
                        // This reads the type set by this loop, because Street.Start, which sets
                        // StreetType to Cross, has not yet run for instances created in this same
                        // call.
                        if(StreetArray[i-1].GetComponent<Street>().StreetType == Street.Type.Cross)
                        {
                            StreetArray[i] = Instantiate(Street4Straight, tempPos.position, tempPos.rotation, gameObject.GetComponent<Transform>());
                            StreetArray[i].GetComponent<Street>().StreetType = Street.Type.Straight;
                        }
                        else
                        {
                            StreetArray[i] = Instantiate(Street1Cross, tempPos.position, tempPos.rotation, gameObject.GetComponent<Transform>());
                            StreetArray[i].GetComponent<Street>().StreetType = Street.Type.Cross;
                        }
                    }
                    else
                    {
                        StreetArray[i] = Instantiate(Street1Cross, tempPos.position, tempPos.rotation, gameObject.GetComponent<Transform>());
                        StreetArray[i].GetComponent<Street>().StreetType = Street.Type.Cross;
                    }

                    
                    
                    break;

                case 1:
                    StreetArray[i] = Instantiate(Street2Straight, tempPos.position, tempPos.rotation, gameObject.GetComponent<Transform>());
                    StreetArray[i].GetComponent<Street>().StreetType = Street.Type.Straight;
                    break;

                case 2:
                    StreetArray[i] = Instantiate(Street3Straight, tempPos.position, tempPos.rotation, gameObject.GetComponent<Transform>());
                    StreetArray[i].GetComponent<Street>().StreetType = Street.Type.Straight;
                    break;

                case 3:
                    StreetArray[i] = Instantiate(Street4Straight, tempPos.position, tempPos.rotation, gameObject.GetComponent<Transform>());
                    StreetArray[i].GetComponent<Street>().StreetType = Street.Type.Straight;
                    break;

                case 4:
                    StreetArray[i] = Instantiate(Street5Straight, tempPos.position, tempPos.rotation, gameObject.GetComponent<Transform>());
                    StreetArray[i].GetComponent<Street>().StreetType = Street.Type.Straight;
                    break;

                case 5:
                    StreetArray[i] = Instantiate(Street6Straight, tempPos.position, tempPos.rotation, gameObject.GetComponent<Transform>());
                    StreetArray[i].GetComponent<Street>().StreetType = Street.Type.Straight;
                    break;
            }
            tempPos.Translate(new Vector3(0f, 0f, -streetLength));
        }

        Debug.Log("Street Generation Complete!");
    }

    
}
