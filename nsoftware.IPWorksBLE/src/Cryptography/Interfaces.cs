/*
 * Internal contracts shared across the component, covering BLE event reporting, access to
 * characteristic data and subscriptions, status reporting, and element wrapping for collections.
 * WrapperDelegate is what lets collection types hand out public wrapper objects while storing
 * other objects underneath. The lookup tables are shared static state.
 */
using System.Security.Cryptography;
using Windows.Storage.Streams;
using System.Collections.Generic;

namespace nsoftware.IPWorksBLE.Cryptography
{
  /// <summary>
  /// Maps one object to another. ServiceList passes its static Wrap here so enumerators convert
  /// each stored element before returning it.
  /// </summary>
  internal delegate object WrapperDelegate(object o);

  /// <summary>
  /// Adds a payload byte array to a crypto transform, as a getter and setter expressed as two
  /// overloads of one name.
  /// </summary>
  internal interface IPayloadTransform : System.Security.Cryptography.ICryptoTransform
  {
    byte[] Payload();
    void Payload(byte[] b);
  }

  internal interface IEventRaiser
  {
    /// <summary>
    /// Carries every field of one received advertisement. Service UUID lists arrive as single
    /// strings, and isScanResponse tells a scan response apart from a plain advertisement.
    /// </summary>
    void FireAdvertisement(string serverId, string name, int RSSI, int txPower, string serviceUuids, string servicesWithData, string solicitedServiceUuids, int manufacturerCompanyId,
      byte[] manufacturerData, bool isConnectable, bool isScanResponse);
    void FireConnected(int statusCode, string description);
    void FireDisconnected(int statusCode, string description);
    void FireDiscovered(int gattType, string serviceId, string characteristicId, string descriptorId, string uuid, string description);
    void FireError(int errorCode, string description);
    void FireLog(int logLevel, string message, string logType);
    void FireServerUpdate(string name, string changedServices);
    void FireStartScan(string serviceUuids);
    void FireStopScan(int errorCode, string errorDescription);
    void FireSubscribed(string serviceId, string characteristicId, string uuid, string description);
    void FireUnsubscribed(string serviceId, string characteristicId, string uuid, string description);
    void FireValue(string serviceId, string characteristicId, string descriptorId, string uuid, string description, byte[] value);
    void FireWriteResponse(string serviceId, string characteristicId, string descriptorId, string uuid, string description);
  }

  internal interface IDescribable
  {
    string [] GetDescriptiveProps();
    bool GetShouldSerialize();
  }

  /// <summary>
  /// None of these static dictionaries has an initializer, so each stays null until something
  /// assigns it.
  /// </summary>
  internal sealed class LookupTables
  {
    internal static Dictionary<string, int> NameLookupPrimary;
    internal static Dictionary<string, int> NameLookupSecondary;
    internal static Dictionary<string, int> NameLookupTertiary;
  }

  internal interface ICharacteristicAccess
  {
    /// <summary>
    /// The notification value comes as a WinRT IBuffer, not a byte array, while ReadValue returns
    /// plain bytes.
    /// </summary>
    void DeliverNotification(BleCharacteristic characteristic, IBuffer value);
    byte[] ReadValue(BleCharacteristic characteristic);
    bool IsSubscribed(BleCharacteristic characteristic);
    void SetSubscribed(BleCharacteristic characteristic, bool enable);
    void LoadDescriptors(BleCharacteristic characteristic, string uuid);
    void WriteUserDescription(BleCharacteristic characteristic, string text);
  }

  internal interface IStatusSink
  {
    void ReportStatus(int errorCode, string device);
    void Acknowledge(int status);
  }


}
