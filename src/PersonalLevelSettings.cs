/*
 * Copies this level's inspector values into the static GlobalLevelSettings at Start, then tracks
 * climbing progress. Each Update takes the hero's height minus Hero2Script's distance from the
 * floor and turns it into a percentage of yWalkingHeroEnd minus 2. It raises
 * GlobalLevelSettings.percent only when the new value is higher. Nothing is tracked while
 * debugPlayGod is set.
 */
using System;
using UnityEngine;

[Serializable]
public class PersonalLevelSettings : MonoBehaviour
{
    public float yLimitCamera;
    
    public int levelNumber;
    
    public float yWalkingHeroEnd;
    
    public Vector2 xStartPathHeroEnd;
    
    public Vector2 xEndPathHeroEnd;
    
    public Texture startBallGui;
    
    public Texture midBallGui;
    
    public Texture barGui;
    
    public GUISkin skin;
    
    GameObject hero;
    
    float totalDistance;
    
    float distance;
    
    public virtual void Start ()
    {
        GlobalLevelSettings.level = levelNumber;
        GlobalLevelSettings.yCamera = yLimitCamera;
        GlobalLevelSettings.yEnd = yWalkingHeroEnd;
        GlobalLevelSettings.xBegin = xStartPathHeroEnd;
        GlobalLevelSettings.xEnd = xEndPathHeroEnd;
        hero = GameObject.Find("Hero");
        // The offset of 2 matches the one subtracted from distance in Update, so standing at
        // height 2 counts as 0%.
        totalDistance = yWalkingHeroEnd - 2;
    }
    
    public virtual void Update ()
    {
        if (GlobalLevelSettings.debugPlayGod)
        {
            return;
        }
        distance = hero.transform.position.y - ((Hero2Script)(hero.GetComponent(typeof(Hero2Script)))).getDistanceFromFloor();
        // Example: ground at 27 with totalDistance 50 gives 50.
        int p = (int)((distance - 2) / totalDistance * 100);
        if (p > GlobalLevelSettings.percent)
        {
            // The stored percent is clamped to 0..100 and is only ever raised.
            if (p > 100)
            {
                p = 100;
            }
            if (p < 0)
            {
                p = 0;
            }
            GlobalLevelSettings.percent = p;
        }
    }
    
    public virtual void OnGUI ()
    {
    }
}
