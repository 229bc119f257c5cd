using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一首正在播放的音乐
/// </summary>
public class SoundRefection
{
    public uint m_dwSoundID;                        //音乐ID
    public AudioSource m_asSound;                   //音乐
    /// <summary>
    /// When false, this entry may be overwritten by a new sound.
    /// </summary>
    public bool m_bPlaying;                         //如果是不可播放的，就要覆盖
    /// <summary>
    /// The clip's real length, kept for the timer that ends playback.
    /// </summary>
    public float m_fClipLength;                     //音乐真实长度
    public System.Collections.IEnumerator m_ieTimer;//计时器
}
