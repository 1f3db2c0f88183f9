/*
 * Activates objectToEnable when a collider whose transform has the tag tagCollision enters this
 * trigger.
 */
using UnityEngine;

[System.Serializable]
public class EnableObjectOnTouch : MonoBehaviour
{
	public string tagCollision;
	public GameObject objectToEnable;

	public EnableObjectOnTouch ()
	{
	}

	public void OnTriggerEnter (Collider coll)
	{
		if (coll.transform.tag == tagCollision)
			objectToEnable.SetActive (true);
	}
}
