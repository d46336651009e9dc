/*
 * Stand-in for the MFC functions that KeForeNet.dll calls (outside code): the DllMain glue, which
 * logs each attach and detach, and the WinForms control site's handlers, which count what the site
 * was told.
 */
#include <stdio.h>
#include "stub.h"

static void *instance;

int AfxIsModuleDll(void) { return 1; }

void *AfxGetInstanceHandleHelper(void)
{
    if (!instance)
        instance = region_alloc(4);
    return instance;
}

static int dll_main(const char *name, void *h, uint32_t reason)
{
    char text[64];
    snprintf(text, sizeof text, "%s(%s) ", name, reason == 1 ? "attach" : reason == 0 ? "detach" : "other");
    stub_log_add(text);
    return 1;
}

int InternalDllMain(void *h, uint32_t reason, void *reserved) { return dll_main("InternalDllMain", h, reason); }
int RawDllMain(void *h, uint32_t reason, void *reserved) { return dll_main("RawDllMain", h, reason); }

/* The site's handle created (abl) and destroyed (aag). */
void abl(void *site)
{
    stub_counts[C_SITE_CREATED]++;
    stub_counts[C_LAST_SITE] = (int)(uintptr_t)site;
}

void aag(void *site)
{
    stub_counts[C_SITE_DESTROYED]++;
    stub_counts[C_LAST_SITE] = (int)(uintptr_t)site;
}

/* Records the error and returns, where the real one throws. */
void AfxThrowInvalidArgException(void) { stub_counts[C_INVALID_ARG]++; }
