/*
 * Opens a FileStream with the given mode, access and sharing; FileStream's own exceptions pass
 * through.
 */
using System;
using System.IO;

namespace nsoftware.IPWorksBLE.Cryptography
{
  internal static class LocalFile
  {
    public static Stream OpenStream(String path, FileMode mode, FileAccess access, FileShare share)
    {
      return new FileStream(path, mode, access, share);
    }
  }
}
