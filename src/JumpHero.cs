using System;
using UnityEngine;

[Serializable]
public class JumpHero : MonoBehaviour
{
    public float speed;
    
    public float jumpSpeed;
    
    public float gravity;
    
    private Vector3 moveDirection;
    
    public JumpHero() : 
            base()
    {
        this.speed = 6f;
        this.jumpSpeed = 8f;
        this.gravity = 20f;
        this.moveDirection = Vector3.zero;
    }
    
    public virtual void Update()
    {
        CharacterController controller = ((CharacterController)this.GetComponent(typeof(CharacterController)));
        if (controller.isGrounded)
        {
            if (Input.GetButton("Jump"))
            {
                this.moveDirection.y = this.jumpSpeed;
            }
        }
        // Gravity accumulates every frame, even while grounded, keeping the controller pressed to
        // the floor.
        this.moveDirection.y -= (this.gravity * Time.deltaTime);
        controller.Move((this.moveDirection * Time.deltaTime));
    }
    
    public virtual void Main()
    {
    }
}
