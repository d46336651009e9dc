/*
 * Stand-in for the kernel's objects (outside code) that KeForeNet.dll is handed: module, message
 * callback, message list, make arguments, assembly, event handler, form callback and metabase
 * descriptor. Each keeps what it is told and counts its Release calls; the kernel's side (kn_*,
 * called by the example and the tests) makes them, reads them and frees them.
 */
#include <string.h>
#include "stub.h"

enum { K_MODULE, K_CALLBACK, K_LIST, K_MAKEARGS, K_ASSEMBLY, K_INVOKE, K_FORM, K_DESCRIPTOR };
#define E_NOINTERFACE ((int)0x80004002)
#define E_POINTER ((int)0x80004003)
#define MAX_ENTRIES 64

typedef struct entry { int kind, line, column; wchar16 *module, *text; } entry;

typedef struct kobj {
    int kind, refs, releases, calls[2];
    int count, assemblies;
    wchar16 *name;
    struct kobj *assembly[MAX_ENTRIES];
    entry entries[MAX_ENTRIES];
} kobj;

/* A _bstr_t's text: the BSTR at 0 in the block that the slot holds. */
static const wchar16 *bstr_text(const int *slot)
{
    return *slot ? (const wchar16 *)(uintptr_t)*(uint32_t *)(uintptr_t)*slot : NULL;
}

/* A new _bstr_t block (string, second buffer, count 1) with its own copy of s. */
static int *bstr_new(int *slot, const wchar16 *s)
{
    uint32_t *block = region_alloc(12);
    block[0] = (uint32_t)(uintptr_t)SysAllocString(s);
    block[2] = 1;
    *slot = (int)(uintptr_t)block;
    return slot;
}

static entry *add(kobj *p)
{
    return p->count < MAX_ENTRIES ? &p->entries[p->count++] : NULL;
}

kobj *kn_new(int kind)
{
    kobj *p = region_alloc(sizeof *p);
    p->kind = kind;
    p->refs = 1;
    return p;
}

void kn_free(kobj *p)
{
    for (int i = 0; i < p->count; i++) {
        SysFreeString(p->entries[i].module);
        SysFreeString(p->entries[i].text);
    }
    for (int i = 0; i < p->assemblies; i++)
        kn_free(p->assembly[i]);
    SysFreeString(p->name);
    region_free(p);
}

/* An assembly takes s as its name; the others add it as an entry. */
void kn_add(kobj *p, const wchar16 *s)
{
    entry *e;
    if (p->kind == K_ASSEMBLY) {
        SysFreeString(p->name);
        p->name = SysAllocString(s);
    } else if ((e = add(p)))
        e->text = SysAllocString(s);
}

/* The make arguments take over the kernel's reference to the assembly. */
void kn_add_assembly(kobj *p, kobj *assembly)
{
    if (p->assemblies < MAX_ENTRIES)
        p->assembly[p->assemblies++] = assembly;
}

int kn_count(kobj *p) { return p->count; }
int kn_releases(kobj *p) { return p->releases; }
int kn_calls(kobj *p, int which) { return p->calls[which]; }

int kn_message(kobj *p, int i, int *kind, int *line, int *column, const wchar16 **module, const wchar16 **text)
{
    if (i < 0 || i >= p->count)
        return 0;
    entry *e = &p->entries[i];
    *kind = e->kind;
    *line = e->line;
    *column = e->column;
    *module = e->module;
    *text = e->text;
    return 1;
}

/* Release */
uint32_t abm(kobj *p)
{
    p->releases++;
    return (uint32_t)--p->refs;
}

/* QueryInterface for the metabase descriptor that the slot holds. */
int xr(int *slot, kobj *p)
{
    *slot = 0;
    if (!p)
        return E_POINTER;
    if (p->kind != K_DESCRIPTOR)
        return E_NOINTERFACE;
    p->refs++;
    *slot = (int)(uintptr_t)p;
    return 0;
}

/* IForeCallbackInfo: keeps each message. The third text is not kept. */
int zg(kobj *p, int *module, int *text, int *third, int kind, int line, int column)
{
    entry *e = add(p);
    if (e) {
        e->kind = kind;
        e->line = line;
        e->column = column;
        e->module = SysAllocString(bstr_text(module));
        e->text = SysAllocString(bstr_text(text));
    }
    return 0;
}

/* IStringList: yu adds, yv reads. */
int yu(kobj *p, int *text)
{
    kn_add(p, bstr_text(text));
    return 0;
}

int *yv(kobj *p, int *result, int i)
{
    return bstr_new(result, i >= 0 && i < p->count ? p->entries[i].text : NULL);
}

/* IForeNETAssembly: its name. */
int *yn(int *result, kobj *p) { return bstr_new(result, p->name); }

/* IForeNETMakeArgs: reference names (abn, abo) and assemblies (abp, abq, with a reference for the caller). */
int abn(kobj *p) { return p->count; }
int *abo(kobj *p, int *result, int i) { return yv(p, result, i); }
int abp(kobj *p) { return p->assemblies; }

kobj *abq(kobj *p, int i)
{
    kobj *assembly = i >= 0 && i < p->assemblies ? p->assembly[i] : NULL;
    if (assembly)
        assembly->refs++;
    return assembly;
}

/* CRuntimeEventInvoke (abr) and CRuntimeEventForm (abt shown, abu destroyed) count each call. */
int abr(kobj *p) { return ++p->calls[0]; }
int abt(kobj *p) { return ++p->calls[0]; }
int abu(kobj *p) { return ++p->calls[1]; }
