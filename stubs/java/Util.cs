// Replacement for the Java emulation layer (java.util): Vector as a growable list, JLocale for the device locale.
using System.Collections;
using System.Collections.Generic;

namespace java.util
{
    /// <summary>
    /// Unlike java.util.Vector, whose methods are synchronized, this list takes no lock, and a bad
    /// index throws ArgumentOutOfRangeException rather than ArrayIndexOutOfBoundsException.
    /// </summary>
    public class Vector : IEnumerable
    {
        protected readonly List<object> items_ = new List<object>();

        public int Size() { return items_.Count; }
        public object ElementAt(int i) { return items_[i]; }
        public object FirstElement() { return items_[0]; }
        public void AddElement(object o) { items_.Add(o); }
        public void InsertElementAt(object o, int i) { items_.Insert(i, o); }
        public bool Contains(object o) { return items_.Contains(o); }
        public int IndexOf(object o) { return items_.IndexOf(o); }
        public void RemoveElement(object o) { items_.Remove(o); }
        public void RemoveElementAt(int i) { items_.RemoveAt(i); }
        public void RemoveAllElements() { items_.Clear(); }
        IEnumerator IEnumerable.GetEnumerator() { return items_.GetEnumerator(); }
    }

    public class Vector<T> : Vector, IEnumerable<T>
    {
        public void Add(T o) { items_.Add(o); }
        public void AddElement(T o) { items_.Add(o); }
        public new T ElementAt(int i) { return (T)items_[i]; }
        public new T FirstElement() { return (T)items_[0]; }
        public IEnumerator<T> GetEnumerator()
        {
            foreach (object o in items_)
                yield return (T)o;
        }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class JLocale
    {
        private readonly string country_;

        private JLocale(string country) { country_ = country; }

        public static JLocale GetDefault()
        {
            string name = System.Globalization.CultureInfo.CurrentCulture.Name;
            int dash = name.LastIndexOf('-');
            return new JLocale(dash >= 0 ? name.Substring(dash + 1).ToUpperInvariant() : "");
        }

        public string GetCountry() { return country_; }
    }
}
