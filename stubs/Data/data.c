/*
 * Stand-in for Data.dll, the native DSP library and its audio devices, which cannot be had
 * here. It processes no audio: it answers from device lists taken from the environment, keeps
 * what the program hands to its processor and streaming manager, and writes every call down,
 * so that a run and the tests can see what reached the device.
 *
 *   DATA_RENDER_DEVICES, DATA_CAPTURE_DEVICES  device names with '|' between them, read at each
 *                                              query; when unset, a short list of each with one
 *                                              "IOA CAS" device
 *   DATA_LOG                                   a file that each call is appended to, one line
 *                                              with its name and arguments
 *
 * Build: gcc -shared -fPIC -o Data.dll data.c
 */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define ENTRY_VERSION 65537u
#define QUERY_OK 1
#define QUERY_FAILED 0
#define DEVICE_TYPE_CAPTURE 0
#define DEVICE_TYPE_RENDER 1
#define CLASS_PROCESSOR 0
#define CLASS_STREAMING_MANAGER 1
#define METHOD_RESET_PROCESSOR 1
#define METHOD_BEGIN_SPECTRUM 3
#define METHOD_STOP_SPECTRUM 4
#define METHOD_GET_SPECTRUM 5
#define METHOD_COUNT 19
#define METHOD_START_STREAMING 257
#define STREAMING_OK 0
#define STREAMING_START_FAILED 5
#define FUNCTION_SET_DEFAULT_PLAYBACK_DEVICE 0
#define EQUALIZER_BANDS 10
#define ADVANCED_VALUES 12

typedef struct processor
{
    int values[METHOD_COUNT];
    float floats[METHOD_COUNT];
    float equalizer[EQUALIZER_BANDS];
    int advanced[ADVANCED_VALUES];
    int spectrum;
} processor;

typedef struct streaming_manager
{
    processor *owner;
    int running;
    int arguments[5];
} streaming_manager;

static int default_playback_device = -1;

static void log_call(const char *format, ...)
{
    const char *path = getenv("DATA_LOG");
    FILE *file;
    va_list arguments;
    if (path == NULL || *path == '\0' || (file = fopen(path, "a")) == NULL)
        return;
    va_start(arguments, format);
    vfprintf(file, format, arguments);
    va_end(arguments);
    fputc('\n', file);
    fclose(file);
}

static const char *device_list(int device_type)
{
    const char *list = getenv(device_type == DEVICE_TYPE_CAPTURE ? "DATA_CAPTURE_DEVICES" : "DATA_RENDER_DEVICES");
    if (list != NULL)
        return list;
    return device_type == DEVICE_TYPE_CAPTURE
        ? "Microphone (HD Audio)|IOA CAS Virtual Capture"
        : "Speakers (HD Audio)|IOA CAS Virtual Speaker|Headphones (USB Audio)";
}

static int count_devices(int device_type)
{
    const char *list = device_list(device_type);
    int count = *list ? 1 : 0;
    for (; *list; list++)
        count += *list == '|';
    return count;
}

/* The name at index, from its first character up to the next '|' or the end; NULL past the list. */
static const char *find_device(int device_type, unsigned int index, size_t *length)
{
    const char *name = device_list(device_type);
    if (index >= (unsigned int)count_devices(device_type))
        return NULL;
    for (; index > 0; index--)
        name = strchr(name, '|') + 1;
    *length = strcspn(name, "|");
    return name;
}

void RegisterSystem(void)
{
    log_call("RegisterSystem");
}

void UnregisterSystem(void)
{
    log_call("UnregisterSystem");
}

int AudioPolicyEntry(int nDeviceID, int nFunction)
{
    log_call("AudioPolicyEntry %d %d", nDeviceID, nFunction);
    if (nFunction != FUNCTION_SET_DEFAULT_PLAYBACK_DEVICE || nDeviceID < 0 || nDeviceID >= count_devices(DEVICE_TYPE_RENDER))
        return -1;
    default_playback_device = nDeviceID;
    return 0;
}

unsigned int QueryLibraryVersion(void)
{
    log_call("QueryLibraryVersion");
    return ENTRY_VERSION;
}

unsigned int QueryEntryVersion(void)
{
    log_call("QueryEntryVersion");
    return ENTRY_VERSION;
}

int QueryDeviceCount(int nStreamingType, int nDeviceType)
{
    log_call("QueryDeviceCount %d %d", nStreamingType, nDeviceType);
    return count_devices(nDeviceType);
}

/* Writes the name as UTF-16, decoded from the UTF-8 of the list and ended by a null character. */
int QueryDeviceName(int nStreamingType, int nDeviceType, unsigned int nIndex, uint16_t *pszNameBuffer, unsigned int uiBufferSize)
{
    size_t length, i = 0;
    unsigned int written = 0;
    const unsigned char *name;
    log_call("QueryDeviceName %d %d %u %p %u", nStreamingType, nDeviceType, nIndex, (void *)pszNameBuffer, uiBufferSize);
    name = (const unsigned char *)find_device(nDeviceType, nIndex, &length);
    if (name == NULL || pszNameBuffer == NULL || uiBufferSize == 0)
        return QUERY_FAILED;
    while (i < length && written + 2 < uiBufferSize)
    {
        uint32_t c = name[i++];
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        c &= more ? 0x3F >> more : 0x7F;
        for (; more > 0 && i < length; more--)
            c = (c << 6) | (name[i++] & 0x3F);
        if (c >= 0x10000)
        {
            pszNameBuffer[written++] = (uint16_t)(0xD800 + ((c - 0x10000) >> 10));
            c = 0xDC00 + ((c - 0x10000) & 0x3FF);
        }
        pszNameBuffer[written++] = (uint16_t)c;
    }
    pszNameBuffer[written] = 0;
    return QUERY_OK;
}

void *CreateClassInstance(int nClass, void *pParameter)
{
    log_call("CreateClassInstance %d %p", nClass, pParameter);
    if (nClass == CLASS_PROCESSOR)
        return calloc(1, sizeof(processor));
    if (nClass == CLASS_STREAMING_MANAGER && pParameter != NULL)
    {
        streaming_manager *manager = calloc(1, sizeof(streaming_manager));
        manager->owner = pParameter;
        return manager;
    }
    return NULL;
}

void FreeClassInstance(int nClass, void *pClass)
{
    log_call("FreeClassInstance %d %p", nClass, pClass);
    free(pClass);
}

void ClassMethodCall_VOID_VOID(int nClass, processor *pClass, int nMethod)
{
    log_call("ClassMethodCall_VOID_VOID %d %p %d", nClass, (void *)pClass, nMethod);
    if (pClass == NULL)
        return;
    if (nMethod == METHOD_RESET_PROCESSOR)
        memset(pClass, 0, sizeof(processor));
    else if (nMethod == METHOD_BEGIN_SPECTRUM || nMethod == METHOD_STOP_SPECTRUM)
        pClass->spectrum = nMethod == METHOD_BEGIN_SPECTRUM;
}

void ClassMethodCall_VOID_I4(int nClass, processor *pClass, int nMethod, int iParameter)
{
    log_call("ClassMethodCall_VOID_I4 %d %p %d %d", nClass, (void *)pClass, nMethod, iParameter);
    if (pClass != NULL && nMethod >= 0 && nMethod < METHOD_COUNT)
        pClass->values[nMethod] = iParameter;
}

/* No caller in the program says how many angles it passes, so none is read. */
void ClassMethodCall_VOID_I32(int nClass, processor *pClass, int nMethod, const int *iaParameter)
{
    log_call("ClassMethodCall_VOID_I32 %d %p %d %p", nClass, (void *)pClass, nMethod, (const void *)iaParameter);
}

/* The advanced settings: six [enabled, value] pairs. */
void ClassMethodCall_VOID_I48(int nClass, processor *pClass, int nMethod, const int *iaParameter)
{
    const int *v = iaParameter;
    log_call("ClassMethodCall_VOID_I48 %d %p %d %d %d %d %d %d %d %d %d %d %d %d %d", nClass, (void *)pClass, nMethod,
             v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9], v[10], v[11]);
    if (pClass != NULL)
        memcpy(pClass->advanced, iaParameter, sizeof(pClass->advanced));
}

void ClassMethodCall_VOID_F4(int nClass, processor *pClass, int nMethod, float fParameter)
{
    log_call("ClassMethodCall_VOID_F4 %d %p %d %g", nClass, (void *)pClass, nMethod, fParameter);
    if (pClass != NULL && nMethod >= 0 && nMethod < METHOD_COUNT)
        pClass->floats[nMethod] = fParameter;
}

/* The ten band values of an equalizer profile. */
void ClassMethodCall_VOID_F40(int nClass, processor *pClass, int nMethod, const float *faParameter)
{
    const float *v = faParameter;
    log_call("ClassMethodCall_VOID_F40 %d %p %d %g %g %g %g %g %g %g %g %g %g", nClass, (void *)pClass, nMethod,
             v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9]);
    if (pClass != NULL)
        memcpy(pClass->equalizer, faParameter, sizeof(pClass->equalizer));
}

/* Start streaming: streaming type, capture index, capture latency, render index, render latency. */
int ClassMethodCall_I4_I20(int nClass, streaming_manager *pClass, int nMethod,
                           int iParameter1, int iParameter2, int iParameter3, int iParameter4, int iParameter5)
{
    log_call("ClassMethodCall_I4_I20 %d %p %d %d %d %d %d %d", nClass, (void *)pClass, nMethod,
             iParameter1, iParameter2, iParameter3, iParameter4, iParameter5);
    if (pClass == NULL || nMethod != METHOD_START_STREAMING
        || iParameter2 < 0 || iParameter2 >= count_devices(DEVICE_TYPE_CAPTURE)
        || iParameter4 < 0 || iParameter4 >= count_devices(DEVICE_TYPE_RENDER))
        return STREAMING_START_FAILED;
    pClass->running = 1;
    pClass->arguments[0] = iParameter1;
    pClass->arguments[1] = iParameter2;
    pClass->arguments[2] = iParameter3;
    pClass->arguments[3] = iParameter4;
    pClass->arguments[4] = iParameter5;
    return STREAMING_OK;
}

/* The spectrum: no audio flows through the stand-in, so it reads as silence. */
int ClassMethodCall_I4_HUGE(int nClass, processor *pClass, int nMethod, float *fpParameter1, unsigned int uiParameter2)
{
    log_call("ClassMethodCall_I4_HUGE %d %p %d %p %u", nClass, (void *)pClass, nMethod, (void *)fpParameter1, uiParameter2);
    if (pClass == NULL || nMethod != METHOD_GET_SPECTRUM || !pClass->spectrum)
        return QUERY_FAILED;
    memset(fpParameter1, 0, uiParameter2 * sizeof(float));
    return QUERY_OK;
}
