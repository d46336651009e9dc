// Stand-in for the kernel's side (outside code), for the example and the tests: what they call in
// the native stand-in library to make the kernel's objects, read what those were told and read the
// library's counters and its log of DllMain calls.
using System;
using System.Runtime.InteropServices;

internal static unsafe class Kernel
{
    public const int Module = 0, Callback = 1, List = 2, MakeArgs = 3, Assembly = 4, Invoke = 5, Form = 6, Descriptor = 7;
    public const int Live = 0, Allocs = 1, Frees = 2, BadFrees = 3, BstrAllocs = 4, BstrFrees = 5, ComErrors = 6, LastHResult = 7,
        InvalidArg = 8, SiteCreated = 9, SiteDestroyed = 10, LastSite = 11, CExit = 12;

    [DllImport("KeForeNetNative")] public static extern void* kn_new(int kind);
    [DllImport("KeForeNetNative")] public static extern void kn_free(void* p);
    [DllImport("KeForeNetNative", CharSet = CharSet.Unicode)] public static extern void kn_add(void* p, string s);
    [DllImport("KeForeNetNative")] public static extern void kn_add_assembly(void* p, void* assembly);
    [DllImport("KeForeNetNative")] public static extern int kn_count(void* p);
    [DllImport("KeForeNetNative")] public static extern int kn_releases(void* p);
    [DllImport("KeForeNetNative")] public static extern int kn_calls(void* p, int which);
    [DllImport("KeForeNetNative")] public static extern int kn_message(void* p, int i, out int kind, out int line, out int column, out char* module, out char* text);
    [DllImport("KeForeNetNative")] public static extern int stub_count(int which);
    [DllImport("KeForeNetNative")] private static extern IntPtr stub_log();

    /// <summary>
    /// The DllMain calls that the stand-in saw, in order.
    /// </summary>
    public static string Log => Marshal.PtrToStringAnsi(stub_log());
}
