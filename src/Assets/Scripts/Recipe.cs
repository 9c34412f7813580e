using UnityEngine;

public class Recipe : MonoBehaviour
{
    public string ID;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
