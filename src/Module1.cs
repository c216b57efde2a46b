using System;
using System.Runtime.InteropServices;

/// <summary>
/// Owns two native pointers and keeps a managed reference to every callback delegate it has handed
/// over. The preview and mouse proxies take a caller-supplied handle and do not use either pointer.
/// </summary>
public class TccpLib : IDisposable
{
    /// <summary>
    /// These fields are read only inside the setters. The object must stay reachable while a call
    /// that read them is still running, which is why every member ends with GC.KeepAlive(this).
    /// </summary>
    unsafe private ITccpManager* tccpInstance;
    unsafe private ITccpListener* tccpListener;

    /// <summary>
    /// One field per callback type. A delegate held here stays reachable as long as this object is.
    /// That matters if a native function pointer is made from it, since native code holding that
    /// pointer does not keep the delegate alive.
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

    public void Release()
    {
    }
    /// <summary>
    /// The nint handle is cast to void* unchanged and is not checked for zero here, so whatever the
    /// caller passes reaches native code as is.
    /// </summary>
    unsafe public void SendPreviewMessageProxy(nint lpHandle, uint dwMsg, nint lpParam)
    {
        Module1.SendPreviewMessage((void*)lpHandle, dwMsg, (void*)lpParam);
        // Without this, the JIT may treat this object as dead before the native call returns,
        // because nothing after the call touches it. If this object is finalized or collected
        // mid-call, the callback delegates it holds can go with it.
        GC.KeepAlive(this);
    }
    unsafe public void ReparentPreviewContentProxy(nint lpHandle, uint mode, uint toPort)
    {
        Module1.ReparentPreviewContent((void*)lpHandle, mode, toPort);
        GC.KeepAlive(this);
    }
    unsafe public void SetPreviewFpsProxy(nint lpHandle, uint fps)
    {
        Module1.SetPreviewFps((void*)lpHandle, fps);
        GC.KeepAlive(this);
    }
    unsafe public void SendPreviewUIBCMessageProxy(nint lpHandle, uint dwMsg, nint lpParam)
    {
        Module1.SendPreviewUIBCMessage((void*)lpHandle, dwMsg, (void*)lpParam);
        GC.KeepAlive(this);
    }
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
    unsafe public void RegisterMouseListenerProxy(nint lpHandle, IMouseListener* listener)
    {
        Module1.RegisterMouseListener((void*)lpHandle, listener);
        GC.KeepAlive(this);
    }
    unsafe public void UnRegisterMouseListenerProxy(nint lpHandle)
    {
        Module1.UnRegisterMouseListener((void*)lpHandle);
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Every setter follows the same order: store the delegate, hand it to the listener, then keep
    /// this object alive. A null cb is stored and passed on as is. Calling a setter again replaces
    /// the field, so the old delegate loses this reference.
    /// </summary>
    unsafe public void SetOnVideoPreviewCallback(OnVideoPreviewCallback cb)
    {
        // The delegate is stored before the native call, so it is already rooted if the listener
        // calls back straight away.
        this.onVideoPreviewCallback = cb;
        // The listener pointer is reinterpreted with an unchecked pointer cast. The cast compiles
        // for any target type, so the native layouts must agree.
        Module1.mb((TccpListenerProxy*)tccpListener, cb);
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
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    /// <summary>
    /// Calls Dispose(true) first, then stops finalization, so a finalizer can't run a second
    /// cleanup after this one.
    /// </summary>
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        // Keeps this object reachable until SuppressFinalize has finished, so it cannot be
        // finalized partway through Dispose.
        GC.KeepAlive(this);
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
    /// Managed code never reads this field. It only gives the block 8-byte alignment, while Size
    /// fixes the byte count to match the native type. Changing Size alters every offset computed
    /// past this block.
    /// </summary>
    private long alignmentMember;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=37)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.CompilerServices.UnsafeValueType]
internal unsafe struct NativeBlock37
{
	
    private long alignmentMember;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=40)]
[System.Runtime.CompilerServices.NativeCppClass]
[System.Runtime.CompilerServices.UnsafeValueType]
internal unsafe struct NativeBlock40
{
	
    private long alignmentMember;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=47)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct NativeBlock47
{
	
    private long alignmentMember;
}

/// <summary>
/// An int member gives 4-byte alignment, unlike the blocks above that use long. Two blocks can
/// share a Size and still be separate types that must not be swapped.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=28)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct NativeStateBlock28
{
	
    private int alignmentMember;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=12)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct NativeBlock12
{
	
    private int alignmentMember;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=20)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct NativeBlock20
{
	
    private int alignmentMember;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=28)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct NativeConfigBlock28
{
	
    private int alignmentMember;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=12)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct NativeRecordBlock12
{
	
    private int alignmentMember;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=4)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct NativeResourceHandle
{
	
    private int alignmentMember;
}

/// <summary>
/// An opaque 8-byte value that is only ever used through pointers. Its contents are never touched
/// from managed code, so only its size and alignment matter.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[System.Runtime.CompilerServices.NativeCppClass]
public unsafe struct IMouseListener
{
	
    private long alignmentMember;
}

/// <summary>
/// Used only as a pointer target, and re-cast to TccpListenerProxy* before each setter's native
/// call.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct ITccpListener
{
	
    private long alignmentMember;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[System.Runtime.CompilerServices.NativeCppClass]
internal unsafe struct ITccpManager
{
	
    private long alignmentMember;
}

// Managed Callback Types

public delegate void OnAdClipboardContentEventCallback(
    string content
);

/// <summary>
/// Delegates whose parameter lists match, such as OnSendFailCallback and OnReceiveFailCallback, are
/// still distinct types. A method group converts to either, but an instance of one can't be passed
/// where the other is expected.
/// </summary>
public delegate void OnAudioPlayCallback(
    short port
);

public delegate void OnCloseApRequestCallback(
	);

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
/// Sizes are 64-bit. For example, 128 GiB is 137438953472 bytes, which is far above the int limit
/// of 2147483647, so narrowing either value to int would wrap.
/// </summary>
public delegate void OnGetStorageSizeCallback(
    long usedSize,
    long totalSize
);

public delegate void OnInitFileTransferCallback(
	);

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
/// Same parameter list as OnQueryApInfoResponseCallback, but the two are separate types with
/// separate setters.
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
/// canReparent is marshaled as a single byte (U1), not the 4-byte default for bool, so the native
/// side must pass a one-byte value.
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

#pragma warning restore 1591
