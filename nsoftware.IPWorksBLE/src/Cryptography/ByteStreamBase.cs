/*
 * Wraps a Stream and exposes it as an IBufferStream. Writes go straight to the underlying stream,
 * ReadBuffer drains it from the current position to the end, and ToArray returns the whole
 * contents. The parameterless constructor uses a new MemoryStream.
 */
using System;
using System.IO;

namespace nsoftware.IPWorksBLE.Cryptography
{
  internal class ByteStreamBase : IBufferStream
  {
    protected internal Stream stream;

    #region Constructors

    internal ByteStreamBase() : this(new MemoryStream())
    {
    }

    internal ByteStreamBase(Stream stream)
    {
      this.stream = stream;
    }

    #endregion

    /// <summary>
    /// A MemoryStream returns its contents directly. Any other stream must be seekable, because it
    /// is rewound, read and then put back at its previous position.
    /// </summary>
    internal byte[] ToArray()
    {
      MemoryStream ms = stream as MemoryStream;
      if (ms != null) return ms.ToArray();
      long position = stream.Position;
      stream.Position = 0;
      byte[] contents = ReadBuffer();
      stream.Position = position;
      return contents;
    }

    public void Write(byte[] buffer, int offset, int count)
    {
      stream.Write(buffer, offset, count);
    }

    public byte[] ReadBuffer()
    {
      // Sizes the buffer to the bytes left after the current position and moves that position
      // forward as it reads.
      byte[] buffer = new byte[stream.Length - stream.Position];
      int read = 0;
      while (read < buffer.Length)
      {
        int n = stream.Read(buffer, read, buffer.Length - read);
        // A read that returns zero ends the loop early, and the buffer is then trimmed to the
        // bytes actually read.
        if (n <= 0) break;
        read += n;
      }
      if (read < buffer.Length) Array.Resize(ref buffer, read);
      return buffer;
    }

    public long Length()
    {
      return stream.Length;
    }
  }
}
