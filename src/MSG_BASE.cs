/*
 * Abstract base for socket messages. Subclasses write their body in GetBytes and fill their fields
 * in Init, and the helpers here convert single values. The list constructor runs Init on the given
 * bytes. Every Get helper reads from index 0 and then removes what it read, so successive calls
 * walk through the list in order.
 */
using System;
using System.Text;
using System.Collections.Generic;

/**************************************************
 * C# 消息的基类，用于派生具体的消息类
 */
// Sequential like the packed messages that derive from it: .NET loads no sequential class on an auto-layout base.
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
public abstract class MSG_BASE
{
    public MSG_BASE() { }

    public MSG_BASE(List<byte> _bytes)
    {
        // This is a virtual call from the base constructor: the subclass's field initializers have
        // already run, but its constructor body has not.
        Init(_bytes);
    }
    public abstract byte[] GetBytes();

    protected abstract void Init(List<byte> _bytes);

    protected bool GetBool(List<byte> _lst)
    {
        // Reads one byte, and any nonzero value gives true. Like the other numeric readers, it
        // throws if the list is too short.
        bool value = BitConverter.ToBoolean(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 1);

        return value;
    }
    protected int GetInt32(List<byte> _lst)
    {
        // BitConverter uses the platform's byte order, which must match the sender's.
        int value = BitConverter.ToInt32(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 4);

        return value;
    }
    protected uint GetUInt32(List<byte> _lst)
    {
        uint value = BitConverter.ToUInt32(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 4);

        return value;
    }
    protected short GetInt16(List<byte> _lst)
    {
        short value = BitConverter.ToInt16(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 2);

        return value;
    }
    protected ushort GetUInt16(List<byte> _lst)
    {
        ushort value = BitConverter.ToUInt16(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 2);

        return value;
    }
    protected long GetInt64(List<byte> _lst)
    {
        long value = BitConverter.ToInt64(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 8);

        return value;
    }
    protected ulong GetUInt64(List<byte> _lst)
    {
        ulong value = BitConverter.ToUInt64(_lst.ToArray(), 0);
        _lst.RemoveRange(0, 8);

        return value;
    }
    protected byte GetByte(List<byte> _lst)
    {
        byte value = _lst[0];
        _lst.RemoveRange(0, 1);

        return value;
    }
    /// <summary>
    /// Always consumes exactly _len bytes. The decoded text loses trailing NULs and then
    /// surrounding whitespace, so a field that is all padding becomes an empty string.
    /// </summary>
    protected string GetString(List<byte> _lst, int _len)
    {
        byte[] value = _lst.GetRange(0, _len).ToArray();
        string stuff = System.Text.Encoding.UTF8.GetString(value);
        _lst.RemoveRange(0, _len);

        return stuff.TrimEnd('\0').Trim();
    }
    /// <summary>
    /// Returns exactly _len bytes, zero-filled after the text. s must be non-null and its UTF-8
    /// form at most _len bytes, or the call throws.
    /// </summary>
    protected byte[] GetBytes(string s, int _len)
    {
        byte[] tmp = new byte[_len];
        byte[] tmp2 = Encoding.UTF8.GetBytes(s);
        System.Array.Copy(tmp2, tmp, tmp2.Length);

        return tmp;
    }
    protected byte[] GetBytes(ulong t)
    {
        return BitConverter.GetBytes(t);
    }
    protected byte[] GetBytes(long t)
    {
        return BitConverter.GetBytes(t);
    }
    protected byte[] GetBytes(ushort t)
    {
        return BitConverter.GetBytes(t);
    }
    protected byte[] GetBytes(short t)
    {
        return BitConverter.GetBytes(t);
    }
    protected byte[] GetBytes(int t)
    {
        return BitConverter.GetBytes(t);
    }
    protected byte[] GetBytes(uint t)
    {
        return BitConverter.GetBytes(t);
    }
    protected byte[] GetBytes(bool t)
    {
        return BitConverter.GetBytes(t);
    }
}
