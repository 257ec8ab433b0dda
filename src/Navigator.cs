/*
 * Wanders a NavMeshAgent between random objects tagged Waypoint, never picking the same one twice
 * in a row. It retargets when the agent gets within 0.5 units or passes through any waypoint
 * trigger.
 */
using UnityEngine;
using UnityEngine.AI;

public class Navigator : MonoBehaviour
{

    GameObject[] waypoints;

    NavMeshAgent Agent;

    int PreviousWaypoint;
    int CurrentWaypoint;


    void Start()
    {
        waypoints = GameObject.FindGameObjectsWithTag("Waypoint");
        Agent = gameObject.GetComponent<NavMeshAgent>();

        // -1 matches no index, so the first pick is accepted immediately.
        PreviousWaypoint = -1;

        SetNewTarget();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Waypoint")
        {
            Debug.Log(gameObject.name + "passed through waypoint" + PreviousWaypoint);
            SetNewTarget();
        }
    }

    void Update()
    {
        // remainingDistance is only meaningful once the path is computed, so a pending path must
        // not cause a retarget.
        if(!Agent.pathPending)
        {
            if(Agent.remainingDistance < 0.5f)
            {
                SetNewTarget();
            }
        }
    }

    public void SetNewTarget()
    {
        CurrentWaypoint = Random.Range(0, waypoints.Length);
        while(CurrentWaypoint == PreviousWaypoint)
        {
            CurrentWaypoint = Random.Range(0, waypoints.Length);
        }

        Agent.SetDestination(waypoints[CurrentWaypoint].GetComponent<Transform>().position);
        PreviousWaypoint = CurrentWaypoint;
    }

}
