/*
 * Keeps the camera aimed at the object named "Hero" and, on request, lifts it at a steady speed
 * for a fixed time. Start finds the target, move arms a rise by setting the shared moving,
 * moveTime, moveDirection and timer fields, and LateUpdate applies the step each frame until timer
 * reaches moveTime.
 */
using System;
using UnityEngine;

[Serializable]
public class WatchingCamera : MonoBehaviour
{
    public GameObject target;

    private float timer;

    private bool moving;

    private float moveTime;

    private Vector3 moveDirection;

    public WatchingCamera()
    {
    }

    public virtual void Start()
    {
        timer = 0f;
        target = GameObject.Find("Hero");
    }

    /// <summary>
    /// Running after all Update calls lets the camera aim at the hero's final position for the
    /// frame.
    /// </summary>
    public virtual void LateUpdate()
    {
        Debug.DrawLine(transform.position, target.transform.position, Color.green);
        transform.LookAt(target.transform);

        if (moving)
        {
            transform.Translate(moveDirection * Time.deltaTime, Space.World);

            // The step is in world space, so it rises straight up whatever LookAt's tilt; pinning x
            // and z to 0 keeps it on the vertical world axis, the tower's.
            Vector3 position = transform.position;
            position.x = 0;
            position.z = 0;
            transform.position = position;

            timer += Time.deltaTime;
            // At 1.5 units per second for 2.8 seconds the camera rises about 4.2 units, slightly
            // more because the last frame's step lands before the check.
            if (timer >= moveTime)
            {
                timer = 0f;
                moving = false;
            }
        }
    }

    public virtual void move(int moveMode)
    {
        print("Movimento " + moveMode);
        // Only mode 2 starts a move; any other value is printed and ignored.
        switch (moveMode)
        {
            case 2:
                moving = true;
                moveTime = 2.8f;
                moveDirection = new Vector3(0f, 1.5f, 0f);
                timer = 0f;
                break;
        }
    }

    public virtual void OnGUI()
    {
        GUILayout.Label(moving + " " + timer + "/" + moveTime);
    }

    public virtual void Main()
    {
    }
}
