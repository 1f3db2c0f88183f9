/*
 * Component holding one integer, tutorialInfo, exposed in the Inspector.
 */
using UnityEngine;
[System.Serializable]
public class TutorialInfo : MonoBehaviour 
{
	public int tutorialInfo;
	public virtual void Main() {}
}
