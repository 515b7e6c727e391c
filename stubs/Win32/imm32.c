/*
 * Stands in for Windows' imm32.dll on a machine without Windows (Mono resolves
 * DllImport("imm32.dll") to libimm32.so next to the exe). It exports the entry point that
 * src/Win32.cs imports. There is no IME here: no window has a default IME window.
 *
 * Built by src/MigemizeWindows.csproj: gcc -shared -fPIC -o stubs/Win32/bin/libimm32.so imm32.c
 */
#include <stdint.h>

/* No IME window exists: returns 0 (NULL). */
intptr_t ImmGetDefaultIMEWnd(intptr_t hWnd)
{
    return 0;
}
