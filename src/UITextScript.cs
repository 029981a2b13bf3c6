/*
 * Shows text on the object named UIText for three seconds after each setText call and then clears
 * it; a new call restarts the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextScript : MonoBehaviour
{
	float timer = 0f;
	Text uiText;

	public void setText(string text)
	{
		if (uiText != null)
		{
			uiText.text = text;
			resetTimer();
		}
	}

	void resetTimer()
	{
		timer = 3f;
	}

	void Start ()
	{
		uiText = GameObject.Find("UIText").GetComponent<Text>();
	}
	
	void Update ()
	{
		if (timer > 0f)
		{
			timer -= Time.deltaTime;
			Debug.Log(timer);
		}
		else if(uiText.text != string.Empty)
		{
			uiText.text = string.Empty;
		}
	}
}
