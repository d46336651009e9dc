// Stand-in for the kernel's side (outside code), for the example and the tests: what they call in
// the native stand-in library to make the kernel's objects, read what those were told and read the
// library's counters and its log of DllMain calls; and the kernel's usual steps through KeForeNet:
// native blocks, strings and runtime objects.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using ATL;
using CForeNet;
using fr;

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

    public const string Forms = ", System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";

    public static T* New<T>() where T : unmanaged
    {
        return Module1.rh((T*)Module1.@new((uint)sizeof(T)));
    }

    public static CRuntimeObjectImpl* NewObject()
    {
        return Module1.re((CRuntimeObjectImpl*)Module1.@new((uint)sizeof(CRuntimeObjectImpl)));
    }

    public static object Target(CRuntimeObjectImpl* o)
    {
        return Module1.xi((b.aj*)((nint)o + 8));
    }

    public static char* Bstr(string s)
    {
        fixed (char* p = s)
        {
            return Module1.SysAllocString(p);
        }
    }

    public static CAtlBasePtr Atl(string s)
    {
        CAtlBasePtr atl;
        fixed (char* p = s)
        {
            Module1.ye(&atl, p);
        }
        return atl;
    }

    public static CRuntimeTypeImpl* TypeNamed(string name)
    {
        CRuntimeTypeImpl* type = New<CRuntimeTypeImpl>();
        CAtlBasePtr atl = Atl(name);
        Module1.rx(type, &atl);
        CAtlBasePtr.Destruct(&atl);
        return type;
    }

    public static CRuntimeTypeImpl* TypeOf(CRuntimeObjectImpl* o)
    {
        CRuntimeTypeImpl* type = New<CRuntimeTypeImpl>();
        Module1.rw(type, o);
        return type;
    }

    public static bool Find(CRuntimeMethodImpl* method, CRuntimeTypeImpl* type, string name, CRuntimeMethodBindingImpl* binding)
    {
        CAtlBasePtr atl = Atl(name);
        bool found = Module1.rz(method, type, &atl, binding);
        CAtlBasePtr.Destruct(&atl);
        return found;
    }

    public static CRuntimeMethodBindingImpl* Binding(params CRuntimeTypeImpl*[] types)
    {
        CRuntimeMethodBindingImpl* binding = New<CRuntimeMethodBindingImpl>();
        Module1.rq(binding, null, types.Length);
        Module1.rt(binding, (int)(BindingFlags.Public | BindingFlags.Instance));
        for (int i = 0; i < types.Length; i++)
        {
            Module1.tf(binding, i, types[i]);
        }
        return binding;
    }

    /// <summary>
    /// A new object of the type named, through its constructor without parameters.
    /// </summary>
    public static CRuntimeObjectImpl* Construct(string typeName)
    {
        CError error = default(CError);
        CRuntimeMethodImpl* constructor = New<CRuntimeMethodImpl>();
        Find(constructor, TypeNamed(typeName), ".ctor", Binding());
        CRuntimeMethodArgsImpl* args = New<CRuntimeMethodArgsImpl>();
        Module1.sc(args, 0);
        CRuntimeObjectImpl* o = NewObject();
        Module1.sa(constructor, null, args, o, &error);
        return o;
    }

    /// <summary>
    /// The kernel's VARIANT of the type vt as a runtime object.
    /// </summary>
    public static CRuntimeObjectImpl* FromVariant(VarEnum vt, IntPtr value)
    {
        byte* variant = stackalloc byte[sizeof(tagVARIANT)];
        Module1.VariantInit((tagVARIANT*)variant);
        *(short*)variant = (short)vt;
        *(IntPtr*)(variant + 8) = value;
        CRuntimeObjectImpl* o = NewObject();
        Module1.rn(null, o, (tagVARIANT*)variant);
        Module1.VariantClear((tagVARIANT*)variant);
        return o;
    }

    public static CRuntimeEventHandlerImpl* Attach(CRuntimeObjectImpl* instance, string eventName, void* invoke)
    {
        CRuntimeEventImpl* e = New<CRuntimeEventImpl>();
        CAtlBasePtr atl = Atl(eventName);
        Module1.sj(e, TypeOf(instance), &atl);
        CAtlBasePtr.Destruct(&atl);
        CRuntimeEventHandlerImpl* handler = New<CRuntimeEventHandlerImpl>();
        Module1.sl(handler, e, instance, (CRuntimeEventInvoke*)invoke);
        return handler;
    }
}
