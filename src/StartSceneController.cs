/*
 * Loads the scene named "gameplay" when the play button handler runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartSceneController : MonoBehaviour 
{
	public void OnPlayButtonPressed()
    {
		SceneManager.LoadScene("gameplay");
    }
	
	void Start () 
	{
	}
}
