/*
 * Stand-in for the Windows, OLE and C run-time functions that KeForeNet.dll calls (outside code).
 * Every block comes from one region mapped below 2 GiB, so that the 4-byte slots of the code hold
 * it in a 64-bit process. Each block has a header that marks it live or free: a double free, or a
 * pointer that the region never handed out, is counted and ignored.
 */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdio.h>
#include <string.h>
#include <sys/mman.h>
#include "stub.h"

#define REGION_SIZE (64u << 20)
#define LIVE 0x4c495645u
#define FREE 0x46524545u

typedef struct block { uint32_t size; uint32_t state; } block;

int stub_counts[C_COUNT];
static char stub_log_text[4096];
static char *region, *region_top;
static block *free_list[32];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void region_map(void)
{
    for (uintptr_t hint = 0x10000000u; hint < 0x80000000u - REGION_SIZE && !region; hint += 0x10000000u) {
        void *p = mmap((void *)hint, REGION_SIZE, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
        if (p == (void *)hint)
            region = p;
        else if (p != MAP_FAILED)
            munmap(p, REGION_SIZE);
    }
    region_top = region;
}

/* Free blocks are kept in lists by size class (powers of two from 16 bytes). */
static int size_class(uint32_t size)
{
    int c = 0;
    while ((16u << c) < size)
        c++;
    return c;
}

void *region_alloc(uint32_t size)
{
    pthread_mutex_lock(&lock);
    if (!region)
        region_map();
    int c = size_class(size);
    block *b = free_list[c];
    if (b)
        free_list[c] = *(block **)(b + 1);
    else if (region && region_top + sizeof(block) + (16u << c) <= region + REGION_SIZE) {
        b = (block *)region_top;
        b->size = 16u << c;
        region_top += sizeof(block) + b->size;
    }
    if (b) {
        b->state = LIVE;
        memset(b + 1, 0, b->size);
        stub_counts[C_ALLOCS]++;
        stub_counts[C_LIVE]++;
    }
    pthread_mutex_unlock(&lock);
    return b ? b + 1 : NULL;
}

void region_free(void *p)
{
    if (!p)
        return;
    pthread_mutex_lock(&lock);
    block *b = (block *)p - 1;
    if ((char *)b < region || (char *)p >= region_top || b->state != LIVE)
        stub_counts[C_BAD_FREES]++;
    else {
        b->state = FREE;
        int c = size_class(b->size);
        *(block **)p = free_list[c];
        free_list[c] = b;
        stub_counts[C_FREES]++;
        stub_counts[C_LIVE]--;
    }
    pthread_mutex_unlock(&lock);
}

int region_holds(const void *p) { return region && (const char *)p >= region && (const char *)p < region_top; }

int stub_count(int which) { return stub_counts[which]; }
const char *stub_log(void) { return stub_log_text; }

void stub_log_add(const char *text)
{
    pthread_mutex_lock(&lock);
    strncat(stub_log_text, text, sizeof stub_log_text - strlen(stub_log_text) - 1);
    pthread_mutex_unlock(&lock);
}

void *new(uint32_t size) { return region_alloc(size); }
void delete(void *p) { region_free(p); }
void zd(void *p) { region_free(p); }

/* A BSTR: the byte length in the 4 bytes before the text, and a closing NUL. */
wchar16 *SysAllocString(const wchar16 *s)
{
    if (!s)
        return NULL;
    uint32_t n = 0;
    while (s[n])
        n++;
    uint32_t *p = region_alloc(4 + 2 * n + 2);
    if (!p)
        return NULL;
    *p = 2 * n;
    memcpy(p + 1, s, 2 * n);
    stub_counts[C_BSTR_ALLOCS]++;
    return (wchar16 *)(p + 1);
}

void SysFreeString(wchar16 *s)
{
    if (!s)
        return;
    stub_counts[C_BSTR_FREES]++;
    region_free((uint32_t *)s - 1);
}

uint32_t SysStringLen(const wchar16 *s) { return s ? ((const uint32_t *)s)[-1] / 2 : 0; }

int InterlockedIncrement(int *p) { return __atomic_add_fetch(p, 1, __ATOMIC_SEQ_CST); }
int InterlockedDecrement(int *p) { return __atomic_sub_fetch(p, 1, __ATOMIC_SEQ_CST); }

/* Records the HRESULT and returns, where the real one throws. */
void _com_issue_error(int hr)
{
    stub_counts[C_COM_ERRORS]++;
    stub_counts[C_LAST_HRESULT] = hr;
}

/* VARIANT as the runtime's marshaller lays it out in a 64-bit process: vt at 0, the value at 8. */
void VariantInit(void *v) { memset(v, 0, 24); }

int VariantClear(void *v)
{
    if (*(uint16_t *)v == 8 /* VT_BSTR */)
        SysFreeString(*(wchar16 **)((char *)v + 8));
    memset(v, 0, 24);
    return 0;
}

static uintptr_t cookie(void) { return (uintptr_t)&stub_counts ^ 0x5a5a5a5au; }
void *_encode_pointer(void *p) { return (void *)((uintptr_t)p ^ cookie()); }
void *_decode_pointer(void *p) { return (void *)((uintptr_t)p ^ cookie()); }

void _cexit(void)
{
    stub_counts[C_CEXIT]++;
    fflush(NULL);
}
