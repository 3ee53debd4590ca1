/*
 * Forwards a scene name to GameManager.loadScene, which wipes the run when the scene changes;
 * exceptions are only logged.
 */
using UnityEngine;

public class ButtonEvents : MonoBehaviour
{
    
    public ButtonEvents()
    {

    }

    public void loadLevel(string nameScene)
    {
        try
        {
            GameManager.Instance.loadScene(nameScene);
        } catch
        {
            Debug.Log("s xuinei");
        }
    }
}
