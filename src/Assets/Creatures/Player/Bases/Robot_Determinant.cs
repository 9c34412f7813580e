using UnityEngine;

public class Robot_Determinant : MonoBehaviour {
    [Header("Particles")] public GameObject DeathParticle;
	
	public void Death () {
	    Instantiate(DeathParticle, transform.position, DeathParticle.transform.rotation);
	}

    // Update is called once per frame
    void Update () {
	
	}
}
