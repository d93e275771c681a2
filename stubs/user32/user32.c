/*
 * Stand-in for the Windows DLL user32, for the two calls the control makes under Mono on Linux.
 * SendMessage hands the list box messages to User32Stub.NativeMethods.SendMessage in
 * user32stub.dll, which lies beside this library; LockWindowUpdate has nothing to lock here.
 * The mono runtime that loads this library supplies the embedding API's symbols.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <string.h>
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>

static MonoMethod *send_message;

int SendMessage(void *hwnd, int msg, int wparam, void *lparam)
{
    if (!send_message) {
        Dl_info info;
        char path[4096];
        dladdr((void *)SendMessage, &info);
        strncpy(path, info.dli_fname, sizeof(path) - 32);
        path[sizeof(path) - 32] = 0;
        strcpy(strrchr(path, '/') ? strrchr(path, '/') + 1 : path, "user32stub.dll");
        MonoAssembly *assembly = mono_domain_assembly_open(mono_domain_get(), path);
        MonoClass *klass = mono_class_from_name(mono_assembly_get_image(assembly), "User32Stub", "NativeMethods");
        send_message = mono_class_get_method_from_name(klass, "SendMessage", 4);
    }
    void *args[] = { &hwnd, &msg, &wparam, &lparam };
    return *(int *)mono_object_unbox(mono_runtime_invoke(send_message, NULL, args, NULL));
}

int LockWindowUpdate(void *hwnd)
{
    return 1;
}
