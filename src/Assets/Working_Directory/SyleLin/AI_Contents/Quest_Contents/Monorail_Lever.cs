/*
 * Lever that sets Activate on its own animator and on the Monorail animator when activated, and
 * clears both when deactivated. Only activation runs the base effect.
 */
using UnityEngine;

public class Monorail_Lever : Quest_Object
{
    [Header("Special for Lever")]
    public Animator Monorail;
    Animator ThisAnim;

    void Start()
    {
        base.Start();
        ThisAnim = GetComponent<Animator>();
    }

    protected override void ShowEffectOfActivation()
    {
        base.ShowEffectOfActivation();
        ThisAnim = GetComponent<Animator>();
        ThisAnim.SetBool("Activate", true);
        Monorail.SetBool("Activate", true);
    }

    protected override void ShowEffectOfDeActivation()
    {
        ThisAnim = GetComponent<Animator>();
        ThisAnim.SetBool("Activate", false);
        Monorail.SetBool("Activate", false);
    }
}
