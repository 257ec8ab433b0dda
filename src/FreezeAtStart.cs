/*
 * Freezes the first-person controller when the object wakes and calls UnFreeze one second later
 * through Invoke.
 */
using UnityEngine;

public class FreezeAtStart : MonoBehaviour {
    void Awake()
    {
        gameObject.GetComponent<UnityStandardAssets.Characters.FirstPerson.RigidbodyFirstPersonController>().Freeze();
        Invoke("StopFreeze", 1);
    }

    void StopFreeze()
    {
        gameObject.GetComponent<UnityStandardAssets.Characters.FirstPerson.RigidbodyFirstPersonController>().UnFreeze();
    }

}
