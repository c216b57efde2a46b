/*
 * Wraps a native library loaded as "tccp" in a managed class that owns two native resources: a
 * manager object and a listener block. The constructor allocates a zeroed listener block in native
 * memory and hands its address to CreateTccpManager. The setters then turn managed delegates into
 * native function pointers and write them into that block's slots, one slot per event, while
 * keeping each delegate in a field. The preview and mouse methods only forward a caller-supplied
 * handle to the native functions. Release, reached from Dispose or the finalizer, releases the
 * manager first and frees the listener second.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Each instance owns one manager and one listener block; both come from the constructor and go
/// back to native code in Release.
/// </summary>
public class TccpLib : IDisposable
{
    /// <summary>
    /// These fields are read only inside the setters and Release. The object must stay reachable while
    /// a call that read them is still running, which is why every member ends with GC.KeepAlive(this).
    /// </summary>
    unsafe private ITccpManager* tccpInstance;
    /// <summary>
    /// The block behind this pointer is TccpListenerProxy-sized, but it is typed as its leading
    /// ITccpListener part. Because the proxy starts with that part, the same address serves both
    /// the SDK and the setters' casts.
    /// </summary>
    unsafe private ITccpListener* tccpListener;

    /// <summary>
    /// GetFunctionPointerForDelegate gives a pointer that stays valid only while its delegate is
    /// alive. This field is what keeps the delegate reachable for as long as its pointer sits in
    /// the proxy slot, and each field below plays the same role for its own slot. Calling the
    /// setter again replaces the stored delegate, so the old one can be collected once nothing else
    /// holds it.
    /// </summary>
    OnVideoPreviewCallback onVideoPreviewCallback;
    OnAudioPlayCallback onAudioPlayCallback;
    OnRotateScreenCallback onRotateScreenCallback;
    OnToggleDisplayStatusCallback onToggleDisplayStatusCallback;
    OnMsgNotifyCallback onMsgNotifyCallback;
    OnTearDownCallback onTearDownCallback;
    OnTccpConnectSuccessCallback onTccpConnectSuccessCallback;
    OnTccpConnectFailCallback onTccpConnectFailCallback;
    OnDragEventCallback onDragEventCallback;
    OnInitFileTransferCallback onInitFileTransferCallback;
    OnStopPlayCallback onStopPlayCallback;
    OnRunningContentChangedCallback onRunningContentChangedCallback;
    OnSendSingleSuccessCallback onSendSingleSuccessCallback;
    OnReceiveSingleSuccessCallback onReceiveSingleSuccessCallback;
    OnSendFileFinishCallback onSendFileFinishCallback;
    OnReceiveFileFinishCallback onReceiveFileFinishCallback;
    OnReceiveFileCallback onReceiveFileCallback;
    OnSendFailCallback onSendFailCallback;
    OnReceiveFailCallback onReceiveFailCallback;
    OnSendFileProgressCallback onSendFileProgressCallback;
    OnAdClipboardContentEventCallback onAdClipboardContentEventCallback;
    OnNavModeChangeCallback onNavModeChangeCallback;
    OnGetStorageSizeCallback onGetStorageSizeCallback;
    OnGetCastWindowCountCallback onGetCastWindowCountCallback;
    OnOpenApResultCallback onOpenApResultCallback;
    OnCloseApRequestCallback onCloseApRequestCallback;
    OnQueryApInfoResponseCallback onQueryApInfoResponseCallback;
    OnVideoConfigChangeCallback onVideoConfigChangeCallback;
    OnFileTransferCancelCallback onFileTransferCancelCallback;

    /// <summary>
    /// Hands a zeroed listener proxy to the SDK; the setters fill in its callbacks.
    /// </summary>
    unsafe public TccpLib()
    {
        // The zeroed allocation means every callback slot starts at zero, so no event has a
        // handler until its setter runs. For example, the size on 64-bit is 8 bytes of listener
        // plus 29 pointers × 8, which is 240 bytes; on 32-bit it is 8 + 29 × 4 = 124. The memory
        // lies outside the GC heap, so its address never moves.
        tccpListener = (ITccpListener*)NativeMemory.AllocZeroed((nuint)sizeof(TccpListenerProxy));
        // The manager gets the listener address at creation, so the listener block has to stay
        // allocated until the manager is released.
        tccpInstance = Module1.CreateTccpManager(tccpListener);
        // The object is kept reachable until both native resources are stored in its fields.
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The order of steps matters: the manager is released before the listener it was given is
    /// freed. Both pointers are then set to null.
    /// </summary>
    unsafe public void Release()
    {
        Module1.ReleaseTccpManager(tccpInstance);
        // The listener block came from NativeMemory.AllocZeroed, so it is returned with the
        // matching NativeMemory.Free.
        NativeMemory.Free(tccpListener);
        tccpInstance = null;
        tccpListener = null;
        GC.KeepAlive(this);
    }
    /// <summary>
    /// The handle and the parameter are passed through as raw pointers, and this object's manager
    /// and listener are not involved. The memory behind lpParam stays the caller's for the whole
    /// call.
    /// </summary>
    unsafe public void SendPreviewMessageProxy(nint lpHandle, uint dwMsg, nint lpParam)
    {
        Module1.SendPreviewMessage((void*)lpHandle, dwMsg, (void*)lpParam);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// The mode and the target port go to native code unchanged, as unsigned values.
    /// </summary>
    unsafe public void ReparentPreviewContentProxy(nint lpHandle, uint mode, uint toPort)
    {
        Module1.ReparentPreviewContent((void*)lpHandle, mode, toPort);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// The frame-rate value is passed unchanged, and no range is checked here.
    /// </summary>
    unsafe public void SetPreviewFpsProxy(nint lpHandle, uint fps)
    {
        Module1.SetPreviewFps((void*)lpHandle, fps);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// This follows the same pattern as SendPreviewMessageProxy but calls a separate native entry
    /// point.
    /// </summary>
    unsafe public void SendPreviewUIBCMessageProxy(nint lpHandle, uint dwMsg, nint lpParam)
    {
        Module1.SendPreviewUIBCMessage((void*)lpHandle, dwMsg, (void*)lpParam);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Only the handle is passed, and no size values are given.
    /// </summary>
    unsafe public void UpdateSziePreviewProxy(nint lpHandle)
    {
        Module1.UpdateSziePreview((void*)lpHandle);
        GC.KeepAlive(this);
    }
    unsafe public void RefreshPreviewProxy(nint lpHandle)
    {
        Module1.RefreshPreview((void*)lpHandle);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// After this call the handle's state is up to native code; nothing in this class records that
    /// it was closed.
    /// </summary>
    unsafe public void ClosePreviewProxy(nint lpHandle)
    {
        Module1.ClosePreview((void*)lpHandle);
        GC.KeepAlive(this);
    }
    unsafe public void SetMouseModeProxy(nint lpHandle, uint mouseMode)
    {
        Module1.SetMouseMode((void*)lpHandle, mouseMode);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// The listener pointer is passed as given, and no managed copy of the struct is made. The
    /// caller owns that memory.
    /// </summary>
    unsafe public void RegisterMouseListenerProxy(nint lpHandle, IMouseListener* listener)
    {
        Module1.RegisterMouseListener((void*)lpHandle, listener);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Only the handle is passed here, not the listener that was registered earlier.
    /// </summary>
    unsafe public void UnRegisterMouseListenerProxy(nint lpHandle)
    {
        Module1.UnRegisterMouseListener((void*)lpHandle);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// The delegate is stored before its pointer is written, so it is already reachable from this
    /// object before the slot becomes nonzero. Passing null stores null and writes a zero pointer.
    /// For example, SetOnVideoPreviewCallback(null) leaves onVideoPreviewCallback null and that
    /// slot at 0.
    /// </summary>
    unsafe public void SetOnVideoPreviewCallback(OnVideoPreviewCallback cb)
    {
        this.onVideoPreviewCallback = cb;
        // This cast is valid because the block was allocated at the full TccpListenerProxy size
        // and the listener part sits at offset 0.
        Module1.mb((TccpListenerProxy*)tccpListener, cb);
        // Without this, the object could be finalized during the call, and Release could free the
        // block that the slot write is targeting.
        GC.KeepAlive(this);
    }
    unsafe public void SetOnAudioPlayCallback(OnAudioPlayCallback cb)
    {
        this.onAudioPlayCallback = cb;
        Module1.mc((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnRotateScreenCallback(OnRotateScreenCallback cb)
    {
        this.onRotateScreenCallback = cb;
        Module1.md((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnToggleDisplayStatusCallback(OnToggleDisplayStatusCallback cb)
    {
        this.onToggleDisplayStatusCallback = cb;
        Module1.me((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnMsgNotifyCallback(OnMsgNotifyCallback cb)
    {
        this.onMsgNotifyCallback = cb;
        Module1.mf((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnTearDownCallback(OnTearDownCallback cb)
    {
        this.onTearDownCallback = cb;
        Module1.mg((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// This has the same shape as the other setters; the delegate takes no arguments, so native
    /// code calls the pointer with none.
    /// </summary>
    unsafe public void SetOnTccpConnectSuccessCallback(OnTccpConnectSuccessCallback cb)
    {
        this.onTccpConnectSuccessCallback = cb;
        Module1.mh((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnTccpConnectFailCallback(OnTccpConnectFailCallback cb)
    {
        this.onTccpConnectFailCallback = cb;
        Module1.mi((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnDragEventCallback(OnDragEventCallback cb)
    {
        this.onDragEventCallback = cb;
        Module1.mj((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnInitFileTransferCallback(OnInitFileTransferCallback cb)
    {
        this.onInitFileTransferCallback = cb;
        Module1.mk((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnStopPlayCallback(OnStopPlayCallback cb)
    {
        this.onStopPlayCallback = cb;
        Module1.ml((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnRunningContentChangedCallback(OnRunningContentChangedCallback cb)
    {
        this.onRunningContentChangedCallback = cb;
        Module1.mm((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnSendSingleSuccessCallback(OnSendSingleSuccessCallback cb)
    {
        this.onSendSingleSuccessCallback = cb;
        Module1.mn((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnReceiveSingleSuccessCallback(OnReceiveSingleSuccessCallback cb)
    {
        this.onReceiveSingleSuccessCallback = cb;
        Module1.mo((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnSendFileFinishCallback(OnSendFileFinishCallback cb)
    {
        this.onSendFileFinishCallback = cb;
        Module1.mp((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnReceiveFileFinishCallback(OnReceiveFileFinishCallback cb)
    {
        this.onReceiveFileFinishCallback = cb;
        Module1.mq((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// This delegate has five parameters; on each native call, its three strings are marshalled to
    /// managed strings.
    /// </summary>
    unsafe public void SetOnReceiveFileCallback(OnReceiveFileCallback cb)
    {
        this.onReceiveFileCallback = cb;
        Module1.mr((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnSendFailCallback(OnSendFailCallback cb)
    {
        this.onSendFailCallback = cb;
        Module1.ms((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnReceiveFailCallback(OnReceiveFailCallback cb)
    {
        this.onReceiveFailCallback = cb;
        Module1.mt((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnSendFileProgressCallback(OnSendFileProgressCallback cb)
    {
        this.onSendFileProgressCallback = cb;
        Module1.mu((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// The clipboard content reaches the delegate as a managed string, marshalled on every call.
    /// </summary>
    unsafe public void SetOnAdClipboardContentEventCallback(OnAdClipboardContentEventCallback cb)
    {
        this.onAdClipboardContentEventCallback = cb;
        Module1.mv((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnNavModeChangeCallback(OnNavModeChangeCallback cb)
    {
        this.onNavModeChangeCallback = cb;
        Module1.mw((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnGetStorageSizeCallback(OnGetStorageSizeCallback cb)
    {
        this.onGetStorageSizeCallback = cb;
        Module1.mx((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnGetCastWindowCountCallback(OnGetCastWindowCountCallback cb)
    {
        this.onGetCastWindowCountCallback = cb;
        Module1.my((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnOpenApResultCallback(OnOpenApResultCallback cb)
    {
        this.onOpenApResultCallback = cb;
        Module1.mz((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnCloseApRequestCallback(OnCloseApRequestCallback cb)
    {
        this.onCloseApRequestCallback = cb;
        Module1.na((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnQueryApInfoResponseCallback(OnQueryApInfoResponseCallback cb)
    {
        this.onQueryApInfoResponseCallback = cb;
        Module1.nb((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Writes the slot that sits just before the last one in the proxy.
    /// </summary>
    unsafe public void SetOnVideoConfigChangeCallback(OnVideoConfigChangeCallback cb)
    {
        this.onVideoConfigChangeCallback = cb;
        Module1.nc((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    unsafe public void SetOnFileTransferCancelCallback(OnFileTransferCancelCallback cb)
    {
        this.onFileTransferCancelCallback = cb;
        Module1.nd((TccpListenerProxy*)tccpListener, cb);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// The disposing flag is not read. Both the explicit path and the finalizer must return the
    /// manager and the listener, which are unmanaged, and no managed member is released here.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        this.Release();
    }

    public void Dispose()
    {
        this.Dispose(true);
        // After the resources have been released, this stops the finalizer from calling Release a
        // second time.
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// An instance that is never disposed still ends its session and frees the listener here.
    /// </summary>
    ~TccpLib()
    {
        // The finalizer passes false, but the result is the same as an explicit Dispose.
        this.Dispose(false);
    }
}


#pragma warning disable 1591

// Native Types

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=36)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.CompilerServices.UnsafeValueType]
internal unsafe struct NativeBlock36
{
	
    /// <summary>
    /// Size fixes the struct at 36 bytes, and this long only gives it 8-byte alignment. No field
    /// names the bytes, so managed code can only copy the struct or point at it.
    /// </summary>
    private long alignmentMember;
}

/// <summary>
/// This struct is laid out the same way as NativeBlock36, but it is 37 bytes long.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=37)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.CompilerServices.UnsafeValueType]
internal unsafe struct NativeBlock37
{
	
    /// <summary>
    /// The long gives 8-byte alignment, and Size sets the length.
    /// </summary>
    private long alignmentMember;
}

/// <summary>
/// This is an opaque 40-byte block with 8-byte alignment.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=40)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.CompilerServices.UnsafeValueType]
internal unsafe struct NativeBlock40
{
	
    /// <summary>
    /// The single long sets the alignment, and the remaining bytes come from Size.
    /// </summary>
    private long alignmentMember;
}

/// <summary>
/// This is an opaque 47-byte block with 8-byte alignment.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=47)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct NativeBlock47
{
	
    private long alignmentMember;
}

/// <summary>
/// This block is 28 bytes with 4-byte alignment, because its only field is an int.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=28)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct NativeStateBlock28
{
	
    /// <summary>
    /// The int sets the alignment, and Size gives the other 24 bytes.
    /// </summary>
    private int alignmentMember;
}

/// <summary>
/// This is an opaque 12-byte block with 4-byte alignment.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=12)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct NativeBlock12
{
	
    private int alignmentMember;
}

/// <summary>
/// This is an opaque 20-byte block with 4-byte alignment.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=20)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct NativeBlock20
{
	
    private int alignmentMember;
}

/// <summary>
/// This has the same size and alignment as NativeStateBlock28, but it is a separate type.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=28)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct NativeConfigBlock28
{
	
    private int alignmentMember;
}

/// <summary>
/// This has the same size and alignment as NativeBlock12, but it is a separate type.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=12)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct NativeRecordBlock12
{
	
    private int alignmentMember;
}

/// <summary>
/// This is a 4-byte opaque value, the size of a single int.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=4)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct NativeResourceHandle
{
	
    private int alignmentMember;
}

/// <summary>
/// This type is public because RegisterMouseListenerProxy takes a pointer to it. Its 8 bytes are
/// opaque to managed code.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[System.Runtime.CompilerServices.NativeCppClass]
public unsafe struct IMouseListener
{
	
    private long alignmentMember;
}

/// <summary>
/// This is the 8-byte leading part of the listener block; the SDK functions take a pointer to it.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct ITccpListener
{
	
    private long alignmentMember;
}

/// <summary>
/// Managed code only holds a pointer to this struct, which it passes back to ReleaseTccpManager.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct ITccpManager
{
	
    private long alignmentMember;
}

/// <summary>
/// The listener handed to the SDK: its ITccpListener part, then one native function pointer per
/// callback, in the order of TccpLib's delegate fields. A zero pointer means no callback.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
internal unsafe struct TccpListenerProxy
{
    /// <summary>
    /// This field sits at offset 0, so a pointer to the proxy and a pointer to this field are the
    /// same address.
    /// </summary>
    public ITccpListener listener;
    /// <summary>
    /// The first slot is at offset 8, right after the listener part, and each slot after it is one
    /// pointer further. For example, onAudioPlayCallback is at offset 16 on 64-bit.
    /// </summary>
    public IntPtr onVideoPreviewCallback;
    public IntPtr onAudioPlayCallback;
    public IntPtr onRotateScreenCallback;
    public IntPtr onToggleDisplayStatusCallback;
    public IntPtr onMsgNotifyCallback;
    public IntPtr onTearDownCallback;
    public IntPtr onTccpConnectSuccessCallback;
    public IntPtr onTccpConnectFailCallback;
    public IntPtr onDragEventCallback;
    public IntPtr onInitFileTransferCallback;
    public IntPtr onStopPlayCallback;
    public IntPtr onRunningContentChangedCallback;
    public IntPtr onSendSingleSuccessCallback;
    public IntPtr onReceiveSingleSuccessCallback;
    public IntPtr onSendFileFinishCallback;
    public IntPtr onReceiveFileFinishCallback;
    public IntPtr onReceiveFileCallback;
    public IntPtr onSendFailCallback;
    public IntPtr onReceiveFailCallback;
    public IntPtr onSendFileProgressCallback;
    public IntPtr onAdClipboardContentEventCallback;
    public IntPtr onNavModeChangeCallback;
    public IntPtr onGetStorageSizeCallback;
    public IntPtr onGetCastWindowCountCallback;
    public IntPtr onOpenApResultCallback;
    public IntPtr onCloseApRequestCallback;
    public IntPtr onQueryApInfoResponseCallback;
    public IntPtr onVideoConfigChangeCallback;
    /// <summary>
    /// This is the last of the 29 slots, at offset 8 + 28 × 8 = 232 on 64-bit.
    /// </summary>
    public IntPtr onFileTransferCancelCallback;
}

// Managed Callback Types

public delegate void OnAdClipboardContentEventCallback(
    string content
);

/// <summary>
/// No UnmanagedFunctionPointer attribute is present, so these delegate types use the platform
/// default calling convention when they become native pointers, and their strings use the default
/// string marshalling.
/// </summary>
public delegate void OnAudioPlayCallback(
    short port
);

/// <summary>
/// Native code calls this pointer with no arguments.
/// </summary>
public delegate void OnCloseApRequestCallback(
	);

/// <summary>
/// The two strings are marshalled separately, and either of them may be passed as whatever native
/// code supplies.
/// </summary>
public delegate void OnDragEventCallback(
    string dragInfo,
    string packageName
);

public delegate void OnFileTransferCancelCallback(
    int type
);

public delegate void OnGetCastWindowCountCallback(
    int count
);

/// <summary>
/// Both sizes are 64-bit, so values above 2 GB fit without overflow.
/// </summary>
public delegate void OnGetStorageSizeCallback(
    long usedSize,
    long totalSize
);

public delegate void OnInitFileTransferCallback(
	);

/// <summary>
/// Both the id and the time are 64-bit values, and they are passed through unchanged.
/// </summary>
public delegate void OnMsgNotifyCallback(
    long id,
    string title,
    string message,
    long time
);

public delegate void OnNavModeChangeCallback(
    int navMode
);

/// <summary>
/// This has the same signature as OnQueryApInfoResponseCallback, but the two are distinct delegate
/// types, so one cannot be assigned to the other.
/// </summary>
public delegate void OnOpenApResultCallback(
    string ssid,
    string password,
    string bssid,
    int status
);

public delegate void OnQueryApInfoResponseCallback(
    string ssid,
    string password,
    string bssid,
    int status
);

public delegate void OnReceiveFailCallback(
    string path,
    int reason
);

/// <summary>
/// The fileSize parameter is a long, so files larger than 4 GB can be reported.
/// </summary>
public delegate void OnReceiveFileCallback(
    int transportMode,
    string path,
    long fileSize,
    string packageName,
    string id
);

public delegate void OnReceiveFileFinishCallback(
	);

public delegate void OnReceiveSingleSuccessCallback(
    string path,
    int type
);

public delegate void OnRotateScreenCallback(
    int id,
    int orientation,
    int rotationWindow
);

/// <summary>
/// The U1 marshalling makes canReparent a one-byte bool, which matches a C++ bool instead of the
/// four-byte Win32 BOOL default.
/// </summary>
public delegate void OnRunningContentChangedCallback(
    int port,
    string appName,
    string packageName,
    string iconBase64,
    [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool canReparent,
    int appType
);

public delegate void OnSendFailCallback(
    string path,
    int reason
);

public delegate void OnSendFileFinishCallback(
	);

/// <summary>
/// The progress value is passed as a raw int, and no range is enforced here.
/// </summary>
public delegate void OnSendFileProgressCallback(
    string name,
    int progress,
    int type
);

public delegate void OnSendSingleSuccessCallback(
    string path,
    int type
);

public delegate void OnStopPlayCallback(
    int port
);

public delegate void OnTccpConnectFailCallback(
	);

public delegate void OnTccpConnectSuccessCallback(
	);

public delegate void OnTearDownCallback(
	);

public delegate void OnToggleDisplayStatusCallback(
    int status
);

/// <summary>
/// The width and height arrive as signed ints, and this code does not check them.
/// </summary>
public delegate void OnVideoConfigChangeCallback(
    int port,
    int width,
    int height
);

public delegate void OnVideoPreviewCallback(
    int port
);

// Native Functions

/// <summary>
/// The native SDK's functions, and mb … nd, which store a callback's native function pointer in
/// its field of the listener proxy.
/// </summary>
internal static unsafe class Module1
{
    /// <summary>
    /// A null delegate gives a zero pointer, so the SDK no longer delivers that event.
    /// </summary>
    static IntPtr FunctionPointer(Delegate cb)
    {
        // A null delegate gives IntPtr.Zero, which puts a slot back to the state it had after
        // allocation. Otherwise the runtime creates a native-callable pointer that stays valid
        // only while the delegate is alive.
        return cb == null ? IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(cb);
    }

    /// <summary>
    /// The runtime resolves "tccp" with the platform's usual library prefixes and suffixes. These
    /// imports use the default calling convention.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("tccp")]
    internal static extern ITccpManager* CreateTccpManager(ITccpListener* listener);
    [System.Runtime.InteropServices.DllImport("tccp")]
    internal static extern void ReleaseTccpManager(ITccpManager* manager);
    [System.Runtime.InteropServices.DllImport("tccp")]
    internal static extern void SendPreviewMessage(void* lpHandle, uint dwMsg, void* lpParam);
    [System.Runtime.InteropServices.DllImport("tccp")]
    internal static extern void ReparentPreviewContent(void* lpHandle, uint mode, uint toPort);
    [System.Runtime.InteropServices.DllImport("tccp")]
    internal static extern void SetPreviewFps(void* lpHandle, uint fps);
    [System.Runtime.InteropServices.DllImport("tccp")]
    internal static extern void SendPreviewUIBCMessage(void* lpHandle, uint dwMsg, void* lpParam);
    [System.Runtime.InteropServices.DllImport("tccp")]
    internal static extern void UpdateSziePreview(void* lpHandle);
    [System.Runtime.InteropServices.DllImport("tccp")]
    internal static extern void RefreshPreview(void* lpHandle);
    [System.Runtime.InteropServices.DllImport("tccp")]
    internal static extern void ClosePreview(void* lpHandle);
    [System.Runtime.InteropServices.DllImport("tccp")]
    internal static extern void SetMouseMode(void* lpHandle, uint mouseMode);
    [System.Runtime.InteropServices.DllImport("tccp")]
    internal static extern void RegisterMouseListener(void* lpHandle, IMouseListener* listener);
    [System.Runtime.InteropServices.DllImport("tccp")]
    internal static extern void UnRegisterMouseListener(void* lpHandle);

    /// <summary>
    /// Each of these helpers writes exactly one pointer-sized slot, and nothing else in the block
    /// changes.
    /// </summary>
    internal static void mb(TccpListenerProxy* proxy, OnVideoPreviewCallback cb)
    {
        proxy->onVideoPreviewCallback = FunctionPointer(cb);
    }

    /// <summary>
    /// This writes the audio slot at offset 16 on 64-bit.
    /// </summary>
    internal static void mc(TccpListenerProxy* proxy, OnAudioPlayCallback cb)
    {
        proxy->onAudioPlayCallback = FunctionPointer(cb);
    }

    internal static void md(TccpListenerProxy* proxy, OnRotateScreenCallback cb)
    {
        proxy->onRotateScreenCallback = FunctionPointer(cb);
    }

    internal static void me(TccpListenerProxy* proxy, OnToggleDisplayStatusCallback cb)
    {
        proxy->onToggleDisplayStatusCallback = FunctionPointer(cb);
    }

    internal static void mf(TccpListenerProxy* proxy, OnMsgNotifyCallback cb)
    {
        proxy->onMsgNotifyCallback = FunctionPointer(cb);
    }

    internal static void mg(TccpListenerProxy* proxy, OnTearDownCallback cb)
    {
        proxy->onTearDownCallback = FunctionPointer(cb);
    }

    internal static void mh(TccpListenerProxy* proxy, OnTccpConnectSuccessCallback cb)
    {
        proxy->onTccpConnectSuccessCallback = FunctionPointer(cb);
    }

    internal static void mi(TccpListenerProxy* proxy, OnTccpConnectFailCallback cb)
    {
        proxy->onTccpConnectFailCallback = FunctionPointer(cb);
    }

    internal static void mj(TccpListenerProxy* proxy, OnDragEventCallback cb)
    {
        proxy->onDragEventCallback = FunctionPointer(cb);
    }

    internal static void mk(TccpListenerProxy* proxy, OnInitFileTransferCallback cb)
    {
        proxy->onInitFileTransferCallback = FunctionPointer(cb);
    }

    internal static void ml(TccpListenerProxy* proxy, OnStopPlayCallback cb)
    {
        proxy->onStopPlayCallback = FunctionPointer(cb);
    }

    /// <summary>
    /// The pointer stored here comes from a delegate with a U1 bool parameter, so native code must
    /// pass that argument as one byte.
    /// </summary>
    internal static void mm(TccpListenerProxy* proxy, OnRunningContentChangedCallback cb)
    {
        proxy->onRunningContentChangedCallback = FunctionPointer(cb);
    }

    internal static void mn(TccpListenerProxy* proxy, OnSendSingleSuccessCallback cb)
    {
        proxy->onSendSingleSuccessCallback = FunctionPointer(cb);
    }

    internal static void mo(TccpListenerProxy* proxy, OnReceiveSingleSuccessCallback cb)
    {
        proxy->onReceiveSingleSuccessCallback = FunctionPointer(cb);
    }

    internal static void mp(TccpListenerProxy* proxy, OnSendFileFinishCallback cb)
    {
        proxy->onSendFileFinishCallback = FunctionPointer(cb);
    }

    internal static void mq(TccpListenerProxy* proxy, OnReceiveFileFinishCallback cb)
    {
        proxy->onReceiveFileFinishCallback = FunctionPointer(cb);
    }

    internal static void mr(TccpListenerProxy* proxy, OnReceiveFileCallback cb)
    {
        proxy->onReceiveFileCallback = FunctionPointer(cb);
    }

    internal static void ms(TccpListenerProxy* proxy, OnSendFailCallback cb)
    {
        proxy->onSendFailCallback = FunctionPointer(cb);
    }

    internal static void mt(TccpListenerProxy* proxy, OnReceiveFailCallback cb)
    {
        proxy->onReceiveFailCallback = FunctionPointer(cb);
    }

    internal static void mu(TccpListenerProxy* proxy, OnSendFileProgressCallback cb)
    {
        proxy->onSendFileProgressCallback = FunctionPointer(cb);
    }

    internal static void mv(TccpListenerProxy* proxy, OnAdClipboardContentEventCallback cb)
    {
        proxy->onAdClipboardContentEventCallback = FunctionPointer(cb);
    }

    internal static void mw(TccpListenerProxy* proxy, OnNavModeChangeCallback cb)
    {
        proxy->onNavModeChangeCallback = FunctionPointer(cb);
    }

    internal static void mx(TccpListenerProxy* proxy, OnGetStorageSizeCallback cb)
    {
        proxy->onGetStorageSizeCallback = FunctionPointer(cb);
    }

    internal static void my(TccpListenerProxy* proxy, OnGetCastWindowCountCallback cb)
    {
        proxy->onGetCastWindowCountCallback = FunctionPointer(cb);
    }

    internal static void mz(TccpListenerProxy* proxy, OnOpenApResultCallback cb)
    {
        proxy->onOpenApResultCallback = FunctionPointer(cb);
    }

    internal static void na(TccpListenerProxy* proxy, OnCloseApRequestCallback cb)
    {
        proxy->onCloseApRequestCallback = FunctionPointer(cb);
    }

    internal static void nb(TccpListenerProxy* proxy, OnQueryApInfoResponseCallback cb)
    {
        proxy->onQueryApInfoResponseCallback = FunctionPointer(cb);
    }

    internal static void nc(TccpListenerProxy* proxy, OnVideoConfigChangeCallback cb)
    {
        proxy->onVideoConfigChangeCallback = FunctionPointer(cb);
    }

    /// <summary>
    /// This writes the last slot in the proxy.
    /// </summary>
    internal static void nd(TccpListenerProxy* proxy, OnFileTransferCancelCallback cb)
    {
        proxy->onFileTransferCancelCallback = FunctionPointer(cb);
    }
}

#pragma warning restore 1591
