// Stand-in for the maker's kairo.unity.util helpers (bits, vectors, arrays, log).
using System;
using System.Collections.Generic;

namespace kairo.unity.util
{
    public class BitUtil
    {
        public static bool Check(int flags, int bit)
        {
            return (flags & bit) != 0;
        }

        public static int On(int flags, int bit)
        {
            return flags | bit;
        }
    }

    public class FastVector
    {
        private List<object> items_ = new List<object>();

        public FastVector()
        {
        }

        public int Size()
        {
            return items_.Count;
        }

        public object FirstElement()
        {
            return items_[0];
        }

        public object LastElement()
        {
            return items_[items_.Count - 1];
        }

        public void AddElement(object obj)
        {
            items_.Add(obj);
        }

        public void InsertElementAt(object obj, int index)
        {
            items_.Insert(index, obj);
        }

        public void RemoveElementAt(int index)
        {
            items_.RemoveAt(index);
        }

        public void RemoveAllElements()
        {
            items_.Clear();
        }
    }

    public class JTool
    {
        public static T MakeArray<T>(int[] lengths)
        {
            return (T)(object)Build(typeof(T), lengths, 0);
        }

        private static Array Build(Type type, int[] lengths, int depth)
        {
            Type elementType = type.GetElementType();
            Array array = Array.CreateInstance(elementType, lengths[depth]);
            if (depth + 1 < lengths.Length && elementType.IsArray)
            {
                for (int i = 0; i < lengths[depth]; i++)
                {
                    array.SetValue(Build(elementType, lengths, depth + 1), i);
                }
            }
            return array;
        }
    }

    public class Log
    {
        public static void Info(Exception e)
        {
            if (e != null)
            {
                Console.Error.WriteLine(e);
            }
        }

        public static void Info(string message, Exception e)
        {
            Console.Error.WriteLine(message);
            if (e != null)
            {
                Console.Error.WriteLine(e);
            }
        }
    }
}
