using System;
using System.Collections;
using System.Collections.Generic;

namespace nsoftware.IPWorksBLE{
	/// <summary>
	/// Holds BleDescriptor objects and wraps each one in a new Descriptor on every read, so two
	/// reads of one index give distinct wrappers; Contains, IndexOf and Remove compare the
	/// unwrapped objects.
	/// </summary>
	public sealed class DescriptorList : ICloneable, IList<Descriptor>, IList
	{
		private IList m_List = null;
		private bool readOnly = false;
		
		/// <summary>
		/// Keeps the given list itself, not a copy, so the owner's later changes show through;
		/// readOnly cannot change afterwards and makes every mutator throw NotSupportedException.
		/// </summary>
		internal DescriptorList(IList list, bool readOnly) 
		{ 
		    m_List = list; 
		    this.readOnly = readOnly;
		}
	
		/// <summary>
		/// Adds a value to the end of the collection.
		/// </summary>
		public void Add(Descriptor value)
		{ if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only."); m_List.Add(UnwrapHelper(value)); }
		
		/// <summary>
		/// Determines whether the collection contains a specific value.
		/// </summary>
		public bool Contains(Descriptor value)
		{ return m_List.Contains(UnwrapHelper(value)); }
		
		/// <summary>
		/// Determines the index of a specific item in the collection.
		/// </summary>
		public int IndexOf(Descriptor value)
		{ return m_List.IndexOf(UnwrapHelper(value)); }
		
		/// <summary>
		/// Inserts a value into the collection at the specified location.
		/// </summary>
		public void Insert(int index, Descriptor value)
		{ if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only."); m_List.Insert(index, UnwrapHelper(value)); }
		
		/// <summary>
		/// Removes a specific item from the collection.
		/// </summary>
		public bool Remove(Descriptor value)
		{
			// The result reflects membership before removal; a missing value returns false and
			// leaves the list unchanged.
			if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only.");
			bool match = m_List.Contains(UnwrapHelper(value));
			m_List.Remove(UnwrapHelper(value));
			return match;
		}

		/// <summary>
		/// Copies the elements of the collection to an array, starting at a particular array index.
		/// </summary>
		public void CopyTo(Descriptor[] array, int index)
		{
			// Copies only as many items as fit from index onward; a short array does not raise an
			// exception.
			IEnumerator e = GetEnumerator();
			while (e.MoveNext() && index < array.Length)
				array.SetValue(WrapHelper(e.Current), index++);
		}
		/// <summary>
		/// Returns an enumerator that can iterate through the collection.
		/// </summary>
		public IEnumerator<Descriptor> GetEnumerator()
		{ return new DescriptorEnumerator(m_List.GetEnumerator(), new Cryptography.WrapperDelegate(Wrap) ); }
		
#region IList implementation
		
		/// <summary>
		/// Null is stored as null; an object that is neither a Descriptor nor a BleDescriptor
		/// throws InvalidCastException.
		/// </summary>
		public int Add(object value)
		{ if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only."); return m_List.Add(UnwrapHelper(value)); }
		
		public bool Contains(object value)
		{ return m_List.Contains(UnwrapHelper(value)); }
		
		public int IndexOf(object value)
		{ return m_List.IndexOf(UnwrapHelper(value)); }
		
		public void Insert(int index, object value)
		{ if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only."); m_List.Insert(index, UnwrapHelper(value)); }

		object IList.this[int index]
		{
			get { return WrapHelper(m_List[index]); }
			set { if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only."); m_List[index] = UnwrapHelper(value); }
		}

		public void Remove(object value)
		{ if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only."); m_List.Remove(UnwrapHelper(value)); }
		
		public void CopyTo(Array array, int index)
		{
			IEnumerator e = m_List.GetEnumerator();
			// Copies the same way as the typed overload; the array's element type must accept
			// Descriptor, or SetValue throws.
			while (e.MoveNext() && index < array.Length)
				array.SetValue(WrapHelper(e.Current), index++);
		}
		
#endregion
		
        /// <summary>
        /// Inteface Wrapper
        /// </summary>        
		private static object Wrap(object o) { if (o is Descriptor) return o; else return new Descriptor((Cryptography.BleDescriptor)o); }
        /// <summary>
        /// Inteface Unwrapper
        /// </summary>        
		private static object Unwrap(object o) { if (o is Cryptography.BleDescriptor) return o; else return ((Descriptor)o).Unwrap(); }
        /// <summary>
        /// Helper Wrapper
        /// </summary>        
		private object WrapHelper(object o) { return o == null ? null : Wrap(o); }
        /// <summary>
        /// Helper Unwrapper
        /// </summary>        
		private object UnwrapHelper(object o) { return o == null ? null : Unwrap(o); }
		
		/// <summary>
		/// Gets the number of elements contained in the collection.
		/// </summary>
		public int Count
		{ get { return m_List.Count; } }
		
		/// <summary>
		/// Gets a value indicating whether access to the collection is synchronized (thread-safe).
		/// </summary>
		public bool IsSynchronized
		{ get { return m_List.IsSynchronized; } }
		
		/// <summary>
		/// Gets an object that can be used to synchronize access to the collection.
		/// </summary>
		public object SyncRoot
		{ get { return m_List.SyncRoot; } }
		
		/// <summary>
		/// Adds clones, so the added items are not shared with coll; on a read-only list the first
		/// Add throws.
		/// </summary>
		public void AddRange(DescriptorList coll)
		{
			foreach (Descriptor c in coll)
				Add((Descriptor)c.Clone());
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void Clear()
		{ if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only."); m_List.Clear(); }
		
		/// <summary>
		/// Gets a value indicating whether the collection has a fixed size.
		/// </summary>
		public bool IsFixedSize
		{ get { return m_List.IsFixedSize; } }
		
		/// <summary>
		/// Gets a value indicating whether the IList is read-only.
		/// </summary>
		public bool IsReadOnly
		{ get { return readOnly; } }
		
		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		public void RemoveAt(int index)
		{ if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only."); m_List.RemoveAt(index); }

		/// <summary>
		/// Gets or sets the item at the specified index.
		/// </summary>
		/// <remarks>
		/// The C# language uses this property to provide access to instances of the collection using the [] notation.
		/// </remarks>
		public Descriptor this[int index]
		{
			// Each get returns a new wrapper, and a null entry comes back as null.
			get { return (Descriptor)WrapHelper(m_List[index]); }
			set { if (readOnly) throw new NotSupportedException("Operation prohibited: list is read-only."); m_List[index] = UnwrapHelper(value); }
		}
		
#region IEnumerable implementation
		
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{ return new Cryptography.TransformingEnumerator(m_List.GetEnumerator(), new Cryptography.WrapperDelegate(Wrap) ); }
#endregion
		
#region Clone implementation
		
		/// <summary>
		/// Deep copy: each item is cloned into a new NativeList, and the copy keeps this list's
		/// read-only flag.
		/// </summary>
		public object Clone()
		{
			Cryptography.NativeList t = new Cryptography.NativeList(); 
			for (int i = 0; i < Count; i++) { 	 
				t.Add(this[i].Clone()); 
			}
			return new DescriptorList(t, readOnly);
		}
#endregion
	}

	/// <summary>
	/// Provides the IEnumerator interface for DescriptorList
	/// </summary>
	public class DescriptorEnumerator: IEnumerator<Descriptor>
	{
		private Cryptography.WrapperDelegate Wrap;
		private IEnumerator m_Enumerator = null;

		internal DescriptorEnumerator(IEnumerator enumerator, Cryptography.WrapperDelegate wrap)
		{ m_Enumerator = enumerator; Wrap = wrap; }

		protected object WrapHelper(object o) { return o == null ? null : Wrap(o); }

		/// <summary>
		/// Creates a new wrapper each time Current is read.
		/// </summary>
		public Descriptor Current
		{ get { return (Descriptor)WrapHelper(m_Enumerator.Current); } }
		
		object System.Collections.IEnumerator.Current
		{ get { return WrapHelper(m_Enumerator.Current); } }

		public bool MoveNext()
		{ return m_Enumerator.MoveNext(); }
		
		public void Reset()
		{ m_Enumerator.Reset(); }
		
		/// <summary>
		/// Only drops the inner enumerator, so any later MoveNext, Reset or Current throws
		/// NullReferenceException.
		/// </summary>
		public void Dispose()
		{ m_Enumerator = null; }
	}
}
