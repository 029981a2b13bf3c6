using UnityEngine;
using UnityEngine.UI;
using NormeTia;

public class MainMenuScript : MonoBehaviour {
	// Unity message text box, top-center
	public Text intro;
	public Text reticle;
	public PlayerControl playerControl;

	public Image credits;
	private bool gameHasStarted = false;

	public bool getHasGameStarted() {
		return gameHasStarted;
	}

	// Use this for initialization
	void Start () {
		// Player input stays off until the intro is clicked through.
		playerControl.setControlEnabled(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(false == gameHasStarted) {
			if(Input.GetMouseButtonDown(0)) {
				// The first click hides credits; only a later click, with credits gone, starts the
				// game.
				if(false == credits.enabled) {
					// Once the credits are gone, hide the intro text and start the game.
					intro.enabled = false;
					
					playerControl.setControlEnabled(true);
					gameHasStarted = true;
				}
 				credits.enabled = false;
 				// Runs on every click before the game starts, so the player is reset each time.
 				playerControl.assumeInitialPosition();
 			}
 		}
	}
}
