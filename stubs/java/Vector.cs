// Stand-in for the Java-compatibility library's java.util.Vector: a working replacement over System.Collections.Generic.List.
using System.Collections;
using System.Collections.Generic;

namespace java.util
{
	public class Vector<T> : IEnumerable<T>
	{
		/// <summary>
		/// Unlike Java's Vector, whose methods are synchronized, this list takes no lock.
		/// </summary>
		protected List<T> list_ = new List<T>();

		public T ElementAt(int index) { return list_[index]; }
		public int Size() { return list_.Count; }
		public void AddElement(T obj) { list_.Add(obj); }
		public void InsertElementAt(T obj, int index) { list_.Insert(index, obj); }
		public void RemoveElementAt(int index) { list_.RemoveAt(index); }
		public void RemoveAllElements() { list_.Clear(); }
		public void Clear() { list_.Clear(); }
		public bool Contains(T obj) { return list_.Contains(obj); }
		public int IndexOf(T obj) { return list_.IndexOf(obj); }

		public IEnumerator<T> GetEnumerator() { return list_.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return list_.GetEnumerator(); }
	}

	/// <summary>Untyped vector: elements are cast by the caller.</summary>
	public class Vector : Vector<object>
	{
	}
}
