/*
 * Two event-argument types: one carries current and total file counts, the other a float progress
 * value.
 */
using System;
using UnityEngine;

public class DownLoadCallBack : EventArgs
{
    //当前正下载的文件
    public int m_iNowNum = 0;
    public int m_iTotalNum = 0;
}

public class DownLoadProgressCallBack : EventArgs
{
    public float m_fProgress = 0f;
}
