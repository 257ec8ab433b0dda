/*
 * Destroys any object tagged Car as soon as it enters this object's trigger collider.
 */
using UnityEngine;

public class CarEater : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Car")
        {
            Destroy(other.gameObject);
        }
    }
}
