/*
 * Keeps downloadable packages in the persistent data folder in step with a remote update list.
 * CheckUpdate fetches the list on a temporary coroutine object, and ProcessUpdateList turns rows
 * newer than the saved game version into a pending queue in m_lstUpdate. UpdatePackage later
 * drains that queue: it downloads and MD5-checks zips or deletes bundles, then unpacks every zip
 * and saves the newest listed version. Results reach the caller through the EventHandler, where a
 * null argument always means failure. Text and sprites are read from files named by the MD5 of the
 * package name.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

public class AssetsManager
{
    private static AssetsManager m_instance = null;

    public static AssetsManager s_instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new AssetsManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Action a list row asks for; NONE is not handled by ProcessUpdateList and falls to its
    /// default branch.
    /// </summary>
    public enum PackageUpdateState
    {
        NONE,
        ADD,
        UPDATE,
        DELETE
    }

    /// <summary>
    /// One parsed row of the update list; the constructor pulls the row's values in this order:
    /// version, package name, MD5, state.
    /// </summary>
    public class SingleUpdatePackage
    {
        public uint m_dwVer;
        public string m_szPackageName;
        public string m_szMD5;
        public PackageUpdateState m_eState;
        
        public SingleUpdatePackage(DataRow data)
        {
            m_dwVer = data.Pull(m_dwVer);
            m_szPackageName = data.Pull();
            m_szMD5 = data.Pull();
            m_eState = (PackageUpdateState)data.Pull(m_eState);
        }
    }

    /// <summary>
    /// Folder that holds downloaded .zip files and the .unity3d files that DELETE rows remove;
    /// IsInLocalPackagePath keeps every package path inside it.
    /// </summary>
    private readonly string m_szLocalPackagePath = Application.persistentDataPath;
    
    /// <summary>
    /// Remote folder for both the update list and the package zips, taken from an environment
    /// variable when set. Zip URLs are this folder, then the name, then .zip, with nothing in
    /// between, so the folder needs a trailing slash.
    /// </summary>
    private static readonly string m_szUpdateFolder = Environment.GetEnvironmentVariable("GAMECLIENT_UPDATE_URL") ?? "http://cdn.example/Official/";
    private readonly string m_szUpdateURL = m_szUpdateFolder + "update.txt";   //更新目录;

    /// <summary>
    /// Pending work built by ProcessUpdateList and consumed from the front by DoUpdatePackage. It
    /// holds at most one entry per package name, since CheckUpdateList looks up the name before any
    /// Add.
    /// </summary>
    private List<SingleUpdatePackage> m_lstUpdate = new List<SingleUpdatePackage>();
    
    /// <summary>
    /// Sprites made by LoadSprite, keyed by package name; nothing in this class removes entries, so
    /// repeated loads return the same Sprite.
    /// </summary>
    private Dictionary<string, Sprite> cachedResources = new Dictionary<string, Sprite>();
    
    /// <summary>
    /// Highest version seen in the last processed list, counting rows already installed. It is
    /// written to the saved game version only after a full successful update, and stays
    /// uint.MaxValue when the list has no rows.
    /// </summary>
    public uint m_dwFinalVer = uint.MaxValue;


    public void UnLoadResource()
    {
       
    }

    public string LoadTxt(string packageName)
    {
        byte[] bytes = FileManager.instance.LoadLocalFile(String.Format("{0}/{1}", Application.persistentDataPath, CryptographyManager.instance.GetStringMd5(packageName)));
        // Reads the file stored under the MD5 of the package name and decodes it as UTF-8. The
        // cast keeps only the low byte of the first character, so a decoded byte-order mark U+FEFF
        // matches 0xFF and is dropped.
        string txt = System.Text.Encoding.UTF8.GetString(bytes);
        // 移除UTF-8的BOM
        if ( txt.Length > 0 && (byte)txt[0] == 0xFF )
        {
            txt = txt.Remove(0, 1);
        }
        return txt;
    }

    /// <summary>
    /// Uses the same MD5-of-name naming as LoadTxt and LoadSprite, so it tells whether those will
    /// find their file.
    /// </summary>
    public bool CheckFileExist(string packageName)
    {
        return FileManager.instance.CheckLocalFileExists(String.Format("{0}/{1}", Application.persistentDataPath, CryptographyManager.instance.GetStringMd5(packageName)));
    }

    public Sprite LoadSprite(string packageName)
    {
        if ( cachedResources.ContainsKey(packageName)) 
            return cachedResources[packageName];
        // The 2x2 size is only a start; LoadImage replaces it with the decoded image's size, and
        // the sprite then covers the full texture with its pivot at the centre.
        Texture2D texture = new Texture2D(2, 2, TextureFormat.RGBA32, false, false);
        texture.LoadImage(FileManager.instance.LoadLocalFile(String.Format("{0}/{1}", Application.persistentDataPath, CryptographyManager.instance.GetStringMd5(packageName))));
        cachedResources.Add(packageName, Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
        return cachedResources[packageName];
    }

    /// <summary>
    /// Resets m_dwFinalVer so the maximum starts fresh for this list. AssetsManager is not a
    /// MonoBehaviour, so a throwaway GameObject with a CoroutineRunner hosts the coroutine and is
    /// destroyed when it ends.
    /// </summary>
    public void CheckUpdate(EventHandler onHandle)
    {
        m_dwFinalVer = uint.MaxValue;
        GameObject go = new GameObject("CheckUpdate");
        MonoBehaviour tp = go.AddComponent<CoroutineRunner>();
        tp.StartCoroutine(DoCheckUpdate(go, onHandle));
    }

    private IEnumerator DoCheckUpdate(GameObject go, EventHandler onHandle)
    {
        using ( WWW www = new WWW( m_szUpdateURL ) )
        {
            yield return www;

            // On success the queue is rebuilt and the caller gets the number of pending entries,
            // deletions included. On a network error the callback gets null and the previous queue
            // is left untouched.
            if ( string.IsNullOrEmpty( www.error ) )
            {
                ProcessUpdateList(www.text);
                onHandle(this, new CheckUpdateCallBack()
                { m_iUpdateNum = m_lstUpdate.Count });
            }
            else
            {
                MyDebugger.Log("Doing check update get error : " + www.error);
                onHandle(this, null);
            }

            UnityEngine.Object.Destroy(go);
        }
    }

    /// <summary>
    /// Accepts a name only if both its .zip and .unity3d paths resolve inside the local package
    /// folder. The base path gets exactly one trailing separator, so a sibling folder whose name
    /// merely starts with the same text fails the prefix test. Names with ../ segments or absolute
    /// paths resolve elsewhere and fail too. Null, and names that make GetFullPath throw, return
    /// false.
    /// </summary>
    private bool IsInLocalPackagePath(string packageName)
    {
        if ( packageName == null )
        {
            return false;
        }
        try
        {
            string basePath = Path.GetFullPath(m_szLocalPackagePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string zipPath = Path.GetFullPath(Path.Combine(m_szLocalPackagePath, packageName + ".zip"));
            string unityPath = Path.GetFullPath(Path.Combine(m_szLocalPackagePath, packageName + ".unity3d"));
            return zipPath.StartsWith(basePath, StringComparison.Ordinal) && unityPath.StartsWith(basePath, StringComparison.Ordinal);
        }
        catch ( Exception )
        {
            return false;
        }
    }

    /// <summary>
    /// Linear search by package name only; returns the index of the queued entry, or -1 if there is
    /// none.
    /// </summary>
    private int CheckUpdateList(SingleUpdatePackage package)
    {
        for ( int i = 0; i < m_lstUpdate.Count; i++ )
        {
            if ( m_lstUpdate[i].m_szPackageName == package.m_szPackageName )
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Rebuilds the queue from scratch, taking rows in file order so a later row for the same
    /// package can override an earlier one.
    /// </summary>
    private void ProcessUpdateList(string dataString)
    {
        MyDebugger.Log("Now game ver : " + LocalSaveManager.instance.GameVer);

        var tData = new DataTable(dataString);

        m_lstUpdate.Clear();
        bool tbNeedUnZip = false;

        for ( int i = 0; i < tData.Count; i++ )
        {
            SingleUpdatePackage tSingle = new SingleUpdatePackage(tData[i]);
            // Tracked before the version filter, so installed rows still raise it. Example: rows
            // at versions 3 and 7 with GameVer 5 give m_dwFinalVer 7, and only the version 7 row
            // is considered further.
            if ( m_dwFinalVer == uint.MaxValue || tSingle.m_dwVer > m_dwFinalVer )
            {
                m_dwFinalVer = tSingle.m_dwVer;
            }

            if ( tSingle.m_dwVer <= LocalSaveManager.instance.GameVer )
            {
                continue;
            }

            // Names that would leave the local folder are dropped before any file check or
            // download builds a path from them.
            if ( !IsInLocalPackagePath(tSingle.m_szPackageName) )
            {
                MyDebugger.Log("Skip package with invalid name : " + tSingle.m_szPackageName);
                continue;
            }

            int index = CheckUpdateList(tSingle);

            switch ( tSingle.m_eState )
            {
                case PackageUpdateState.ADD:
                    {
                        // A new ADD is queued only when the local zip is missing or its MD5
                        // differs from the listed one; a zip that already matches needs no
                        // download.
                        if ( index == -1 )
                        {
                            if ( !FileManager.instance.CheckLocalFileExists(
                                String.Format(@"{0}/{1}.zip", m_szLocalPackagePath, tSingle.m_szPackageName) ) ||
                                 CryptographyManager.instance.GetFileMd5(
                                     String.Format(@"{0}/{1}.zip", m_szLocalPackagePath, tSingle.m_szPackageName) ) !=
                                 tSingle.m_szMD5 )
                            {
                                m_lstUpdate.Add(tSingle);
                            }
                        }
                        else
                        {
                            // A second row for a queued package is reported through UnityAssert.
                            // Then, if the local zip already matches this row's MD5, the queued
                            // entry is dropped and tbNeedUnZip records that the existing zip still
                            // has to be unpacked.
                            if ( m_lstUpdate[index].m_eState == PackageUpdateState.ADD )
                            {
                                UnityAssert.Assert(false, "为什么同一个文件要添加2次！！");
                            }
                            else if ( m_lstUpdate[index].m_eState == PackageUpdateState.UPDATE )
                            {
                                UnityAssert.Assert(false, "为什么要添加已经存在的文件！！");
                            }
                            else if ( m_lstUpdate[index].m_eState == PackageUpdateState.DELETE )
                            {
                                UnityAssert.Assert(false, "一会删一会加，你想闹怎么样！！");
                            }
                            if ( FileManager.instance.CheckLocalFileExists(
                                String.Format(@"{0}/{1}.zip", m_szLocalPackagePath, tSingle.m_szPackageName) ) &&
                                 CryptographyManager.instance.GetFileMd5(
                                     String.Format(@"{0}/{1}.zip", m_szLocalPackagePath, tSingle.m_szPackageName) ) ==
                                 tSingle.m_szMD5 )
                            {
                                m_lstUpdate.RemoveAt(index);
                                tbNeedUnZip = true;
                            }
                        }
                        break;
                    }
                // Same rules as ADD, except that an earlier ADD or UPDATE for this package is not
                // reported.
                case PackageUpdateState.UPDATE:
                    {
                        if ( index == -1 )
                        {
                            if ( !FileManager.instance.CheckLocalFileExists(
                                String.Format(@"{0}/{1}.zip", m_szLocalPackagePath, tSingle.m_szPackageName) ) ||
                                 CryptographyManager.instance.GetFileMd5(
                                     String.Format(@"{0}/{1}.zip", m_szLocalPackagePath, tSingle.m_szPackageName) ) !=
                                 tSingle.m_szMD5 )
                            {
                                m_lstUpdate.Add(tSingle);
                            }
                        }
                        else
                        {
                            if ( m_lstUpdate[index].m_eState == PackageUpdateState.DELETE )
                            {
                                UnityAssert.Assert(false, "为什么要更新一个需要删除的包包！！");
                            }
                            if ( FileManager.instance.CheckLocalFileExists(
                                String.Format(@"{0}/{1}.zip", m_szLocalPackagePath, tSingle.m_szPackageName) ) &&
                                 CryptographyManager.instance.GetFileMd5(
                                     String.Format(@"{0}/{1}.zip", m_szLocalPackagePath, tSingle.m_szPackageName) ) ==
                                 tSingle.m_szMD5 )
                            {
                                m_lstUpdate.RemoveAt(index);
                                tbNeedUnZip = true;
                            }
                        }
                        break;
                    }
                case PackageUpdateState.DELETE:
                    {
                        // A delete is queued only when the .unity3d file exists, since that is the
                        // only file it removes.
                        if ( index == -1 )
                        {
                            if ( FileManager.instance.CheckLocalFileExists(
                                String.Format(@"{0}/{1}.unity3d", m_szLocalPackagePath, tSingle.m_szPackageName) ) )
                            {
                                m_lstUpdate.Add(tSingle);
                            }
                        }
                        else
                        {
                            // A later DELETE replaces a queued ADD or UPDATE and moves the package
                            // to the end of the queue; a duplicate DELETE leaves the queue
                            // unchanged. Example: ADD x at version 6, then DELETE x at version 7,
                            // leaves only the delete.
                            if ( m_lstUpdate[index].m_eState == PackageUpdateState.ADD ||
                                 m_lstUpdate[index].m_eState == PackageUpdateState.UPDATE )
                            {
                                m_lstUpdate.RemoveAt(index);
                                m_lstUpdate.Add(tSingle);
                            }
                        }
                        break;
                    }
                default:
                    {
                        UnityAssert.Assert(false, "更新列表文件中的状态填错了！！");
                        break;
                    }
            }
        }

        // When every queued entry was cancelled by a matching local zip, no download follows, so
        // the zips are unpacked here; otherwise unpacking is left to DoUpdatePackage. This path
        // does not change the saved game version.
        if ( m_lstUpdate.Count == 0 && tbNeedUnZip )
        {
            UnZipFile();
        }
    }

    /// <summary>
    /// Expects a preceding CheckUpdate that left entries in the queue; it runs on its own temporary
    /// coroutine object, like CheckUpdate.
    /// </summary>
    public void UpdatePackage(EventHandler onHandle )
    {
        GameObject go = new GameObject("Update");
        MonoBehaviour tp = go.AddComponent<CoroutineRunner>();
        tp.StartCoroutine(DoUpdatePackage(go, onHandle));
    }

    private IEnumerator DoUpdatePackage(GameObject go, EventHandler onHandle)
    {
        //这个情况如果不成立没有逻辑;
        UnityAssert.Assert(m_lstUpdate.Count > 0, "不需要更新你更新个毛线啊！！！！");
        int tNow = 0;
        int tSum = 0;

        // Only downloads count toward the total; deletions are done without progress messages.
        for ( int i = 0; i < m_lstUpdate.Count; i++ )
        {
            if ( m_lstUpdate[i].m_eState == PackageUpdateState.ADD || m_lstUpdate[i].m_eState == PackageUpdateState.UPDATE )
            {
                tSum++;
            }
        }

        // The first callback goes out before any download. With two zips the caller sees
        // now-counts 1, 2 and 3 against a total of 2, and a fourth after unpacking.
        onHandle(this, new DownLoadCallBack() { m_iNowNum = ++tNow, m_iTotalNum = tSum });

        UnityAssert.Assert(tSum > 0, "怎么可能更新只要求删除文件！！！！");

        // Always works on the head of the queue and removes it only once handled. After a failure,
        // the failed entry and everything behind it stay queued, so a later UpdatePackage call
        // resumes there.
        while ( m_lstUpdate.Count > 0 )
        {
            if ( m_lstUpdate[0].m_eState == PackageUpdateState.ADD || m_lstUpdate[0].m_eState == PackageUpdateState.UPDATE )
            {
                using ( WWW www = new WWW( string.Format("{0}{1}.zip", m_szUpdateFolder, m_lstUpdate[0].m_szPackageName) ) )
                {
                    while ( !www.isDone )
                    {
                        onHandle(this, new DownLoadProgressCallBack() { m_fProgress = www.progress });
                        yield return new WaitForEndOfFrame();
                    }

                    if ( string.IsNullOrEmpty( www.error ) )
                    {
                        string tZipPath = String.Format(@"{0}/{1}.zip", m_szLocalPackagePath, m_lstUpdate[0].m_szPackageName);
                        FileManager.instance.SaveLocalFile(tZipPath, www.bytes);
                        // The saved zip is hashed again and compared with the list's MD5. A
                        // missing or mismatched file is deleted, so a later CheckUpdate finds it
                        // absent and queues it again.
                        if ( !FileManager.instance.CheckLocalFileExists(tZipPath) || CryptographyManager.instance.GetFileMd5(tZipPath) != m_lstUpdate[0].m_szMD5 )
                        {
                            MyDebugger.Log("Package md5 mismatch : " + m_lstUpdate[0].m_szPackageName);
                            FileManager.instance.DeleteLocalFile(tZipPath);
                            onHandle(this, null);
                            UnityEngine.Object.Destroy(go);
                            yield break;
                        }
                        onHandle(this, new DownLoadCallBack() { m_iNowNum = ++tNow, m_iTotalNum = tSum });
                        m_lstUpdate.RemoveAt(0);
                    }
                    else
                    {
                        MyDebugger.Log("Address : " + www.url);
                        MyDebugger.Log("Doing update get error : " + www.error);
                        onHandle(this, null);
                        UnityEngine.Object.Destroy(go);
                        yield break;
                    }
                }
            }
            else
            {
                // DELETE entries remove the .unity3d bundle, not the zip.
                FileManager.instance.DeleteLocalFile(
                    String.Format(@"{0}/{1}.unity3d", m_szLocalPackagePath, m_lstUpdate[0].m_szPackageName));
                m_lstUpdate.RemoveAt(0);
            }
        }

        // The saved version moves to m_dwFinalVer only when unpacking succeeds; after a failed
        // unpack it stays put and the caller gets null.
        if ( UnZipFile() )
        {
            LocalSaveManager.instance.GameVer = m_dwFinalVer;
            onHandle(this, new DownLoadCallBack() { m_iNowNum = ++tNow, m_iTotalNum = tSum });
        }
        else
        {
            onHandle(this, null);
        }

        UnityEngine.Object.Destroy(go);
    }

    /// <summary>
    /// Unpacks every .zip in the persistent folder, not only the ones just downloaded, oldest
    /// creation time first. Any exception stops the loop, is logged, and makes the method return
    /// false.
    /// </summary>
    private bool UnZipFile()
    {
        try
        {
            String[] gz = Directory.GetFiles(Application.persistentDataPath, "*.zip");
            gz = gz.OrderBy(arg => {
                FileInfo file = new FileInfo(arg);
                return file.CreationTime;
            }).ToArray();

            for (int i = 0; i < gz.Length; i++)
            {
                FileManager.instance.UnZipPackagedFiles(gz[i]);
            }
        }
        catch (Exception e)
        {
            MyDebugger.Log("Get error when updating : " + e.Message);
            return false;
        }

        return true;
    }
}
