/*
 * Presents one service by forwarding each read-only property to a wrapped Cryptography.BleService
 * in obj, rethrowing Cryptography.EngineException as IPWorksBLEException. The internal constructor
 * wraps an existing object by reference, and Unwrap hands it back.
 */
using System;
using System.ComponentModel;

namespace nsoftware.IPWorksBLE{

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Service : ICloneable, IDisposable, Cryptography.IDescribable
	{
		private Cryptography.BleService obj = null;

		public Service()
		{ obj = new Cryptography.BleService(); }

		internal Service(Cryptography.BleService obj)
		{ this.obj = obj; }

		internal Cryptography.BleService Unwrap()
		{ return obj; }

		[DefaultValue("")]
		public string Description
		{
			get {
				try { return obj.GetDescription(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		[DefaultValue("")]
		public string Id
		{
			get {
				try { return obj.GetLabel(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		/// <summary>
		/// The inner object returns this as a single string, and the wrapper passes it on without
		/// splitting it; ParentSvcIds works the same way.
		/// </summary>
		[DefaultValue("")]
		public string IncludedSvcIds
		{
			get {
				try { return obj.GetIncludedServices(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		[DefaultValue("")]
		public string ParentSvcIds
		{
			get {
				try { return obj.GetParentServices(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		[DefaultValue("")]
		public string Uuid
		{
			get {
				try { return obj.GetUuidText(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		/// <summary>
		/// After Dispose, obj is null, so property reads throw NullReferenceException, which the
		/// catch blocks do not convert; a repeated Dispose does nothing.
		/// </summary>
		public void Dispose()
		{
			IDisposable disposable = (object)obj as IDisposable;
			if (disposable != null) disposable.Dispose();
			obj = null;
		}

		/// <summary>
		/// The new wrapper holds whatever CloneUnsupported returns.
		/// </summary>
		public object Clone()
		{ return new Service((Cryptography.BleService)obj.CloneUnsupported()); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public string[] GetDescriptiveProps()
		{
			// Without an IDescribable inner object, including after Dispose, this returns an empty
			// array and GetShouldSerialize returns false.
			Cryptography.IDescribable describable = (object)obj as Cryptography.IDescribable;
			return describable != null ? describable.GetDescriptiveProps() : new string[0];
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool GetShouldSerialize()
		{
			Cryptography.IDescribable describable = (object)obj as Cryptography.IDescribable;
			return describable != null ? describable.GetShouldSerialize() : false;
		}
	}
}
