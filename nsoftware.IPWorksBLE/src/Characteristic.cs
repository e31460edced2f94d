/*
 * Presents one characteristic by forwarding each property to a wrapped
 * Cryptography.BleCharacteristic held in obj. Each accessor rethrows Cryptography.EngineException
 * as IPWorksBLEException, so callers see one exception type. CharacteristicList stores the inner
 * objects and wraps them through the internal constructor and Unwrap, so wrapper and list share
 * the same underlying object. After Dispose, obj is null and property access throws
 * NullReferenceException, which the catch blocks leave unconverted.
 */
using System;
using System.ComponentModel;

namespace nsoftware.IPWorksBLE{

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Characteristic : ICloneable, IDisposable, Cryptography.IDescribable
	{
		private Cryptography.BleCharacteristic obj = null;

		public Characteristic()
		{ obj = new Cryptography.BleCharacteristic(); }

		/// <summary>
		/// Wraps an existing object by reference without copying it; CharacteristicList's Wrap uses
		/// this to surface stored items.
		/// </summary>
		internal Characteristic(Cryptography.BleCharacteristic obj)
		{ this.obj = obj; }

		/// <summary>
		/// Lets CharacteristicList store and compare the inner object, so its Contains and IndexOf
		/// match on the inner object rather than on the wrapper.
		/// </summary>
		internal Cryptography.BleCharacteristic Unwrap()
		{ return obj; }

		public byte[] CachedValueB
		{
			get {
				try { return obj.ReadValue(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		/// <summary>
		/// Reads the value again on each access and decodes it with the charset the inner object
		/// reports; CachedValueB returns the same bytes undecoded.
		/// </summary>
		public string CachedValue
		{
			get {
				try { return Cryptography.TextCodec.DecodeText(obj.ReadValue(), obj.GetCharset()); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		[DefaultValue(false)]
		public bool CanSubscribe
		{
			get {
				try { return obj.CanSubscribe(); }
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

		[DefaultValue(0)]
		public int Flags
		{
			get {
				try { return obj.GetProperties(); }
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

		[DefaultValue(false)]
		public bool Subscribed
		{
			get {
				try { return obj.IsSubscribed(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
			set {
				try { obj.SetSubscribed(value); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		[DefaultValue("")]
		public string UserDescription
		{
			get {
				try { return obj.GetUserDescription(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
			set {
				try { obj.SetUserDescription(value); }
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
		/// DefaultValue only tells designers what counts as default; the getter still returns
		/// whatever GetExponent yields.
		/// </summary>
		[DefaultValue(-1)]
		public int ValueExponent
		{
			get {
				try { return obj.GetExponent(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		[DefaultValue(ValueFormats.vfUndefined)]
		public ValueFormats ValueFormat
		{
			get {
				// A code with no named ValueFormats member still casts without error and comes
				// back as an unnamed enum value.
				try { return (ValueFormats)obj.GetFormatCode(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		[DefaultValue(0)]
		public int ValueFormatCount
		{
			get {
				try { return obj.GetFormatCount(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		[DefaultValue(-1)]
		public int ValueFormatIndex
		{
			get {
				try { return obj.GetFormatIndex(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
			set {
				try { obj.SetFormatIndex(value); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		[DefaultValue("")]
		public string ValueUnit
		{
			get {
				try { return obj.GetUnit(); }
				catch (Cryptography.EngineException ex) { throw new IPWorksBLEException(ex); }
			}
		}

		public void Dispose()
		{
			// If the inner object is not IDisposable, or obj is already null, nothing is disposed,
			// so a second Dispose call does nothing.
			IDisposable disposable = (object)obj as IDisposable;
			if (disposable != null) disposable.Dispose();
			obj = null;
		}

		/// <summary>
		/// CharacteristicList.Clone and AddRange fill new lists with these wrappers around what
		/// CloneUnsupported returns.
		/// </summary>
		public object Clone()
		{ return new Characteristic((Cryptography.BleCharacteristic)obj.CloneUnsupported()); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public string[] GetDescriptiveProps()
		{
			// After Dispose, or when the inner object is not IDescribable, this reports no
			// properties and GetShouldSerialize reports false.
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
