using System.Security.Cryptography;
using Windows.Storage.Streams;
using System.Collections.Generic;

namespace nsoftware.IPWorksBLE.Cryptography
{
  internal delegate object WrapperDelegate(object o);

  internal interface IPayloadTransform : System.Security.Cryptography.ICryptoTransform
  {
    byte[] Payload();
    void Payload(byte[] b);
  }

  internal interface IEventRaiser
  {
    void FireAdvertisement(string peerId, string name, int rssi, int manufacturer, string fmtmdata, string uuids, string services, int flags,
      byte[] manufacturerdata, bool connectable, bool scanResponse);
    void FireConnected(int ecode, string deviceID);
    void FireDisconnected(int ecode, string deviceID);
    void FireDiscovered(int ecode, string peerService, string peerRef, string peerProperties, string peerUuid, string peerName);
    void FireError(int errorcode, string description);
    void FireLog(int logLevel, string message, string logType);
    void FireServerUpdate(string peerRef, string deviceId);
    void FireStartScan(string deviceId);
    void FireStopScan(int ecode, string deviceId);
    void FireSubscribed(string peerService, string peerRef, string peerUuid, string deviceId);
    void FireUnsubscribed(string peerService, string peerRef, string peerUuid, string deviceId);
    void FireValue(string peerService, string peerRef, string peerUuid, string fmtValue, string deviceId, byte[] value);
    void FireWriteResponse(string peerService, string peerRef, string peerUuid, string fmtValue, string deviceId);
  }

  internal interface IDescribable
  {
    string [] GetDescriptiveProps();
    bool GetShouldSerialize();
  }

  internal sealed class LookupTables
  {
    internal static Dictionary<string, int> NameLookupPrimary;
    internal static Dictionary<string, int> NameLookupSecondary;
    internal static Dictionary<string, int> NameLookupTertiary;
  }

  internal interface ICharacteristicAccess
  {
    void WriteBuffer(BleCharacteristic peerRef, IBuffer value);
    byte[] ReadValue(BleCharacteristic peerRef);
    bool HasValue(BleCharacteristic peerRef);
    void SetNotify(BleCharacteristic peerRef, bool enable);
    void WriteString(BleCharacteristic peerRef, string deviceId);
    void WriteFormat(BleCharacteristic peerRef, string deviceId);
  }

  internal interface IStatusSink
  {
    void ReportStatus(int errorCode, string device);
    void Acknowledge(int status);
  }


}
