/*
 * Grows a pooled wave's scale by 0.5 per axis each tick while draining AwarePower from 100, then
 * disables itself so Object_Pool can reuse it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class SoundWave : MonoBehaviour
{
    public WaveType CurrentType;
    float MaxSize;
    SphereCollider Collider;
    public float AwarePower;

    float TimeTick = 0.01f;
    private float ScaleTick=0.5f;
    private float PowerTick = 0.5f;

    private void Awake()
    {
        Collider = GetComponent<SphereCollider>();
    }
    /// <summary>
    /// Sets the drain rate: Low (2) lasts 50 ticks and reaches scale 25, Middle (1) lasts 100 ticks
    /// and reaches 50, and High (0.5) lasts 200 ticks and reaches 100. Any other type keeps the
    /// previous value.
    /// </summary>
    public void DetermineMaxColliderSize()
    {
        if (CurrentType == WaveType.Low)
        {
            PowerTick = 2f;
        }
        if (CurrentType == WaveType.Middle)
        {
            PowerTick = 1f;
        }
        if (CurrentType == WaveType.High)
        {
            PowerTick = 0.5f;
        }
    }
    public void LaunchWave(Vector3 Position)
    {
        transform.position = Position;
        transform.localScale = Vector3.zero;
        StartCoroutine(Launch());
    }
    IEnumerator Launch()
    {
        AwarePower = 100;
        while (AwarePower > 0)
        {
            yield return new WaitForSeconds(TimeTick);
            AwarePower -= PowerTick;
            transform.localScale += new Vector3(ScaleTick, ScaleTick, ScaleTick);
        }
        Diactivate();
    }
    /// <summary>
    /// Zeroing the scale and disabling the object marks it as free for the pool.
    /// </summary>
    void Diactivate()
    {
        transform.localScale = Vector3.zero;
        gameObject.SetActive(false);
    }
    void Update()
    {
        
    }
}
