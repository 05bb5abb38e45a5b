// Stand-in for the Java runtime's java.lang helpers used by the port.
using System;

namespace java.lang
{
    public class JInteger
    {
        private int value_;

        public JInteger(int value)
        {
            value_ = value;
        }

        public int IntValue()
        {
            return value_;
        }
    }

    public class JMath
    {
        public static double Sqrt(double a)
        {
            return Math.Sqrt(a);
        }

        public static int Abs(int a)
        {
            return Math.Abs(a);
        }
    }

    public class JSystem
    {
        public static void Arraycopy(object src, int srcPos, object dest, int destPos, int length)
        {
            Array.Copy((Array)src, srcPos, (Array)dest, destPos, length);
        }

        public static void Gc()
        {
            GC.Collect();
        }

        public static long CurrentTimeMillis()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }

    public class StringEx
    {
        public static string SubstringJ(string s, int begin, int end)
        {
            return s.Substring(begin, end - begin);
        }

        public static int Length(string s)
        {
            return s.Length;
        }
    }
}
