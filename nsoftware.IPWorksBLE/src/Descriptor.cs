/*
 * Presents one descriptor by forwarding each read-only property to a wrapped
 * Cryptography.BleDescriptor in obj, rethrowing Cryptography.EngineException as
 * IPWorksBLEException. DescriptorList stores the inner objects and wraps them through the internal
 * constructor and Unwrap, so both share one underlying object.
 */
using System;
using System.ComponentModel;

namespace nsoftware.IPWorksBLE{

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Descriptor : ICloneable, IDisposable, Cryptography.IDescribable
	{
		private Cryptography.BleDescriptor obj = null;

		public Descriptor()
		{ obj = new Cryptography.BleDescriptor(); }

		internal Descriptor(Cryptography.BleDescriptor obj)
		{ this.obj = obj; }

		internal Cryptography.BleDescriptor Unwrap()
		{ return obj; }

		public byte[] CachedValueB
		{
			get {
				try { return obj.ReadValue(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		public string CachedValue
		{
			get {
				// Reads the value again on each access and decodes it with the charset the inner
				// object reports.
				try { return Cryptography.TextCodec.DecodeText(obj.ReadValue(), obj.GetCharset()); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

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

		[DefaultValue("")]
		public string Uuid
		{
			get {
				try { return obj.GetUuidText(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		/// <summary>
		/// Setting obj to null means later property reads throw NullReferenceException, not
		/// IPWorksBLEException; a repeated Dispose does nothing.
		/// </summary>
		public void Dispose()
		{
			IDisposable disposable = (object)obj as IDisposable;
			if (disposable != null) disposable.Dispose();
			obj = null;
		}

		/// <summary>
		/// DescriptorList.Clone and AddRange build their copies through this.
		/// </summary>
		public object Clone()
		{ return new Descriptor((Cryptography.BleDescriptor)obj.CloneUnsupported()); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public string[] GetDescriptiveProps()
		{
			// Yields an empty array when the inner object is not IDescribable or has been
			// disposed.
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
