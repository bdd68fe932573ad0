/*
 * Stand-in for the PCI7062A digital multimeter card and its vendor driver
 * (PCI7062A_32.DLL / PCI7062A_64.DLL), so that the programs run without the card.
 * It exports only the six calls the programs make. The signal on the card's input
 * is the text file named by PCI7062A_READINGS, one reading a line in the unit of
 * the selected range; where PCI7062A_LOG names a file, each call is appended to it.
 * Status calls return 0 for success and nonzero for a driver fault.
 */
#include <stdio.h>
#include <stdlib.h>

typedef struct
{
    FILE *readings;
    int ready;
    double value;
} Device;

static void Log(const char *call, const int *arg)
{
    const char *path = getenv("PCI7062A_LOG");
    FILE *log = path ? fopen(path, "a") : NULL;
    if (!log)
        return;
    if (arg)
        fprintf(log, "%s %d\n", call, *arg);
    else
        fprintf(log, "%s\n", call);
    fclose(log);
}

void *PCI7062A_CreateDevice(int DeviceLgcID)
{
    Log("CreateDevice", &DeviceLgcID);
    const char *path = getenv("PCI7062A_READINGS");
    FILE *readings = path ? fopen(path, "r") : NULL;
    if (!readings)
        return (void *)-1;
    Device *device = calloc(1, sizeof(Device));
    device->readings = readings;
    return device;
}

int PCI7062A_SetDeviceFunction(void *hDevice, int lFunction)
{
    Log("SetDeviceFunction", &lFunction);
    return 0;
}

int PCI7062A_SetDeviceInputRange(void *hDevice, int lInputRange)
{
    Log("SetDeviceInputRange", &lInputRange);
    return 0;
}

/* Takes the next line as the next sample; the status stays false once the file is used up. */
int PCI7062A_GetDeviceSts(void *hDevice, int *pbStatus)
{
    Device *device = hDevice;
    char line[256];
    char *end;
    Log("GetDeviceSts", NULL);
    if (!device->ready && fgets(line, sizeof line, device->readings))
    {
        device->value = strtod(line, &end);
        while (*end == ' ' || *end == '\t' || *end == '\r' || *end == '\n')
            end++;
        if (end == line || *end != '\0')
            return 1;
        device->ready = 1;
    }
    *pbStatus = device->ready;
    return 0;
}

int PCI7062A_ReadDeviceValue(void *hDevice, double *pdValue)
{
    Device *device = hDevice;
    Log("ReadDeviceValue", NULL);
    if (!device->ready)
        return 1;
    *pdValue = device->value;
    device->ready = 0;
    return 0;
}

int PCI7062A_ReleaseDevice(void *hDevice)
{
    Device *device = hDevice;
    Log("ReleaseDevice", NULL);
    fclose(device->readings);
    free(device);
    return 0;
}
