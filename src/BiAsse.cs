/*
 * While the left or right arrow key is held, rotates the object about its local up axis.
 */
using UnityEngine;

[System.Serializable]
public class BiAsse : MonoBehaviour
{
	public float turnSpeed;
	public float moveSpeed;

	public BiAsse ()
	{
		turnSpeed = 10.0f;
		moveSpeed = 50.0f;
	}

	public void Start()
	{
	}
	
	public void Update()
	{
		if (Input.GetKey(KeyCode.LeftArrow))
			transform.Rotate(Vector3.up, -turnSpeed * Time.deltaTime);
		if (Input.GetKey(KeyCode.RightArrow))
			transform.Rotate(Vector3.up, turnSpeed * Time.deltaTime);
	}
}
