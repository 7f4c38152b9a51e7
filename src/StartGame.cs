/*
 * Loads the game screen scene asynchronously, found by its SceneIndex value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
  public void Load()
  {
    SceneManager.LoadSceneAsync((int)SceneIndex.GameScreen);
  }
}
