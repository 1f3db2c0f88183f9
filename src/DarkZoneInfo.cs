/*
 * Holds a zone's camera and colour settings plus an enabled flag. Other code can clear the flag,
 * and Update sets it back to true whenever GlobalLevelSettings.running is false.
 */
using UnityEngine;

[System.Serializable]
public class DarkZoneInfo : MonoBehaviour
{
		public Transform cameraPosition;
		public Color lightColor;
		public Color darkColor;
		private bool enable;

		public void Start ()
		{
				enable = true;
		}

		public void Update ()
	{
			if (GlobalLevelSettings.running == false && enable == false)
					enable = true;
	}

	public void setEnabled(bool b)
	{
		this.enable = b;
	}

	public bool isEnabled()
	{
		return this.enable;
	}
}
