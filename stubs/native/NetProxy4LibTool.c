/*
 * Stand-in for the vendor's native NetProxy4LibTool.dll (account, licence and update
 * service), built as libNetProxy4LibTool.so. It is not the real service:
 * - CheckCertFile stands in for the licence server and always refuses;
 * - ShowChangeAccountDlg stands in for sign-in: it takes the account from the
 *   environment variable LB_USERINFO ("Key=Value&&Key=Value") and sends it to the
 *   hidden window as UM_LBUSERINFO_CHANGED, the text as UTF-16, its length in chars;
 * - the other calls do nothing and answer as a running service would.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define GWL_WNDPROC (-4)
#define UM_LBUSERINFO_CHANGED (0x400 + 6188)

typedef intptr_t (*WNDPROC)(intptr_t hWnd, int msg, intptr_t wparam, intptr_t lparam);

extern intptr_t RegisterStubWindow(WNDPROC proc);
extern intptr_t GetWindowLongPtr(intptr_t hWnd, int nIndex);
extern intptr_t CallWindowProc(intptr_t lpPrevWndFunc, intptr_t hWnd, int msg, intptr_t wparam, intptr_t lparam);

static intptr_t g_hHideWnd = 0;

static intptr_t HideWndOwnProc(intptr_t hWnd, int msg, intptr_t wparam, intptr_t lparam)
{
    return 0;
}

int CheckCertFile(const char *szVersion) { return 0; }
int StartNetService(const char *szVersion) { return 1; }
void StartMsgService(void) { }
void CheckUpdate4App(int bCheckByManual) { }
void Logout(void) { }
int OpenHyperLink(int nLinkType) { return 0; }
int OnAccBarCustomMsg(intptr_t wparam, intptr_t lparam) { return 0; }
int CloseNetService(void) { return 1; }
int SetLubanNetProcessMainWnd(intptr_t hWnd) { return 1; }

intptr_t CreateHideWndForRevit(void)
{
    g_hHideWnd = RegisterStubWindow(HideWndOwnProc);
    return g_hHideWnd;
}

/* UTF-8 to UTF-16; returns the number of UTF-16 units written. */
static int Utf8ToUtf16(const unsigned char *szIn, uint16_t *pOut)
{
    int nLen = 0;
    while (*szIn)
    {
        uint32_t c = *szIn++;
        int nMore = 0;
        if (c >= 0xF0) { c &= 0x07; nMore = 3; }
        else if (c >= 0xE0) { c &= 0x0F; nMore = 2; }
        else if (c >= 0xC0) { c &= 0x1F; nMore = 1; }
        while (nMore-- > 0 && (*szIn & 0xC0) == 0x80)
        {
            c = (c << 6) | (*szIn++ & 0x3F);
        }
        if (c >= 0x10000)
        {
            c -= 0x10000;
            pOut[nLen++] = (uint16_t)(0xD800 + (c >> 10));
            pOut[nLen++] = (uint16_t)(0xDC00 + (c & 0x3FF));
        }
        else
        {
            pOut[nLen++] = (uint16_t)c;
        }
    }
    return nLen;
}

int ShowChangeAccountDlg(void)
{
    const char *szUserInfo = getenv("LB_USERINFO");
    if (szUserInfo == NULL || g_hHideWnd == 0)
    {
        return 0;
    }
    uint16_t *pText = (uint16_t *)calloc(strlen(szUserInfo) + 1, sizeof(uint16_t));
    int nLen = Utf8ToUtf16((const unsigned char *)szUserInfo, pText);
    CallWindowProc(GetWindowLongPtr(g_hHideWnd, GWL_WNDPROC), g_hHideWnd, UM_LBUSERINFO_CHANGED,
                   (intptr_t)pText, (intptr_t)nLen);
    free(pText);
    return 1;
}
