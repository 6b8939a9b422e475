/* Stand-in for the one call of Windows' user32 that EnviroumentCache.RebuildIconCache makes; this
   machine has no user32 and no windows. Only HWND_BROADCAST reaches anyone: each message sent to
   it is counted, and any other window handle fails as an invalid one does. */
static int broadcasts;

int SendMessageTimeoutA(int hwnd, int msg, int wParam, int lParam, int flags, int timeout, int result)
{
    if (hwnd != 0xFFFF) return 0;
    broadcasts++;
    return 1;
}

/* How many messages have been broadcast so far. */
int BroadcastCount(void)
{
    return broadcasts;
}
