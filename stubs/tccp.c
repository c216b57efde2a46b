/* Stand-in for the native casting SDK and the phone, so that TccpLib's DllImport("tccp") has
   something to load here. The ten preview and mouse functions only log their arguments, read back
   with PreviewLog(); the Raise functions play the phone and call the listener's callbacks. */
#include <stdarg.h>
#include <stdbool.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* The same fields, in the same order, as TccpListenerProxy in src/Module1.cs. */
typedef struct {
    void *listener;
    void (*onVideoPreview)(int port);
    void (*onAudioPlay)(short port);
    void (*onRotateScreen)(int id, int orientation, int rotationWindow);
    void (*onToggleDisplayStatus)(int status);
    void (*onMsgNotify)(int64_t id, const char *title, const char *message, int64_t time);
    void (*onTearDown)(void);
    void (*onTccpConnectSuccess)(void);
    void (*onTccpConnectFail)(void);
    void (*onDragEvent)(const char *dragInfo, const char *packageName);
    void (*onInitFileTransfer)(void);
    void (*onStopPlay)(int port);
    void (*onRunningContentChanged)(int port, const char *appName, const char *packageName,
                                    const char *iconBase64, bool canReparent, int appType);
    void (*onSendSingleSuccess)(const char *path, int type);
    void (*onReceiveSingleSuccess)(const char *path, int type);
    void (*onSendFileFinish)(void);
    void (*onReceiveFileFinish)(void);
    void (*onReceiveFile)(int transportMode, const char *path, int64_t fileSize,
                          const char *packageName, const char *id);
    void (*onSendFail)(const char *path, int reason);
    void (*onReceiveFail)(const char *path, int reason);
    void (*onSendFileProgress)(const char *name, int progress, int type);
    void (*onAdClipboardContentEvent)(const char *content);
    void (*onNavModeChange)(int navMode);
    void (*onGetStorageSize)(int64_t usedSize, int64_t totalSize);
    void (*onGetCastWindowCount)(int count);
    void (*onOpenApResult)(const char *ssid, const char *password, const char *bssid, int status);
    void (*onCloseApRequest)(void);
    void (*onQueryApInfoResponse)(const char *ssid, const char *password, const char *bssid, int status);
    void (*onVideoConfigChange)(int port, int width, int height);
    void (*onFileTransferCancel)(int type);
} TccpListenerProxy;

typedef struct { TccpListenerProxy *listener; } TccpManager;

/* The newest manager is the one the phone talks to, until it is released. */
static TccpManager *current;

TccpManager *CreateTccpManager(TccpListenerProxy *listener)
{
    current = malloc(sizeof *current);
    current->listener = listener;
    return current;
}

void ReleaseTccpManager(TccpManager *manager)
{
    if (manager == current)
        current = NULL;
    free(manager);
}

static char previewLog[8192];

static void logCall(const char *name, int count, ...)
{
    size_t used = strlen(previewLog);
    used += snprintf(previewLog + used, sizeof previewLog - used, "%s", name);
    va_list args;
    va_start(args, count);
    for (int i = 0; i < count && used < sizeof previewLog; i++)
        used += snprintf(previewLog + used, sizeof previewLog - used, " %ju", va_arg(args, uintmax_t));
    va_end(args);
    if (used < sizeof previewLog - 1)
        strcat(previewLog, "\n");
}

/* The lines logged since the previous call, in a malloc'd copy that the caller's marshaler frees. */
char *PreviewLog(void)
{
    char *lines = strdup(previewLog);
    previewLog[0] = '\0';
    return lines;
}

#define U(x) ((uintmax_t)(x))
#define P(x) ((uintmax_t)(uintptr_t)(x))

void SendPreviewMessage(void *lpHandle, unsigned dwMsg, void *lpParam) { logCall(__func__, 3, P(lpHandle), U(dwMsg), P(lpParam)); }
void ReparentPreviewContent(void *lpHandle, unsigned mode, unsigned toPort) { logCall(__func__, 3, P(lpHandle), U(mode), U(toPort)); }
void SetPreviewFps(void *lpHandle, unsigned fps) { logCall(__func__, 2, P(lpHandle), U(fps)); }
void SendPreviewUIBCMessage(void *lpHandle, unsigned dwMsg, void *lpParam) { logCall(__func__, 3, P(lpHandle), U(dwMsg), P(lpParam)); }
void UpdateSziePreview(void *lpHandle) { logCall(__func__, 1, P(lpHandle)); }
void RefreshPreview(void *lpHandle) { logCall(__func__, 1, P(lpHandle)); }
void ClosePreview(void *lpHandle) { logCall(__func__, 1, P(lpHandle)); }
void SetMouseMode(void *lpHandle, unsigned mouseMode) { logCall(__func__, 2, P(lpHandle), U(mouseMode)); }
void RegisterMouseListener(void *lpHandle, void *listener) { logCall(__func__, 2, P(lpHandle), P(listener)); }
void UnRegisterMouseListener(void *lpHandle) { logCall(__func__, 1, P(lpHandle)); }

/* The phone: each calls its event's callback on the current manager's listener, when one is set. */
#define RAISE(field, ...) if (current && current->listener->field) current->listener->field(__VA_ARGS__)

void RaiseTccpConnectSuccess(void) { RAISE(onTccpConnectSuccess); }
void RaiseTearDown(void) { RAISE(onTearDown); }
void RaiseRunningContentChanged(int port, const char *appName, const char *packageName,
                                const char *iconBase64, bool canReparent, int appType)
{ RAISE(onRunningContentChanged, port, appName, packageName, iconBase64, canReparent, appType); }
void RaiseAudioPlay(short port) { RAISE(onAudioPlay, port); }
void RaiseMsgNotify(int64_t id, const char *title, const char *message, int64_t time)
{ RAISE(onMsgNotify, id, title, message, time); }
void RaiseGetStorageSize(int64_t usedSize, int64_t totalSize) { RAISE(onGetStorageSize, usedSize, totalSize); }
void RaiseReceiveFile(int transportMode, const char *path, int64_t fileSize, const char *packageName, const char *id)
{ RAISE(onReceiveFile, transportMode, path, fileSize, packageName, id); }
void RaiseSendFail(const char *path, int reason) { RAISE(onSendFail, path, reason); }
void RaiseReceiveFail(const char *path, int reason) { RAISE(onReceiveFail, path, reason); }
void RaiseOpenApResult(const char *ssid, const char *password, const char *bssid, int status)
{ RAISE(onOpenApResult, ssid, password, bssid, status); }
void RaiseQueryApInfoResponse(const char *ssid, const char *password, const char *bssid, int status)
{ RAISE(onQueryApInfoResponse, ssid, password, bssid, status); }
