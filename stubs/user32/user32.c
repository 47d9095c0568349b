/* Stand-in for the two user32.dll calls that Barcoder's main window makes when its handle is
 * created (Mono has no system menu): GetSystemMenu hands back a menu handle and AppendMenu
 * reports success, so the window opens. Built as libuser32.dll.so, the first name Mono probes
 * for "user32.dll". */
#include <stdint.h>

static int system_menu;

void *GetSystemMenu(void *hWnd, int bRevert)
{
    return &system_menu;
}

int AppendMenu(void *hMenu, int uFlags, intptr_t uIDNewItem, const void *lpNewItem)
{
    return 1;
}
