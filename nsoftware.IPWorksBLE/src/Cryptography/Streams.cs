/*
 * Provides stream, text and enumeration helpers for the cryptography code. StreamProxy and
 * StreamWrapper pass every Stream member straight to a wrapped stream, and closing one also closes
 * the wrapped stream. TextCodec and TextBuilder do their byte/text conversions through
 * ConstantTimeComparer's encoding helpers. ByteArrayStream and the two file streams pick the
 * backing stream held in ByteStreamBase's inherited stream field, while ByteBuffer adds reset and
 * copy-out over whatever the base holds. TransformingEnumerator maps each item of another
 * enumerator through a delegate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Collections;
using System.Security.Cryptography.X509Certificates;

namespace nsoftware.IPWorksBLE.Cryptography 
{
  /// <summary>
  /// Holds no state of its own: every property and method forwards to innerStream, so seeking,
  /// length and capability checks reflect the wrapped stream exactly.
  /// </summary>
  internal sealed class StreamProxy : Stream
  {
    public StreamProxy(Stream stream)
    {
      this.innerStream = stream;
    }

    public override bool CanRead
    {
      get
      {
        return innerStream.CanRead;
      }
    }
    public override bool CanSeek
    {
      get
      {
        return innerStream.CanSeek;
      }
    }
    public override bool CanWrite
    {
      get
      {
        return innerStream.CanWrite;
      }
    }
    public override void Flush()
    {
      innerStream.Flush();
    }
    public override long Length
    {
      get
      {
        return innerStream.Length;
      }
    }
    public override long Position
    {
      get
      {
        return innerStream.Position;
      }
      set
      {
        innerStream.Position = value;
      }
    }
    public override int Read(byte[] buffer, int offset, int count)
    {
      return innerStream.Read(buffer, offset, count);
    }
    public override long Seek(long offset, SeekOrigin origin)
    {
      return innerStream.Seek(offset, origin);
    }
    public override void SetLength(long value)
    {
      innerStream.SetLength(value);
    }
    public override void Write(byte[] buffer, int offset, int count)
    {
      innerStream.Write(buffer, offset, count);
    }
    public override void Close()
    {
      // Closes the base first, then the wrapped stream; the null check lets Close finish when the
      // proxy was built around null.
      base.Close();
      if (innerStream != null)
      {
        innerStream.Close();
      }
    }

    #region Private stuff

    private Stream innerStream;
    #endregion
  }

  /// <summary>
  /// Same forwarding design as StreamProxy, including closing the wrapped stream when this one
  /// closes.
  /// </summary>
  internal sealed class StreamWrapper : Stream
  {
    public StreamWrapper(Stream stream)
    {
      this.baseStream = stream;
    }

    public override bool CanRead
    {
      get
      {
        return this.baseStream.CanRead;
      }
    }
    public override bool CanSeek
    {
      get
      {
        return this.baseStream.CanSeek;
      }
    }
    public override bool CanWrite
    {
      get
      {
        return this.baseStream.CanWrite;
      }
    }
    public override void Flush()
    {
      this.baseStream.Flush();
    }
    public override long Length
    {
      get
      {
        return this.baseStream.Length;
      }
    }
    public override long Position
    {
      get
      {
        return this.baseStream.Position;
      }
      set
      {
        this.baseStream.Position = value;
      }
    }
    public override int Read(byte[] buffer, int offset, int count)
    {
      return this.baseStream.Read(buffer, offset, count);
    }
    public override long Seek(long offset, SeekOrigin origin)
    {
      return this.baseStream.Seek(offset, origin);
    }
    public override void SetLength(long value)
    {
      this.baseStream.SetLength(value);
    }
    public override void Write(byte[] buffer, int offset, int count)
    {
      this.baseStream.Write(buffer, offset, count);
    }
    public override void Close()
    {
      base.Close();
      if (this.baseStream != null)
      {
        this.baseStream.Close();
      }
    }

    #region Private stuff

    private Stream baseStream;
    #endregion
  }

  internal sealed class TextCodec
  {


    /// <summary>
    /// Passes codeBase unchanged to ConstantTimeComparer.GetBytes, which chooses how the characters
    /// become bytes; DecodeText is the matching reverse call.
    /// </summary>
    public static byte[] EncodeText(string str, string codeBase)
    {
      return ConstantTimeComparer.GetBytes(str, codeBase);
    }

    public static String DecodeText(byte[] bytes, String codeBase)
    {
      return ConstantTimeComparer.GetString(bytes, codeBase);
    }


  }

/// <summary>
/// Mutable text accumulator over a StringBuilder; each Append returns this so calls can be chained.
/// </summary>
[System.Reflection.DefaultMember("Item")]
    internal sealed class TextBuilder
    {
        #region Private Members

        private StringBuilder builder;

        #endregion

        #region Constructors

        /// <summary>
        /// SpecialName marks this pair as property-style accessors. Setting a smaller count
        /// truncates the text; a larger one pads with '\0' characters, following
        /// StringBuilder.Length.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public int GetCharCount()
        {
            return builder.Length;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetCharCount(int length)
        {
            builder.Length = length;
        }

        /// <summary>
        /// Chains to the parameterless constructor so builder exists before Append runs.
        /// </summary>
        internal TextBuilder(String text) : this()
        {
            Append(text);
        }

        internal TextBuilder()
        {
            builder = new StringBuilder();
        }

        internal TextBuilder(int capacity)
        {
            builder = new StringBuilder(capacity);
        }

        #endregion

        #region Methods

        internal void Truncate(int length)
        {
            this.SetCharCount(length);
        }

        public TextBuilder Append(byte value)
        {
            // Appends the number's decimal text, so 65 adds "65", not 'A'; use Append(byte[]) to
            // decode bytes as characters.
            builder.Append(value);
            return this;
        }

        public TextBuilder Append(Object value)
        {
            // Calls ToString on value, so a null argument throws here.
            return Append(value.ToString());
        }

        public TextBuilder Append(TextBuilder value)
        {
            return Append(value.ToText());
        }

        public TextBuilder Append(byte[] value)
        {
            return AppendRange(value, 0, value.Length);
        }

        public TextBuilder AppendRange(byte[] value, int index, int count)
        {
            // Decodes the byte range with ConstantTimeComparer's default encoding before
            // appending.
            builder.Append(ConstantTimeComparer.GetDefaultEncoding().GetChars(value, index, count));
            return this;
        }

        public TextBuilder Append(String value)
        {
            builder.Append(value);
            return this;
        }

        public TextBuilder Append(char value)
        {
            builder.Append(value);
            return this;
        }

        public TextBuilder AppendRange(char[] value, int index, int count)
        {
            builder.Append(value, index, count);
            return this;
        }

        /// <summary>
        /// The second argument is an exclusive end index, not a length: on "abcdefg", Remove(2, 5)
        /// removes indices 2 to 4 ("cde") and leaves "abfg".
        /// </summary>
        public TextBuilder Remove(int start, int end)
        {
            builder.Remove(start, end - start);
            return this;
        }

        public byte[] ToBytes()
        {
            // Encodes the current text with the single-argument GetBytes overload rather than a
            // caller-chosen code base.
            return ConstantTimeComparer.GetBytes(ToText());
        }

        public String ToText()
        {
            return builder.ToString();
        }

        #endregion
    }
  /// <summary>
  /// Reusable byte sink: GetContents copies out what has been written through the base's ToArray,
  /// and Clear empties it for reuse.
  /// </summary>
  internal sealed class ByteBuffer : ByteStreamBase
  {

    public byte[] GetContents()
    {
      return ToArray();
    }

    public void Clear()
    {
      // Rewinds before truncating so the next write starts at offset 0 of the emptied stream.
      stream.Position = 0;
      stream.SetLength(0);
    }
  }

  internal sealed class ByteArrayStream : ByteStreamBase
  {
    
    #region Constructors

    /// <summary>
    /// A MemoryStream over a caller array uses that array directly without copying and cannot grow
    /// past its size.
    /// </summary>
    internal ByteArrayStream(byte[] buffer) : base(new MemoryStream(buffer))
    {
    }
        
    /// <summary>
    /// Only buffer[index] to buffer[index + count - 1] is visible; Position 0 maps to
    /// buffer[index].
    /// </summary>
    internal ByteArrayStream(byte[] buffer, int index, int count) : base(new MemoryStream(buffer, index, count))
    {
    }

    #endregion
  }

  internal sealed class FileReadStream : ByteStreamBase
  {
    #region Constructors

    /// <summary>
    /// Opens read-only but shares ReadWrite, so other handles may keep writing the file. An
    /// IOException is rethrown as is; any other failure is wrapped in an IOException, so callers
    /// catch a single type.
    /// </summary>
    internal FileReadStream(String path)
    {
      try
      {
        this.stream = LocalFile.OpenStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
      }
      catch (IOException)
      {
        throw;
      }
      catch (Exception x)
      {
        throw new IOException(x.Message, x);
      }

    }
    #endregion
  }

  internal sealed class FileWriteStream : ByteStreamBase
  {
    #region Constructors

    internal FileWriteStream(String path) : this(path, false)
    {
    }

    internal FileWriteStream(String path, bool append) : this(path, append, FileShare.None)
    {
    }

    /// <summary>
    /// append selects FileMode.Append; otherwise FileMode.Create replaces any existing content. The
    /// shorter constructors default to no sharing. Every failure, an IOException included, is
    /// wrapped in a new IOException.
    /// </summary>
    internal FileWriteStream(String path, bool append, FileShare share)
    {
      try
      {
        this.stream = LocalFile.OpenStream(path, append ? FileMode.Append : FileMode.Create, FileAccess.Write, share);
      }
      catch (Exception x)
      {
        throw new IOException(x.Message, x);
      }
    }
    #endregion
  }

  /// <summary>
  /// Converts lazily: converter runs on each read of Current, with no caching, so reading Current
  /// twice calls it twice.
  /// </summary>
  internal sealed class TransformingEnumerator : IEnumerator
  {
    internal TransformingEnumerator(IEnumerator enumerator, WrapperDelegate converter)
    {
      this.source = enumerator;
      this.converter = converter;
    }

    protected object Transform(object obj)
    {
      // Null items skip the converter and come back as null.
      if (obj == null)
        return null;

      return converter(obj);
    }

    public object Current
    {
      get
      {
        return Transform(this.source.Current);
      }
    }

    /// <summary>
    /// Position is kept entirely by the source enumerator; MoveNext and Reset only forward to it.
    /// </summary>
    public bool MoveNext()
    {
      return this.source.MoveNext();
    }

    public void Reset()
    {
      this.source.Reset();
    }

    private WrapperDelegate converter;
    private IEnumerator source = null;
  }
}
