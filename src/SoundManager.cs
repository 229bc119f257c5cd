/*
 * Plays background music and sound effects through a lazily created singleton. Background music
 * uses one looping AudioSource on a GameObject kept across scene loads, and it is muted or unmuted
 * as LocalSaveManager's music setting changes. Each sound id gets its own AudioSource, cached in
 * m_lstSound with a playing flag. One-shot plays clear that flag with a coroutine timer run on a
 * CoroutineRunner attached to the music object, while looping plays keep it set until
 * StopLoopSound. Entries whose AudioSource has been destroyed are dropped on the next PlaySound or
 * PlayLoopSound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager
{
    private AudioSource m_asBGMusic;
    private List<SoundRefection> m_lstSound = new List<SoundRefection>();
    private MonoBehaviour m_mono;
    public SoundManager()
    {
        // Registered so that later changes to the music setting update mute.
        LocalSaveManager.instance.m_actionOnMusicLockChange = OnChangeMusicLock;
        GameObject obj = new GameObject("BackGroundMusic");
        GameObject.DontDestroyOnLoad(obj);
        m_asBGMusic = obj.AddComponent<AudioSource>();
        m_asBGMusic.loop = true;
        m_asBGMusic.mute = !LocalSaveManager.instance.MusicPlay;
        // Supplies the MonoBehaviour that coroutines need; it lives on the persistent music
        // object, so timers keep running across scene loads.
        m_mono = obj.AddComponent<CoroutineRunner>();
    }

    private static SoundManager m_instance = null;
    public static SoundManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SoundManager();
            }
            return m_instance;
        }
    }
    private void OnChangeMusicLock()
    {
        m_asBGMusic.mute = !LocalSaveManager.instance.MusicPlay;
    }
    public void PlayBGMusic(uint bgID)
    {
        // Ignored until static data is loaded, because the clip comes from CoreStaticDataManager.
        if (!CoreStaticDataManager.m_bInited) return;
        if (m_asBGMusic.isPlaying)
        {
            m_asBGMusic.Stop();
        }
        m_asBGMusic.clip = CoreStaticDataManager.instance.GetResourcesAudioById(bgID);
        m_asBGMusic.Play();
    }
    public void StopBGMusic()
    {
        m_asBGMusic.Stop();
    }
    public void PlaySound(uint soundID)
    {
        if (!CoreStaticDataManager.m_bInited) return;
        if (!LocalSaveManager.instance.SoundPlay) return;
        int index = -1;
        // Scans backwards so RemoveAt does not skip an entry; in Unity a destroyed source compares
        // equal to null, e.g. sound objects from an earlier scene, since they are not kept with
        // DontDestroyOnLoad.
        for (int i = m_lstSound.Count - 1; i >= 0; i--)
        {
            if (m_lstSound[i].m_asSound == null)
            {
                m_lstSound.RemoveAt(i);
                continue;
            }
            if (m_lstSound[i].m_dwSoundID == soundID)
            {                
                index = i;
                break;
            }
        }        
        if (index != -1)
        {
            // A replay of a still-running one-shot first stops it and cancels its old timer;
            // otherwise the old timer would clear m_bPlaying partway through the new play.
            if (m_lstSound[index].m_bPlaying)
            {
                m_lstSound[index].m_asSound.Stop();
                m_mono.StopCoroutine(m_lstSound[index].m_ieTimer);
            }
            m_lstSound[index].m_asSound.loop = false;
            m_lstSound[index].m_asSound.Play();
            m_lstSound[index].m_bPlaying = true;
            // Uses the clip length cached when the entry was created.
            m_lstSound[index].m_ieTimer = ChangeState(m_lstSound[index].m_fClipLength, m_lstSound[index]);
            m_mono.StartCoroutine(m_lstSound[index].m_ieTimer);
        }
        else
        {
            SoundRefection refection = new SoundRefection();
            refection.m_dwSoundID = soundID;
            refection.m_bPlaying = true;
            GameObject obj = new GameObject("Sound_"+soundID);
            refection.m_asSound = obj.AddComponent<AudioSource>();
            refection.m_asSound.loop = false;            
            refection.m_asSound.clip = CoreStaticDataManager.instance.GetResourcesAudioById(soundID);
            refection.m_fClipLength = refection.m_asSound.clip.length;
            refection.m_asSound.Play();
            refection.m_ieTimer = ChangeState(refection.m_fClipLength, refection);
            m_mono.StartCoroutine(refection.m_ieTimer);

            m_lstSound.Add(refection);
        }
    }   
    public void PlayLoopSound(uint soundID)
    {
        if (!LocalSaveManager.instance.SoundPlay) return;
        int index = -1;
        for (int i = m_lstSound.Count - 1; i >= 0; i--)
        {
            if (m_lstSound[i].m_asSound == null)
            {
                m_lstSound.RemoveAt(i);
                continue;
            }
            if (m_lstSound[i].m_dwSoundID == soundID)
            {
                index = i;
                break;
            }
        }
        if (index != -1)
        {
            // An entry already flagged as playing is left as it is, including a one-shot whose
            // timer has not yet run out.
            if (!m_lstSound[index].m_bPlaying)
            {
                m_lstSound[index].m_asSound.loop = true;
                m_lstSound[index].m_asSound.Play();
                m_lstSound[index].m_bPlaying = true;
            }
        }
        else
        {
            SoundRefection refection = new SoundRefection();
            refection.m_dwSoundID = soundID;
            refection.m_bPlaying = true;
            GameObject obj = new GameObject("Sound_" + soundID);
            refection.m_asSound = obj.AddComponent<AudioSource>();
            refection.m_asSound.loop = true;
            refection.m_asSound.clip = CoreStaticDataManager.instance.GetResourcesAudioById(soundID);
            refection.m_fClipLength = refection.m_asSound.clip.length;
            refection.m_asSound.Play();
            // No timer is started, so m_bPlaying stays true until StopLoopSound.
            m_lstSound.Add(refection);
        }
    }
    public void StopLoopSound(uint soundID)
    {
        int index = -1;
        // A forward scan without pruning; only the first entry with this id is stopped.
        for (int i = 0; i < m_lstSound.Count; i++)
        {
            if (m_lstSound[i].m_dwSoundID == soundID)
            {
                index = i;
                break;
            }
        }
        if (index != -1)
        {
            if (m_lstSound[index].m_bPlaying)
            {
                m_lstSound[index].m_bPlaying = false;
                m_lstSound[index].m_asSound.Stop();
            }
        }
    }

    /// <summary>
    /// Waits the clip length, then marks the entry idle, so a later PlaySound plays it without
    /// stopping first and PlayLoopSound may restart it.
    /// </summary>
    IEnumerator ChangeState(float time, SoundRefection sRef)
    {
        yield return new WaitForSeconds(time);
        sRef.m_bPlaying = false;
    }

    public void NormalBtnSound()
    {
        if (!CoreStaticDataManager.m_bInited) return;
        PlaySound(100005);
    }
    public void BackBtnSound()
    {
        if (!CoreStaticDataManager.m_bInited) return;
        PlaySound(100006);
    }
}
