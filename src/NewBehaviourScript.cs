/*
 * On each 2D collision, prints a message, draws each contact's normal as a white ray in the scene
 * view, and plays the attached audio when the relative speed exceeds 2.
 */
using System;
using UnityEngine;

[Serializable]
public class NewBehaviourScript : MonoBehaviour
{
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
        print("COOOOOOSAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA?");
        ContactPoint2D[] contacts = collision.contacts;
        for (int i = 0; i < contacts.Length; i++)
        {
            ContactPoint2D cp = contacts[i];
            Debug.DrawRay(cp.point, cp.normal, Color.white);
        }
        if (collision.relativeVelocity.magnitude > 2)
        {
            audio.Play();
        }
    }
}
