/*
 * Stand-in for the Windows user32.dll, built as libuser32.so so that Mono finds
 * DllImport("user32.dll"). It is not the real window manager: it only keeps a table of
 * window procedures per window handle, which is all that the add-in's hidden-window
 * subclassing (GetWindowLongPtr / SetWindowLongPtr / CallWindowProc with GWL_WNDPROC) needs.
 * As on 64-bit Windows, the LONG-sized GetWindowLong / SetWindowLong can't hold a window
 * procedure and refuse GWL_WNDPROC.
 */
#include <stdint.h>
#include <stddef.h>

#define GWL_WNDPROC (-4)
#define MAX_WINDOWS 64

typedef intptr_t (*WNDPROC)(intptr_t hWnd, int msg, intptr_t wparam, intptr_t lparam);

static intptr_t g_hWnd[MAX_WINDOWS];
static WNDPROC g_proc[MAX_WINDOWS];
static int g_nCount = 0;

static int FindWindowSlot(intptr_t hWnd)
{
    for (int ii = 0; ii < g_nCount; ++ii)
    {
        if (g_hWnd[ii] == hWnd)
        {
            return ii;
        }
    }
    return -1;
}

/* Used by the NetProxy4LibTool stand-in to register its hidden window; returns the handle. */
intptr_t RegisterStubWindow(WNDPROC proc)
{
    if (g_nCount >= MAX_WINDOWS)
    {
        return 0;
    }
    g_hWnd[g_nCount] = (intptr_t)(0x1000 + g_nCount);
    g_proc[g_nCount] = proc;
    return g_hWnd[g_nCount++];
}

intptr_t GetWindowLongPtr(intptr_t hWnd, int nIndex)
{
    int nSlot = FindWindowSlot(hWnd);
    if (nSlot < 0 || nIndex != GWL_WNDPROC)
    {
        return 0;
    }
    return (intptr_t)g_proc[nSlot];
}

intptr_t SetWindowLongPtr(intptr_t hWnd, int nIndex, intptr_t dwNewLong)
{
    int nSlot = FindWindowSlot(hWnd);
    if (nSlot < 0 || nIndex != GWL_WNDPROC)
    {
        return 0;
    }
    intptr_t old = (intptr_t)g_proc[nSlot];
    g_proc[nSlot] = (WNDPROC)dwNewLong;
    return old;
}

/* The stand-in keeps nothing but window procedures, which these LONG-sized calls can't hold. */
int32_t GetWindowLong(intptr_t hWnd, int nIndex)
{
    return 0;
}

int32_t SetWindowLong(intptr_t hWnd, int nIndex, int32_t dwNewLong)
{
    return 0;
}

intptr_t CallWindowProc(intptr_t lpPrevWndFunc, intptr_t hWnd, int msg, intptr_t wparam, intptr_t lparam)
{
    if (lpPrevWndFunc == 0)
    {
        return 0;
    }
    return ((WNDPROC)lpPrevWndFunc)(hWnd, msg, wparam, lparam);
}
