// Stand-in for the maker's kairo.unity.graph easing helper.
using System;

namespace kairo.unity.graph
{
    public class Graph
    {
        public static int Easing(int from, int to, int duration, int time, int easing)
        {
            double t = duration <= 0 ? 1.0 : Math.Clamp(time / (double)duration, 0.0, 1.0);
            double e = Math.Clamp(easing / 100.0, -1.0, 1.0);
            double exponent = 1 + Math.Abs(e) * 2;
            double p;
            if (easing > 0)
            {
                p = Math.Pow(t, exponent);
            }
            else if (easing < 0)
            {
                p = 1 - Math.Pow(1 - t, exponent);
            }
            else
            {
                p = t;
            }
            return from + (int)Math.Round((to - from) * p);
        }
    }
}
