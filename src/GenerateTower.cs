/*
 * At start, builds a tower from three scene objects found by name. It first places 25 wall
 * sections 40 units apart vertically, then runs 50 rounds of flat and rising path pieces winding
 * around the tower. Each piece turns 90 degrees from the previous one, wrapping at 360.
 */
using UnityEngine;

[System.Serializable]
public class GenerateTower : MonoBehaviour
{
	private int currentHeight;
	private int currentRotation;
	private GameObject flat;
	private GameObject up;
	private GameObject wall;
	
	public GenerateTower ()
	{
	}
	
	public void Start ()
	{
		this.currentHeight = 20;
		this.currentRotation = 180;
		this.flat = GameObject.Find("PathPrefab1");
		this.up = GameObject.Find("PathPrefab2");
		this.wall = GameObject.Find("Tower prefab4");
		
		for (int i = 0; i < 25; i++)
		{
			Instantiate(this.wall, new Vector3(0, 40 * i, 0), Quaternion.Euler(270, 0, 0));
		}
		
		for (int i = 0; i < 50; i++)
		{
			// Random.Range with ints excludes the maximum, so each round places 0 to 2 flat
			// pieces, and round 0 places none. Flat pieces are rotated a further 180 degrees.
			for (int q = Random.Range(0, 3); q > 0; q--)
			{
				if (i == 0)
				{
					break;
				}
				this.currentRotation += 90;
				if (this.currentRotation == 360)
					this.currentRotation = 0;
				Instantiate(this.flat, new Vector3(0, this.currentHeight, 0), Quaternion.Euler(270, this.currentRotation + 180, 0));
			}
			// Each round places 1 to 4 rising pieces. Height increases by 4 after each one, so a
			// round climbs 4 to 16 units.
			for (int q = Random.Range(1, 5); q > 0; q--)
			{
				this.currentRotation += 90;
				if (this.currentRotation == 360)
					this.currentRotation = 0;
				Instantiate(this.up, new Vector3(0, this.currentHeight, 0), Quaternion.Euler(270, this.currentRotation, 0));
				this.currentHeight += 4;
			}
		}
	}
	
	public void Update ()
	{
	}
}
