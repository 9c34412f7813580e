/*
 * Enemy state machine built on the AI patrol. Setting CurrentAIstate runs DetermineAction, which
 * sets the animator flags for that state and, for CHASE, starts a repeating hunt. AwarenessLevel
 * is clamped to 0–100. Sound waves raise it, and LostAwareness lowers it by 2 each second and maps
 * the level back to a state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Flust : AI
{
      [SerializeField]
     AI_State CurState;

     /// <summary>
     /// Every assignment runs DetermineAction, even when the value is unchanged.
     /// </summary>
     public AI_State CurrentAIstate
     {
        get
        {
            return CurState;
        }

        set
        {
            CurState = value;
            DetermineAction();
        }
     }

     Animator ThisAnim;

     public float TimeOfAwarenes;

     Coroutine HuntCora;
     Coroutine BeforeSleepCora;

     Transform TargetToChase;

     [SerializeField]
     float Awareness;

     public GameObject DeathMark;

     /// <summary>
     /// Clamped on set: adding 30 at 90 stores 100.
     /// </summary>
     public float AwarenessLevel
     {
        get
        {
            return Awareness;
        }

        set
        {
            Awareness = value;

            if(Awareness > 100)
            {
                Awareness = 100;
            }

            if(Awareness < 0)
            {
                Awareness = 0;
            }
            
        }
     }

     public void SetTarget(Transform Target)
     {
         TargetToChase = Target;
     }
     
     void Start()
     {
         ThisAnim = GetComponent<Animator>();
         // Applies the state set in the inspector only after ThisAnim is fetched, because the
         // state actions use it.
         DetermineAction();

         StartCoroutine(LostAwareness());


     }

     public void KillingAnimation(Transform Player)
     {
         transform.LookAt(Player);
        ThisAnim.SetBool("StartKill", true);

     }

     void StopTime()
     {
         Time.timeScale = 0.4f;
     }

     IEnumerator LostAwareness()
     {
         while(true)
         {
            yield return new WaitForSeconds(1f);

            AwarenessLevel -= 2;
            // The state is reassigned every second, so its action reruns every second too.
            DetermineCurrentState();
         }
     }

     /// <summary>
     /// Above 50 gives CHASE at speed 12.5, above 20 gives AWARE at 6.5, and otherwise SLEEP,
     /// unless the state is PATROL. Example: a level of 52 ticks to 50 and falls to AWARE.
     /// </summary>
     public void DetermineCurrentState()
     {
        if(AwarenessLevel > 50)
        {
            CurrentAIstate = AI_State.CHASE;
            Agent.speed = 12.5f;
        }

        else if(AwarenessLevel > 20)
        {
            CurrentAIstate = AI_State.AWARE;
            Agent.speed = 6.5f;
        }

        else if(CurrentAIstate != AI_State.PATROL) 
        {
            CurrentAIstate = AI_State.SLEEP;

        }
     }

    public void DetermineAction()
    {
        switch (CurrentAIstate)
        {
            case AI_State.SLEEP :
            Sleep();
            break;

            case AI_State.AWARE :
            SetAware();
            break;

            case AI_State.CHASE :
            StartHunt();
            break;

            case AI_State.PATROL :
            Patrolling();
            break;

        }
    }

    public void Patrolling()
    {
        ThisAnim.SetBool("Awared", true);
        ThisAnim.SetBool("Walk", true);
        GoToNextPoint();
    }

    public void Sleep()
    {
        ThisAnim.SetBool("Awared", false);
    }

    public void SetAware()
    {
        ThisAnim.SetBool("Walk", false);
        ThisAnim.SetBool("Awared", true);
    }

    /// <summary>
    /// Stops the current hunt chain, halts the agent and runs Sleep after TimeOfAwarenes.
    /// </summary>
    public void EndHunt()
    {
        ThisAnim.SetBool("Walk", false);
        StopCoroutine(HuntCora);
        BeforeSleepCora = StartCoroutine(WaitBeforeSleep());
        Agent.isStopped = true;
    }

    IEnumerator WaitBeforeSleep()
    {
        yield return new WaitForSeconds(TimeOfAwarenes);
        Sleep();
    }

    public void StartHunt()
    {
        ThisAnim.SetBool("Awared", true);
        ThisAnim.SetBool("Walk", true);
        HuntCora = StartCoroutine(Hunting());
    }

    /// <summary>
    /// Every 0.7 s it retargets the agent at TargetToChase and chains itself while the state is
    /// CHASE. HuntCora holds the latest link.
    /// </summary>
    IEnumerator Hunting()
    {
        yield return new WaitForSeconds(0.7f);

        Agent.SetDestination(TargetToChase.position);

        if(CurrentAIstate == AI_State.CHASE)
        {
            HuntCora = StartCoroutine(Hunting());
        }
    }

    void OnTriggerEnter(Collider other) 
     {
        if(other.CompareTag("SoundWave"))
        {
            // Objects named Spike, or Spike (1) to Spike (4), ignore sound waves.
            if(transform.name != "Spike" && transform.name != "Spike (1)" && transform.name != "Spike (2)" && transform.name != "Spike (3)" && transform.name != "Spike (4)")
            {
                TargetToChase = other.transform;

                float Divide = 1;

                // Low waves count a fifth of AwarePower, Middle waves half, and others in full.
                // AwarePower 40 on a Middle wave adds 20.
                switch (other.GetComponent<SoundWave>().CurrentType)
                {
                    case WaveType.Low :
                    Divide = 5;
                    break;

                    case WaveType.Middle :
                    Divide = 2f;
                    break;
                } 
                AwarenessLevel += other.GetComponent<SoundWave>().AwarePower / Divide;

            }


        }
     }








}
