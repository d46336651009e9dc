/* Shared by the stand-in library's files (see crt.c). */
#include <stdint.h>

typedef uint16_t wchar16;

void *region_alloc(uint32_t size);
void region_free(void *p);
int region_holds(const void *p);
wchar16 *SysAllocString(const wchar16 *s);
void SysFreeString(wchar16 *s);
uint32_t SysStringLen(const wchar16 *s);

/* Counters that the example and the tests read through stub_count. */
enum {
    C_LIVE, C_ALLOCS, C_FREES, C_BAD_FREES, C_BSTR_ALLOCS, C_BSTR_FREES, C_COM_ERRORS, C_LAST_HRESULT,
    C_INVALID_ARG, C_SITE_CREATED, C_SITE_DESTROYED, C_LAST_SITE, C_CEXIT, C_COUNT
};
extern int stub_counts[C_COUNT];
void stub_log_add(const char *text);
