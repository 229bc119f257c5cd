/*
 * Wraps file checks, reads, writes and deletes on full paths, and unpacks zip archives into
 * Application.persistentDataPath. Every method catches its own exceptions and reports them through
 * MyDebugger.Log, so a caller sees failure only as false from CheckLocalFileExists, as null from
 * LoadLocalFile, or not at all from the void methods. CryptographyManager.GetFileMd5 consults
 * CheckLocalFileExists before hashing, and UnZipPackagedFiles names each extracted file with
 * CryptographyManager.GetStringMd5. One shared instance is created on the first read of instance.
 */
using UnityEngine;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 文件加载和存储管理器
/// </summary>
public class FileManager
{
    #region 单例
    public FileManager() { }
    private static FileManager m_instance = null;
    public static FileManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new FileManager();
            }
            return m_instance;
        }
    }
    #endregion

    #region 方法

    /// <summary>
    /// 本地文件是否存在
    /// </summary>
    /// <param name="filePath">持久化目录</param>
    /// <returns>文件是否存在</returns>
    public bool CheckLocalFileExists(string filePath)
    {
        try
        {
            return File.Exists(filePath);
        }
        catch (System.Exception ex)
        {
            MyDebugger.Log(ex.Message);
            // Any exception from the check is logged and reported as a missing file.
            return false;
        }
    }

    /// <summary>
    /// 保存本地文件
    /// </summary>
    /// <param name="filePath">持久化目录</param>
    /// <param name="data">字节</param>
    public void SaveLocalFile(string filePath, byte[] data)
    {
        try
        {
            File.WriteAllBytes(filePath, data);
        }
        catch (System.Exception ex)
        {
            MyDebugger.Log(string.Format("Get error when save file '{0}' with error : {1}", filePath, ex.Message));
        }
    }

    /// <summary>
    /// 加载本地文件
    /// </summary>
    /// <param name="filePath">持久化目录</param>
    /// <returns>字节</returns>
    public byte[] LoadLocalFile(string filePath)
    {
        try
        {
            return File.ReadAllBytes(filePath);
        }
        catch (System.Exception ex)
        {
            MyDebugger.Log(string.Format("Get error when load file '{0}' with error : {1}", filePath, ex.Message));
           // Null marks a failed read, so callers must test for it before using the bytes.
           return null;
        }
    }

    /// <summary>
    /// 删除本地文件
    /// </summary>
    /// <param name="filePath">持久化目录</param>
    public void DeleteLocalFile(string filePath)
    {
        try
        {
            File.Delete(filePath);
        }
        catch (System.Exception ex)
        {
            MyDebugger.Log(string.Format("Get error when delete file '{0}' with error : {1}", filePath, ex.Message));
        }
    }

    /// <summary>
    /// Streams the archive entry by entry instead of loading it whole, then deletes the archive
    /// once all entries are written.
    /// </summary>
    public void UnZipPackagedFiles(string filePath)
    {
        try
        {
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(filePath)))
            {
                ZipEntry theEntry;

                while ((theEntry = s.GetNextEntry()) != null)
                {
                    // Entries under __MACOSX are skipped, so neither their folders nor their files
                    // are created.
                    if (theEntry.Name.StartsWith("__MACOSX"))
                    {
                        continue;
                    }

                    string directoryName = Path.GetDirectoryName(theEntry.Name);
                    string fileName = Path.GetFileName(theEntry.Name);

                    if (directoryName.Length > 0)
                    {
                        Directory.CreateDirectory(string.Format("{0}/{1}", Application.persistentDataPath, directoryName));
                    }
                    if (fileName != string.Empty)
                    {
                        // Files land flat in the persistent folder, named by the lowercase MD5 hex
                        // of the entry path with every ".png", ".txt" and ".lua" removed;
                        // "ui/a.png" is stored under the hash of "ui/a". The folders created above
                        // therefore receive no files from here, and entries that differ only by
                        // those extensions share one name, the later replacing the earlier.
                        string filename = string.Format("{0}/{1}", Application.persistentDataPath, CryptographyManager.instance.GetStringMd5(theEntry.Name.Replace(".png", string.Empty).Replace(".txt", string.Empty).Replace(".lua", string.Empty)));
                        if (File.Exists(filename))
                        {
                            File.Delete(filename);
                        }

                        using (FileStream streamWriter = File.Create(filename))
                        {
                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                // Read returns 0 at the end of the current entry, which ends the
                                // copy loop.
                                size = s.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Reached only after every entry is written; an exception above skips it, leaving the
            // archive on disk.
            File.Delete(filePath);
        }
        catch (System.Exception ex)
        {
            MyDebugger.Log(string.Format("Get some error when unzip file : {0}", ex.Message));
        }
    }
    #endregion
}
