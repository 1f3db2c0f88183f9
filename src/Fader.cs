using UnityEngine;
using System.Collections;

[System.Serializable]
public class Fader : MonoBehaviour
{
	public bool isCleared;

	private bool busy;
	
	public void Awake()
	{
		// Covers the whole screen in black before the first frame, so the scene starts hidden.
		guiTexture.pixelInset = new Rect(0,0,Screen.width,Screen.height);
		guiTexture.color = Color.black;
	}
	
	public void Start() 
	{
		isCleared = false;

		busy = false;
		StartCoroutine(fadeIn());
		}

	public IEnumerator fadeIn()
	{
		if (busy) {
						yield break;
				}
				busy = true;
		// One step a frame, so the fade is seen and a paused game waits in it; it stops at 0.05
		// alpha, not zero.
		while (guiTexture.color.a > 0.05f) {
			guiTexture.color = Color.Lerp(guiTexture.color, Color.clear, 1.5f * Time.deltaTime);
			yield return null;
		}
		busy = false;
		isCleared = true;
		}

	public IEnumerator fadeOut()
	{
		if (busy) {
						yield break;
				}
				busy = true;	
				while (guiTexture.color.a < 0.95f) {
			guiTexture.color = Color.Lerp(guiTexture.color, Color.black, 1.5f * Time.deltaTime);
			yield return null;
		}
		busy = false;
		isCleared = false;
	}

	public void Update() 
	{
	}
}
