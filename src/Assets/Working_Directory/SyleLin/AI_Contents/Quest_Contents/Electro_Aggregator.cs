/*
 * Charge receiver. A collider tagged ElectroCharge marks it Charged, lights the Indicator, plays a
 * sound and sets the Enable animation; Door_Event reads Charged. A player touching it only gets
 * the tip shown.
 */
using UnityEngine;

public class Electro_Aggregator : MonoBehaviour
{

    public EventTrigger[] Objects_To_Activate;
    public Switcher_Event Indicator;

    public bool Charged;

    Animator ThisAnim;
    void Start()
    {
        ThisAnim = GetComponent<Animator>();    
    }

    void OnTriggerEnter(Collider other) 
    {
        if(other.CompareTag("ElectroCharge"))
        {
            Charged = true;

            ChargedAnimation();
        }

        else if(other.CompareTag("Player"))
        {
            print("Damn");
            Canvas_Director.instance.ShowFTip();
        }
    }

    void ChargedAnimation()
    {
        Indicator.ActivateObject();
        GetComponent<AudioSource>().Play();
        ThisAnim.SetBool("Enable", true);
    }
}
