using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour
{
	/*
		Attach this script as a component of an empty game object to create a simple scene loader mechanism.
		This loader will display "Loading" on the screen whilst the next scene is loaded asynchronously.
	*/

	bool loadScene = false;
	// The build index of the scene you want to switch to next.
	[SerializeField]
	int scene;

	// The UI Text object that you want to display when the next scene is loading.
	[SerializeField]
	Text loadingText;

	/// <summary>
	/// Loading starts on the first frame; the flag prevents a second load coroutine.
	/// </summary>
	private void Update()
	{
		// Once we make it true, switch to the new scene.
		if (loadScene == false)
		{
			loadScene = true;
			loadingText.text = "LOADING...";
			StartCoroutine(LoadNewScene());
		}

		// Pulsate the alpha of the text between 0.0f and 0.5f if we have started loading the new scene.
		if (loadScene == true)
		{
			// PingPong with length 0.5 moves alpha 0 to 0.5 to 0 once per second.
			loadingText.color = new Color(loadingText.color.r, loadingText.color.g, loadingText.color.b, Mathf.PingPong(Time.time, 0.5f));
		}
	}

	System.Collections.IEnumerator LoadNewScene()
	{

		// This starts loading the new scene asynchronously.
		AsyncOperation async = SceneManager.LoadSceneAsync(scene);

		// Wait until the new scene has finished loading.
		while (!async.isDone)
		{
			// Only waits; the scene switch happens on its own when the load finishes.
			yield return null;
		}
	}
}
