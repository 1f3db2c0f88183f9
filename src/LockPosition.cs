using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class LockPosition : MonoBehaviour
{
    public bool lockX;
    
    public bool lockY;
    
    public bool lockZ;
    
    /// <summary>
    /// Stored as int, so locked coordinates are truncated toward zero, e.g. 2.7 locks at 2 and -2.7
    /// at -2.
    /// </summary>
    int lockedX;
    
    int lockedY;
    
    int lockedZ;
    
    public virtual void Start ()
    {
        if (lockX)
        {
            lockedX = (int)(transform.position.x);
        }
        if (lockY)
        {
            lockedY = (int)(transform.position.y);
        }
        if (lockZ)
        {
            lockedZ = (int)(transform.position.z);
        }
    }
    
    public virtual void Update ()
    {
        // Each locked axis is rewritten every frame, undoing any movement along it.
        if (lockX)
        {
            transform.position = new Vector3(((float)(lockedX)), transform.position.y, transform.position.z);
        }
        if (lockY)
        {
            transform.position = new Vector3(transform.position.x, ((float)(lockedY)), transform.position.z);
        }
        if (lockZ)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, ((float)(lockedZ)));
        }
    }
}
