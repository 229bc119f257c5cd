using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// 密码生成器
/// </summary>
public class CryptographyManager
{
    #region 单例
    public CryptographyManager() { }
    private static CryptographyManager m_instance = null;
    public static CryptographyManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CryptographyManager();
            }
            return m_instance;
        }
    }
    #endregion

    #region 方法

    /// <summary>
    /// 使用MD5生成文件的校验码
    /// </summary>
    /// <param name="filePath">文件路径</param>
    /// <returns>校验码</returns>
    public string GetFileMd5(string filePath)
    {
        try
        {
            if (!FileManager.instance.CheckLocalFileExists(filePath))
            {
                throw new Exception("File not exists.");
            }
            using (MD5 md5 = MD5.Create())
            {
                using (FileStream fs = File.OpenRead(filePath))
                {
                    // Hex digits of the hash, joined with no dashes and lower-cased, giving 32
                    // characters.
                    var strMd5 = BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "").ToLower();
                    fs.Close();

                    return strMd5;
                }
            }
        }
        catch (Exception ex)
        {
            // Rethrowing this way resets the stack trace to this line; a missing file also ends
            // here as a plain Exception.
            throw ex;
        }
    }

    /// <summary>
    /// 使用MD5生成字符串的校验码
    /// </summary>
    /// <param name="input">输入字符串</param>
    /// <returns>校验码</returns>
    public string GetStringMd5(string input)
    {
        try
        {
            using (MD5 md5Hash = MD5.Create())
            {

                // Input is hashed as UTF-8, so the same text gives the same name on every
                // platform.
                byte[] data = md5Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));

                // Create a new Stringbuilder to collect the bytes and create a string.
                StringBuilder sBuilder = new StringBuilder();
                // Loop through each byte of the hashed data and format each one as a hexadecimal string.
                for (int i = 0; i < data.Length; i++)
                {
                    sBuilder.Append(data[i].ToString("x2"));
                }
                return sBuilder.ToString().ToLower();
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }


    #endregion
}
