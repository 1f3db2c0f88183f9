/*
 * Draws a level menu of three buttons stacked 30 px apart in a group offset from screen centre;
 * pressing the first loads the scene "Tower Scene4".
 */
using System;
using UnityEngine;

[Serializable]
public class LevelSelect : MonoBehaviour
{
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void OnGUI()
    {
        GUI.BeginGroup(new Rect(Screen.width / 2 - 50, Screen.height / 2 - 50, 500f, 500f));
        if (GUI.Button(new Rect(10f, 0f, 80f, 30f), "Livello 1"))
        {
            Application.LoadLevel("Tower Scene4");
        }
        GUI.Button(new Rect(10f, 30f, 80f, 30f), "Livello 2");
        GUI.Button(new Rect(10f, 60f, 80f, 30f), "Livello 3");
        GUI.EndGroup();
    }
}
