/*
 * Stands in for Windows' user32.dll on a machine without Windows (Mono resolves
 * DllImport("user32.dll") to libuser32.so next to the exe). It exports the entry points that
 * src/Win32.cs, src/HotKey.cs, src/GlobalKeyboardCapture.cs and src/Utility.cs import, with plain
 * behaviour computed from each call: a hotkey table, a foreground window, a class-name table,
 * a keyboard-state buffer, installed hooks and a queue of posted and sent messages. There are no
 * real windows: calls that would draw or find windows have no effect.
 *
 * Functions prefixed StandIn play the part of Windows for tests (delivering a key to the
 * low-level keyboard hooks, taking the posted/sent messages, reading the hotkey table, setting a
 * window's class name). Each is described where it is defined.
 *
 * Built by src/MigemizeWindows.csproj: gcc -shared -fPIC -o stubs/Win32/bin/libuser32.so user32.c
 */
#include <pthread.h>
#include <stdint.h>
#include <string.h>
#include <sys/syscall.h>
#include <time.h>
#include <unistd.h>

typedef int BOOL;
typedef intptr_t HWND;
typedef intptr_t WPARAM;
typedef intptr_t LPARAM;
typedef intptr_t LRESULT;
typedef uint16_t WCHAR;
typedef LRESULT (*HOOKPROC)(int nCode, WPARAM wParam, LPARAM lParam);

#define WM_SETTEXT 0x000C
#define WM_KEYDOWN 0x0100
#define WM_KEYUP 0x0101
#define WM_SYSKEYDOWN 0x0104
#define WM_SYSKEYUP 0x0105
#define WH_KEYBOARD_LL 13
#define HC_ACTION 0
#define MAPVK_VK_TO_CHAR 2
#define MOD_NOREPEAT 0x4000
#define LLKHF_ALTDOWN 0x20
#define LLKHF_UP 0x80
#define VK_CONTROL 0x11
#define VK_MENU 0x12
#define VK_LCONTROL 0xA2
#define VK_RCONTROL 0xA3
#define VK_LMENU 0xA4
#define VK_RMENU 0xA5

typedef struct
{
    uint32_t vkCode;
    uint32_t scanCode;
    uint32_t flags;
    uint32_t time;
    uintptr_t dwExtraInfo;
} KBDLLHOOKSTRUCT;

typedef struct
{
    int32_t left;
    int32_t top;
    int32_t right;
    int32_t bottom;
} RECT;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* ---- hotkeys ---- */

#define MAX_HOTKEYS 64

typedef struct
{
    int used;
    HWND hwnd;
    int id;
    unsigned modifiers;
    unsigned vk;
} HotKeyEntry;

static HotKeyEntry hotkeys[MAX_HOTKEYS];

/* Fails when the window already holds this id, or the combination is registered already. */
BOOL RegisterHotKey(HWND hWnd, int id, unsigned fsModifiers, unsigned vk)
{
    unsigned modifiers = fsModifiers & ~MOD_NOREPEAT;
    int free_slot = -1;
    BOOL result = 0;

    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HOTKEYS; i++)
    {
        if (!hotkeys[i].used)
        {
            if (free_slot < 0)
                free_slot = i;
            continue;
        }
        if ((hotkeys[i].hwnd == hWnd && hotkeys[i].id == id)
            || (hotkeys[i].modifiers == modifiers && hotkeys[i].vk == vk))
            goto done;
    }
    if (free_slot >= 0)
    {
        hotkeys[free_slot].used = 1;
        hotkeys[free_slot].hwnd = hWnd;
        hotkeys[free_slot].id = id;
        hotkeys[free_slot].modifiers = modifiers;
        hotkeys[free_slot].vk = vk;
        result = 1;
    }
done:
    pthread_mutex_unlock(&lock);
    return result;
}

BOOL UnregisterHotKey(HWND hWnd, int id)
{
    BOOL result = 0;

    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HOTKEYS; i++)
    {
        if (hotkeys[i].used && hotkeys[i].hwnd == hWnd && hotkeys[i].id == id)
        {
            hotkeys[i].used = 0;
            result = 1;
            break;
        }
    }
    pthread_mutex_unlock(&lock);
    return result;
}

/*
 * StandIn: the window that registered this combination (MOD_* flags, MOD_NOREPEAT ignored, and a
 * virtual-key code), 0 when none has. A test delivers WM_HOTKEY to it as Windows would.
 */
intptr_t StandInHotKeyWindow(unsigned modifiers, unsigned vk)
{
    intptr_t result = 0;

    modifiers &= ~MOD_NOREPEAT;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HOTKEYS; i++)
    {
        if (hotkeys[i].used && hotkeys[i].modifiers == modifiers && hotkeys[i].vk == vk)
        {
            result = hotkeys[i].hwnd;
            break;
        }
    }
    pthread_mutex_unlock(&lock);
    return result;
}

/* ---- windows ---- */

static HWND foreground;

HWND GetForegroundWindow(void)
{
    return foreground;
}

BOOL SetForegroundWindow(HWND hWnd)
{
    foreground = hWnd;
    return 1;
}

BOOL IsWindowVisible(HWND hWnd)
{
    return hWnd != 0;
}

/* A window belongs to this process; its thread id is the calling thread's. */
unsigned GetWindowThreadProcessId(HWND hWnd, int *lpdwProcessId)
{
    if (hWnd == 0)
    {
        if (lpdwProcessId)
            *lpdwProcessId = 0;
        return 0;
    }
    if (lpdwProcessId)
        *lpdwProcessId = (int)getpid();
    return (unsigned)syscall(SYS_gettid);
}

#define MAX_CLASSES 64
#define CLASS_LENGTH 256

typedef struct
{
    HWND hwnd;
    WCHAR name[CLASS_LENGTH];
} ClassEntry;

static ClassEntry classes[MAX_CLASSES];

static size_t wide_length(const WCHAR *text)
{
    size_t length = 0;
    while (text[length])
        length++;
    return length;
}

/*
 * StandIn: sets the class name (UTF-16, NUL-terminated) that GetClassNameW answers for hwnd;
 * an empty or NULL name removes it.
 */
void StandInSetClassName(intptr_t hwnd, const uint16_t *name)
{
    int slot = -1;

    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_CLASSES; i++)
    {
        if (classes[i].hwnd == hwnd)
        {
            slot = i;
            break;
        }
        if (slot < 0 && classes[i].hwnd == 0)
            slot = i;
    }
    if (slot >= 0 && hwnd != 0)
    {
        size_t length = name ? wide_length(name) : 0;
        if (length >= CLASS_LENGTH)
            length = CLASS_LENGTH - 1;
        if (length == 0)
        {
            classes[slot].hwnd = 0;
        }
        else
        {
            classes[slot].hwnd = hwnd;
            memcpy(classes[slot].name, name, length * sizeof(WCHAR));
            classes[slot].name[length] = 0;
        }
    }
    pthread_mutex_unlock(&lock);
}

/* Copies the class name set by StandInSetClassName (empty when unset); returns its length. */
int GetClassNameW(HWND hWnd, WCHAR *lpClassName, int nMaxCount)
{
    int length = 0;

    if (lpClassName == NULL || nMaxCount <= 0)
        return 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_CLASSES; i++)
    {
        if (hWnd != 0 && classes[i].hwnd == hWnd)
        {
            length = (int)wide_length(classes[i].name);
            if (length > nMaxCount - 1)
                length = nMaxCount - 1;
            memcpy(lpClassName, classes[i].name, length * sizeof(WCHAR));
            break;
        }
    }
    lpClassName[length] = 0;
    pthread_mutex_unlock(&lock);
    return length;
}

/* There are no child windows to find. */
HWND FindWindowExW(HWND hwndParent, HWND hwndChildAfter, const WCHAR *lpszClass, const WCHAR *lpszWindow)
{
    return 0;
}

BOOL ShowWindow(HWND hWnd, int nCmdShow)
{
    return 0;
}

BOOL InvalidateRect(HWND hWnd, const RECT *lpRect, BOOL bErase)
{
    return 1;
}

/* No device context can be had. */
intptr_t GetDC(HWND hWnd)
{
    return 0;
}

int ReleaseDC(HWND hWnd, intptr_t hDC)
{
    return 0;
}

BOOL RedrawWindow(HWND hWnd, const RECT *lprcUpdate, intptr_t hrgnUpdate, unsigned flags)
{
    return 1;
}

BOOL UpdateWindow(HWND hWnd)
{
    return 1;
}

/* No window's rectangle is known: fails and leaves lpRect as it is. */
BOOL GetWindowRect(HWND hWnd, RECT *lpRect)
{
    return 0;
}

/* ---- messages ---- */

#define MAX_MESSAGES 256
#define TEXT_LENGTH 1024

typedef struct
{
    HWND hwnd;
    unsigned msg;
    WPARAM wParam;
    LPARAM lParam;
    int has_text;
    WCHAR text[TEXT_LENGTH];
} QueuedMessage;

static QueuedMessage messages[MAX_MESSAGES];
static int message_head;
static int message_count;

/* Queues a message; the oldest is dropped when the queue is full. WM_SETTEXT's string is copied. */
static void queue_message(HWND hWnd, unsigned msg, WPARAM wParam, LPARAM lParam)
{
    QueuedMessage *entry;

    pthread_mutex_lock(&lock);
    if (message_count == MAX_MESSAGES)
    {
        message_head = (message_head + 1) % MAX_MESSAGES;
        message_count--;
    }
    entry = &messages[(message_head + message_count) % MAX_MESSAGES];
    message_count++;
    entry->hwnd = hWnd;
    entry->msg = msg;
    entry->wParam = wParam;
    entry->lParam = lParam;
    entry->has_text = msg == WM_SETTEXT && lParam != 0;
    entry->text[0] = 0;
    if (entry->has_text)
    {
        const WCHAR *text = (const WCHAR *)lParam;
        size_t length = wide_length(text);
        if (length >= TEXT_LENGTH)
            length = TEXT_LENGTH - 1;
        memcpy(entry->text, text, length * sizeof(WCHAR));
        entry->text[length] = 0;
    }
    pthread_mutex_unlock(&lock);
}

BOOL PostMessageW(HWND hWnd, unsigned Msg, WPARAM wParam, LPARAM lParam)
{
    queue_message(hWnd, Msg, wParam, lParam);
    return 1;
}

/* Queued like a posted message; no window answers, so the result is 0. */
LRESULT SendMessageW(HWND hWnd, unsigned Msg, WPARAM wParam, LPARAM lParam)
{
    queue_message(hWnd, Msg, wParam, lParam);
    return 0;
}

/*
 * StandIn: takes the oldest message queued by PostMessageW/SendMessageW. Returns 0 when the queue
 * is empty, else 1 with hwnd, msg, wParam and lParam filled (any pointer may be NULL). For
 * WM_SETTEXT the string lParam pointed to (UTF-16) is copied into text, at most capacity - 1
 * units and NUL-terminated; for other messages text is set to "". A test then does what Windows
 * would (a posted WM_KEYDOWN becomes a character in that TextBox, WM_SETTEXT sets its Text).
 */
int StandInTakeMessage(intptr_t *hwnd, unsigned *msg, intptr_t *wParam, intptr_t *lParam,
    uint16_t *text, int capacity)
{
    QueuedMessage *entry;

    pthread_mutex_lock(&lock);
    if (message_count == 0)
    {
        pthread_mutex_unlock(&lock);
        return 0;
    }
    entry = &messages[message_head];
    message_head = (message_head + 1) % MAX_MESSAGES;
    message_count--;
    if (hwnd)
        *hwnd = entry->hwnd;
    if (msg)
        *msg = entry->msg;
    if (wParam)
        *wParam = entry->wParam;
    if (lParam)
        *lParam = entry->lParam;
    if (text && capacity > 0)
    {
        size_t length = wide_length(entry->text);
        if (length > (size_t)capacity - 1)
            length = (size_t)capacity - 1;
        memcpy(text, entry->text, length * sizeof(WCHAR));
        text[length] = 0;
    }
    pthread_mutex_unlock(&lock);
    return 1;
}

/* ---- keyboard ---- */

/* MAPVK_VK_TO_CHAR: a letter key gives its upper-case letter, a digit key its digit; else 0. */
unsigned MapVirtualKeyW(unsigned uCode, unsigned uMapType)
{
    if (uMapType != MAPVK_VK_TO_CHAR)
        return 0;
    if ((uCode >= 'A' && uCode <= 'Z') || (uCode >= '0' && uCode <= '9'))
        return uCode;
    return 0;
}

static unsigned char keyboard_state[256];

BOOL GetKeyboardState(unsigned char *lpKeyState)
{
    if (lpKeyState == NULL)
        return 0;
    pthread_mutex_lock(&lock);
    memcpy(lpKeyState, keyboard_state, sizeof keyboard_state);
    pthread_mutex_unlock(&lock);
    return 1;
}

BOOL SetKeyboardState(const unsigned char *lpKeyState)
{
    if (lpKeyState == NULL)
        return 0;
    pthread_mutex_lock(&lock);
    memcpy(keyboard_state, lpKeyState, sizeof keyboard_state);
    pthread_mutex_unlock(&lock);
    return 1;
}

/* ---- hooks ---- */

#define MAX_HOOKS 32

typedef struct
{
    intptr_t handle;
    int idHook;
    HOOKPROC proc;
} HookEntry;

static HookEntry hooks[MAX_HOOKS];
static intptr_t next_hook_handle = 0x1000;

/* Keeps the hook procedure and hands out a handle; NULL when the table is full or lpfn is NULL. */
intptr_t SetWindowsHookExW(int idHook, HOOKPROC lpfn, intptr_t hmod, unsigned dwThreadId)
{
    intptr_t handle = 0;

    if (lpfn == NULL)
        return 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HOOKS; i++)
    {
        if (hooks[i].handle == 0)
        {
            handle = next_hook_handle++;
            hooks[i].handle = handle;
            hooks[i].idHook = idHook;
            hooks[i].proc = lpfn;
            break;
        }
    }
    pthread_mutex_unlock(&lock);
    return handle;
}

BOOL UnhookWindowsHookEx(intptr_t hhk)
{
    BOOL result = 0;

    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HOOKS; i++)
    {
        if (hhk != 0 && hooks[i].handle == hhk)
        {
            hooks[i].handle = 0;
            hooks[i].proc = NULL;
            result = 1;
            break;
        }
    }
    pthread_mutex_unlock(&lock);
    return result;
}

/* StandInKeyEvent goes on to the next hook itself, so there is nothing to call here. */
LRESULT CallNextHookEx(intptr_t hhk, int nCode, WPARAM wParam, LPARAM lParam)
{
    return 0;
}

static int control_down;
static int alt_down;

/*
 * StandIn: delivers a key to the installed WH_KEYBOARD_LL hooks as Windows does: builds a
 * KBDLLHOOKSTRUCT for the virtual-key code vk and calls each hook procedure (the most recently
 * installed first) with HC_ACTION and WM_KEYDOWN (up == 0) or WM_KEYUP (up != 0), or
 * WM_SYSKEYDOWN/WM_SYSKEYUP while Alt is held without Ctrl, as Windows sends them. The call is
 * made on the calling thread. Returns 1 when a hook swallowed the key (returned non-zero), 0 when
 * no hook is installed or every hook passed it on.
 */
int StandInKeyEvent(int vk, int up)
{
    HOOKPROC procs[MAX_HOOKS];
    intptr_t handles[MAX_HOOKS];
    int count = 0;
    KBDLLHOOKSTRUCT info;
    struct timespec now;
    WPARAM message;
    int is_alt;

    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HOOKS; i++)
    {
        if (hooks[i].handle != 0 && hooks[i].idHook == WH_KEYBOARD_LL)
        {
            procs[count] = hooks[i].proc;
            handles[count] = hooks[i].handle;
            count++;
        }
    }
    pthread_mutex_unlock(&lock);

    is_alt = vk == VK_MENU || vk == VK_LMENU || vk == VK_RMENU;
    if (is_alt)
        alt_down = !up;
    if (vk == VK_CONTROL || vk == VK_LCONTROL || vk == VK_RCONTROL)
        control_down = !up;

    clock_gettime(CLOCK_MONOTONIC, &now);
    memset(&info, 0, sizeof info);
    info.vkCode = (uint32_t)vk;
    info.flags = (up ? LLKHF_UP : 0) | (alt_down ? LLKHF_ALTDOWN : 0);
    info.time = (uint32_t)(now.tv_sec * 1000 + now.tv_nsec / 1000000);
    if ((alt_down || is_alt) && !control_down)
        message = up ? WM_SYSKEYUP : WM_SYSKEYDOWN;
    else
        message = up ? WM_KEYUP : WM_KEYDOWN;

    /* Newest first: sort by handle, which grows with each installation. */
    for (int i = 0; i < count; i++)
    {
        for (int j = i + 1; j < count; j++)
        {
            if (handles[j] > handles[i])
            {
                intptr_t handle = handles[i];
                HOOKPROC proc = procs[i];
                handles[i] = handles[j];
                procs[i] = procs[j];
                handles[j] = handle;
                procs[j] = proc;
            }
        }
    }
    for (int i = 0; i < count; i++)
    {
        if (procs[i](HC_ACTION, message, (LPARAM)&info) != 0)
            return 1;
    }
    return 0;
}
