/*
 * Camera controller that turns toward target in each LateUpdate, either smoothly or at once. It
 * keeps its height 3 units above the target until the target reaches GlobalLevelSettings.yCamera.
 * The moveTo coroutine slides the camera to a position and sets busy for the whole move, which
 * stops LateUpdate from working against it. When mirroring is on, OnPreCull flips the projection
 * vertically, and OnPreRender and OnPostRender switch reversed backface culling on and then off
 * around the render, so the flipped faces still draw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SmoothLookAt : MonoBehaviour
{
    public Transform target;
    
    public float damping;
    
    public bool smooth;
    
    public bool mirroring;
    
    private bool looking;
    
    private bool following;
    
    GameObject hero;
    
    bool busy;
    
    public SmoothLookAt()
    {
        damping = 6;
        smooth = true;
    }
    
    public virtual void Start()
    {
        looking = true;
        busy = false;
        following = true;
        if (rigidbody)
        {
            rigidbody.freezeRotation = true;
        }
        hero = GameObject.Find("Hero");
    }
    
    public virtual void LateUpdate()
    {
        if (!(looking) || busy)
        {
            return;
        }
        Quaternion rot = Quaternion.LookRotation((target.position - transform.position));
        // When smooth, Slerp with deltaTime*damping turns a fraction of the remaining angle each
        // frame, easing toward the target; else the camera looks straight at it.
        transform.rotation = smooth ? Quaternion.Slerp(transform.rotation, rot, (Time.deltaTime * damping)) : rot;
        // At or above the limit, the camera stops matching the target's height but keeps turning
        // to look at it.
        if (target.transform.position.y >= GlobalLevelSettings.yCamera)
        {
            return;
        }
        Vector3 position = transform.position;
        position.y = target.transform.position.y + 3;
        transform.position = position;
    }
    
    public virtual void setFollowing(bool follow)
    {
        following = follow;
    }
    
    public virtual IEnumerator moveTo(Vector3 position)
    {
        busy = true;
        // speed starts at 0.1 and grows by 0.05 before each use, so the move eases in: the first
        // step adds 0.15*deltaTime to i.
        float speed = 0.1f;
        Vector3 start = transform.position;
        float i = 0;
        while (i < 1)
        {
            transform.position = Vector3.Lerp(start, position, i);
            yield return new WaitForSeconds(0.0001f);
            speed += 0.05f;
            i += (Time.deltaTime * speed);
        }
        busy = false;
        following = true;
    }
    
    public virtual void setLooking(bool look)
    {
        looking = look;
    }
    
    public virtual void OnPreCull()
    {
        if (!(mirroring))
        {
            // Resetting each frame starts from the default projection, so the flip is never
            // applied twice; a scale of 1,1,1 leaves that projection unchanged.
            camera.ResetWorldToCameraMatrix();
            camera.ResetProjectionMatrix();
            camera.projectionMatrix = (camera.projectionMatrix * Matrix4x4.Scale(new Vector3(1, 1, 1)));
        }
        else
        {
            camera.ResetWorldToCameraMatrix();
            camera.ResetProjectionMatrix();
            camera.projectionMatrix = (camera.projectionMatrix * Matrix4x4.Scale(new Vector3(1, (-1), 1)));
        }
    }
    
    public virtual void OnPreRender()
    {
        if (!(mirroring))
        {
            return;
        }
        GL.SetRevertBackfacing(true);
    }
    
    public virtual void OnPostRender()
    {
        if (!(mirroring))
        {
            return;
        }
        GL.SetRevertBackfacing(false);
    }
}
