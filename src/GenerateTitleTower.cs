/*
 * Stacks 30 copies of the scene object PathPrefab5, each 3.2 units above the last and turned a
 * further 90 degrees. The first copy sits at height 23.2.
 */
using UnityEngine;

[System.Serializable]
public class GenerateTitleTower : MonoBehaviour
{

	public GenerateTitleTower ()
	{
	}
	
	public void Start ()
	{
		
		GameObject path1 = GameObject.Find("PathPrefab5");
		
		float currentHeight = 20; 
		int currentRotation = 0;
		
		for (int z = 0; z < 30; z++)
		{
			currentHeight += 3.2f;
			currentRotation += 360/4;
			Instantiate(path1, new Vector3(0, currentHeight, 0), Quaternion.Euler(-90, currentRotation, 0));
		}
		
	}
	
	public void Update ()
	{
	}
}
