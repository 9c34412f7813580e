/*
 * Exposes the camera's Animator through static calls that set its Glitch and Run bools, and also
 * sets cursor visibility. Awake stores the Animator in a static field, so the object that woke
 * last is the one these calls drive.
 */
using UnityEngine;

public class Camera_Follow : MonoBehaviour
{
    private static Animator CameraAnimator;

    void Awake()
    {
        CameraAnimator = GetComponent<Animator>();
    }

    public static void Glitch()
    {
        CameraAnimator.SetBool("Glitch", true);
    }
    public static void NoGlitch()
    {
        CameraAnimator.SetBool("Glitch", false);
    }
    public static void RunCamera()
    {
        CameraAnimator.SetBool("Run", true);
    }
    public static void StopRunCamera()
    {
        CameraAnimator.SetBool("Run", false);
    }
    public static void ShowCursor()
    {
        Cursor.visible = true;
    }
    public static void CloseCursor()
    {
        Cursor.visible = false;
    }
}
