/*
 * Fades a hourglass object's materials in and out and keeps a trigger flag that other code can
 * read and set. Start copies alreadyActive into both triggerEnabled and the opacity flag, and
 * quickly fades out an inactive hourglass. While the hero's Hero2Script reports death, Update
 * resets triggerEnabled to alreadyActive and starts whichever fade brings the look back in line.
 * The busy flag keeps fades exclusive: Update skips its checks and a second fade coroutine exits
 * at once while one is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HourglassInfo : MonoBehaviour
{
    public GameObject hero;
    
    public bool alreadyActive;
    
    public GameObject nextHourglass;
    
    public bool printState;
    
    bool triggerEnabled;
    
    bool opaque;
    
    bool busy;
    
    string operation;
    
    public virtual void Start ()
    {
        triggerEnabled = alreadyActive;
        opaque = alreadyActive;
        busy = false;
        if (!(triggerEnabled))
        {
            // With speed 100, alpha drops by 100*deltaTime per step, about 1.67 at 60 fps, so the
            // loop runs once before alpha snaps to 0.
            StartCoroutine(disappear(100));
        }
    }
    
    public virtual void Update ()
    {
        if (busy)
        {
            return;
        }
        if (((Hero2Script)(hero.GetComponent(typeof(Hero2Script)))).isDead())
        {
            triggerEnabled = alreadyActive;
            if (triggerEnabled && !(opaque))
            {
                StartCoroutine(appear(1));
            }
            else if (!(triggerEnabled) && opaque)
            {
                StartCoroutine(disappear(1));
            }
        }
    }
    
    public virtual IEnumerator appear (float speed)
    {
        if (busy)
        {
            yield break;
        }
        busy = true;
        operation = "Sto apparendo!";
        float i = 0;
        while (i < 1)
        {
            for (int y = 0; y < renderer.materials.Length; y++)
            {
                renderer.materials[y].color = new Color(1, 1, 1, i);
            }
            yield return new WaitForSeconds(0.001f);
            // Alpha rises by speed*deltaTime per step, so with speed 1 the fade lasts about one
            // second whatever the frame rate.
            i += (speed * Time.deltaTime);
        }
        // The stepping loop exits with i at or above 1 without drawing that value, so full alpha
        // is set here exactly.
        for (int z = 0; z < renderer.materials.Length; z++)
        {
            renderer.materials[z].color = new Color(1, 1, 1, 1);
        }
        opaque = true;
        operation = "Sono appena apparso";
        busy = false;
    }
    
    public virtual IEnumerator disappear (float speed)
    {
        if (busy)
        {
            yield break;
        }
        busy = true;
        operation = "Sto scomparendo!";
        float i = 1;
        while (i > 0)
        {
            for (int y = 0; y < renderer.materials.Length; y++)
            {
                renderer.materials[y].color = new Color(1, 1, 1, i);
            }
            yield return new WaitForSeconds(0.001f);
            i -= (speed * Time.deltaTime);
        }
        for (int z = 0; z < renderer.materials.Length; z++)
        {
            renderer.materials[z].color = new Color(1, 1, 1, 0);
        }
        opaque = false;
        operation = "Sono appena scomparso!";
        busy = false;
    }
    
    public virtual bool isTriggerEnabled ()
    {
        return triggerEnabled;
    }
    
    public virtual void setTriggerEnabled (bool t)
    {
        triggerEnabled = t;
    }
    
    public virtual void OnGUI ()
    {
        // Only objects with printState set draw their debug state line.
        if (!(printState))
        {
            return;
        }
        GUILayout.Label("Occupato: " + busy + " Clessidra: " + transform.name + " Abilitata: " + triggerEnabled + " Opaca: " + opaque + "\n" + operation);
    }
}
