using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using nsoftware.IPWorksBLE;
using nsoftware.IPWorksBLE.Cryptography;

namespace nsoftware.IPWorksBLE{
/// <summary>
///   A .NET wrapper for the IPWorksBLE Bleclient control.
/// </summary>
/// <remarks>
///   The Bleclient component allows for BLE interaction. It can scan for advertisers, connect to servers, and discover and interact with available services.
///
///  BLEClient runs on WinRT-compatible versions of Windows.  This excludes Windows XP and Windows Vista.  
/// </remarks>
[LicenseProviderAttribute(typeof(BleclientExtraValues))]
[DefaultEvent("OnWriteResponse")]
public class Bleclient : System.ComponentModel.Component, IEventRaiser  {
  
  
  //Wrapped Instance
  private GattClient obj;
  /// <summary>
  /// Created in the constructor and handed to the engine. The Fire methods lock it while waiting on
  /// a marshalled handler.
  /// </summary>
  private object syncObj;
  /// <summary>
  /// Holds the License from LicenseManager.Validate. It is null on the Mono, explicit-key and
  /// HTTP-context paths.
  /// </summary>
  private System.ComponentModel.License lob;
  /// <summary>
  /// A static key for LockContext/UnlockContext, shared by all instances so the same object locks
  /// and unlocks the context.
  /// </summary>
  private static readonly object licenseManagerLock = new object();
	private static object httpCtx = null; //non-null if component is being built in an ASP.NET app

	private static object GetHttpContextBase()
	{
		// Always null, so GetHttpContext is non-null only through httpCtx.
		return null;
	}

	private static object GetHttpContext() {
	  try {
	    	// Any exception while probing for a context yields null. The check in the constructor
	    	// then falls through to plain validation instead of failing.
	    	return httpCtx == null ? GetHttpContextBase() : httpCtx;
    }
	  catch {
		  return null;
	  }
	}


  /// <summary>
  /// Runtime key, either passed to the constructor, set through RuntimeLicense, or derived and
  /// cached by its getter.
  /// </summary>
  private string rtk;
  #region Constructors

  //Constructors

  public Bleclient()  : this(null, null) { }
  public Bleclient(string rtk) : this(null, rtk) { }
  public Bleclient(System.ComponentModel.IContainer container) : this(container, null) { }

	/// <summary>
	/// True once licensing is settled. Each public method checks it and unlocks once with rtk when
	/// it is still false.
	/// </summary>
	private bool rtk_pass = false;
  public Bleclient(System.ComponentModel.IContainer container, string rtk)  {
  //Container Support
	  if (container != null) container.Add(this);
    
	  // An EngineException from creating the engine or from SetTimeout is swallowed, and
	  // construction goes on to licensing. If GattClient itself threw, obj remains null.
	  try {
		  syncObj = new object();
      // The engine receives this instance for event callbacks and receives syncObj. The Fire
      // methods below lock that same syncObj.
      obj = new GattClient(this, syncObj);
      // 60 matches the DefaultValue(60) on Timeout. The designer omits a property from generated
      // code when it equals its DefaultValue, so these two numbers must change together.
      obj.SetTimeout(60);
  	}
	  catch(EngineException) {
	  }

	   // Under Mono, LicenseManager is not consulted at all. rtk_pass is set so that no method
	   // later calls Unlock either.
	   if (SecurityProviderBase.IsMonoRuntime()) {
		    //nothing to do about licensing
		    rtk_pass = true;
	   }
	   else if (rtk != null) {
		    // The key is stored first so that RuntimeLicense returns it without deriving one.
		    // rtk_pass is then set so the per-method unlock does not run a second time.
		    this.rtk = rtk;
		    LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
		    rtk_pass = true;
	   }
	   else {
      // GetHttpContextBase always returns null, so this branch runs only when httpCtx holds a
      // value and the license manager reports Runtime usage. Otherwise the plain Validate below is
      // used.
      if (GetHttpContext() != null && (LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime)) {
				// LicenseManager.CurrentContext is process-wide, so this lock stops two
				// constructors from swapping it at the same time. The previous context is saved
				// first so it can be put back whatever happens.
				lock(typeof(LicenseManager)) {
					System.ComponentModel.LicenseContext __prevctx = LicenseManager.CurrentContext;
					try {
						LicenseManager.CurrentContext = new LicenseContextProvider();
						
						// LockContext keeps other code from replacing CurrentContext while
						// Validate runs against the temporary LicenseContextProvider. Any
						// exception from this block is swallowed, so lob stays null on this path
						// and construction still succeeds.
						System.ComponentModel.LicenseManager.LockContext(licenseManagerLock);
						System.ComponentModel.LicenseManager.Validate(typeof(Bleclient), this);
					}
					catch(Exception) {}
					finally{
						// UnlockContext must run before CurrentContext is restored. The setter
						// throws InvalidOperationException while the context is locked by another
						// object, so swapping these two lines would leave the temporary context in
						// place.
						System.ComponentModel.LicenseManager.UnlockContext(licenseManagerLock);
            LicenseManager.CurrentContext = __prevctx;
					}
				}
      }
      else {
		    // LicenseManager.Validate throws LicenseException when no valid license is found, so
		    // construction fails on this path. The returned License is kept in lob and released in
		    // MyDispose.
		    lob = LicenseManager.Validate(typeof(Bleclient), this);
      }
	  }
  }
  #endregion
  #region Dispose and Finalize Overrides
  /// <summary>
  /// lob is nulled after disposal so a second Dispose call skips it. obj is disposed but keeps its
  /// reference, so members called after Dispose still reach the disposed engine.
  /// </summary>
  private void MyDispose() {
    if (lob != null) { 
      lob.Dispose(); 
      lob = null;
    }
	  if (obj != null) obj.Dispose();
  }
  [Browsable(false)]
  [Description("Runtime license key (derived automatically from the development license).")]
  [System.ComponentModel.DefaultValue("")]
  [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
  [System.ComponentModel.Category("BLEClient")]
  public string RuntimeLicense
  {
		get
		{
		  // A non-empty stored key is returned as is. An empty or null one falls through to
		  // derivation.
		  if (rtk != null && rtk.Length > 0) return rtk;

		  try {
	      int __dummy = 0;
	      // The derived key is cached in rtk, so later reads return it without calling Run again.
	      // The ref argument is required by Run, but its value is discarded.
	      rtk = LicenseHelper.Run(40, typeof(Bleclient), ref __dummy);
      }
      catch(Exception) {}
      // Failures in Run are swallowed. The getter never returns null; it returns "" when no key
      // could be derived.
      return rtk == null ? "" : rtk;
		}
		set
		{
		  // Null and "" are ignored and leave the current key untouched. Clearing takes the
		  // explicit "-" below.
		  if (value != null && value.Length > 0) rtk = value;
		  // "-" is first stored by the line above and then cleared to null here, so the next get
		  // tries to derive a key again.
		  if (value == "-") rtk = null;
		}
	}

  /// <summary>
  /// The finally makes sure base.Dispose runs even when MyDispose throws. Component.Dispose removes
  /// this instance from its container and raises Disposed.
  /// </summary>
  protected override void Dispose(bool disposing) {
	  try {
	     MyDispose();
	  }
	  finally {
      base.Dispose(disposing);
	  }
  }

 
 #endregion
  #region Event Handling

  [Description("Information about the component. Click to visit the product web page.")]
  [System.ComponentModel.DefaultValue("IP*Works! BLE 2016 - www.vendor.example")]
  [System.ComponentModel.Editor(typeof(AboutBleclientTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
  [System.ComponentModel.ParenthesizePropertyName(true)]
  public string About
  {
    // Assignments are ignored through the empty setter, so the getter always returns this one
    // constant.
    get { return "IP*Works! BLE 2016 [Build 6800]"; }
	  set {}
  }


	/// <summary>
  ///   Fired when an advertisement packet is received during scanning.
  /// </summary>
  /// <remarks>
  ///   This event is fired when an advertisement packet is received. These are sent by 
  ///   BLE servers as "advertisements" to notify interested hosts of the server's existence.
  /// </remarks>
  [Description("Fired when an advertisement packet is received during scanning.")]
  public event OnAdvertisementHandler OnAdvertisement;
  public delegate void OnAdvertisementHandler(object sender, BleclientAdvertisementEventArgs e);
	/// <summary>
  ///   Fired immediately after a connection to a remote device completes (or fails).
  /// </summary>
  /// <remarks>
  ///   The OnConnected event indicates whether or not a connection to a BLE server has been successfully established.  If connected, list the services on that server using the <see cref="Bleclient.Services">Services</see> collection and interact with them
  ///   using the <see cref="Bleclient.Discover">Discover</see>, <see cref="Bleclient.Select">Select</see>, and <see cref="Bleclient.ReadValue">ReadValue</see> methods and related properties.
  /// </remarks>
  [Description("Fired immediately after a connection to a remote device completes (or fails).")]
  public event OnConnectedHandler OnConnected;
  public delegate void OnConnectedHandler(object sender, BleclientConnectedEventArgs e);
	/// <summary>
  ///   Fired when the component has been disconnected from the remote device.
  /// </summary>
  /// <remarks>
  ///   This event is fired when the component has been disconnected from the remote device, either due to being told to
  ///   disconnect using the <see cref="Bleclient.Disconnect">Disconnect</see> method, or due to the connection to the device being 
  ///   unexpectedly terminated.
  /// </remarks>
  [Description("Fired when the component has been disconnected from the remote device.")]
  public event OnDisconnectedHandler OnDisconnected;
  public delegate void OnDisconnectedHandler(object sender, BleclientDisconnectedEventArgs e);
	/// <summary>
  ///   Fired when the component discovers a service, characteristic, or descriptor.
  /// </summary>
  /// <remarks>
	///   Once successfully connected, you may use the <see cref="Bleclient.Discover">Discover</see> method to
  ///   list the server's available services.
  ///
  ///   Additionally, DiscoverCharacteristics and DiscoverDescriptors may be used to discover those pieces of
  ///   the server object model, and Select used to set focus to a particular aspect of the object model.
  /// </remarks>
  [Description("Fired when the component discovers a service, characteristic, or descriptor.")]
  public event OnDiscoveredHandler OnDiscovered;
  public delegate void OnDiscoveredHandler(object sender, BleclientDiscoveredEventArgs e);
	/// <summary>
  ///   Information about errors during data delivery.
  /// </summary>
  /// <remarks>
  ///   The most common errors include failure to read data or to write data.
  /// </remarks>
  [Description("Information about errors during data delivery.")]
  public event OnErrorHandler OnError;
  public delegate void OnErrorHandler(object sender, BleclientErrorEventArgs e);
  /// <summary>
  ///   Fires once for each log message.
  /// </summary>
  /// <remarks>
  ///   This event fires once for each log message. The 'Message' parameter of the OnLog
  ///   event contains the log message.
  /// </remarks>
  [Description("Fires once for each log message.")]
  public event OnLogHandler OnLog;
  public delegate void OnLogHandler(object sender, BleclientLogEventArgs e);
	/// <summary>
  ///   Fired when the currently connected server updates its name or available services.
  /// </summary>
  /// <remarks>
  ///   The OnServerUpdate event notifies the application that the currently connected server has updated its name or services.
  ///
  ///   The ChangedServices parameter is a semicolon-delimited string containing the IDs of each service that has been updated, removed, or added.
  /// </remarks>
  [Description("Fired when the currently connected server updates its name or available services.")]
  public event OnServerUpdateHandler OnServerUpdate;
  public delegate void OnServerUpdateHandler(object sender, BleclientServerUpdateEventArgs e);
	/// <summary>
  ///   Fired when the component starts scanning.
  /// </summary>
  /// <remarks>
  ///   This event fires when the component starts scanning for a BLE server. It indicates that the scan has begun.
  /// </remarks>
  [Description("Fired when the component starts scanning.")]
  public event OnStartScanHandler OnStartScan;
  public delegate void OnStartScanHandler(object sender, BleclientStartScanEventArgs e);
	/// <summary>
  ///   Fired when the component stops scanning.
  /// </summary>
  /// <remarks>
  ///   This event is fired when the component stops scanning. If the scanning stopped due to an error, the 'errorCode' and
  ///   'errorDescription' parameters will provide more insight as to why.
  /// </remarks>
  [Description("Fired when the component stops scanning.")]
  public event OnStopScanHandler OnStopScan;
  public delegate void OnStopScanHandler(object sender, BleclientStopScanEventArgs e);
	/// <summary>
  ///   Fired when the component has successfully subscribed to a characteristic.
  /// </summary>
  /// <remarks>
  ///   This event is fired when notifications to a characteristic have been successfully enabled via the <see cref="Bleclient.Subscribe">Subscribe</see> method. If the characteristic
  ///   supports notification, the server will now transmit value updates asynchronously by firing the OnValue event.
  /// </remarks>
  [Description("Fired when the component has successfully subscribed to a characteristic.")]
  public event OnSubscribedHandler OnSubscribed;
  public delegate void OnSubscribedHandler(object sender, BleclientSubscribedEventArgs e);
	/// <summary>
  ///   Fired when the component has successfully unsubscribed from a characteristic.
  /// </summary>
  /// <remarks>
  ///   This event is fired when notifications to a characteristic have been successfully disabled via the <see cref="Bleclient.Unsubscribe">Unsubscribe</see> method.
  /// </remarks>
  [Description("Fired when the component has successfully unsubscribed from a characteristic.")]
  public event OnUnsubscribedHandler OnUnsubscribed;
  public delegate void OnUnsubscribedHandler(object sender, BleclientUnsubscribedEventArgs e);
	/// <summary>
  ///   Fired when a characteristic or descriptor value is received from the server.
  /// </summary>
  /// <remarks>
  ///   The OnValue event is fired when a characteristic or descriptor value is received from the server. This may happen as a result of the client explicitly requesting a value with the <see cref="Bleclient.ReadValue">ReadValue</see> method, or as an asynchronous 
  ///   notification event (see <see cref="Bleclient.Subscribe">Subscribe</see>).
  ///
  ///   The Value parameter contains the raw value of the selected characteristic or descriptor.
  /// </remarks>
  [Description("Fired when a characteristic or descriptor value is received from the server.")]
  public event OnValueHandler OnValue;
  public delegate void OnValueHandler(object sender, BleclientValueEventArgs e);
	/// <summary>
  ///   Fired when the server acknowledges a successful value write request.
  /// </summary>
  /// <remarks>
  ///   This event is fired when the server acknowledges a successful value write request that was initiated by the <see cref="Bleclient.PostValue">PostValue</see> method.
  /// </remarks>
  [Description("Fired when the server acknowledges a successful value write request.")]
  public event OnWriteResponseHandler OnWriteResponse;
  public delegate void OnWriteResponseHandler(object sender, BleclientWriteResponseEventArgs e);

  [DefaultValue(null)]
  [Browsable(true)]
  [Description("If set to a valid Control, all event calls are synchronized through it.")]
  public System.Windows.Forms.Control InvokeThrough {
    get { return invoker; }
    // When set, each Fire method marshals its handler onto this control's thread whenever
    // InvokeRequired is true. Null means handlers run on whatever thread raises the event.
    set { invoker = value; }
  }
  private System.Windows.Forms.Control invoker = null;
  #endregion

  #region Public Properties
  [Description("Gets or sets an object that can be used to synchronize access to this component.")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public object SyncRoot {
    get {
		// Delegates to the engine's sync object. Assigning a new one changes only the engine's
		// object; the syncObj field locked by the Fire methods stays the one created in the
		// constructor.
		return obj.GetSyncObject(); 
	  }
	  set {
	    obj.SetSyncObject(value);
	  }
  }

  #endregion //Public Properties

	/// <summary>
  ///   The characteristics which have been discovered for the currently selected service.
  /// </summary>
  /// <remarks>
	///   The <c>CharacteristicList</c> type provides access to the following properties:
	/// 
	///   <list type="bullet">  

	///   <item>
	///   <term>
	///   Count:
	///   </term>
	///   <description>
	///   The number of records in the collection.
	///   </description>
	///   </item>
	/// 
	///   <item>
	///   <term>
	///   CharacteristicId:
	///   </term>
	///   <description>
	///   The Id of this characteristic as provided by the remote device. Pair with Select to choose a characteristic to work with, followed by any of the Bleclient methods that deal with the selection.
	///   </description>
	///   </item>
	///   
	///   <item>
	///   <term>
	///   Description:
	///   </term>
	///   <description>
	///   Empty if there is no description. Otherwise, a human-readable description of this characteristic.
	///   </description>
	///   </item>
	///   
	///   <item>
	///   <term>
	///   Flags:
	///   </term>
	///   <description>
	///   The properties of this characteristic, encoded as a bit set.
	///   </description>
	///   </item>
	///   
	///   <item>
	///   <term>
	///   ServiceId:
	///   </term>
	///   <description>
	///   The Id of the service containing this characteristic.
	///   </description>
	///   </item>
	///   
	///   <item>
	///   <term>
	///   Uuid:
	///   </term>
	///   <description>
	///   The UUID of this characteristic, represented as a hex string.
	///   </description>
	///   </item>
	///   
	///   </list>
  /// </remarks>
  [Description("The characteristics which have been discovered for the currently selected service.")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [System.ComponentModel.Category("BLEClient")]
  public CharacteristicList Characteristics { 
    get {
      try {
        // A new CharacteristicList is built on every read. Read the property once and keep the
        // result when iterating. Engine errors surface as IPWorksBLEException here, not the
        // Bleclient-specific exception the other members throw.
        return new CharacteristicList(obj.GetCharacteristics(), false); 
      }
      catch(EngineException __ex) {
        throw new IPWorksBLEException(__ex);
	    }
    }
  }
  
	/// <summary>
  ///   The descriptors which have been discovered for the currently selected characteristic.
  /// </summary>
  /// <remarks>
  ///   The <c>DescriptorList</c> type provides access to the following properties:
  ///
  ///   <list type="bullet">
  ///
  ///   <item>
  ///   <term>
  ///   Count:
  ///   </term>
  ///   <description>
  ///   The number of records in the collection.
  ///   </description>
  ///   </item>
  /// 
  ///   <item>
  ///   <term>
  ///   CharacteristicId:
  ///   </term>
  ///   <description>
  ///   The Id of the characteristic containing this descriptor.
  ///   </description>
  ///   </item>
  ///
  ///   <item>
  ///   <term>
  ///   DescriptorId:
  ///   </term>
  ///   <description>
  ///   The Id of this descriptor as provided by the remote device.
  ///   </description>
  ///   </item>
  ///   
  ///   <item>
  ///   <term>
  ///   Description:
  ///   </term>
  ///   <description>
  ///   Empty if there is no description. Otherwise, a human-readable description of this descriptor.
  ///   </description>
  ///   </item>
  ///   
  ///   <item>
  ///   <term>
  ///   ServiceId:
  ///   </term>
  ///   <description>
  ///   The Id of the service containing this descriptor.
  ///   </description>
  ///   </item>
  ///   
  ///   <item>
  ///   <term>
  ///   Uuid:
  ///   </term>
  ///   <description>
  ///   The UUID of this descriptor, represented as a hex string.
  ///   </description>
  ///   </item>
  ///
  ///   </list>
  /// </remarks>
  [Description("The descriptors which have been discovered for the currently selected characteristic.")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
  [System.ComponentModel.Category("BLEClient")]
  public DescriptorList Descriptors { 
    get {
      try {
        // A new wrapper is built per read, as with Characteristics. Note the second argument is
        // true here but false there.
        return new DescriptorList(obj.GetDescriptors(), true); 
      }
      catch(EngineException __ex) {
        throw new IPWorksBLEException(__ex);
	    }
    }
  }
  
	/// <summary>
  ///   The services which have been discovered on the currently connected server.
  /// </summary>
  /// <remarks>
	///   The <c>ServiceList</c> type provides access to the following properties:
	///
	///   <list type="bullet"> 

	///   <item>
	///   <term>
	///   Count:
	///   </term>
  ///   <description>
  ///   The number of records in the collection.
	///   </description>
  ///   </item>
  ///
	///   <item>
	///   <term>
	///   Description:
	///   </term>
	///   <description>
	///   Empty if there is no description. Otherwise, a human-readable description of this service.
	///   </description>
	///   </item>
	///
	///   <item>
	///   <term>
	///   ServiceId:
	///   </term>
	///   <description>
	///   The Id of this service as provided by the remote device. Pair with Select to choose a service to work with, followed by any of the Bleclient methods that deal with the selection.
	///   </description>
	///   </item>

	///   <item>
	///   <term>
	///   Uuid:
	///   </term>
	///   <description>
	///   The UUID of this service, represented as a hex string.
	///   </description>
	///   </item>

	///   </list>
  /// </remarks>
  [Description("The services which have been discovered on the currently connected server.")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
  [System.ComponentModel.Category("BLEClient")]
  public ServiceList Services { 
    get {
      try {
        // A new ServiceList is built per read. Engine errors surface as IPWorksBLEException.
        return new ServiceList(obj.GetServices(), true); 
      }
      catch(EngineException __ex) {
        throw new IPWorksBLEException(__ex);
	    }
    }
  }
  
	/// <summary>
  ///   Whether to use active scanning.
  /// </summary>
  /// <remarks>
  ///   If active scanning is enabled, in addition to receiving advertisements (which include standard BLE Advertising Data), devices
	///   are queried afterwards for additional scanning information (LE Scan Response data).
  ///   This option is disabled by default and thus the component presents only advertising data during passive scanning.  
  /// </remarks>
  [Description("Whether to use active scanning.")]
  [DefaultValue(false)]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Category("BLEClient")]
  public bool ActiveScanning {
    get {
      try {
        return obj.IsActiveScanning();
      }
      catch(EngineException __ex) {
        throw new IPWorksBLEBleclientException(__ex);
      }
    }
    set {
      try {
        // Forwarded to the engine as is. The setting applies to scans started afterwards.
        obj.SetActiveScanning(value);
      }
      catch(EngineException __ex) {
        throw new IPWorksBLEBleclientException(__ex);
      }
    }
  }

	/// <summary>
  ///   The currently selected characteristic's Id.
  /// </summary>
  /// <remarks>
	///   If no characteristic is selected, this property will be an empty string.
  /// </remarks>
  [Description("The currently selected characteristic's Id.")]
  [DefaultValue("")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Category("BLEClient")]
  public string Characteristic {
    get {
      try {
        return obj.GetCharacteristicId();
      }
      catch(EngineException __ex) {
        throw new IPWorksBLEBleclientException(__ex);
      }
    }
    set {
      try {
        // Selection is done by the engine; the Id is passed through unchecked, and an empty string
        // is passed as is.
        obj.SelectCharacteristic(value);
      }
      catch(EngineException __ex) {
        throw new IPWorksBLEBleclientException(__ex);
      }
    }
  }

	/// <summary>
  ///   Whether or not the component is currently scanning for servers.
  /// </summary>
  /// <remarks>
  ///   This property indicates whether or not the component is currently scanning for BLE servers. Use the <see cref="Bleclient.StartScanning">StartScanning</see>
  ///   and <see cref="Bleclient.StopScanning">StopScanning</see> methods to begin and end scanning, respectively.
  /// </remarks>
  [Category("BLEClient")]
  [DefaultValue(false)]
  [ReadOnly(true)]
  [Browsable(false)]
  [Description("Whether or not the component is currently scanning for servers.")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public bool Scanning {
    get {
      try {
        return obj.IsScanning();
      }
      catch(EngineException __ex) {
        throw new IPWorksBLEBleclientException(__ex);
      }
    }
  }

	/// <summary>
  ///   Platform-specific string identifying the currently connected server.
  /// </summary>
  /// <remarks>
	///   This read-only property is set by the component when <see cref="Bleclient.Connect">Connect</see> and <see cref="Bleclient.Disconnect">Disconnect</see> are called, and may be empty if no connection is established.
  /// </remarks>
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [ReadOnly(true)]
  [Browsable(false)]
  [Description("Platform-specific string identifying the currently connected server.")]
  [DefaultValue("")]
  [Category("BLEClient")]
  public string ServerId {
    get {
      try {
        // ServerId reads the engine's device address. The value is passed back to Connect as its
        // serverId.
        return obj.GetDeviceAddress();
      }
      catch(EngineException __ex) {
        throw new IPWorksBLEBleclientException(__ex);
      }
    }
  }

	/// <summary>
  ///   Local name of the currently connected server.
  /// </summary>
  /// <remarks>
	///   This read-only property is set by the component when <see cref="Bleclient.Connect">Connect</see> and <see cref="Bleclient.Disconnect">Disconnect</see> are called, and will be empty if no connection is established.
  /// </remarks>
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [DefaultValue("")]
  [ReadOnly(true)]
  [Browsable(false)]
  [Description("Local name of the currently connected server.")]
  [Category("BLEClient")]
  public string ServerName {
    get {
      try {
        return obj.GetDeviceName();
      }
      catch(EngineException __ex) {
        throw new IPWorksBLEBleclientException(__ex);
      }
    }
  }

	/// <summary>
  ///   The currently selected service's Id.
  /// </summary>
  /// <remarks>
	///   If no service is selected, this property will be an empty string.
  /// </remarks>
  [Browsable(false)]
  [Description("The currently selected service's Id.")]
  [DefaultValue("")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Category("BLEClient")]
  public string Service {
    get {
      try {
        return obj.GetServiceId();
      }
      catch(EngineException __ex) {
        throw new IPWorksBLEBleclientException(__ex);
      }
    }
    set {
      try {
        obj.SelectService(value);
      }
      catch(EngineException __ex) {
        throw new IPWorksBLEBleclientException(__ex);
      }
    }
  }

	/// <summary>
  ///   A timeout for the component.
  /// </summary>
  /// <remarks>
  ///   This timeout applies to the entire component.
  ///
  ///   The default value of Timeout is 60 seconds.
  /// </remarks> 
  [Category("BLEClient")]
  [Browsable(true)]
  [Description("A timeout for the component.")]
  [DefaultValue(60)]
  public int Timeout {
    get {
      try {
        return obj.GetTimeout();
      }
      catch(EngineException __ex) {
        throw new IPWorksBLEBleclientException(__ex);
      }
    }
    set {
      try {
        // The value is forwarded unchecked. Range rules, including what zero or a negative value
        // means, are enforced by the engine, which reports them as an EngineException.
        obj.SetTimeout(value);
      }
      catch(EngineException __ex) {
        throw new IPWorksBLEBleclientException(__ex);
      }
    }
  }
  #region Public Methods

  
  /// <summary>
  ///   Sets or retrieves a configuration setting.
  /// </summary>
  /// <remarks>
  ///   Config is a generic method available in every IPWorks BLE component that is used to set and retrieve
  ///   configuration settings for the components. With Bleclient, settings are available that allow access to advanced features of this component.
  /// </remarks>
  public string Config(string configurationString){
		// Deferred licensing. If the constructor did not settle licensing (no key passed and not
		// Mono), Unlock runs once with the stored rtk, which may still be null. rtk_pass then
		// skips it on every later call. Every public method below starts with the same check.
		if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

  	// Exact, case-sensitive match. "NodeID" is answered locally and never reaches the engine. It
  	// sits outside the try, so an exception from GetNodeID is not wrapped in
  	// IPWorksBLEBleclientException.
  	if (configurationString == "NodeID") return NodeIdentity.GetNodeID();

    try {
	    // Any other string is passed to the engine unchanged. The engine decides whether it is a
	    // get or a set and what it returns.
	    return obj.ApplyConfigString(configurationString);
    }
    catch(EngineException ex) {
      throw new IPWorksBLEBleclientException(ex);
	  }
  }
/// <summary>
  ///   Connects to the specified remote device.
  /// </summary>
  /// <remarks>
	///   Before connecting to a BLE device, the host must know of the device's serverId beforehand, which can be discovered using the advertisement methods <see cref="Bleclient.StartScanning">StartScanning</see>
	///   and <see cref="Bleclient.StopScanning">StopScanning</see>.
	///
	///   Once connected, the <see cref="Bleclient.Service">Service</see> property can be used to assign a given service as the active service, and then
  ///   the <see cref="Bleclient.Characteristics">Characteristics</see> collection can be used to list the available characteristics on that service. Processing using the <see cref="Bleclient.Select">Select</see>, <see cref="Bleclient.ReadValue">ReadValue</see>, <see cref="Bleclient.WriteValue">WriteValue</see>, and <see cref="Bleclient.Subscribe">Subscribe</see> methods can then continue.
  /// </remarks>
  public void Connect(string serverId)
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      // serverId is passed as is. The result is reported through OnConnected, whose status code
      // tells success from failure.
      obj.Connect(serverId);
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

 /// <summary>
  ///   Disconnects from the remote server.
  /// </summary>
  /// <remarks>
  ///   Disconnects from the remote BLE server and fires the <see cref="Bleclient.OnDisconnected">OnDisconnected</see> event.
  /// </remarks>
  public void Disconnect()
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      // OnDisconnected fires through FireDisconnected for both requested and unexpected
      // disconnects.
      obj.Disconnect();
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

	/// <summary>
  ///   Asynchronously discover BLE services from the specified list.
  /// </summary>
  /// <remarks>
  ///   Once connected to a BLE server, the BLE Client can discover objects hosted on that server using the discover 
  ///   methods. This method, <see cref="Bleclient.Discover">Discover</see>, begins scanning for the specified objects (or all discoverable objects, if no parameters are given)
  ///   and firing <see cref="Bleclient.OnDiscovered">OnDiscovered</see> events for each object found.
  ///   <see cref="Bleclient.DiscoverServices">DiscoverServices</see>, <see cref="Bleclient.DiscoverCharacteristics">DiscoverCharacteristics</see>, and <see cref="Bleclient.DiscoverDescriptors">DiscoverDescriptors</see> can be called individually if only one type of object is
  ///   relevant for the task at hand.
  ///   
  ///   If any errors occur while performing discovery, the <see cref="Bleclient.OnError">OnError</see> event will fire, describing the problem.
  /// </remarks>
  public void Discover(string serviceUuids, string characteristicUuids, bool discoverDescriptors, string includedByServiceId)
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      // The public Discover maps to the engine's DiscoverServices. The public DiscoverServices
      // below maps to DiscoverServiceTree instead, so keep the pairing when renaming either side.
      obj.DiscoverServices(serviceUuids, characteristicUuids, discoverDescriptors, includedByServiceId);
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

	/// <summary>
  ///   Discover the characteristics of the given service.
  /// </summary>
  /// <remarks>
  ///   This method discovers the characteristics of the given service. The discovery results are fired during
  ///   the <see cref="Bleclient.OnDiscovered">OnDiscovered</see> event. This method is designed to be used after
  ///   a call to <see cref="Bleclient.DiscoverServices">DiscoverServices</see>. <see cref="Bleclient.Discover">Discover</see> can also be used to discover objects, and
  ///   <see cref="Bleclient.DiscoverDescriptors">DiscoverDescriptors</see> can then be used to find the remaining pieces of the server's object model.
  /// </remarks>
  public void DiscoverCharacteristics(string serviceId, string characteristicUuids)
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      obj.DiscoverServiceCharacteristics(serviceId, characteristicUuids);
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

	/// <summary>
  ///   Discover the descriptors of the given characteristic.
  /// </summary>
  /// <remarks>
  ///   This method discovers the descriptors of the given characteristic. The discovery results are fired during
  ///   the <see cref="Bleclient.OnDiscovered">OnDiscovered</see> event. This method is designed to be used after a call to <see cref="Bleclient.DiscoverCharacteristics">DiscoverCharacteristics</see>.
  /// </remarks>
  public void DiscoverDescriptors(string serviceId, string characteristicId)
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      obj.DiscoverDescriptors(serviceId, characteristicId);
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

	/// <summary>
  ///   Discover the services of a remote BLE server.
  /// </summary>
  /// <remarks>
  ///   This method discovers the services of a remote BLE server. The discovery results are fired during
  ///   the <see cref="Bleclient.OnDiscovered">OnDiscovered</see> event. This method is designed to be used after a call to <see cref="Bleclient.Connect">Connect</see>.
  ///   <see cref="Bleclient.Discover">Discover</see> can also be used to discover objects, and <see cref="Bleclient.DiscoverCharacteristics">DiscoverCharacteristics</see>
	///   and <see cref="Bleclient.DiscoverDescriptors">DiscoverDescriptors</see> can then be used to find the remaining pieces
  ///   of the server's object model.
  /// </remarks>
  public void DiscoverServices(string serviceUuids, string includedByServiceId)
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      // Engine DiscoverServiceTree, not engine DiscoverServices. That one backs Discover above.
      obj.DiscoverServiceTree(serviceUuids, includedByServiceId);
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

  /// <summary>
  ///   This method processes events from the OS.
  /// </summary>
  /// <remarks>
  ///   Call DoEvents in a loop to keep the component responsive to the user's interaction, or when blocking other function calls on the component.
  /// </remarks>
  public void DoEvents()
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      // Runs pending engine and OS work on the calling thread. Handlers raised from here run on
      // this thread unless InvokeThrough marshals them elsewhere.
      obj.DoEvents();
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

	/// <summary>
  ///   Writes data to the currently selected characteristic.
  /// </summary>
  /// <remarks>
  ///   PostValue writes data to the currently selected characteristic. To select a characteristic, use the <see cref="Bleclient.Select">Select</see> method or 
  ///   set the <see cref="Bleclient.Service">Service</see> and <see cref="Bleclient.Characteristic">Characteristic</see> properties. If the characteristic is not able
  ///   to accept writes, PostValue will cause an <see cref="Bleclient.OnError">OnError</see> event to be fired.
  ///
  ///   In the event that the characteristic supports acknowledgments of writes, this component will fire
  ///   the <see cref="Bleclient.OnWriteResponse">OnWriteResponse</see> event following the remote host acknowledging the success of the write.
  /// </remarks>
  public void PostValue(string serviceId, string characteristicId, byte[] value)
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      // PostValue maps to the engine's WriteCharacteristic. WriteValue further down maps to the
      // engine's WriteValue, which also takes a descriptor Id.
      obj.WriteCharacteristic(serviceId, characteristicId, value);
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

	/// <summary>
  ///   Reads the value of a characteristic or descriptor.
  /// </summary>
  /// <remarks>
  ///   Attempts to read the value of a characteristic or descriptor, as specified by the characteristicId and
  ///   descriptorId parameters. The value is also available in the <see cref="Bleclient.OnValue">OnValue</see> event
  ///   once processing is completed. If a call to this method fails, the <see cref="Bleclient.OnError">OnError</see> event will fire and describe the error.
  /// </remarks>
  public byte[] ReadValue(string serviceId, string characteristicId, string descriptorId)
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      // Returns the engine's bytes directly. The same value also reaches OnValue through
      // FireValue.
      return obj.ReadValue(serviceId, characteristicId, descriptorId);
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

	/// <summary>
  ///   Selects a service and characteristic.
  /// </summary>
  /// <remarks>
  ///   This method is used to select a service and characteristic for use in the PostValue, ReadValue, Subscribe or Unsubscribe methods.
  ///
  ///   For setting and referencing the selected item's IDs, use the <see cref="Bleclient.Characteristic">Characteristic</see> and <see cref="Bleclient.Service">Service</see> properties.
  /// </remarks>
  public void Select(string serviceId, string characteristicId)
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      // One engine call sets both Ids. The Service and Characteristic setters select them one at a
      // time through separate engine calls.
      obj.SelectServiceAndCharacteristic(serviceId, characteristicId);
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

	/// <summary>
  ///   Starts scanning for servers.
  /// </summary>
  /// <remarks>
  ///   This method is used to enter a scanning state, firing the <see cref="Bleclient.OnAdvertisement">OnAdvertisement</see> event for any advertisements received.
  /// </remarks>
  public void StartScanning(string serviceUuids)
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      // The scan filter string is passed to the engine as is, so its format and the handling of
      // null or empty are the engine's.
      obj.StartScan(serviceUuids);
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

	/// <summary>
  ///   Stops any ongoing scanning.
  /// </summary>
  /// <remarks>
  ///   This method is used to stop any ongoing scanning.
  /// </remarks>
  public void StopScanning()
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      // OnStopScan is raised from the engine through FireStopScan, with an error code when
      // scanning stopped because of an error.
      obj.StopScan();
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

	/// <summary>
  ///   Subscribes a selected characteristic for value notifications.
  /// </summary>
  /// <remarks>
  ///   If the characteristic supports it, value changes are relayed asynchronously as <see cref="Bleclient.OnValue">OnValue</see> events.
  ///
  ///   This component fires the <see cref="Bleclient.OnSubscribed">OnSubscribed</see> event when the subscription is successful. If the remote device indicates that notifications
  ///   are no longer possible, the component will fire <see cref="Bleclient.OnUnsubscribed">OnUnsubscribed</see>.
  /// </remarks>
  public void Subscribe(string serviceId, string characteristicId)
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      // Success is reported later through OnSubscribed, not by this call returning.
      obj.Subscribe(serviceId, characteristicId);
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

	/// <summary>
  ///   Unsubscribes from any value update messages for the selected characteristic.
  /// </summary>
  /// <remarks>
  ///   This method is the opposite of the <see cref="Bleclient.Subscribe">Subscribe</see> method, and can be used to stop monitoring of a given characteristic.
  /// </remarks>
  public void Unsubscribe(string serviceId, string characteristicId)
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      // Success is reported later through OnUnsubscribed.
      obj.Unsubscribe(serviceId, characteristicId);
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

	/// <summary>
  ///   Writes the value of the given descriptor.
  /// </summary>
  /// <remarks>
  ///   Attempts to write the value of the given descriptor. This method is like the <see cref="Bleclient.PostValue">PostValue</see> method, but is used to affect the designated
  ///   descriptor rather than the selected characteristic.
  /// </remarks>
  public void WriteValue(string serviceId, string characteristicId, string descriptorId, byte[] value)
  {
    if (!rtk_pass) {
      LicenseHelper.Unlock(40, typeof(Bleclient), rtk);
      rtk_pass = true;
    }

    try {
      // The descriptor Id selects the target. The engine decides how the other Ids are used.
      obj.WriteValue(serviceId, characteristicId, descriptorId, value);
    }
    catch(EngineException __ex) {
      throw new IPWorksBLEBleclientException(__ex) ;
	  }
  }

  #endregion

  #region Fire Events

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void FireAdvertisement(string serverId, string name, int RSSI, int txPower, string serviceUuids, string servicesWithData, string solicitedServiceUuids, int manufacturerCompanyId, byte[] manufacturerData, bool isConnectable, bool isScanResponse){
    // Event args are built only when at least one handler is attached. With no subscribers the
    // call does nothing, and SetError is never reached.
    if (OnAdvertisement != null) {
      BleclientAdvertisementEventArgs e = new BleclientAdvertisementEventArgs();
      // The engine's charset is copied onto the args so they can convert between string and byte
      // forms the same way the engine does.
      e.Charset = obj.GetCharset();
      e._ServerId = serverId;
      e._Name = name;
      e._RSSI = RSSI;
      e._TxPower = txPower;
      e._ServiceUuids = serviceUuids;
      e._ServicesWithData = servicesWithData;
      e._SolicitedServiceUuids = solicitedServiceUuids;
      e._ManufacturerCompanyId = manufacturerCompanyId;
      // Stored by reference, like the value in FireValue.
      e._ManufacturerDataB = manufacturerData;
      e._IsConnectable = isConnectable;
      e._IsScanResponse = isScanResponse;
      try {
        // Called directly on the current thread when no control is set, or when the current thread
        // already owns the control's handle. Marshalling in that case is unnecessary.
        if (invoker == null || !(invoker.InvokeRequired)) OnAdvertisement(this, e);
        else {
          // Only reached when the caller is not on the control's thread. The handler is queued to
          // that thread and this thread waits in 10 ms slices until it completes, so the Fire call
          // stays synchronous for the engine. Event args are not read back before the handler has
          // finished.
          lock(syncObj) {
            IAsyncResult ar = invoker.BeginInvoke(OnAdvertisement, new object[] {this, e});
            while (!ar.IsCompleted) WaitHelper.Wait(syncObj, 10);
            // EndInvoke rethrows any exception the handler raised on the control's thread. That
            // lets the catch below treat marshalled and direct calls the same way.
            invoker.EndInvoke(ar);
          }
        }
      }
      catch(Exception ex) {
        // A handler exception never propagates to whoever called Fire. It is wrapped with code -1
        // and the "External application error: " prefix, reported through OnError, and then
        // recorded on the engine with SetError.
        EngineException _ex = new EngineException(ex, -1, "External application error: " + ex.Message);
                    
        if (OnError != null) {
          BleclientErrorEventArgs ee = new BleclientErrorEventArgs();
          ee._ErrorCode = _ex.GetCode();
          ee._Description = _ex.GetDescription();

          OnError(this, ee);
        }
        // Runs whether or not an OnError handler is attached, so the engine always records the
        // failure.
        obj.SetError(_ex);      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void FireConnected(int statusCode, string description){
    if (OnConnected != null) {
      BleclientConnectedEventArgs e = new BleclientConnectedEventArgs();
      e.Charset = obj.GetCharset();
      e._StatusCode = statusCode;
      e._Description = description;
      try {
        if (invoker == null || !(invoker.InvokeRequired)) OnConnected(this, e);
        else {
          lock(syncObj) {
            IAsyncResult ar = invoker.BeginInvoke(OnConnected, new object[] {this, e});
            while (!ar.IsCompleted) WaitHelper.Wait(syncObj, 10);
            invoker.EndInvoke(ar);
          }
        }
      }
      catch(Exception ex) {
        EngineException _ex = new EngineException(ex, -1, "External application error: " + ex.Message);
                    
        if (OnError != null) {
          BleclientErrorEventArgs ee = new BleclientErrorEventArgs();
          ee._ErrorCode = _ex.GetCode();
          ee._Description = _ex.GetDescription();

          OnError(this, ee);
        }
        obj.SetError(_ex);      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void FireDisconnected(int statusCode, string description){
    if (OnDisconnected != null) {
      BleclientDisconnectedEventArgs e = new BleclientDisconnectedEventArgs();
      e.Charset = obj.GetCharset();
      e._StatusCode = statusCode;
      e._Description = description;
      try {
        if (invoker == null || !(invoker.InvokeRequired)) OnDisconnected(this, e);
        else {
          lock(syncObj) {
            IAsyncResult ar = invoker.BeginInvoke(OnDisconnected, new object[] {this, e});
            while (!ar.IsCompleted) WaitHelper.Wait(syncObj, 10);
            invoker.EndInvoke(ar);
          }
        }
      }
      catch(Exception ex) {
        EngineException _ex = new EngineException(ex, -1, "External application error: " + ex.Message);
                    
        if (OnError != null) {
          BleclientErrorEventArgs ee = new BleclientErrorEventArgs();
          ee._ErrorCode = _ex.GetCode();
          ee._Description = _ex.GetDescription();

          OnError(this, ee);
        }
        obj.SetError(_ex);      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void FireDiscovered(int gattType, string serviceId, string characteristicId, string descriptorId, string uuid, string description){
    if (OnDiscovered != null) {
      BleclientDiscoveredEventArgs e = new BleclientDiscoveredEventArgs();
      e.Charset = obj.GetCharset();
      e._GattType = gattType;
      e._ServiceId = serviceId;
      e._CharacteristicId = characteristicId;
      e._DescriptorId = descriptorId;
      e._Uuid = uuid;
      e._Description = description;
      try {
        if (invoker == null || !(invoker.InvokeRequired)) OnDiscovered(this, e);
        else {
          lock(syncObj) {
            IAsyncResult ar = invoker.BeginInvoke(OnDiscovered, new object[] {this, e});
            while (!ar.IsCompleted) WaitHelper.Wait(syncObj, 10);
            invoker.EndInvoke(ar);
          }
        }
      }
      catch(Exception ex) {
        EngineException _ex = new EngineException(ex, -1, "External application error: " + ex.Message);
                    
        if (OnError != null) {
          BleclientErrorEventArgs ee = new BleclientErrorEventArgs();
          ee._ErrorCode = _ex.GetCode();
          ee._Description = _ex.GetDescription();

          OnError(this, ee);
        }
        obj.SetError(_ex);      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void FireError(int errorCode, string description){
    if (OnError != null) {
      BleclientErrorEventArgs e = new BleclientErrorEventArgs();
      e.Charset = obj.GetCharset();
      e._ErrorCode = errorCode;
      e._Description = description;
      try {
        if (invoker == null || !(invoker.InvokeRequired)) OnError(this, e);
        else {
          lock(syncObj) {
            IAsyncResult ar = invoker.BeginInvoke(OnError, new object[] {this, e});
            while (!ar.IsCompleted) WaitHelper.Wait(syncObj, 10);
            invoker.EndInvoke(ar);
          }
        }
      }
      catch(Exception ex) {
        // This catch does not raise OnError, unlike the other Fire methods. The failing handler is
        // OnError itself, so calling it again here would likely just throw again. The error is
        // only recorded on the engine.
        EngineException _ex = new EngineException(ex, -1, "External application error: " + ex.Message);
                obj.SetError(_ex);      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void FireLog(int logLevel, string message, string logType){
    if (OnLog != null) {
      BleclientLogEventArgs e = new BleclientLogEventArgs();
      e.Charset = obj.GetCharset();
      e._LogLevel = logLevel;
      e._Message = message;
      e._LogType = logType;
      try {
        if (invoker == null || !(invoker.InvokeRequired)) OnLog(this, e);
        else {
          lock(syncObj) {
            IAsyncResult ar = invoker.BeginInvoke(OnLog, new object[] {this, e});
            while (!ar.IsCompleted) WaitHelper.Wait(syncObj, 10);
            invoker.EndInvoke(ar);
          }
        }
      }
      catch(Exception ex) {
        EngineException _ex = new EngineException(ex, -1, "External application error: " + ex.Message);
                    
        if (OnError != null) {
          BleclientErrorEventArgs ee = new BleclientErrorEventArgs();
          ee._ErrorCode = _ex.GetCode();
          ee._Description = _ex.GetDescription();

          OnError(this, ee);
        }
        obj.SetError(_ex);      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void FireServerUpdate(string name, string changedServices){
    if (OnServerUpdate != null) {
      BleclientServerUpdateEventArgs e = new BleclientServerUpdateEventArgs();
      e.Charset = obj.GetCharset();
      e._Name = name;
      e._ChangedServices = changedServices;
      try {
        if (invoker == null || !(invoker.InvokeRequired)) OnServerUpdate(this, e);
        else {
          lock(syncObj) {
            IAsyncResult ar = invoker.BeginInvoke(OnServerUpdate, new object[] {this, e});
            while (!ar.IsCompleted) WaitHelper.Wait(syncObj, 10);
            invoker.EndInvoke(ar);
          }
        }
      }
      catch(Exception ex) {
        EngineException _ex = new EngineException(ex, -1, "External application error: " + ex.Message);
                    
        if (OnError != null) {
          BleclientErrorEventArgs ee = new BleclientErrorEventArgs();
          ee._ErrorCode = _ex.GetCode();
          ee._Description = _ex.GetDescription();

          OnError(this, ee);
        }
        obj.SetError(_ex);      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void FireStartScan(string serviceUuids){
    if (OnStartScan != null) {
      BleclientStartScanEventArgs e = new BleclientStartScanEventArgs();
      e.Charset = obj.GetCharset();
      e._ServiceUuids = serviceUuids;
      try {
        if (invoker == null || !(invoker.InvokeRequired)) OnStartScan(this, e);
        else {
          lock(syncObj) {
            IAsyncResult ar = invoker.BeginInvoke(OnStartScan, new object[] {this, e});
            while (!ar.IsCompleted) WaitHelper.Wait(syncObj, 10);
            invoker.EndInvoke(ar);
          }
        }
      }
      catch(Exception ex) {
        EngineException _ex = new EngineException(ex, -1, "External application error: " + ex.Message);
                    
        if (OnError != null) {
          BleclientErrorEventArgs ee = new BleclientErrorEventArgs();
          ee._ErrorCode = _ex.GetCode();
          ee._Description = _ex.GetDescription();

          OnError(this, ee);
        }
        obj.SetError(_ex);      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void FireStopScan(int errorCode, string errorDescription){
    if (OnStopScan != null) {
      BleclientStopScanEventArgs e = new BleclientStopScanEventArgs();
      e.Charset = obj.GetCharset();
      e._ErrorCode = errorCode;
      e._ErrorDescription = errorDescription;
      try {
        if (invoker == null || !(invoker.InvokeRequired)) OnStopScan(this, e);
        else {
          lock(syncObj) {
            IAsyncResult ar = invoker.BeginInvoke(OnStopScan, new object[] {this, e});
            while (!ar.IsCompleted) WaitHelper.Wait(syncObj, 10);
            invoker.EndInvoke(ar);
          }
        }
      }
      catch(Exception ex) {
        EngineException _ex = new EngineException(ex, -1, "External application error: " + ex.Message);
                    
        if (OnError != null) {
          BleclientErrorEventArgs ee = new BleclientErrorEventArgs();
          ee._ErrorCode = _ex.GetCode();
          ee._Description = _ex.GetDescription();

          OnError(this, ee);
        }
        obj.SetError(_ex);      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void FireSubscribed(string serviceId, string characteristicId, string uuid, string description){
    if (OnSubscribed != null) {
      BleclientSubscribedEventArgs e = new BleclientSubscribedEventArgs();
      e.Charset = obj.GetCharset();
      e._ServiceId = serviceId;
      e._CharacteristicId = characteristicId;
      e._Uuid = uuid;
      e._Description = description;
      try {
        if (invoker == null || !(invoker.InvokeRequired)) OnSubscribed(this, e);
        else {
          lock(syncObj) {
            IAsyncResult ar = invoker.BeginInvoke(OnSubscribed, new object[] {this, e});
            while (!ar.IsCompleted) WaitHelper.Wait(syncObj, 10);
            invoker.EndInvoke(ar);
          }
        }
      }
      catch(Exception ex) {
        EngineException _ex = new EngineException(ex, -1, "External application error: " + ex.Message);
                    
        if (OnError != null) {
          BleclientErrorEventArgs ee = new BleclientErrorEventArgs();
          ee._ErrorCode = _ex.GetCode();
          ee._Description = _ex.GetDescription();

          OnError(this, ee);
        }
        obj.SetError(_ex);      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void FireUnsubscribed(string serviceId, string characteristicId, string uuid, string description){
    if (OnUnsubscribed != null) {
      BleclientUnsubscribedEventArgs e = new BleclientUnsubscribedEventArgs();
      e.Charset = obj.GetCharset();
      e._ServiceId = serviceId;
      e._CharacteristicId = characteristicId;
      e._Uuid = uuid;
      e._Description = description;
      try {
        if (invoker == null || !(invoker.InvokeRequired)) OnUnsubscribed(this, e);
        else {
          lock(syncObj) {
            IAsyncResult ar = invoker.BeginInvoke(OnUnsubscribed, new object[] {this, e});
            while (!ar.IsCompleted) WaitHelper.Wait(syncObj, 10);
            invoker.EndInvoke(ar);
          }
        }
      }
      catch(Exception ex) {
        EngineException _ex = new EngineException(ex, -1, "External application error: " + ex.Message);
                    
        if (OnError != null) {
          BleclientErrorEventArgs ee = new BleclientErrorEventArgs();
          ee._ErrorCode = _ex.GetCode();
          ee._Description = _ex.GetDescription();

          OnError(this, ee);
        }
        obj.SetError(_ex);      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void FireValue(string serviceId, string characteristicId, string descriptorId, string uuid, string description, byte[] value){
    if (OnValue != null) {
      BleclientValueEventArgs e = new BleclientValueEventArgs();
      e.Charset = obj.GetCharset();
      e._ServiceId = serviceId;
      e._CharacteristicId = characteristicId;
      e._DescriptorId = descriptorId;
      e._Uuid = uuid;
      e._Description = description;
      // The array is stored by reference in the args; a handler that changes its contents changes
      // the same array the engine passed in.
      e._ValueB = value;
      try {
        if (invoker == null || !(invoker.InvokeRequired)) OnValue(this, e);
        else {
          lock(syncObj) {
            IAsyncResult ar = invoker.BeginInvoke(OnValue, new object[] {this, e});
            while (!ar.IsCompleted) WaitHelper.Wait(syncObj, 10);
            invoker.EndInvoke(ar);
          }
        }
      }
      catch(Exception ex) {
        EngineException _ex = new EngineException(ex, -1, "External application error: " + ex.Message);
                    
        if (OnError != null) {
          BleclientErrorEventArgs ee = new BleclientErrorEventArgs();
          ee._ErrorCode = _ex.GetCode();
          ee._Description = _ex.GetDescription();

          OnError(this, ee);
        }
        obj.SetError(_ex);      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public void FireWriteResponse(string serviceId, string characteristicId, string descriptorId, string uuid, string description){
    if (OnWriteResponse != null) {
      BleclientWriteResponseEventArgs e = new BleclientWriteResponseEventArgs();
      e.Charset = obj.GetCharset();
      e._ServiceId = serviceId;
      e._CharacteristicId = characteristicId;
      e._DescriptorId = descriptorId;
      e._Uuid = uuid;
      e._Description = description;
      try {
        if (invoker == null || !(invoker.InvokeRequired)) OnWriteResponse(this, e);
        else {
          lock(syncObj) {
            IAsyncResult ar = invoker.BeginInvoke(OnWriteResponse, new object[] {this, e});
            while (!ar.IsCompleted) WaitHelper.Wait(syncObj, 10);
            invoker.EndInvoke(ar);
          }
        }
      }
      catch(Exception ex) {
        EngineException _ex = new EngineException(ex, -1, "External application error: " + ex.Message);
                    
        if (OnError != null) {
          BleclientErrorEventArgs ee = new BleclientErrorEventArgs();
          ee._ErrorCode = _ex.GetCode();
          ee._Description = _ex.GetDescription();

          OnError(this, ee);
        }
        obj.SetError(_ex);      }
    }
  }

  #endregion
}
}
