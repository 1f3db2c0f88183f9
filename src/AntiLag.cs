/*
 * Turns its own GameObject on or off when these methods are called.
 */
using UnityEngine;

[System.Serializable]
public class AntiLag : MonoBehaviour
{
	public void IsVisible ()
	{
		gameObject.SetActive(true);
	}
	
	public void isInvisible ()
	{
		gameObject.SetActive(false);
	}
}
