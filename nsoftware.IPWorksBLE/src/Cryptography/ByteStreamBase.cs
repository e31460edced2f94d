using System;
using System.IO;

namespace nsoftware.IPWorksBLE.Cryptography
{
  internal class ByteStreamBase : IBufferStream
  {
    protected internal Stream J;

    #region Constructors

    internal ByteStreamBase() : this(new MemoryStream())
    {
    }

    internal ByteStreamBase(Stream stream)
    {
      this.J = stream;
    }

    #endregion

    internal byte[] m()
    {
      MemoryStream ms = J as MemoryStream;
      if (ms != null) return ms.ToArray();
      long position = J.Position;
      J.Position = 0;
      byte[] contents = ReadBuffer();
      J.Position = position;
      return contents;
    }

    public void Write(byte[] buffer, int offset, int count)
    {
      J.Write(buffer, offset, count);
    }

    public byte[] ReadBuffer()
    {
      byte[] buffer = new byte[J.Length - J.Position];
      int read = 0;
      while (read < buffer.Length)
      {
        int n = J.Read(buffer, read, buffer.Length - read);
        if (n <= 0) break;
        read += n;
      }
      if (read < buffer.Length) Array.Resize(ref buffer, read);
      return buffer;
    }

    public long Length()
    {
      return J.Length;
    }
  }
}
