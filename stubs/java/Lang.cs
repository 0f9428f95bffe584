// Replacement for the Java emulation layer (java.lang) the game was ported against: small working versions of the members it calls.
using System;
using System.Threading;

namespace java.lang
{
    public static class JInteger
    {
        // Like Java's Integer.parseInt: an optional sign and decimal digits, else it throws.
        public static int ParseInt(string s)
        {
            if (s == null)
                throw new FormatException("null");
            return int.Parse(s.Trim(), System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public static class JMath
    {
        public static float Abs(float a) { return Math.Abs(a); }
        public static int Abs(int a) { return Math.Abs(a); }
        public static double Cos(double rad) { return Math.Cos(rad); }
        public static double Sin(double rad) { return Math.Sin(rad); }
        public static double ToRadians(double angle) { return angle * Math.PI / 180.0; }
    }

    public static class JString
    {
        public static string ValueOf(long v) { return v.ToString(System.Globalization.CultureInfo.InvariantCulture); }
    }

    public class JThread
    {
        private readonly Thread thread_;
        private readonly Action run_;
        // Tests set this to run each thread's work inside Start(), so a request that ends at once is replayed deterministically.
        public static bool inline_;

        public JThread(Action run)
        {
            run_ = run;
            thread_ = new Thread(() => run()) { IsBackground = true };
        }

        public void Start()
        {
            if (inline_)
                run_();
            else
                thread_.Start();
        }

        public void Join() { thread_.Join(); }
    }
}
