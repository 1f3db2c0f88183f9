/*
 * Spins the object about its local y axis at rotateSpeed degrees per second, 10 by default.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
    public float rotateSpeed;
    
    public Rotate()
    {
        rotateSpeed = 10;
    }
    
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
        transform.Rotate(new Vector3(0, 1, 0), (rotateSpeed * Time.deltaTime));
    }
}
