/*
 * Base for objects that deactivate themselves: Start waits Time seconds, then calls the subclass's
 * DiactivateNow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Diactivator : MonoBehaviour
{
    public float Time;
    protected void Start()
    {
        StartCoroutine(Diactivate());
    }
    IEnumerator Diactivate()
    {
        yield return new WaitForSeconds(Time);
        DiactivateNow();
    }
    public abstract void DiactivateNow();
}
