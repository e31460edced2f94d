/*
 * Exposes an untyped list as a list of Service. Values are unwrapped before storage, with a
 * Service giving up its inner object through Unwrap. When read, stored BleService objects are
 * wrapped in new Service instances. A read-only flag fixed at construction makes every mutator
 * throw NotSupportedException. Clone copies each element into a new NativeList and keeps the flag.
 */
using nsoftware.IPWorksBLE.Cryptography;
using System.Collections;
using System.Collections.Generic;

namespace nsoftware.IPWorksBLE {
  public sealed class ServiceList : System.ICloneable, IList<Service>, IList {
    private IList m_List = null;
    private bool readOnly = false;
    /// <summary>
    /// Stores the given list by reference, so changes through either reference show in both.
    /// </summary>
    internal ServiceList(IList list, bool readOnly) {
      m_List = list;
      this.readOnly = readOnly;
    }
    public void Add(Service value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Add(UnwrapHelper(value));
    }

    public bool Contains(Service value) {
      return m_List.Contains(UnwrapHelper(value));
    }

    public int IndexOf(Service value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }

    public void Insert(int index, Service value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only."); m_List.Insert(index, UnwrapHelper(value));
    }

    /// <summary>
    /// IList.Remove returns nothing, so presence is checked with Contains first to produce the
    /// result.
    /// </summary>
    public bool Remove(Service value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      bool result = m_List.Contains(UnwrapHelper(value));
      m_List.Remove(UnwrapHelper(value));
      return result;
    }

     /// <summary>
     /// Stops silently when the array fills instead of throwing. For example, five elements copied
     /// into a length-3 array from index 1 fill slots 1 and 2 only.
     /// </summary>
     public void CopyTo(Service[] array, int index) { 
      IEnumerator e = this.GetEnumerator();
      while (e.MoveNext() && index < array.Length) array.SetValue(WrapHelper(e.Current), index++);
    }
    public IEnumerator <Service> GetEnumerator() {
      return new ServiceEnumerator(m_List.GetEnumerator(), new WrapperDelegate(Wrap));
    }

    public int Add(object value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      return m_List.Add(UnwrapHelper(value));
    }

    public bool Contains(object value) {
      return m_List.Contains(UnwrapHelper(value));
    }

    public int IndexOf(object value) {
      return m_List.IndexOf(UnwrapHelper(value));
    }

    public void Insert(int index, object value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only."); m_List.Insert(index, UnwrapHelper(value));
    }

    object IList.this[int index] {
      get { return WrapHelper(m_List[index]); }
      set { if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only."); m_List[index] = UnwrapHelper(value); }
    }
    public void Remove(object value) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Remove(UnwrapHelper(value));
    }

     public void CopyTo(System.Array array, int index) { 
      IEnumerator e = m_List.GetEnumerator();
      while (e.MoveNext() && index < array.Length) array.SetValue(WrapHelper(e.Current), index++);
    }


    /// <summary>
    /// A Service passes through unchanged. Anything else is cast to BleService, so other types
    /// throw InvalidCastException.
    /// </summary>
    private static object Wrap(object o) {
      if (o is Service) return o; else return new Service((BleService)o);
    }

    /// <summary>
    /// The reverse of Wrap: a BleService is stored as is, and anything else must be a Service.
    /// </summary>
    private static object Unwrap(object o) {
      if (o is BleService) return o; else return ((Service)o).Unwrap();
    }

    private object WrapHelper(object o) {
      return o==null? null : ServiceList.Wrap(o);
    }

    private object UnwrapHelper(object o) {
      return o==null? null : ServiceList.Unwrap(o);
    }

    public int Count {
      get { return m_List.Count; }
    }

    public bool IsSynchronized {
      get { return m_List.IsSynchronized; }
    }

    public object SyncRoot {
      get { return m_List.SyncRoot; }
    }
    /// <summary>
    /// Adds clones rather than the source objects. Each Add checks the read-only flag, so on a
    /// read-only list the first element throws.
    /// </summary>
    public void AddRange(ServiceList coll) {
      foreach (Service value in coll) {
        Add((Service)value.Clone());
      }
    }


    public void Clear() {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.Clear();
    }

    public bool IsFixedSize {
      get { return m_List.IsFixedSize; }
    }

    public bool IsReadOnly {
      get { return this.readOnly; }
    }
    public void RemoveAt(int index) {
      if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only.");
      m_List.RemoveAt(index);
    }

    /// <summary>
    /// Each get wraps anew, so two reads of a stored BleService give two different Service
    /// instances.
    /// </summary>
    public Service this[int index] {
      get { return (Service)WrapHelper(m_List[index]); }
      set { if (readOnly) throw new System.NotSupportedException("Operation prohibited: list is read-only."); m_List[index] = UnwrapHelper(value); }
    }

     /// <summary>
     /// Non-generic enumeration uses TransformingEnumerator with the same Wrap delegate, so both
     /// enumeration paths yield Service objects.
     /// </summary>
     System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return new nsoftware.IPWorksBLE.Cryptography.TransformingEnumerator(m_List.GetEnumerator(), new nsoftware.IPWorksBLE.Cryptography.WrapperDelegate(Wrap));
    }
    /// <summary>
    /// Elements are cloned one by one through the indexer, so the copy shares no Service objects
    /// with this list.
    /// </summary>
    public object Clone() {
      nsoftware.IPWorksBLE.Cryptography.NativeList L = new nsoftware.IPWorksBLE.Cryptography.NativeList();
      for (int i = 0; i < this.Count; i++) {
        L.Add(this[i].Clone());
      }
      return new ServiceList(L, this.readOnly);
    }
  }

}
