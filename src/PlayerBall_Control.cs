/*
 * Rolls a 3D Rigidbody with the arrow keys, adding a force of 10 along z or x on each physics step
 * while a key is held; opposite keys cancel each other.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerBall_Control : MonoBehaviour
{
    public virtual void Start()
    {
    }
    
    /// <summary>
    /// Forces are added once per physics step rather than once per rendered frame.
    /// </summary>
    public virtual void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            rigidbody.AddForce(0, 0, 10);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            rigidbody.AddForce(0, 0, -10);
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            rigidbody.AddForce(-10, 0, 0);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            rigidbody.AddForce(10, 0, 0);
        }
    }
}
