/*
 * Stand-in for the Camera Link serial API (clallserial.dll), built as libclallserial.so: the
 * functions iSDKCL imports, over the serial devices listed in CLALLSERIAL_PORTS (separated by
 * ':'), such as the bench's camera line. Errors are the codes of iSDKCL's clError.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

#define CL_ERR_NO_ERR 0
#define CL_ERR_BUFFER_TOO_SMALL -10001
#define CL_ERR_PORT_IN_USE -10003
#define CL_ERR_TIMEOUT -10004
#define CL_ERR_INVALID_INDEX -10005
#define CL_ERR_INVALID_REFERENCE -10006
#define CL_ERR_BAUD_RATE_NOT_SUPPORTED -10008

#define MANUFACTURER "bench"
#define MAX_PORTS 16

/* The CL_BAUDRATE bits, lowest first, and their line speeds */
static const speed_t SPEEDS[] = { B9600, B19200, B38400, B57600, B115200, B230400, B460800, B921600 };
#define NUM_SPEEDS (int)(sizeof(SPEEDS) / sizeof(SPEEDS[0]))

/* Splits CLALLSERIAL_PORTS into paths; returns their count */
static int port_paths(char paths[MAX_PORTS][256])
{
    const char *env = getenv("CLALLSERIAL_PORTS");
    int count = 0;
    while (env && *env && count < MAX_PORTS)
    {
        const char *end = strchr(env, ':');
        size_t len = end ? (size_t)(end - env) : strlen(env);
        if (len > 0 && len < 256)
        {
            memcpy(paths[count], env, len);
            paths[count][len] = '\0';
            count++;
        }
        env = end ? end + 1 : env + len;
    }
    return count;
}

/* The references clSerialInit handed out that are still open, by file descriptor */
#define MAX_FDS 1024
static char handed_out[MAX_FDS];

static int valid_ref(int64_t ref)
{
    return ref >= 0 && ref < MAX_FDS && handed_out[ref];
}

static int64_t now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (int64_t)ts.tv_sec * 1000 + ts.tv_nsec / 1000000;
}

int32_t clGetNumPorts(uint32_t *numPorts)
{
    char paths[MAX_PORTS][256];
    *numPorts = (uint32_t)port_paths(paths);
    return CL_ERR_NO_ERR;
}

/* The port ID is the device's file name */
int32_t clGetPortInfo(uint32_t serialIndex, char *manufacturerName, uint32_t *nameBytes, char *portID, uint32_t *IDBytes, uint32_t *version)
{
    char paths[MAX_PORTS][256];
    int count = port_paths(paths);
    const char *id;
    uint32_t nameNeeded, idNeeded;

    if (serialIndex >= (uint32_t)count)
        return CL_ERR_INVALID_INDEX;
    id = strrchr(paths[serialIndex], '/');
    id = id ? id + 1 : paths[serialIndex];
    nameNeeded = (uint32_t)strlen(MANUFACTURER) + 1;
    idNeeded = (uint32_t)strlen(id) + 1;
    if (*nameBytes < nameNeeded || *IDBytes < idNeeded)
    {
        *nameBytes = nameNeeded;
        *IDBytes = idNeeded;
        return CL_ERR_BUFFER_TOO_SMALL;
    }
    strcpy(manufacturerName, MANUFACTURER);
    strcpy(portID, id);
    *nameBytes = nameNeeded;
    *IDBytes = idNeeded;
    *version = 3;
    return CL_ERR_NO_ERR;
}

/* Opens the device raw at 9600 baud; the reference is its file descriptor */
int32_t clSerialInit(uint32_t serialIndex, int64_t *serialRefPtr)
{
    char paths[MAX_PORTS][256];
    int count = port_paths(paths);
    struct termios tio;
    int fd;

    if (serialIndex >= (uint32_t)count)
        return CL_ERR_INVALID_INDEX;
    fd = open(paths[serialIndex], O_RDWR | O_NOCTTY);
    if (fd == -1)
        return CL_ERR_PORT_IN_USE;
    if (fd >= MAX_FDS)
    {
        close(fd);
        return CL_ERR_PORT_IN_USE;
    }
    tcgetattr(fd, &tio);
    cfmakeraw(&tio);
    cfsetispeed(&tio, B9600);
    cfsetospeed(&tio, B9600);
    tcsetattr(fd, TCSANOW, &tio);
    handed_out[fd] = 1;
    *serialRefPtr = fd;
    return CL_ERR_NO_ERR;
}

int32_t clSerialClose(int64_t serialRef)
{
    if (!valid_ref(serialRef))
        return CL_ERR_INVALID_REFERENCE;
    handed_out[serialRef] = 0;
    close((int)serialRef);
    return CL_ERR_NO_ERR;
}

int32_t clSerialWrite(int64_t serialRef, const char *buffer, uint32_t *bufferSize, uint32_t serialTimeout)
{
    uint32_t written = 0;
    (void)serialTimeout;
    if (!valid_ref(serialRef))
        return CL_ERR_INVALID_REFERENCE;
    while (written < *bufferSize)
    {
        ssize_t n = write((int)serialRef, buffer + written, *bufferSize - written);
        if (n < 0)
        {
            if (errno == EINTR)
                continue;
            *bufferSize = written;
            return CL_ERR_INVALID_REFERENCE;
        }
        written += (uint32_t)n;
    }
    return CL_ERR_NO_ERR;
}

/* Reads exactly *bufferSize bytes within the time-out and ends them with a 0 byte */
int32_t clSerialRead(int64_t serialRef, char *buffer, uint32_t *bufferSize, uint32_t serialTimeout)
{
    uint32_t got = 0;
    int64_t deadline = now_ms() + serialTimeout;
    struct pollfd pfd;

    if (!valid_ref(serialRef))
        return CL_ERR_INVALID_REFERENCE;
    pfd.fd = (int)serialRef;
    pfd.events = POLLIN;
    while (got < *bufferSize)
    {
        int64_t left = deadline - now_ms();
        ssize_t n;
        if (left <= 0 || poll(&pfd, 1, (int)left) <= 0)
            break;
        n = read((int)serialRef, buffer + got, *bufferSize - got);
        if (n > 0)
            got += (uint32_t)n;
    }
    buffer[got] = '\0';
    if (got < *bufferSize)
    {
        *bufferSize = got;
        return CL_ERR_TIMEOUT;
    }
    return CL_ERR_NO_ERR;
}

int32_t clGetNumBytesAvail(int64_t serialRef, uint32_t *numBytes)
{
    int n = 0;
    if (!valid_ref(serialRef) || ioctl((int)serialRef, FIONREAD, &n) == -1)
        return CL_ERR_INVALID_REFERENCE;
    *numBytes = (uint32_t)n;
    return CL_ERR_NO_ERR;
}

int32_t clFlushPort(int64_t serialRef)
{
    if (!valid_ref(serialRef))
        return CL_ERR_INVALID_REFERENCE;
    tcflush((int)serialRef, TCIOFLUSH);
    return CL_ERR_NO_ERR;
}

int32_t clGetSupportedBaudRates(int64_t serialRef, uint32_t *baudRates)
{
    if (!valid_ref(serialRef))
        return CL_ERR_INVALID_REFERENCE;
    *baudRates = (1u << NUM_SPEEDS) - 1;
    return CL_ERR_NO_ERR;
}

/* baudRate is one CL_BAUDRATE bit; it sets the line's speed */
int32_t clSetBaudRate(int64_t serialRef, uint32_t baudRate)
{
    struct termios tio;
    int i;

    if (!valid_ref(serialRef))
        return CL_ERR_INVALID_REFERENCE;
    for (i = 0; i < NUM_SPEEDS; i++)
    {
        if (baudRate == (1u << i))
        {
            tcgetattr((int)serialRef, &tio);
            cfsetispeed(&tio, SPEEDS[i]);
            cfsetospeed(&tio, SPEEDS[i]);
            tcsetattr((int)serialRef, TCSANOW, &tio);
            return CL_ERR_NO_ERR;
        }
    }
    return CL_ERR_BAUD_RATE_NOT_SUPPORTED;
}
