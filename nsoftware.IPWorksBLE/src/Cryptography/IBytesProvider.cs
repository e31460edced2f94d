/*
 * Two internal contracts: one returns bytes for a BleDescriptor, the other writes into a byte
 * buffer, reads it back and reports its length.
 */
namespace nsoftware.IPWorksBLE.Cryptography 
{
  internal interface IBytesProvider {
     byte[] GetBytes(BleDescriptor descriptor);
  }

  internal interface IBufferStream {
     void Write(byte[] buffer, int offset, int count);
     byte[] ReadBuffer();
     long Length();
  }
}
