/*
 * Event-argument type carrying one integer count, m_iUpdateNum, which defaults to zero.
 */
using System;
using UnityEngine;

public class CheckUpdateCallBack : EventArgs
{
    //整比更新文件存在，需要更新的文件数量
    public int m_iUpdateNum = 0;
}
