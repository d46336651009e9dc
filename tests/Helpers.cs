using System;
using System.Reflection;
using System.Windows.Forms;
using ATL;
using CForeNet;
using fr;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The kernel's part that the tests share: native blocks, strings and runtime objects.
/// </summary>
internal static unsafe class Native
{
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
        Assert.True(Find(constructor, TypeNamed(typeName), ".ctor", Binding()));
        CRuntimeMethodArgsImpl* args = New<CRuntimeMethodArgsImpl>();
        Module1.sc(args, 0);
        CRuntimeObjectImpl* o = NewObject();
        Module1.sa(constructor, null, args, o, &error);
        return o;
    }

    /// <summary>
    /// The kernel's VARIANT of the type vt (VT_I4 3, VT_BSTR 8) as a runtime object.
    /// </summary>
    public static CRuntimeObjectImpl* FromVariant(short vt, IntPtr value)
    {
        byte* variant = stackalloc byte[sizeof(tagVARIANT)];
        Module1.VariantInit((tagVARIANT*)variant);
        *(short*)variant = vt;
        *(IntPtr*)(variant + 8) = value;
        CRuntimeObjectImpl* o = NewObject();
        Module1.rn(null, o, (tagVARIANT*)variant);
        Module1.VariantClear((tagVARIANT*)variant);
        return o;
    }

    public static string Message(CError* error)
    {
        return Module1.pu((_bstr_t*)error);
    }
}
