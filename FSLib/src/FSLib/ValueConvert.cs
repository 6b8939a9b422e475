/*
 * Reinterprets an integer as the signed or unsigned type of the same width by copying its bytes
 * through BitConverter, so the bit pattern is kept and no overflow check applies. For example,
 * ToInt32(0xFFFFFFFF) returns -1, ToUInt16(-2) returns 65534 and ToInt64(2^63) returns
 * long.MinValue. Both calls use the same byte order, so the host's endianness does not change the
 * result.
 */
using System;
using System.Text;

namespace FSLib
{
    /// <summary>
    /// 数据类型安全转换器
    /// </summary>
    public static class ValueConvert
    {
        public static Int32 ToInt32(UInt32 value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            return BitConverter.ToInt32(bytes, 0);
        }
        public static UInt32 ToUInt32(Int32 value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            return BitConverter.ToUInt32(bytes, 0);
        }
        public static Int16 ToInt16(UInt16 value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            return BitConverter.ToInt16(bytes, 0);
        }
        public static UInt16 ToUInt16(Int16 value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            return BitConverter.ToUInt16(bytes, 0);
        }
        public static Int64 ToInt64(UInt64 value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            return BitConverter.ToInt64(bytes, 0);
        }
        public static UInt64 ToUInt64(Int64 value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            return BitConverter.ToUInt64(bytes, 0);
        }
    }
}
