// The exports of the stand-in stubs/tccp.c that play the phone, and its preview log, for the tests
// and the example.
using System.Runtime.InteropServices;

public static class Phone
{
    [DllImport("tccp")] public static extern void RaiseTccpConnectSuccess();
    [DllImport("tccp")] public static extern void RaiseTearDown();
    [DllImport("tccp")] public static extern void RaiseRunningContentChanged(int port, string appName, string packageName, string iconBase64, [MarshalAs(UnmanagedType.U1)] bool canReparent, int appType);
    [DllImport("tccp")] public static extern void RaiseAudioPlay(short port);
    [DllImport("tccp")] public static extern void RaiseMsgNotify(long id, string title, string message, long time);
    [DllImport("tccp")] public static extern void RaiseGetStorageSize(long usedSize, long totalSize);
    [DllImport("tccp")] public static extern void RaiseReceiveFile(int transportMode, string path, long fileSize, string packageName, string id);
    [DllImport("tccp")] public static extern void RaiseSendFail(string path, int reason);
    [DllImport("tccp")] public static extern void RaiseReceiveFail(string path, int reason);
    [DllImport("tccp")] public static extern void RaiseOpenApResult(string ssid, string password, string bssid, int status);
    [DllImport("tccp")] public static extern void RaiseQueryApInfoResponse(string ssid, string password, string bssid, int status);

    /// <summary>The lines the preview and mouse functions logged since the previous call.</summary>
    [DllImport("tccp")] public static extern string PreviewLog();
}
