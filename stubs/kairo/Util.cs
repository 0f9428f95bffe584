// Replacement for the maker's framework utilities (kairo.unity.util): big-endian streams like Java's DataStream, string helpers, bit masks, log, SecureInt.
using System;
using System.Text;
using java.io;

namespace kairo.unity.util
{
    public static class StreamUtil
    {
        private static void WriteBytes(OutputStream os, long v, int n)
        {
            for (int i = n - 1; i >= 0; i--)
                os.Write((int)(v >> (i * 8)) & 0xFF);
        }

        private static long ReadBytes(InputStream stream, int n)
        {
            long v = 0;
            for (int i = 0; i < n; i++)
            {
                int b = stream.Read();
                if (b < 0)
                    throw new System.IO.EndOfStreamException();
                v = (v << 8) | (uint)b;
            }
            return v;
        }

        public static void WriteBoolean(OutputStream os, bool v) { os.Write(v ? 1 : 0); }
        public static bool ReadBoolean(InputStream stream) { return ReadBytes(stream, 1) != 0; }
        public static void WriteShort(OutputStream os, short v) { WriteBytes(os, v, 2); }
        public static int ReadShort(InputStream stream) { return (short)ReadBytes(stream, 2); }
        public static void WriteInt(OutputStream os, int v) { WriteBytes(os, v, 4); }
        public static int ReadInt(InputStream stream) { return (int)ReadBytes(stream, 4); }
        public static void WriteLong(OutputStream os, long v) { WriteBytes(os, v, 8); }
        public static long ReadLong(InputStream stream) { return ReadBytes(stream, 8); }
        public static void WriteFloat(OutputStream os, float v) { WriteInt(os, BitConverter.SingleToInt32Bits(v)); }
        public static float ReadFloat(InputStream stream) { return BitConverter.Int32BitsToSingle(ReadInt(stream)); }

        public static void WriteString(OutputStream os, string s)
        {
            byte[] b = Encoding.UTF8.GetBytes(s ?? "");
            WriteInt(os, b.Length);
            foreach (byte x in b)
                os.Write(x);
        }

        public static string ReadString(InputStream stream)
        {
            byte[] b = new byte[ReadInt(stream)];
            for (int i = 0; i < b.Length; i++)
                b[i] = (byte)ReadBytes(stream, 1);
            return Encoding.UTF8.GetString(b);
        }
    }

    public static class StringUtil
    {
        // Splits on a literal separator and keeps empty fields, as the tables need.
        public static string[] Split(string src, string sep)
        {
            return src.Split(new[] { sep }, StringSplitOptions.None);
        }

        // Fills <0>, <1>... of the template with the tab-separated values.
        public static string Replace(string template, string values)
        {
            string[] v = Split(values ?? "", "\t");
            StringBuilder sb = new StringBuilder(template);
            for (int i = 0; i < v.Length; i++)
                sb.Replace("<" + i + ">", v[i]);
            return sb.ToString();
        }
    }

    public static class StringEx
    {
        public static int Length(string s) { return s == null ? 0 : s.Length; }
    }

    public static class BitUtil
    {
        public static bool Check(int flag, int mask) { return (flag & mask) != 0; }
        public static int On(int flag, int mask) { return flag | mask; }
        public static int Off(int flag, int mask) { return flag & ~mask; }
    }

    public static class Log
    {
        public static void Info(Exception ex) { Console.Error.WriteLine(ex); }
        public static void Info(string text, object arg = null) { Console.Error.WriteLine(arg == null ? text : text + " " + arg); }
    }

    // An int kept masked in memory so that memory scanners cannot find the value.
    public class SecureInt
    {
        private const int KEY = 0x5A3C96E1;
        private int value_;

        public SecureInt(int v) { value_ = v ^ KEY; }
        public int Get() { return value_ ^ KEY; }
        public static explicit operator SecureInt(int v) { return new SecureInt(v); }
        public static implicit operator int(SecureInt v) { return v.Get(); }
    }
}

namespace kairo.unity.graph
{
    public static class Graph
    {
        // Eases from -> to over duration frames; mode 0 linear, 1 ease-in, 2 ease-out, else ease-in-out.
        public static int Easing(int from, int to, int duration, int t, int mode)
        {
            if (duration <= 0 || t >= duration)
                return to;
            if (t <= 0)
                return from;
            double r = (double)t / duration;
            switch (mode)
            {
                case 0: break;
                case 1: r = r * r; break;
                case 2: r = 1 - (1 - r) * (1 - r); break;
                default: r = r < 0.5 ? 2 * r * r : 1 - 2 * (1 - r) * (1 - r); break;
            }
            return from + (int)((to - from) * r);
        }
    }
}

namespace kairo.common.cfg
{
    // Replacement for the maker's build configuration.
    public static class Config
    {
        public const bool DEBUG_CMD = false;
        public const bool PRINT = false;
        // The maker's site, opened in the browser.
        public const string URL_SITE = "http://localhost/";
        // The friend server's address: the stand-in in stubs/system/FriendServer.cs answers it in this process.
        public const string URL_FRIEND = "http://localhost/friend";
    }
}
