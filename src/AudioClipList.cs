using UnityEngine;

/// <summary>
/// The clips AudioManager plays for the game's events.
/// </summary>
[System.Serializable]
public class AudioClipList
{
    public AudioClip gong, punch, land, woodExplosion, phuuh;
    public AudioClip[] characterShouts, characterPerfects, characterDeaths, levelClips;
}
