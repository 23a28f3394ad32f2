/*
 * Stand-in for EvleNoUSB.dll, the native driver of the USB temperature/humidity sensor.
 * It is not the driver: it serves one pretend sensor so that the program can run without
 * the device. Built as libEvleNoUSB.so beside the program (Mono loads it for
 * DllImport("EvleNoUSB.dll")).
 *
 * The sensor is plugged in while the file named by the environment variable EVLENOUSB_SENSOR
 * exists. The file holds the temperature in degrees C and the relative humidity in percent,
 * for example "23.5 40"; it is read again at every ReadUSB, so a run can change it.
 *
 * Report layout (this project's own), both reports REPORT_LENGTH bytes:
 *   output report: [0] = CMD_READ asks for a reading.
 *   input report:  [0] = CMD_READ,
 *                  [1..2] temperature in hundredths of a degree, signed 16-bit big-endian,
 *                  [3..4] humidity in hundredths of a percent, unsigned 16-bit big-endian,
 *                  the other bytes 0.
 * The sensor answers only to the ids the program opens it with (TEMPer.vid and TEMPer.pid).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define SENSOR_VID 0x7E4D
#define SENSOR_PID 0x4855
#define REPORT_LENGTH 8
#define CMD_READ 0x01

static intptr_t next_handle = 1;
static int asked = 0;

static const char *sensor_file(void)
{
    const char *path = getenv("EVLENOUSB_SENSOR");
    return (path != NULL && access(path, F_OK) == 0) ? path : NULL;
}

intptr_t OpenUSBDevice(int vendorId, int productId)
{
    if (vendorId != SENSOR_VID || productId != SENSOR_PID || sensor_file() == NULL)
    {
        return -1;
    }
    return next_handle++;
}

intptr_t CloseUSBDevice(intptr_t deviceHandle)
{
    return deviceHandle > 0 ? 1 : 0;
}

uint16_t GetInputLength(intptr_t deviceHandle)
{
    return deviceHandle > 0 ? REPORT_LENGTH : 0;
}

uint16_t GetOutputLength(intptr_t deviceHandle)
{
    return deviceHandle > 0 ? REPORT_LENGTH : 0;
}

int WriteUSB(intptr_t deviceHandle, uint8_t *buffer, uint32_t length, uint64_t *bytesWritten)
{
    if (deviceHandle <= 0 || sensor_file() == NULL || length < 1)
    {
        return 0;
    }
    asked = buffer[0] == CMD_READ;
    *bytesWritten = length;
    return 1;
}

int ReadUSB(intptr_t deviceHandle, uint8_t *buffer, uint32_t length, uint64_t *bytesRead)
{
    const char *path = sensor_file();
    double temperature, humidity;
    FILE *file;
    int fields;

    if (deviceHandle <= 0 || path == NULL || !asked || length < REPORT_LENGTH)
    {
        return 0;
    }
    file = fopen(path, "r");
    if (file == NULL)
    {
        return 0;
    }
    fields = fscanf(file, "%lf %lf", &temperature, &humidity);
    fclose(file);
    if (fields != 2)
    {
        return 0;
    }
    int16_t t = (int16_t)(temperature * 100.0 + (temperature < 0 ? -0.5 : 0.5));
    uint16_t h = (uint16_t)(humidity * 100.0 + 0.5);
    memset(buffer, 0, length);
    buffer[0] = CMD_READ;
    buffer[1] = (uint8_t)((uint16_t)t >> 8);
    buffer[2] = (uint8_t)t;
    buffer[3] = (uint8_t)(h >> 8);
    buffer[4] = (uint8_t)h;
    *bytesRead = REPORT_LENGTH;
    asked = 0;
    return 1;
}
