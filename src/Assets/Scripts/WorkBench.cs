/*
 * A workbench that moves the player into a bench view: the player is frozen at a fixed spot, a
 * Cinemachine virtual camera takes over and UI navigation gets a selected button. ActivateObject
 * enters through UseBench; Escape or the Stealth button, while in the bench, leaves through
 * ExitBench, which restores input, the UI camera and Activated so the bench can be used again.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WorkBench : Activatable_Object
{
    public CinemachineVirtualCamera V_Cam;
    public Transform PlayerPosition;
    GameObject Player;
    bool InBench;
    EventSystem EventSys;  
    [Header("For Event Sys")]
    public GameObject Button;

    // Start is called before the first frame update
    void Start()
    {

    }
    public override void ActivateObject()
    {
        base.ActivateObject();
        UseBench();
    }
    public void UseBench()
    {
        if (Input_Determinant.CheckJoystick())
        {

        }
        else
        {
            // The cursor is shown only for mouse and keyboard; a joystick navigates through the
            // selected button.
            Camera_Follow.ShowCursor();
        }
        Main_Menu.instance.InBench = true;
        InBench = true;
        // EventSystem and Player are looked up by tag on first use and then reused.
        if (EventSys == null)
        {
            EventSys = GameObject.FindGameObjectWithTag("EventSystem").GetComponent<EventSystem>();
        }
        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }
        Player.GetComponent<Player_Movement>().DisableInput();
        Player.transform.position = PlayerPosition.position;
        Player.transform.rotation = PlayerPosition.rotation;
        GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>().enabled = true;
        // Cinemachine shows the highest-priority virtual camera, so 11 must outrank the normal
        // gameplay camera; ExitBench drops it back to 0.
        V_Cam.Priority = 11;
        StartCoroutine(WaitForFrame());
        
    }
    public void ExitBench()
    {
        Main_Menu.instance.InBench = false;
        Player_Movement.UserInput = true;
        GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>().enabled = false;
        V_Cam.Priority = 0;
        InBench = false;
        Activated = false;
    }
    IEnumerator WaitForFrame()
    {
        // Waits one frame before selecting the bench button for UI navigation.
        yield return null;
        EventSys.SetSelectedGameObject(Button.gameObject);
        Button.GetComponent<Button>().Select();
    }
    // Update is called once per frame
    void Update()
    {
        base.Update();
        if ((Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Stealth")) && InBench == true)
        {
            ExitBench();
        }
    }
}
