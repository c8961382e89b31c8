/* Stand-in for Windows' Kernel32 under Mono: the add-in's Dispose and finalizer P/Invoke
   CloseHandle, which hands on to close(2). Built into libKernel32.so beside the add-in's dll. */
#include <stdint.h>
#include <unistd.h>

int CloseHandle(intptr_t handle)
{
    return close((int) handle) == 0;
}
