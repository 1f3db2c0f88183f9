using System;
using UnityEngine;

[Serializable]
public class JumpHero : MonoBehaviour
{
    public float speed;
    
    public float jumpSpeed;
    
    public float gravity;
    
    private Vector3 moveDirection;
    
    public JumpHero()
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
            this.moveDirection.y = 0;
            if (Input.GetButton("Jump"))
            {
                this.moveDirection.y = this.jumpSpeed;
            }
        }
        // Gravity is applied every frame, even while grounded, keeping the controller pressed to the
        // floor; landing clears the fall speed above.
        this.moveDirection.y -= (this.gravity * Time.deltaTime);
        controller.Move((this.moveDirection * Time.deltaTime));
    }
    
    public virtual void Main()
    {
    }
}
