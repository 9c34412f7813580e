/*
 * Keeps a fixed set of 50 inactive SoundWave objects under this transform and reuses the first
 * inactive one each time a wave is launched.
 */
using System.Collections.Generic;
using UnityEngine;

public class Object_Pool : MonoBehaviour
{
    public GameObject SoundWavePrefab;
    private List<GameObject> Waves = new List<GameObject>();
    private int AmountOfSoundWaves = 50;
    private void Awake()
    {
        InstantiateObject(SoundWavePrefab, Waves, AmountOfSoundWaves);
    }
    public void InstantiateObject(GameObject Obj, List<GameObject> list, int MaxAmount)
    {
        for (int i = 0; i < MaxAmount; i++)
        {
            GameObject PooledObject = Instantiate(Obj, transform.position, Obj.transform.rotation);
            PooledObject.transform.SetParent(transform);
            PooledObject.SetActive(false);
            list.Add(PooledObject);
        }
    }

    /// <summary>
    /// If every pooled wave is active, the request is dropped and no new object is created.
    /// </summary>
    public void LaunchSoundWave(WaveType Type,Vector3 Position)
    {
        for (int i = 0; i < Waves.Count; i++)
        {
            if (!Waves[i].activeInHierarchy)
            {
                Waves[i].transform.localScale = Vector3.zero;
                // The object is activated before LaunchWave because Unity cannot start a coroutine
                // on an inactive GameObject. The type is set before DetermineMaxColliderSize,
                // which reads it.
                Waves[i].SetActive(true);
                Waves[i].GetComponent<SoundWave>().CurrentType = Type;
                Waves[i].GetComponent<SoundWave>().DetermineMaxColliderSize();
                Waves[i].GetComponent<SoundWave>().LaunchWave(Position);
                break;
            }
        }

    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
