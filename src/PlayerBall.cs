/*
 * Holds a particle GameObject reference set in the inspector; Start and Update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerBall : MonoBehaviour
{
    public GameObject particle;
    
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
    }
}
