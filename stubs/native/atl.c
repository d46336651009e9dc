/*
 * Stand-in for ATL's string (outside code), which Module1 names w and KeForeNet.cs ATL.CAtlBasePtr.
 * The 4-byte slot holds the text; before the text stand a mark, a count of holders and the length.
 * Copies share the text and count it; the last holder frees it. The constructor and the assignment
 * each have one symbol for their overloads, so the second argument is taken as a string when its
 * slot holds one of these live texts, and as UTF-16 text otherwise.
 */
#include <string.h>
#include "stub.h"

#define ATL_MARK 0x41544c53u

typedef struct atl_data { uint32_t mark; int refs; uint32_t length; } atl_data;

static atl_data *data_of(uint32_t slot)
{
    atl_data *d = (atl_data *)(uintptr_t)slot - 1;
    return slot && region_holds(d) && d->mark == ATL_MARK && d->refs > 0 ? d : NULL;
}

static uint32_t from_text(const wchar16 *s)
{
    uint32_t n = 0;
    while (s && s[n])
        n++;
    atl_data *d = region_alloc(sizeof *d + 2 * n + 2);
    d->mark = ATL_MARK;
    d->refs = 1;
    d->length = n;
    if (n)
        memcpy(d + 1, s, 2 * n);
    return (uint32_t)(uintptr_t)(d + 1);
}

static uint32_t take(const void *p)
{
    atl_data *d = data_of(*(const uint32_t *)p);
    if (!d)
        return from_text(p);
    __atomic_add_fetch(&d->refs, 1, __ATOMIC_SEQ_CST);
    return *(const uint32_t *)p;
}

static void drop(uint32_t slot)
{
    atl_data *d = data_of(slot);
    if (d && __atomic_sub_fetch(&d->refs, 1, __ATOMIC_SEQ_CST) == 0) {
        d->mark = 0;
        region_free(d);
    }
}

uint32_t *ye(uint32_t *o, const void *p)
{
    *o = p ? take(p) : from_text(NULL);
    return o;
}

void yf(uint32_t *o)
{
    drop(*o);
    *o = 0;
}

uint32_t *yg(uint32_t *o, const void *p)
{
    uint32_t old = *o;
    *o = take(p);
    drop(old);
    return o;
}

const wchar16 *ya(const uint32_t *o) { return (const wchar16 *)(uintptr_t)*o; }
int yb(const uint32_t *o) { atl_data *d = data_of(*o); return d ? (int)d->length : 0; }
