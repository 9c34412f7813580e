/*
 * Reports a joystick as connected when any name in Unity's joystick list is non-empty; an empty
 * list, or one with only empty names, gives false.
 */
using UnityEngine;

public class Input_Determinant
{
    public static bool CheckJoystick()
    {
        foreach (string Name in Input.GetJoystickNames())
        {
            if (Name != string.Empty)
            {
                return true;
            }
        }
        return false;
    }
}
