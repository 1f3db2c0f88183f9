/*
 * Sets the attached Animation's wrap mode to ping-pong at start; nothing here plays it.
 */
using UnityEngine;

[System.Serializable]
public class DoorAnimation : MonoBehaviour
{
	public void Start()
	{
		animation.wrapMode = WrapMode.PingPong;
	}
	
	public void Update()
	{
	}
}
