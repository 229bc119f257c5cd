/*
 * Plays the sound IDs in soundName one per PlaySound call, advancing soundIndex and doing nothing
 * once every entry has played.
 */
using UnityEngine;

public class AnimSound : MonoBehaviour {
    public int[] soundName;
    public int soundIndex = 0;

    public void PlaySound()
    {
        if (soundIndex >= soundName.Length)
        {
            return;
        }
        SoundManager.instance.PlaySound((uint)soundName[soundIndex]);
        soundIndex++;
    }
}
