/*
 * Reloads the Main scene from scratch when RestartScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart : MonoBehaviour
{
    public void RestartScene()
    {
        SceneManager.LoadScene("Main");
    }
}
