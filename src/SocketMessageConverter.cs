/*
 * Wire-format helpers: marshal structs to and from raw bytes through a temporary unmanaged buffer,
 * test bit ranges in a 16-bit value, and build the 16-bit message keys used for dispatch.
 */
using System;
using System.Runtime.InteropServices;

public static class SocketMessageConverter
{
    public static byte[] StructToBytes(Object anyStruct, int size)
    {
        byte[] temp = new byte[size];
        IntPtr s = Marshal.AllocHGlobal(size);
        Marshal.StructureToPtr(anyStruct, s, false);
        Marshal.Copy(s, temp, 0, size);
        Marshal.FreeHGlobal(s);
        return temp;
    }

    public static byte[] StructToBytes(Object anyStruct)
    {
        int iSize = Marshal.SizeOf(anyStruct);
        byte[] temp = new byte[iSize];
        IntPtr s = Marshal.AllocHGlobal(iSize);
        Marshal.StructureToPtr(anyStruct, s, false);
        Marshal.Copy(s, temp, 0, iSize);
        Marshal.FreeHGlobal(s);
        return temp;
    }
    public static T BytesToStruct<T>(byte[] bytes)
    {
        T anyStruct = Activator.CreateInstance<T>();
        int iSize = Marshal.SizeOf(anyStruct);
        IntPtr s = Marshal.AllocHGlobal(iSize);
        // bytes must hold at least Marshal.SizeOf(T) bytes, and only that many are read from its
        // start.
        Marshal.Copy(bytes, 0, s, iSize);
        anyStruct = (T)Marshal.PtrToStructure(s, anyStruct.GetType());
        Marshal.FreeHGlobal(s);
        return anyStruct;
    }

    public static T[] BytesToStruct<T>(int length, byte[] bytes)
    {
        T[] anyArray = (T[])Activator.CreateInstance(typeof(T[]), length);
        int iSize = Marshal.SizeOf(typeof(T));
        for (int i = 0; i < length; i++)
        {
            byte[] temp = new byte[iSize];
            // Element i comes from bytes i*iSize up to (i+1)*iSize, so 3 elements of an 8-byte
            // struct need 24 bytes.
            Array.Copy(bytes, i * iSize, temp, 0, iSize);
            anyArray[i] = BytesToStruct<T>(temp);
        }
        return anyArray;
    }

    public static bool GetByte(UInt16 data, byte index, byte count)
    {
        // Bits are counted from the most significant end. Index 1 with count 1 on 0x4000 shifts by
        // 14 to give 1, so the result is true; any set bit in the range gives true.
        return Convert.ToBoolean((data >> (16 - index - count)) % (1 << count));
    }

    public static UInt16 MakeWord(int height, int low)
    {
        // height fills the high byte, so MakeWord(10, 11) is 0x0A0B, 2571. low is not masked, so
        // values above 255 spill into the high byte.
        UInt16 io = (UInt16)(height << 8 | low);

        return io;
    }
}
