/*
 * Pins chosen world axes of the object to their values at Start. Each Update overwrites every
 * locked coordinate and leaves the other coordinates free to change.
 */
using System;
using UnityEngine;

[Serializable]
public class LockPosition : MonoBehaviour
{
    /// <summary>
    /// The flags are read at Start and in every Update; an axis locked after Start is pinned to 0
    /// because its value was never stored.
    /// </summary>
    public bool lockX;
    
    public bool lockY;
    
    public bool lockZ;
    
    /// <summary>
    /// The coordinates at Start, kept as they were placed.
    /// </summary>
    float lockedX;
    
    float lockedY;
    
    float lockedZ;
    
    public virtual void Start ()
    {
        if (lockX)
        {
            lockedX = transform.position.x;
        }
        if (lockY)
        {
            lockedY = transform.position.y;
        }
        if (lockZ)
        {
            lockedZ = transform.position.z;
        }
    }
    
    public virtual void Update ()
    {
        // The three checks run in turn, each starting from the position the previous one wrote, so
        // any mix of axes can be locked.
        if (lockX)
        {
            transform.position = new Vector3(lockedX, transform.position.y, transform.position.z);
        }
        if (lockY)
        {
            transform.position = new Vector3(transform.position.x, lockedY, transform.position.z);
        }
        if (lockZ)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, lockedZ);
        }
    }
}
