/*
 * Restarts the current level by loading the active scene again asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_Loader : MonoBehaviour
{
    public void StartLoad()
    {
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
    }
}
