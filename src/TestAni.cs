/*
 * Sets the attached Animation to ping-pong wrap and calls Play on it every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class TestAni : MonoBehaviour
{
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
        animation.wrapMode = WrapMode.PingPong;
        animation.Play();
    }
}
