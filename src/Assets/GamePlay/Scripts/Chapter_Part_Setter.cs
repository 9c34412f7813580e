/*
 * When enabled, shows the saved part number and hides itself after three seconds, or, with Chapter
 * set, shows the chapter number and stays.
 */
using UnityEngine;

public class Chapter_Part_Setter : MonoBehaviour {
    public bool Chapter;
    void OnEnable() {
        if (Chapter == false) {
            GetComponent<UnityEngine.UI.Text>().text = "P A R T  " + GameData_Saver.Chapter_Part_Local;
            Invoke("DiactivateText", 3f);
        }
        else {
            GetComponent<UnityEngine.UI.Text>().text = "C H A P T E R  " + GameData_Saver.Chapter_Local;
        }
    }

    void DiactivateText() {
        gameObject.SetActive(false);
    }
}
