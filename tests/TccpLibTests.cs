/*
 * Checks TccpLib against the phone exports in Phone. Each test registers callbacks that append a
 * formatted string to the events list, raises phone events and compares the list with exact
 * strings, so a wrong argument order, width or sign shows up. Other tests check that a null
 * callback, Dispose and finalization each stop delivery. One test checks that every preview and
 * mouse proxy call reaches native code with its arguments intact, read back through PreviewLog.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xunit;

// The stand-in SDK talks to one session at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TccpLibTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test starts with an empty list.
    /// </summary>
    readonly List<string> events = new List<string>();

    [Fact]
    public void ConnectionEventsReachTheirCallbacks()
    {
        using var lib = new TccpLib();
        lib.SetOnTccpConnectSuccessCallback(() => events.Add("connected"));
        lib.SetOnTearDownCallback(() => events.Add("torn down"));
        Phone.RaiseTccpConnectSuccess();
        Phone.RaiseTearDown();
        Assert.Equal(new[] { "connected", "torn down" }, events);
    }

    [Fact]
    public void CastingEventsKeepTheOneByteBoolAndNegativeShort()
    {
        using var lib = new TccpLib();
        lib.SetOnRunningContentChangedCallback((port, app, package, icon, canReparent, type) => events.Add($"{port} {app} {package} {icon} {canReparent} {type}"));
        lib.SetOnAudioPlayCallback(port => events.Add($"audio {port}"));
        Phone.RaiseRunningContentChanged(2, "Maps", "com.maps", "aWNvbg==", true, 3);
        Phone.RaiseRunningContentChanged(4, "Mail", "com.mail", "", false, 1);
        Phone.RaiseAudioPlay(-2);
        // The empty icon string yields two spaces, and canReparent prints as True or False, so a
        // bool marshaled with the wrong width would show here; -2 checks that the short keeps its
        // sign.
        Assert.Equal(new[] { "2 Maps com.maps aWNvbg== True 3", "4 Mail com.mail  False 1", "audio -2" }, events);
    }

    [Fact]
    public void NotificationsArriveUnnarrowed()
    {
        using var lib = new TccpLib();
        lib.SetOnMsgNotifyCallback((id, title, message, time) => events.Add($"{id} {title} {message} {time}"));
        lib.SetOnGetStorageSizeCallback((used, total) => events.Add($"{used} of {total}"));
        Phone.RaiseMsgNotify(7, "Grüße 日本", "hello", 1765623000123);
        Phone.RaiseGetStorageSize(137438953472, 274877906944);
        // Both sizes exceed the int range (137438953472 is 2^37), so a value cut to 32 bits would
        // fail the comparison; the title checks that non-ASCII text survives.
        Assert.Equal(new[] { "7 Grüße 日本 hello 1765623000123", "137438953472 of 274877906944" }, events);
    }

    [Fact]
    public void FileTransferEventsReachOnlyTheirOwnCallback()
    {
        using var lib = new TccpLib();
        lib.SetOnReceiveFileCallback((mode, path, size, package, id) => events.Add($"{mode} {path} {size} {package} {id}"));
        lib.SetOnSendFailCallback((path, reason) => events.Add($"send {path} {reason}"));
        lib.SetOnReceiveFailCallback((path, reason) => events.Add($"receive {path} {reason}"));
        // 5000000000 is above uint.MaxValue, so the file size has to travel as 64 bits.
        Phone.RaiseReceiveFile(1, "/sdcard/a.jpg", 5000000000, "com.gallery", "f1");
        Phone.RaiseSendFail("/tmp/b.txt", 3);
        Phone.RaiseReceiveFail("/sdcard/c.mp4", 4);
        Assert.Equal(new[] { "1 /sdcard/a.jpg 5000000000 com.gallery f1", "send /tmp/b.txt 3", "receive /sdcard/c.mp4 4" }, events);
    }

    [Fact]
    public void HotspotEventsReachOnlyTheirOwnCallback()
    {
        using var lib = new TccpLib();
        lib.SetOnOpenApResultCallback((ssid, password, bssid, status) => events.Add($"open {ssid} {password} {bssid} {status}"));
        lib.SetOnQueryApInfoResponseCallback((ssid, password, bssid, status) => events.Add($"query {ssid} {password} {bssid} {status}"));
        Phone.RaiseOpenApResult("net", "pw", "aa:bb", 0);
        Phone.RaiseQueryApInfoResponse("lan", "key", "cc:dd", 1);
        Assert.Equal(new[] { "open net pw aa:bb 0", "query lan key cc:dd 1" }, events);
    }

    [Fact]
    public void NullCallbackStopsDelivery()
    {
        using var lib = new TccpLib();
        lib.SetOnTearDownCallback(() => events.Add("torn down"));
        // Passing null replaces the earlier handler, and the raise after it is expected to reach
        // nothing.
        lib.SetOnTearDownCallback(null);
        Phone.RaiseTearDown();
        Assert.Empty(events);
    }

    [Fact]
    public unsafe void PreviewAndMouseCallsReachNativeCodeUnchanged()
    {
        using var lib = new TccpLib();
        // 0x123456789AB is 1250999896491 in decimal and needs more than 32 bits, so a handle
        // truncated on the way would show in the log.
        nint handle = unchecked((nint)0x123456789AB);
        // PreviewLog returns only the lines logged since its previous call, so this discards
        // whatever earlier tests logged.
        Phone.PreviewLog();
        // 0xFFFFFFFF is expected back as 4294967295, so this argument must not arrive as a signed
        // -1.
        lib.SendPreviewMessageProxy(handle, 0xFFFFFFFF, 77);
        lib.ReparentPreviewContentProxy(handle, 1, 2);
        lib.SetPreviewFpsProxy(handle, 60);
        lib.SendPreviewUIBCMessageProxy(handle, 5, 88);
        lib.UpdateSziePreviewProxy(handle);
        lib.RefreshPreviewProxy(handle);
        lib.ClosePreviewProxy(handle);
        lib.SetMouseModeProxy(handle, 3);
        // The log records the listener pointer by its address value, 99.
        lib.RegisterMouseListenerProxy(handle, (IMouseListener*)99);
        lib.UnRegisterMouseListenerProxy(handle);
        // A zero handle is passed through as well and logged as 0.
        lib.ClosePreviewProxy(0);
        Assert.Equal(
            "SendPreviewMessage 1250999896491 4294967295 77\nReparentPreviewContent 1250999896491 1 2\n" +
            "SetPreviewFps 1250999896491 60\nSendPreviewUIBCMessage 1250999896491 5 88\n" +
            "UpdateSziePreview 1250999896491\nRefreshPreview 1250999896491\nClosePreview 1250999896491\n" +
            "SetMouseMode 1250999896491 3\nRegisterMouseListener 1250999896491 99\n" +
            "UnRegisterMouseListener 1250999896491\nClosePreview 0\n",
            Phone.PreviewLog());
    }

    [Fact]
    public void NoEventReachesACallbackAfterDispose()
    {
        var lib = new TccpLib();
        lib.SetOnTccpConnectSuccessCallback(() => events.Add("connected"));
        lib.Dispose();
        Phone.RaiseTccpConnectSuccess();
        Assert.Empty(events);
    }

    /// <summary>
    /// NoInlining keeps the TccpLib created here out of the test method's frame, so once this call
    /// returns nothing roots it and the collector may finalize it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void ConnectAndDrop() => new TccpLib().SetOnTccpConnectSuccessCallback(() => events.Add("connected"));

    [Fact]
    public void NoEventReachesACallbackAfterFinalization()
    {
        ConnectAndDrop();
        // The first collection finds the unreachable instance, the wait lets its finalizer run
        // before the event is raised, and the second collection reclaims it.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
        Phone.RaiseTccpConnectSuccess();
        Assert.Empty(events);
    }
}
