using UnityEngine;

/// <summary>
/// The arrow pointing the way at the start of a level; it stays disabled until
/// LevelIntroductionScene enables it when the hero's intro walk ends.
/// </summary>
[System.Serializable]
public class Arrow_Indicator : MonoBehaviour
{
}
