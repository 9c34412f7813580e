/*
 * On each enable, plays the slime sound, sets a random animation speed from 0.5 to 1 and restarts
 * the animator.
 */
using UnityEngine;

public class Flegm : MonoBehaviour
{
    Animator ThisAnim;
    public AudioFX SlimeSound;

    private void OnEnable()
    {
        if (ThisAnim == null)
        {
            ThisAnim = GetComponent<Animator>();
        }  
        SlimeSound.Play(GetComponent<AudioSource>());
        ThisAnim.speed = Random.Range(0.5f, 1f);
        ThisAnim.Rebind();
    }
}
