/*
 * Waits 0.1 seconds after Start, then loads the scene that comes after the active scene in the
 * build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitSceneEntryPoint : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(LoadNextScene());
    }

    System.Collections.IEnumerator LoadNextScene()
    {
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
