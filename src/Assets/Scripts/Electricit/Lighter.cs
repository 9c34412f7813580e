using UnityEngine;

public class Lighter : CommonObject
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
