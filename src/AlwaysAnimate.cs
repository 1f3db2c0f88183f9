/*
 * Sets the wrap mode of the named clip on the attached Animation, then starts playback once.
 */
using UnityEngine;

[System.Serializable]
public class AlwaysAnimate : MonoBehaviour
{
	public string animationName;
	public int animationMode;
	public float modifierSpeed;

	public AlwaysAnimate ()
	{
		modifierSpeed = 1;
	}

	public void Start()
	{
		// Mode 1 loops and mode 2 ping-pongs. Any other value leaves the clip's wrap mode
		// unchanged.
		switch (animationMode)
		{
		case 1:
			animation [animationName].wrapMode = WrapMode.Loop;
			break;
		case 2:
			animation [animationName].wrapMode = WrapMode.PingPong;
			break;
		}

		animation.Play();
	}
	
	public void Update()
	{
	}
}
