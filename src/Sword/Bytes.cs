/*
 * Serializes values into a growable byte list and reads them back through a forward-only cursor.
 * Writers append to the list, and readers consume from position start, which only moves forward,
 * so values must be read in the order they were written. Strings are stored as a 4-byte length,
 * most significant byte first, followed by the UTF-8 bytes. The static helpers convert integers to
 * and from byte arrays in either byte order. The flag has opposite meanings on the two sides:
 * getBytes with asc true emits the most significant byte first, while the get* readers expect that
 * order when asc is false.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace Sword
{
    public class Bytes
    {
        /// <summary>
        /// Read cursor, the index of the next byte that ReadInt or ReadStr will consume. Writing
        /// appends to data without moving it.
        /// </summary>
        private int start = 0;
        //数据
        private List<byte> data = new List<byte>();
        public Bytes()
        {
        }
        /// <summary>
        /// Copies the given array into the list with the cursor at 0, so reads begin at the first
        /// byte.
        /// </summary>
        public Bytes(byte[] t) {
            data.AddRange(t);
        }
        /// <summary>
        /// Writes 4 bytes with the most significant first, so 2 becomes 00 00 00 02.
        /// </summary>
        public void WriteToInt(int t) {
            data.AddRange(getBytes(t, true));
        }
        public void WriteToString(string str) {
            // The prefix is the UTF-8 byte count, not the character count, so non-ASCII text costs
            // more than one byte per character. For example, "ab" is written as 00 00 00 02 61 62.
            var arr=System.Text.UnicodeEncoding.UTF8.GetBytes(str);
            WriteToInt(arr.Length);
            data.AddRange(arr);
        }

        public string ReadStr() {
            // Reads the length prefix, then exactly that many bytes, and decodes them as UTF-8. A
            // zero length yields an empty string.
            int len = ReadInt();
            var bytes = GetByte(len);
            var str = System.Text.UnicodeEncoding.UTF8.GetString(bytes);
            return str;
        }
        public int ReadInt() {
            var bytes = GetByte(4);
            // Passing false reads buf[0] as the most significant byte, which is the order
            // WriteToInt produces by passing true.
            return getInt32(bytes,false);
        }
        public bool IsEnd() {
            // True once the cursor has reached data.Count, so an empty buffer is at its end
            // immediately. It does not tell whether a whole value still remains.
            if (start + 1 > data.Count) return true;
            return false;
        }
        private byte[] GetByte(int len) {
            // Copies len bytes starting at the cursor and advances it. If fewer remain, the list
            // indexer throws ArgumentOutOfRangeException after the cursor has already moved past
            // the bytes it did read.
            byte[] bytes = new byte[len];
            for (int i = 0; i < len; i++){
                bytes[i]= data[start];
                start++;
            }
            return bytes;
        }

        public byte[] ToByte() {
            // Returns a new array of everything written or loaded, regardless of where the cursor
            // is.
            return data.ToArray();
        }
        //----------------byte <->数值-----------------------------------
        public static byte[] getBytes(SByte s, bool asc)
        {
            byte[] buf = new byte[1];
            // A single byte has no byte order, so both branches give the same one-element array.
            // Negative values keep their two's-complement bits, so -1 gives FF.
            if (asc)
            {
              
                    buf[0] = (byte)(s & 0x00FF);
                    s >>= 8;
                
            }
            else
            {
               
                    buf[0] = (byte)(s & 0x00FF);
                    s >>= 8;
                
            }
            return buf;
        }

        public static byte[] getBytes(Byte s, bool asc)
        {
            byte[] buf = new byte[1];
            if (asc)
            {

                buf[0] = (byte)(s & 0x00FF);
                s >>= 8;

            }
            else
            {

                buf[0] = (byte)(s & 0x00FF);
                s >>= 8;

            }
            return buf;
        }

        public static byte[] getBytes(short s, bool asc)
        {
            byte[] buf = new byte[2];
            if (asc)
            {
                // With asc true the loop fills from the last index backwards with the lowest byte,
                // so buf[0] ends up most significant. For example, 0x1234 gives 12 34, while asc
                // false gives 34 12.
                for (int i = buf.Length - 1; i >= 0; i--)
                {
                    buf[i] = (byte)(s & 0x00FF);
                    s >>= 8;
                }
            }
            else
            {
                for (int i = 0; i < buf.Length; i++)
                {
                    buf[i] = (byte)(s & 0x00FF);
                    s >>= 8;
                }
            }
            return buf;
        }

        public static byte[] getBytes(ushort s, bool asc)
        {
            byte[] buf = new byte[2];
            if (asc)
            {
                for (int i = buf.Length - 1; i >= 0; i--)
                {
                    buf[i] = (byte)(s & 0x00FF);
                    s >>= 8;
                }
            }
            else
            {
                for (int i = 0; i < buf.Length; i++)
                {
                    buf[i] = (byte)(s & 0x00FF);
                    s >>= 8;
                }
            }
            return buf;
        }

        public static byte[] getBytes(int s, bool asc)
        {
            byte[] buf = new byte[4];
            if (asc)
            {
                for (int i = buf.Length - 1; i >= 0; i--)
                {
                    buf[i] = (byte)(s & 0x000000FF);
                    // s is signed, so >>= keeps the sign bit, but each step masks to the low 8
                    // bits so only the four original bytes land in buf. For example, -2 with asc
                    // true gives FF FF FF FE.
                    s >>= 8;
                }
            }
            else
            {
                for (int i = 0; i < buf.Length; i++)
                {
                    buf[i] = (byte)(s & 0x000000FF);
                    s >>= 8;
                }
            }
            return buf;
        }

        public static byte[] getBytes(uint s, bool asc)
        {
            byte[] buf = new byte[4];
            if (asc)
            {
                for (int i = buf.Length - 1; i >= 0; i--)
                {
                    buf[i] = (byte)(s & 0x000000FF);
                    s >>= 8;
                }
            }
            else
            {
                for (int i = 0; i < buf.Length; i++)
                {
                    buf[i] = (byte)(s & 0x000000FF);
                    s >>= 8;
                }
            }
            return buf;
        }

        public static byte[] getBytes(long s, bool asc)
        {
            byte[] buf = new byte[8];
            if (asc)
            {
                // Same scheme with eight bytes: asc true puts the most significant byte at buf[0].
                for (int i = buf.Length - 1; i >= 0; i--)
                {
                    buf[i] = (byte)(s & 0x00000000000000FF);
                    s >>= 8;
                }
            }
            else
            {
                for (int i = 0; i < buf.Length; i++)
                {
                    buf[i] = (byte)(s & 0x00000000000000FF);
                    s >>= 8;
                }
            }
            return buf;
        }

        public static byte[] getBytes(ulong s, bool asc)
        {
            int len = 8;
            byte[] buf = new byte[len];
            // The unrolled shifts give the same layout as the loops: most significant byte first
            // for asc true, least significant first for asc false.
            if (asc)
            {
                buf[0] = (byte)(s >> 56);
                buf[1] = (byte)((s >> 48) & 0x00000000000000FF);
                buf[2] = (byte)((s >> 40) & 0x00000000000000FF);
                buf[3] = (byte)((s >> 32) & 0x00000000000000FF);
                buf[4] = (byte)((s >> 24) & 0x00000000000000FF);
                buf[5] = (byte)((s >> 16) & 0x00000000000000FF);
                buf[6] = (byte)((s >> 8) & 0x00000000000000FF);
                buf[7] = (byte)(s & 0x00000000000000FF);
            }
            else
            {
                buf[7] = (byte)(s >> 56);
                buf[6] = (byte)((s >> 48) & 0x00000000000000FF);
                buf[5] = (byte)((s >> 40) & 0x00000000000000FF);
                buf[4] = (byte)((s >> 32) & 0x00000000000000FF);
                buf[3] = (byte)((s >> 24) & 0x00000000000000FF);
                buf[2] = (byte)((s >> 16) & 0x00000000000000FF);
                buf[1] = (byte)((s >> 8) & 0x00000000000000FF);
                buf[0] = (byte)(s & 0x00000000000000FF);
            }
            return buf;
        }

        public static SByte getSByte(byte[] buf, bool asc)
        {
            SByte r = 0;
            // Only buf[0] is used, and shifting zero leaves nothing behind, so the result is that
            // byte reinterpreted as signed; FF gives -1.
            if (asc)
            {
                    r <<= 8;
                    r |= (SByte)(buf[0] & 0x00FF);
            }
            else
            {
                    r <<= 8;
                    r |= (SByte)(buf[0] & 0x00FF);
            }
            return r;
        }

        public static Byte getByte(byte[] buf, bool asc)
        {
            Byte r = 0;
            if (asc)
            {
                    r <<= 8;
                    r |= (Byte)(buf[0] & 0x00FF);
            }
            else
            {
                    r <<= 8;
                    r |= (Byte)(buf[0] & 0x00FF);
            }
            return r;
        }

        public static short getShort(byte[] buf, bool asc)
        {
            short r = 0;
            if (asc)
            {
                // asc true reads from the last index towards the first, so the last byte becomes
                // the most significant, the reverse of getBytes with the same flag. Bytes 12 34
                // give 0x3412 with true and 0x1234 with false.
                for (int i = buf.Length - 1; i >= 0; i--)
                {
                    r <<= 8;
                    r |= (short)(buf[i] & 0x00FF);
                }
            }
            else
            {
                for (int i = 0; i < buf.Length; i++)
                {
                    r <<= 8;
                    r |= (short)(buf[i] & 0x00FF);
                }
            }
            return r;
        }

        public static ushort getUShort(byte[] buf, bool asc)
        {
            ushort r = 0;
            if (asc)
            {
                for (int i = buf.Length - 1; i >= 0; i--)
                {
                    r <<= 8;
                    r |= (ushort)(buf[i] & 0x00FF);
                }
            }
            else
            {
                for (int i = 0; i < buf.Length; i++)
                {
                    r <<= 8;
                    r |= (ushort)(buf[i] & 0x00FF);
                }
            }
            return r;
        }

        public static int getInt32(byte[] buf, bool asc)
        {
            int r = 0;
            if (asc)
            {
                for (int i = buf.Length - 1; i >= 0; i--)
                {
                    // Each step shifts the running value left by 8 and ORs in the next byte, so 00
                    // 00 00 02 read with asc false goes 0, 0, 0, 2. Any bytes beyond four push the
                    // earlier ones out of the int.
                    r <<= 8;
                    r |= (buf[i] & 0x000000FF);
                }
            }
            else
            {
                for (int i = 0; i < buf.Length; i++)
                {
                    r <<= 8;
                    r |= (buf[i] & 0x000000FF);
                }
            }
            return r;
        }

        public static uint getUInt32(byte[] buf, bool asc)
        {
            if (asc)
            {
                // BitConverter uses the machine's own byte order, so asc true is
                // least-significant-first only on little-endian hardware. asc false reverses the
                // array with LINQ first. Fewer than four bytes makes it throw.
                return BitConverter.ToUInt32(buf, 0);
            }
            else
            {
                return BitConverter.ToUInt32(buf.Reverse().ToArray(), 0);
            }
        }

        public static long getInt64(byte[] buf, bool asc)
        {
            if (asc)
            {
                // Same as getUInt32 but with eight bytes: asc chooses host order or the reversed
                // array.
                return BitConverter.ToInt64(buf, 0);
            }
            else
            {
                return BitConverter.ToInt64(buf.Reverse().ToArray(), 0);
            }
        }

        public static ulong getUInt64(byte[] buf, bool asc)
        {
            if (asc)
            {
                // Same eight-byte scheme as getInt64, returning the value unsigned.
                return BitConverter.ToUInt64(buf, 0);
            }
            else
            {
                return BitConverter.ToUInt64(buf.Reverse().ToArray(), 0);
            }
        }
    }
}
