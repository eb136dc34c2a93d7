/* A stand-in for the device simulator's native core (Simulator.dll), which is not to be had here.
 * It keeps the values it is given and answers them back, keeps the recent device-pack list and
 * calls the handlers registered for it, and prints a line for each call; it simulates no device.
 * Built into libSimulator.so, where Mono looks for Simulator.dll. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { SIM_SUCCESS = 0, SIM_FAILED = 1, SIM_UNSUPPORTED = 2, SIM_BADPARAM = 4,
       SIM_ITERATOR_MISMATCH = 16, SIM_END_ITERATION = 32 };
enum { simEvtTypeEvent = 0, simEvtTypeGet = 1, simEvtTypeSet = 2 };
enum { SIM_EVT_INIT = 0x1071107, SIM_EVT_START = 0x107135D, SIM_EVT_STOP = 0x107135E,
       SIM_EVT_DEVICE_PACK = 0x1070A53, SIM_EVT_MRU_LIST = 0x1072D0B };

typedef struct { uint32_t classID; void *data; uint32_t dataSize; } SimEvtData;
typedef struct { uint32_t itemID; uint16_t *caption, *selectOption, *bitmapFileName, **items;
                 uint32_t sizeMRUList; } simMRUListDataTmp;
typedef uint32_t (*MRUHandler)(uint32_t, uint32_t, uint32_t, simMRUListDataTmp *, uint32_t,
                               uint32_t *, uint32_t);

/* bytes holds size bytes and two more zero bytes, so a string value ends in a NUL. */
typedef struct { uint32_t id, size; uint8_t *bytes; } Value;
typedef struct { uint32_t userData, code; void *handler; } Handler;

static Value *values, *recent;
static uint32_t nValues, nRecent;
static Handler *handlers;
static uint32_t nHandlers;
static uint32_t *positions; /* positions[i - 1]: the next recent entry that iterator i answers */
static uint32_t nIterators;
static int initialized, started;

/* The ids that hold a number (the skin, properties and output parent windows, the skin width and
 * height); every other id holds a UTF-16 string. */
static int holdsNumber(uint32_t id)
{
    static const uint32_t ids[] = { 0x1070A51, 0x1072140, 0x107213D, 0x1071BFC, 0x1071BFD };
    for (size_t i = 0; i < sizeof ids / sizeof ids[0]; i++)
        if (ids[i] == id)
            return 1;
    return 0;
}

static Value *find(uint32_t id)
{
    for (uint32_t i = 0; i < nValues; i++)
        if (values[i].id == id)
            return &values[i];
    return NULL;
}

/* Keeps a copy of the value: size counts characters for a string id, bytes for a number id. */
static void keep(uint32_t id, const void *data, uint32_t size)
{
    Value *v = find(id);
    if (!v) {
        values = realloc(values, ++nValues * sizeof *values);
        v = &values[nValues - 1];
        *v = (Value){ id, 0, NULL };
    }
    v->size = holdsNumber(id) ? size : size * 2;
    v->bytes = realloc(v->bytes, v->size + 2);
    memcpy(v->bytes, data, v->size);
    memset(v->bytes + v->size, 0, 2);
    printf(" 0x%X=", id);
    if (holdsNumber(id))
        printf("%u", v->size >= 4 ? *(uint32_t *)v->bytes : 0);
    else
        for (uint32_t i = 0; i < size; i++)
            putchar(((uint16_t *)v->bytes)[i] < 128 ? ((uint16_t *)v->bytes)[i] : '?');
}

/* Writes the value to the buffer, a string with its NUL where there is room. */
static void give(const Value *v, void *out, uint32_t outSize)
{
    uint32_t size = v->size + (holdsNumber(v->id) ? 0 : 2);
    memcpy(out, v->bytes, size < outSize ? size : outSize);
}

/* Puts the device pack at the head of the recent list, once, and tells the MRU handlers. */
static void addRecent(const Value *pack)
{
    uint32_t i = 0, out = 0;
    while (i < nRecent && (recent[i].size != pack->size || memcmp(recent[i].bytes, pack->bytes, pack->size)))
        i++;
    if (i == nRecent)
        recent = realloc(recent, ++nRecent * sizeof *recent);
    else
        free(recent[i].bytes);
    memmove(recent + 1, recent, i * sizeof *recent);
    recent[0] = *pack;
    recent[0].bytes = memcpy(malloc(pack->size + 2), pack->bytes, pack->size + 2);

    uint16_t **items = malloc(nRecent * sizeof *items);
    for (i = 0; i < nRecent; i++)
        items[i] = (uint16_t *)recent[i].bytes;
    simMRUListDataTmp list = { SIM_EVT_MRU_LIST, NULL, NULL, NULL, items, nRecent * sizeof *items };
    for (i = 0; i < nHandlers; i++)
        if (handlers[i].code == SIM_EVT_MRU_LIST)
            ((MRUHandler)handlers[i].handler)(simEvtTypeEvent, handlers[i].userData, SIM_EVT_MRU_LIST,
                                              &list, sizeof list, &out, sizeof out);
    free(items);
}

uint32_t SimCoreRegister(uint32_t userData, uint32_t code, void *handler, int32_t bRegister)
{
    printf("SimCoreRegister %s 0x%X\n", bRegister ? "register" : "unregister", code);
    fflush(stdout);
    if (bRegister) {
        handlers = realloc(handlers, ++nHandlers * sizeof *handlers);
        handlers[nHandlers - 1] = (Handler){ userData, code, handler };
        return SIM_SUCCESS;
    }
    for (uint32_t i = 0; i < nHandlers; i++)
        if (handlers[i].userData == userData && handlers[i].code == code && handlers[i].handler == handler) {
            handlers[i] = handlers[--nHandlers];
            return SIM_SUCCESS;
        }
    return SIM_BADPARAM;
}

uint32_t SimCoreGetIterator(uint32_t type, uint32_t id)
{
    printf("SimCoreGetIterator type %u 0x%X\n", type, id);
    fflush(stdout);
    if (type != simEvtTypeGet || id != SIM_EVT_MRU_LIST)
        return 0;
    positions = realloc(positions, ++nIterators * sizeof *positions);
    positions[nIterators - 1] = 0;
    return nIterators;
}

uint32_t SimCoreHandleEvent(uint32_t type, uint32_t id, uint32_t iterator,
                            void *in, uint32_t inSize, void *out, uint32_t outSize)
{
    static const char *types[] = { "event", "get", "set" };
    const char *name = id == SIM_EVT_INIT ? " SIM_EVT_INIT" : id == SIM_EVT_START ? " SIM_EVT_START"
                     : id == SIM_EVT_STOP ? " SIM_EVT_STOP" : "";
    uint32_t result = SIM_UNSUPPORTED, n = in ? inSize / sizeof(SimEvtData) : 0;
    Value *v;
    printf("SimCoreHandleEvent %s 0x%X%s", type <= simEvtTypeSet ? types[type] : "?", id, name);

    if (type == simEvtTypeEvent) {
        if (id == SIM_EVT_INIT && n == 0)
            result = SIM_BADPARAM;
        else if (id == SIM_EVT_START && !initialized)
            result = SIM_FAILED;
        else if (id == SIM_EVT_INIT || id == SIM_EVT_START) {
            for (uint32_t i = 0; i < n; i++)
                keep(((SimEvtData *)in)[i].classID, ((SimEvtData *)in)[i].data, ((SimEvtData *)in)[i].dataSize);
            *(id == SIM_EVT_INIT ? &initialized : &started) = 1;
            result = SIM_SUCCESS;
        } else if (id == SIM_EVT_STOP) {
            initialized = started = 0;
            result = SIM_SUCCESS;
        } else
            result = started ? SIM_SUCCESS : SIM_FAILED;
    } else if (type == simEvtTypeSet) {
        if (in && inSize) {
            keep(id, in, inSize);
            result = SIM_SUCCESS;
        } else
            result = SIM_BADPARAM;
    } else if (type == simEvtTypeGet) {
        if (!out || !outSize)
            result = SIM_BADPARAM;
        else if (iterator) {
            if (iterator > nIterators || id != SIM_EVT_MRU_LIST)
                result = SIM_ITERATOR_MISMATCH;
            else if (positions[iterator - 1] >= nRecent)
                result = SIM_END_ITERATION;
            else {
                give(&recent[positions[iterator - 1]++], out, outSize);
                result = SIM_SUCCESS;
            }
        } else if ((v = find(id))) {
            give(v, out, outSize);
            result = SIM_SUCCESS;
        }
    }
    printf(" -> %u\n", result);
    fflush(stdout);
    if (type == simEvtTypeSet && id == SIM_EVT_DEVICE_PACK && result == SIM_SUCCESS)
        addRecent(find(id));
    return result;
}
