/*
 * Builds terrain at Start by cloning the scene objects named Cube and Cube1 500 times each, 10
 * units apart along x from their positions. The Cube copies form a flat row. Each Cube1 column
 * randomly gets one copy at the base, one copy raised by 1.1, or two copies stacked at 0 and 1,
 * except that the first column always gets the base copy.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnTerrain : MonoBehaviour
{
    GameObject[] array;
    
    public virtual void Start()
    {
        int step = 10;
        GameObject cube = GameObject.Find("Cube");
        for (int i = 0; i < 500; i++)
        {
            // The template's localPosition is passed to Instantiate as a world position, so each
            // clone's offset is measured from it.
            Instantiate(cube, (cube.transform.localPosition + new Vector3((i * step), 0, 0)), Quaternion.identity);
        }
        GameObject cube1 = GameObject.Find("Cube1");
        for (int i = 0; i < 500; i++)
        {
            int j;
            if (i == 0)
            {
                j = 0;
            }
            else
            {
                // Range with int arguments excludes the maximum, so 3 gives 0, 1 or 2.
                j = UnityEngine.Random.Range(0, 3);
            }
            if (j == 0)
            {
                Instantiate(cube1, (cube1.transform.localPosition + new Vector3((i * step), 0, 0)), Quaternion.identity);
            }
            else if (j == 1)
            {
                Instantiate(cube1, (cube1.transform.localPosition + new Vector3((i * step), 1.1f, 0)), Quaternion.identity);
            }
            else if (j == 2)
            {
                Instantiate(cube1, (cube1.transform.localPosition + new Vector3((i * step), 0, 0)), Quaternion.identity);
                Instantiate(cube1, (cube1.transform.localPosition + new Vector3((i * step), 1, 0)), Quaternion.identity);
            }
        }
    }
    
    public virtual void Update()
    {
    }
}
