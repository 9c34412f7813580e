/*
 * Static coin helpers: each changes the saved coin total in GameData_Saver, then refreshes the HUD
 * through the Canvas_Director found on the MainCanvas-tagged object in Start. MinusGaika does not
 * check the balance; callers do.
 */
using UnityEngine;

//Этот скрипт хранит в себе количество монет

public class PlayerStats : MonoBehaviour
{
    private static Canvas_Director CanvasDirector;


    public static void AddGaika()
    {
        GameData_Saver.Coins_Amount_Local++;
        CanvasDirector.AddGaikaCanvas();
    }
    public static void MinusGaika(int MinusAmount)
    {
        GameData_Saver.Coins_Amount_Local-= MinusAmount;
        CanvasDirector.AddGaikaCanvas();
    }
    public static void ShowGaikaDeny()
    {
        CanvasDirector.ShowGaikaDeny();
    }

    void Start()
	{
		
        CanvasDirector = GameObject.FindGameObjectWithTag("MainCanvas").GetComponent<Canvas_Director>();
		
    }
    // Update is called once per frame
    void Update()
	{
		
	}
	
}
