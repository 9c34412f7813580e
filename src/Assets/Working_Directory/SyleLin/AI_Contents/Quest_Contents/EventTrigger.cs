using UnityEngine;

/// <summary>
/// Base for player-proximity events. ActivateEvent runs when the player is inside and Activated is
/// false, and leaving calls DeactivateEvent if Activated is set. Subclasses decide whether to set
/// Activated.
/// </summary>
public class EventTrigger : MonoBehaviour
{
    bool Nearby;
    protected Transform PlayerNearby;

    protected bool Activated;

    void OnTriggerStay(Collider other) 
    {
        // Nearby keeps the event from firing on every physics step while the player stays inside.
        if(!Nearby && other.CompareTag("Player") && !Activated)
        {
            Nearby = true;
            PlayerNearby = other.transform;

            ActivateEvent();

            
        }
    }

    void OnTriggerExit(Collider other) 
    {
        if(Nearby && other.CompareTag("Player"))
        {
            Nearby = false;
        }

        if(other.CompareTag("Player") && Activated)
        {
            DeactivateEvent();
        }
    }

    protected virtual void ActivateEvent()
    {

    }

    protected virtual void DeactivateEvent()
    {
        
    }
}
