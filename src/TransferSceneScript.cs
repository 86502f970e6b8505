/*
 * Loads a scene by name when one of its public methods is called: the test scene to start, the end
 * scene to finish.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TransferSceneScript : MonoBehaviour
{
    public void StartGame()
    {
        Application.LoadLevel("TestScene");
        Debug.Log("Blackberries");
    }

    public void EndScene()
    {
        Application.LoadLevel("EndScene");
    }
}
