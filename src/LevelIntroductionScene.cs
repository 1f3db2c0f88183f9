/*
 * Plays a level intro. The Start coroutine fades the level and mode captions out over about 1.7 s
 * and waits 2 s. It then moves the object named Hero to HeroStartWalking, facing the spot where
 * Hero was placed. After 1.3 s more, it moves the first camera to a fixed pose, walks the hero
 * back toward that spot, and then enables the Arrow object's Arrow_Indicator. OnGUI draws the
 * captions with the fading transparency and a full-screen black texture whose alpha only
 * fadeScreen changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelIntroductionScene : MonoBehaviour
{
    public int level;
    
    public Texture black;
    
    public GUISkin skin;
    
    private float transparency;
    
    private float fadeAlpha;
    
    public LevelIntroductionScene()
    {
        this.level = 1;
    }
    
    public virtual IEnumerator Start()
    {
        StartCoroutine(fadeGUI());
        yield return new WaitForSeconds(2);
        GameObject hero = GameObject.Find("Hero");
        Vector3 end = hero.transform.position;
        Vector3 start = GameObject.Find("HeroStartWalking").transform.position;
        hero.transform.position = start;
        hero.transform.LookAt(end);
        yield return new WaitForSeconds(1.3f);
        Camera.allCameras[0].transform.localPosition = new Vector3(-2.130121f, 7.865895f, 21.70327f);
        Camera.allCameras[0].transform.rotation = new Quaternion(0.02829183f, 0.9961688f, -0.08022517f, 0.0002577085f);
        float speed = 0.01f;
        float i = 0;
        while (i < 1)
        {
            hero.transform.localPosition = Vector3.Lerp(start, end, i);
            yield return new WaitForSeconds(0.02f);
            // speed grows by 0.05 each step before it is used, so the walk accelerates: the first
            // step advances i by 0.06*deltaTime.
            speed += 0.05f;
            i += (Time.deltaTime * speed);
        }
        ((Arrow_Indicator)(GameObject.Find("Arrow").GetComponent(typeof(Arrow_Indicator)))).enabled = true;
        yield return new WaitForSeconds(3);
    }
    
    public virtual void Update()
    {
    }
    
    public virtual IEnumerator fadeGUI()
    {
        // Alpha falls by 0.015 every 0.025 s, about 67 steps, so the captions fade out in roughly
        // 1.7 s.
        float i = 1;
        while (i > 0)
        {
            yield return new WaitForSeconds(0.025f);
            transparency = i;
            i -= 0.015f;
        }
    }
    
    /// <summary>
    /// fadeOut ramps the black overlay from 0 to 1 at speed*deltaTime per step, then it holds for
    /// intervalBetween seconds, then fadeIn ramps it back to 0; each ramp ends by setting its exact
    /// end value.
    /// </summary>
    public virtual IEnumerator fadeScreen(float speed, bool fadeOut, bool fadeIn, float intervalBetween)
    {
        if (fadeOut)
        {
            float i = 0;
            while (i < 1)
            {
                fadeAlpha = i;
                yield return new WaitForSeconds(0.001f);
                i += (speed * Time.deltaTime);
            }
            fadeAlpha = 1;
        }
        yield return new WaitForSeconds(intervalBetween);
        if (fadeIn)
        {
            float i = 1;
            while (i > 0)
            {
                fadeAlpha = i;
                yield return new WaitForSeconds(0.001f);
                i -= (speed * Time.deltaTime);
            }
            fadeAlpha = 0;
        }
    }
    
    public virtual void OnGUI()
    {
        GUI.skin = this.skin;
        GUI.skin = this.skin;
        // Font sizes scale with screen width: on a 1280-wide screen, labels get 51 and buttons 44.
        GUI.skin.label.fontSize = ((int)(Screen.width * 0.04f));
        GUI.skin.button.fontSize = ((int)(Screen.width * 0.035f));
        GUI.skin.box.fontSize = ((int)(Screen.width * 0.04f));
        GUI.color = new Color(1, 1, 1, this.transparency);
        // The level label sits one tenth of the screen height above centre and the mode label one
        // tenth below.
        GUI.Label(new Rect(0f, Screen.height / 2 - Screen.height / 10, Screen.width, Screen.height / 10), ("Level " + this.level));
        string msg = null;
        // Modes 1 to 3 pick a caption; any other value shows a placeholder.
        switch (GlobalLevelSettings.mode)
        {
            case 1:
                msg = "-Normal Mode-";
                break;
            
            case 2:
                msg = "-Perfect Mode-";
                break;
            
            case 3:
                msg = "-Insane Mode-";
                break;
            
            default:
                msg = "-??????????-";
                break;
        }
        GUI.Label(new Rect(0f, Screen.height / 2 + Screen.height / 10, Screen.width, Screen.height / 10), msg);
        // Set after the captions are drawn, so the black overlay covers them with its own alpha.
        GUI.color = new Color(0, 0, 0, this.fadeAlpha);
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), black);
    }
    
    public virtual void Main()
    {
    }
}
