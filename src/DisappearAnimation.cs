/*
 * Optionally scales the object up, then destroys it or hides it for respawningTime before showing
 * it again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DisappearAnimation : MonoBehaviour
{
	public int animationStyle;
	public bool respawning;
	public float respawningTime;
	public bool destroy;

	private bool busy;

	public void Start()
	{
		busy = false;
	}

	public IEnumerator playDisappearAnimation(float speed)
	{
		// While one run is in progress, further calls return at once.
		if (busy) yield break;
		busy = true;

		if (animationStyle == 1)
		{
			float scaleX = transform.localScale.x;
			float scaleY = transform.localScale.y;
			float scaleZ = transform.localScale.z;
			// i falls from 1 toward 0 by speed times deltaTime per step, and each axis becomes the
			// original size divided by i. At i = 0.5 the object is twice its starting size.
			for (float i = 1; i > 0; i -= (speed)*Time.deltaTime)
			{
				Vector3 scale = transform.localScale;
				scale.x = scaleX / i;
				scale.y = scaleY / i;
				scale.z = scaleZ / i;
				transform.localScale = scale;
				yield return new WaitForSeconds(0.0001f);
			}
		}

		// With both respawning and destroy false, the object stays at its grown scale.
		if (!respawning && destroy)
			Destroy(gameObject);
		else if (respawning)
		{
			gameObject.SetActive(false);
			yield return new WaitForSeconds(respawningTime);
			gameObject.SetActive(true);
		}

		busy = false;
	}
}
