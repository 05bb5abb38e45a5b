// Stand-in for the Java runtime's java.util.Vector used by the port.
using System.Collections.Generic;

namespace java.util
{
    public class Vector
    {
        private List<object> items_ = new List<object>();

        public Vector()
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

        public object ElementAt(int index)
        {
            return items_[index];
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

        public bool RemoveElement(object obj)
        {
            return items_.Remove(obj);
        }

        public void RemoveAllElements()
        {
            items_.Clear();
        }

        public bool Contains(object obj)
        {
            return items_.Contains(obj);
        }
    }
}
