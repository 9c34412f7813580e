/*
 * Receives Unity's particle collision callbacks but takes no action.
 */
using UnityEngine;

public class Umbrella_Shield : MonoBehaviour
{
    private void OnParticleCollision(GameObject other)
    {
    }
}
