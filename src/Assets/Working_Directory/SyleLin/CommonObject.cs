/*
 * Carriable item. With empty hands, activating it freezes its physics, hides its flare and
 * colliders, hands it to the player through PlaceObject, and runs its animator after 0.8 s;
 * otherwise the player plays a deny animation. Picked and Placed set its pose when held or set in
 * a spot. Lose drops it back into the world with physics and colliders restored.
 */
using UnityEngine;

public class CommonObject : Activatable_Object
{
    public string ID;

    public Vector3 Offset;

    public Vector3 RotationOffset;

    public AudioFX PlacedSound;

    public bool PlacedInSpot;

    public override void ActivateObject()
    {
        // Needs a player nearby with empty hands. A null PlayerNearby skips both branches.
        if(PlayerNearby != null && PlayerNearby.GetComponent<Player_Movement>().AreHandsEmpty())
        {
            base.ActivateObject();
            GetComponent<Rigidbody>().isKinematic = true;
            GetComponentInChildren<LensFlare>().enabled = false;
            GetComponent<SphereCollider>().enabled = false;
            GetComponent<BoxCollider>().enabled = false;

            if(PlayerNearby != null)
            {
                PlayerNearby.GetComponent<Player_Movement>().PlaceObject(transform);
            }
            
            // Called by name, so renaming ActivateObjAnimator breaks this delayed call.
            Invoke("ActivateObjAnimator", 0.8f);
            ActivateAdvancedObj();

        }  

        else if(PlayerNearby != null)
        {
            PlayerNearby.GetComponent<Player_Movement>().DenyAnimation();
        }

    }

    public void Picked()
    {
        print("PICKED");

        // The hands tip shows only in chapter 1, part 1.
        if(GameData_Saver.Chapter_Local == 1 && GameData_Saver.Chapter_Part_Local == 1)
        {
            Canvas_Director.instance.ShowHandsTip();
        }
        

        // The pose is relative to the new parent.
        transform.localPosition = Offset;
        transform.localEulerAngles = RotationOffset;
    } 

    public void Placed()
    {
        PlacedInSpot = true;

        if(PlacedSound != null)
        {
            PlacedSound.Play(GetComponent<AudioSource>());
        }
        

        // With PlayerNearby cleared, ActivateObject takes neither branch until a player is set
        // again.
        PlayerNearby = null;

        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;

        GetComponent<SphereCollider>().enabled = false;
        GetComponentInChildren<LensFlare>().enabled = false;
        // Only the box collider stays on while it sits in the spot.
        GetComponent<BoxCollider>().enabled = true;

        GetComponent<Rigidbody>().isKinematic = true;
    }

    public void Lose()
    {
        // Unparents it and resets Nearby and Activated, so the activation flags start over.
        transform.SetParent(null);
        PlacedInSpot = false;

        Nearby = false;
        Activated = false;
        
        GetComponent<SphereCollider>().enabled = true;
        GetComponent<BoxCollider>().enabled = true;
        GetComponentInChildren<LensFlare>().enabled = true;
        GetComponent<Rigidbody>().isKinematic = false;

        if(GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().SetBool("Activate", false);
        }
    }

    public virtual void ActivateAdvancedObj()
    {
        
    }

    public void ActivateObjAnimator()
    {
        if(GetComponent<Animator>() != null)
        {
            if(GetComponent<AudioSource>() != null)
            {
                GetComponent<AudioSource>().Play();
            }
            
            GetComponent<Animator>().SetBool("Activate", true);
        }
    }
}
