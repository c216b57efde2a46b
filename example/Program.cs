// Plays the host program's part: creates TccpLib, sets its callbacks, lets the stand-in phone
// send events, drives one preview handle and disposes.
using System;

// Registers a console handler through each callback setter, raises six of those events from the
// phone side so their handlers print, sends each preview and mouse call against one handle and
// prints the resulting preview log. It then raises a teardown after the library is disposed. The
// audio play, send and receive failure and AP query handlers are registered but never raised here.
using (var lib = new TccpLib())
{
    lib.SetOnTccpConnectSuccessCallback(() => Console.WriteLine("connected"));
    lib.SetOnTearDownCallback(() => Console.WriteLine("torn down"));
    lib.SetOnRunningContentChangedCallback((port, app, package, icon, canReparent, type) =>
        Console.WriteLine($"running content: port {port}, {app} ({package}), canReparent {canReparent}, type {type}"));
    lib.SetOnAudioPlayCallback(port => Console.WriteLine($"audio play: port {port}"));
    lib.SetOnMsgNotifyCallback((id, title, message, time) => Console.WriteLine($"message {id}: {title}: {message} at {time}"));
    lib.SetOnGetStorageSizeCallback((used, total) => Console.WriteLine($"storage: {used} of {total} bytes"));
    lib.SetOnReceiveFileCallback((mode, path, size, package, id) => Console.WriteLine($"received file {id}: {path}, {size} bytes from {package}, mode {mode}"));
    lib.SetOnSendFailCallback((path, reason) => Console.WriteLine($"send failed: {path}, reason {reason}"));
    lib.SetOnReceiveFailCallback((path, reason) => Console.WriteLine($"receive failed: {path}, reason {reason}"));
    lib.SetOnOpenApResultCallback((ssid, password, bssid, status) => Console.WriteLine($"open AP: {ssid} {password} {bssid}, status {status}"));
    lib.SetOnQueryApInfoResponseCallback((ssid, password, bssid, status) => Console.WriteLine($"query AP: {ssid} {password} {bssid}, status {status}"));

    // Each Raise call below is expected to invoke the matching handler set above, so the printed
    // lines follow the order of these calls.
    Phone.RaiseTccpConnectSuccess();
    Phone.RaiseRunningContentChanged(1, "Maps", "com.example.maps", "", true, 0);
    Phone.RaiseMsgNotify(42, "Reminder", "Meeting at ten", 1765623000000);
    Phone.RaiseGetStorageSize(137438953472, 274877906944);
    Phone.RaiseReceiveFile(1, "/sdcard/photo.jpg", 2048, "com.example.gallery", "f7");
    Phone.RaiseOpenApResult("casting", "secret", "02:00:00:00:00:01", 0);

    // The preview functions log the handle as a decimal number, so it appears as 4096 in the
    // preview log.
    nint handle = 0x1000;
    lib.SendPreviewMessageProxy(handle, 513, 0);
    lib.ReparentPreviewContentProxy(handle, 1, 2);
    lib.SetPreviewFpsProxy(handle, 60);
    lib.SendPreviewUIBCMessageProxy(handle, 1, 0);
    lib.UpdateSziePreviewProxy(handle);
    lib.RefreshPreviewProxy(handle);
    lib.SetMouseModeProxy(handle, 1);
    // The unsafe block is needed because the listener argument is an IMouseListener pointer; null
    // is passed through as it is.
    unsafe { lib.RegisterMouseListenerProxy(handle, null); }
    lib.UnRegisterMouseListenerProxy(handle);
    lib.ClosePreviewProxy(handle);
    // PreviewLog returns the lines logged since its previous call, here the ten calls above, each
    // ending in a newline.
    Console.Write("preview log:\n" + Phone.PreviewLog());
}

Console.WriteLine("disposed; a teardown sent now prints nothing:");
// Dispose already ran at the end of the using block, so the teardown handler set at the top is
// expected to stay silent.
Phone.RaiseTearDown();
