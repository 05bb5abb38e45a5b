using System;

namespace game
{
    public class GameUtil
    {
        public static Random random_ = new Random();

        public static int RateConvert(int value, int inMin, int inMax, int outMin, int outMax, bool clamp)
        {
            return (int)GameUtil.RateConvert((float)value, (float)inMin, (float)inMax, (float)outMin, (float)outMax, clamp);
        }

        public static float RateConvert(float value, float inMin, float inMax, float outMin, float outMax, bool clamp)
        {
            if (clamp)
            {
                value = Math.Max(Math.Min(inMin, inMax), Math.Min(Math.Max(inMin, inMax), value));
            }
            return outMin + (value - inMin) * (outMax - outMin) / (inMax - inMin);
        }

        public static bool ChRectHitRect(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2, bool inclusive)
        {
            if (inclusive)
            {
                return x1 <= x2 + w2 && x2 <= x1 + w1 && y1 <= y2 + h2 && y2 <= y1 + h1;
            }
            return x1 < x2 + w2 && x2 < x1 + w1 && y1 < y2 + h2 && y2 < y1 + h1;
        }

        public static int Random(int max)
        {
            return GameUtil.random_.Next(max);
        }
    }
}
