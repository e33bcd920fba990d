/*
 * ResetScene reloads the current scene by its index, which restarts it.
 */
using UnityEngine;

public class SceneMenuController : MonoBehaviour {

	public SceneMenuController(){
	
	}
	public void ResetScene()
	{
		Application.LoadLevel(Application.loadedLevel);

	
	}
}
