/*
 * Groups three event argument classes, for log messages, server updates and scan starts. Each one
 * keeps its data in internal fields that the sender fills after construction. Handlers outside the
 * assembly read these values only through getter-only properties, so they cannot change what other
 * handlers see.
 */
using System;

using nsoftware.IPWorksBLE.Cryptography;

namespace nsoftware.IPWorksBLE
{
    #region Event Args classes
    /// <summary>
    /// Carries one log entry: an integer level, the message text and a type string.
    /// </summary>
    public class BleclientLogEventArgs : EventArgs
    {
        public BleclientLogEventArgs() {
        }

        #region Properties

        internal string Charset = null;

        public int LogLevel
        {
            get {
                return _LogLevel;
            }
        }
        internal int _LogLevel = 0;

        public string Message
        {
            get {
                return _Message;
            }
        }
        internal string _Message = null;

        public string LogType
        {
            get {
                return _LogType;
            }
        }
        internal string _LogType = null;

        #endregion
    }

    /// <summary>
    /// Reports a change on the connected server: its name and the changed services, held together
    /// as one string.
    /// </summary>
    public class BleclientServerUpdateEventArgs : EventArgs
    {
        public BleclientServerUpdateEventArgs() {
        }

        #region Properties

        internal string Charset = null;

        public string Name
        {
            get {
                return _Name;
            }
        }
        internal string _Name = null;

        public string ChangedServices
        {
            get {
                return _ChangedServices;
            }
        }
        internal string _ChangedServices = null;

        #endregion
    }

    /// <summary>
    /// Passed when scanning starts; ServiceUuids holds the service UUIDs as one string and stays
    /// null unless the sender sets it.
    /// </summary>
    public class BleclientStartScanEventArgs : EventArgs
    {
        public BleclientStartScanEventArgs() {
        }

        #region Properties

        internal string Charset = null;

        public string ServiceUuids
        {
            get {
                return _ServiceUuids;
            }
        }
        internal string _ServiceUuids = null;

        #endregion
    }

    #endregion
}
