/*
 * Tracks the robot's flegm level, kept in the shared GameData_Saver.Robot_Flegm_Local counter, by
 * switching on one more object from ListOfFlegm per hit and applying effects to the parent
 * Player_Movement. Player_Movement calls AddFlegm on trigger and particle hits, a one-second
 * cooldown spaces the hits, and reaching 10 ends in a ragdoll. On load the saved count is shown
 * again, and DetermineRobot_Condition sets speed, a camera glitch and a repeating coroutine that
 * may drop a held item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Flegma_Controller : MonoBehaviour {
    private Player_Movement PlayerCode;
    private bool SuperGlitch;
    private bool HandsTremble;
    public List<GameObject> ListOfFlegm = new List<GameObject>();

    private bool CanAddFlegm = true;

	// Use this for initialization
	void Start () {
        PlayerCode = GetComponentInParent<Player_Movement>();
        // The restore runs 0.2 seconds after Start; ListOfFlegm needs at least as many entries as
        // the saved count, or indexing it fails.
        Invoke("AddFlegmOnLoad", 0.2f);
    }

    public void AddFlegm() {
        if (CanAddFlegm) {
            CanAddFlegm = false;
            if (GameData_Saver.Robot_Flegm_Local < 10) {
                foreach (var FlegmObject in ListOfFlegm) {
                    if (FlegmObject.activeInHierarchy == false) {
                        GameData_Saver.Robot_Flegm_Local++;
                        FlegmObject.gameObject.SetActive(true);
                        StartCoroutine(CanAddFlegmAgain());
                        DetermineRobot_Condition(); //define what effect the flegm do;
                        break;
                    }
                }
            }
            // Checked after the add, so the hit that takes the count from 9 to 10 triggers the
            // ragdoll at once.
            if (GameData_Saver.Robot_Flegm_Local == 10) {
                PlayerCode.GoRagdollNow();
            }
        }
    }

    IEnumerator CanAddFlegmAgain() {
        yield return new WaitForSeconds(1f);
        CanAddFlegm = true;
    }

    public void AddFlegmOnLoad() {
        for (int i = 0; i < GameData_Saver.Robot_Flegm_Local; i++) {
            ListOfFlegm[i].SetActive(true);
        }
        DetermineRobot_Condition();
    }

    public void DetermineRobot_Condition() {
        PlayerCode.EmptyHand(1,true);
        PlayerCode.EmptyHand(2,true);
        // Thresholds are checked in rising order so the last match wins: a count of 7 first sets
        // 6, then 5.2. Counts of 4 or less leave speed unchanged here.
        if (GameData_Saver.Robot_Flegm_Local>4) {
            PlayerCode.speed = 6f;
        }
        if (GameData_Saver.Robot_Flegm_Local > 6) {
            PlayerCode.speed = 5.2f;
        }
        if (GameData_Saver.Robot_Flegm_Local > 8) {
            SuperGlitch = true;
            Camera_Follow.Glitch();
            PlayerCode.speed = 4.8f;
        }
        // SuperGlitch is never cleared in this class, so once the count has passed 8 the short
        // glitch, the hazard message and the hand timer are skipped. HandsTremble keeps the hand
        // timer to one at a time.
        if (SuperGlitch == false && GameData_Saver.Robot_Flegm_Local != 0) {
            Canvas_Director.instance.ShowFlegmaHazard();
            Camera_Follow.Glitch();
            StartCoroutine(DiactivateGlitch());
            //if hands are loose, start counter
            if (HandsTremble == false) {
                StartCoroutine(EmptyHand());
            }
        }
    }

    IEnumerator EmptyHand() {
        HandsTremble = true;
        // At speed 6 the wait is 12 to 30 seconds. Random.Range(0, 2) and Random.Range(1, 3) are
        // integer ranges, giving a 1 in 2 chance to drop hand 1 or 2, with an umbrella kept.
        yield return new WaitForSeconds(Random.Range(PlayerCode.speed*2, PlayerCode.speed * 5));
        int Choice = Random.Range(0, 2);
        if (Choice == 0) {
            PlayerCode.EmptyHand(Random.Range(1, 3), true);
            Canvas_Director.instance.ShowFlegmaHands();
        }
        HandsTremble = false;
        if (GameData_Saver.Robot_Flegm_Local > 1) {
            StartCoroutine(EmptyHand());
        }

    }

    IEnumerator DiactivateGlitch() {
        yield return new WaitForSeconds(1f);
        Camera_Follow.NoGlitch();
    }

}
