/*
 * Two per-device stores under Application.persistentDataPath. LocalCardStateSaveManager keeps a
 * set of card ids per character as consecutive 4-byte values in CardState_{charID}, reloading when
 * the current character id changes. LocalSaveManager keeps one packed settings struct in
 * LocalSave, creates it with defaults on first use, and rewrites the whole file on every property
 * set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
/// <summary>
/// 本地武将状态保存
/// </summary>
public class LocalCardStateSaveManager
{
    /// <summary>
    /// Character whose file is loaded. m_szDataPath is built from it, so it must be updated before
    /// Init reads again.
    /// </summary>
    uint m_dwCachedCharID = 0;

    List<uint> m_lstCards = new List<uint>();

    #region 单例
    static LocalCardStateSaveManager m_instance = null;
    public static LocalCardStateSaveManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LocalCardStateSaveManager();
            }
            return m_instance;
        }
    }
    public LocalCardStateSaveManager()
    {
        m_dwCachedCharID = CoreDataManager.instance.dwCharID;
        Init();
    }
    #endregion

    /// <summary>
    /// 获取保存路径
    /// </summary>
    /// <returns></returns>
    private string m_szDataPath
    {
        get
        {
            return string.Format("{0}/CardState_{1}", Application.persistentDataPath, m_dwCachedCharID);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        if (FileManager.instance.CheckLocalFileExists(m_szDataPath))
        {
            //读取本地文件
            byte[] bytes = FileManager.instance.LoadLocalFile(m_szDataPath);
            // Reads bytes.Length / 4 values; for example, a 12-byte file yields three ids.
            // SaveFile always writes four bytes per id.
            uint[] tmp = SocketMessageConverter.BytesToStruct<uint>(bytes.Length / 4, bytes);
            m_lstCards.AddRange(tmp);
        }
    }

    /// <summary>
    /// 获取状态
    /// </summary>
    /// <returns></returns>
    public bool GetState(uint cardId)
    {
        // Checks the account first, so the answer comes from the current character's file.
        CheckAccount();
        return m_lstCards.Contains(cardId);
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="cardId"></param>
    public void SetState(uint cardId)
    {
        CheckAccount();
        // Keeps ids unique. The file is rewritten even when the id was already present.
        if (!m_lstCards.Contains(cardId))
        {
            m_lstCards.Add(cardId);
        }
        SaveFile();
    }

    /// <summary>
    /// Player改变需要重新读取
    /// </summary>
    private void CheckAccount()
    {
        // The list is cleared before Init because Init appends to it.
        if (m_dwCachedCharID != CoreDataManager.instance.dwCharID)
        {
            m_dwCachedCharID = CoreDataManager.instance.dwCharID;
            m_lstCards.Clear();
            Init();
        }
    }

    /// <summary>
    /// 保存文件
    /// </summary>
    private void SaveFile()
    {
        List<byte> bytes = new List<byte>();
        for (int i = 0; i < m_lstCards.Count; i++)
        {
            // BitConverter writes each id in the machine's byte order.
            bytes.AddRange(BitConverter.GetBytes(m_lstCards[i]));
        }
        FileManager.instance.SaveLocalFile(m_szDataPath, bytes.ToArray());
    }
}

/// <summary>
/// 本地数据の保存
/// </summary>
public class LocalSaveManager
{

    /// <summary>
    /// Version written into a newly created save; an existing file keeps the version it holds.
    /// </summary>
    const uint m_dwGameVer = 0;

    /// <summary>
    /// Pack = 1 with one-byte bools gives a 7-byte layout: 4 bytes for the version, 1 for the sort
    /// type, and 1 each for music and sound.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LocalSave
    {
        [MarshalAs(UnmanagedType.U4)]
        public uint m_dwGameVer;
        [MarshalAs(UnmanagedType.I1)]
        public byte m_eGeneralsSortType;
        [MarshalAs(UnmanagedType.I1)]
        public bool m_bMusic;
        [MarshalAs(UnmanagedType.I1)]
        public bool m_bSound;

        /// <summary>
        /// Defaults: sort type 0, music on, sound on.
        /// </summary>
        public LocalSave(uint _ver)
        {
            //默认配置
            m_dwGameVer = _ver;
            m_eGeneralsSortType = 0;
            m_bMusic = true;
            m_bSound = true;
        }
    }

    /// <summary>
    /// Only the MusicPlay setter invokes this, after the file has been saved.
    /// </summary>
    public Action m_actionOnMusicLockChange = null;

    #region 单例
    static LocalSaveManager m_instance = null;
    public static LocalSaveManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LocalSaveManager();
            }
            return m_instance;
        }
    }
    #endregion

    private LocalSave m_sLocalSave;

    /// <summary>
    /// Field initializers run before the constructor body, so the path is set when the constructor
    /// checks for the file.
    /// </summary>
    readonly string m_szDataPath = Application.persistentDataPath + "/LocalSave";

    public LocalSaveManager()
    {
        //判断是否有保存文件
        if (!FileManager.instance.CheckLocalFileExists(m_szDataPath))
        {
            //无则新建
            FileManager.instance.SaveLocalFile(m_szDataPath
                , SocketMessageConverter.StructToBytes(new LocalSave(m_dwGameVer)));
        }
        // The file is read back even right after it is created, so m_sLocalSave always comes from
        // disk.
        byte[] bytes = FileManager.instance.LoadLocalFile(m_szDataPath);
        m_sLocalSave = SocketMessageConverter.BytesToStruct<LocalSave>(bytes);
    }

    /// <summary>
    /// 游戏Version
    /// </summary>
    public uint GameVer
    {
        get { return m_sLocalSave.m_dwGameVer; }
        set
        {
            m_sLocalSave.m_dwGameVer = value;
            SaveLocalSaveFile();
        }
    }

    /// <summary>
    /// 武将排列顺序
    /// </summary>
    public byte GeneralsSort
    {
        get { return m_sLocalSave.m_eGeneralsSortType; }
        set
        {
            m_sLocalSave.m_eGeneralsSortType = value;
            SaveLocalSaveFile();
        }
    }

    /// <summary>
    /// 音乐开关
    /// </summary>
    public bool MusicPlay
    {
        get { return m_sLocalSave.m_bMusic; }
        set
        {
            m_sLocalSave.m_bMusic = value;
            SaveLocalSaveFile();

            if (m_actionOnMusicLockChange != null)
                m_actionOnMusicLockChange();
        }
    }

    /// <summary>
    /// 音效开关
    /// </summary>
    public bool SoundPlay
    {
        get { return m_sLocalSave.m_bSound; }
        set
        {
            m_sLocalSave.m_bSound = value;
            SaveLocalSaveFile();
        }
    }

    /// <summary>
    /// 保存用户配置
    /// </summary>
    private void SaveLocalSaveFile()
    {
        // Serializes the whole struct, so every save writes all four settings.
        List<byte> bytes = new List<byte>();
        bytes.AddRange(SocketMessageConverter.StructToBytes(m_sLocalSave));

        FileManager.instance.SaveLocalFile(m_szDataPath, bytes.ToArray());
    }
}
