/*
 * Patrols a NavMeshAgent around waypoints taken from the children of PathContainer, in hierarchy
 * order. Update notices arrival and sets Stop so each arrival is handled once.
 * DecideToMakePauseOrNot then moves on at once or after PauseTime, and GoToNextPoint clears Stop
 * again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class AI : MonoBehaviour
{
    public Transform PathContainer;
    public float PauseTime;

    protected NavMeshAgent Agent;
    int PathIterator;
    Flust FlustAI;

    List<Transform> WayPoints = new List<Transform>();

    protected bool Stop;

    void Awake()
    {
        if(PathContainer != null)
        {
            foreach (Transform item in PathContainer)
            {
                 WayPoints.Add(item);
            }
        }
       
        Agent = GetComponent<NavMeshAgent>();
        if(this is Flust)
        {
            FlustAI = GetComponent<Flust>();
        }      
    }

    public void DecideToMakePauseOrNot()
    {
        // Integer arguments pick the int overload, which returns 0 to 99, so only 51 to 99 (49
        // values in 100) take the delayed branch.
        float Prob = UnityEngine.Random.Range(0,100);

        if(Prob > 50)
        {
            Invoke("GoToNextPoint", PauseTime);
        }

        else
        {
            GoToNextPoint();
        }
    }

    public void GoToNextPoint()
    {
        if(WayPoints.Count == 0) return;

        Agent.destination = WayPoints[PathIterator].position;
        // Wraps the index: with three waypoints the order is 0, 1, 2, 0.
        PathIterator = (PathIterator + 1) % WayPoints.Count;
        Stop = false;
    }

    protected void Update()
    {
        if(!Stop && Agent.remainingDistance < 0.1f)
        {
            Stop = true;
            DecideToMakePauseOrNot();
        }

       
    }
}
