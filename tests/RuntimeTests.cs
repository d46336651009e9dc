using System;
using System.Runtime.InteropServices;
using CForeNet;
using fr;
using frim;
using Xunit;

public unsafe class RuntimeTests
{
    private static CRuntimeObjectImpl* Text()
    {
        return Native.FromVariant(8, (IntPtr)Native.Bstr("Hello, kernel"));
    }

    /// <summary>
    /// Substring(Int32, Int32) of the text, bound, found and given two arguments.
    /// </summary>
    private static CRuntimeMethodArgsImpl* Substring(CRuntimeObjectImpl* text, CRuntimeMethodImpl* method)
    {
        CRuntimeTypeImpl* int32 = Native.TypeNamed("System.Int32");
        Assert.True(Native.Find(method, Native.TypeOf(text), "Substring", Native.Binding(int32, int32)));
        CRuntimeMethodArgsImpl* args = Native.New<CRuntimeMethodArgsImpl>();
        Module1.sb(args, method);
        return args;
    }

    [Fact]
    public void KernelTypesBindsAndCallsAMethod()
    {
        CError error = default(CError);
        CRuntimeImpl* runtime = Native.New<CRuntimeImpl>();
        Module1.ri(runtime, 1);
        CRuntimeObjectImpl* text = Text(), result = Native.NewObject();
        CRuntimeTypeImpl* stringType = Native.TypeOf(text);
        Assert.Equal(typeof(string), Module1.xg((b.aq*)((nint)stringType + 4)));
        Assert.True(Module1.uf((CRuntimeType*)Native.TypeNamed("System.IComparable"), (CRuntimeType*)stringType, &error));
        Assert.False(Module1.uf((CRuntimeType*)stringType, (CRuntimeType*)Native.TypeNamed("System.Object"), &error));
        CRuntimeObjectImpl* form = Native.Construct("System.Windows.Forms.Form" + Native.Forms);
        Assert.True(Module1.ug((CRuntimeType*)Native.TypeOf(form), &error));
        Assert.False(Module1.ug((CRuntimeType*)stringType, &error));
        Assert.True(Module1.vp((CRuntimeObject*)Native.Construct("System.Windows.Forms.Button" + Native.Forms), &error));
        Assert.False(Module1.vp((CRuntimeObject*)text, &error));
        CRuntimeMethodImpl* method = Native.New<CRuntimeMethodImpl>();
        CRuntimeMethodArgsImpl* args = Substring(text, method);
        Assert.Equal(2, Module1.uw((CRuntimeMethodArgs*)args, &error));
        Module1.uz((CRuntimeMethodArgs*)args, &error, 0, (CRuntimeObject*)Native.FromVariant(3, (IntPtr)7));
        Module1.uz((CRuntimeMethodArgs*)args, &error, 1, (CRuntimeObject*)Native.FromVariant(3, (IntPtr)6));
        Module1.sa(method, text, args, result, &error);
        byte* variant = stackalloc byte[sizeof(tagVARIANT)];
        Module1.rm(runtime, result, (tagVARIANT*)variant);
        Assert.Equal(8, *(short*)variant);
        Assert.Equal("kernel", Marshal.GetObjectForNativeVariant((IntPtr)variant));
        Marshal.FreeBSTR(*(IntPtr*)(variant + 8));
        Assert.Equal(0, *(int*)&error);
    }

    [Fact]
    public void MissingTypeIsAssignableToNothing()
    {
        CError error = default(CError);
        CRuntimeType* missing = (CRuntimeType*)Native.TypeNamed("No.Such.Type"), text = (CRuntimeType*)Native.TypeOf(Text());
        Assert.False(Module1.uf(missing, text, &error));
        Assert.False(Module1.uf(text, missing, &error));
        Assert.False(Module1.ug(missing, &error));
        Assert.Equal(0, *(int*)&error);
    }

    [Fact]
    public void NullRuntimeObjectGivesEmptyVariantAndNullArgument()
    {
        byte* variant = stackalloc byte[sizeof(tagVARIANT)];
        *(short*)variant = 8;
        *(IntPtr*)(variant + 8) = (IntPtr)Native.Bstr("the kernel's");
        int bstrFrees = Kernel.stub_count(Kernel.BstrFrees);
        Module1.rm(null, null, (tagVARIANT*)variant);
        Assert.Equal(0, *(short*)variant);
        Assert.Equal(bstrFrees + 1, Kernel.stub_count(Kernel.BstrFrees));
        CRuntimeMethodArgsImpl* args = Native.New<CRuntimeMethodArgsImpl>();
        Module1.sc(args, 1);
        Module1.sg(args, 0, Text());
        Module1.sg(args, 0, null);
        Assert.Null(((CMethodArgs)GCHandle.FromIntPtr((IntPtr)(*(int*)((nint)args + 4))).Target).GetAt(0));
    }

    [Fact]
    public void ExceptionsReachTheCErrorAndNotTheCaller()
    {
        CError error = default(CError);
        CRuntimeObjectImpl* text = Text(), result = Native.NewObject();
        CRuntimeMethodImpl* method = Native.New<CRuntimeMethodImpl>();
        CRuntimeMethodArgsImpl* args = Substring(text, method);
        Module1.uz((CRuntimeMethodArgs*)args, &error, 5, (CRuntimeObject*)text);
        Assert.Equal(new IndexOutOfRangeException().HResult, *(int*)((byte*)&error + 4));
        Module1.sg(args, 0, Native.FromVariant(3, (IntPtr)7));
        Module1.sg(args, 1, Native.FromVariant(3, (IntPtr)60));
        int bstrFrees = Kernel.stub_count(Kernel.BstrFrees);
        Module1.sa(method, text, args, result, &error);
        Assert.Equal(bstrFrees + 1, Kernel.stub_count(Kernel.BstrFrees));
        Assert.Contains("length", Native.Message(&error));
        Assert.Equal(new ArgumentOutOfRangeException().HResult, *(int*)((byte*)&error + 4));
        Assert.Null(Native.Target(result));
        Module1.no((_bstr_t*)&error);
    }

    [Fact]
    public void FailedLookupKeepsTheEarlierMethod()
    {
        CRuntimeMethodImpl* method = Native.New<CRuntimeMethodImpl>();
        CRuntimeObjectImpl* text = Text();
        Substring(text, method);
        CRuntimeTypeImpl* int32 = Native.TypeNamed("System.Int32");
        Assert.False(Native.Find(method, Native.TypeOf(text), "Substrnig", Native.Binding(int32, int32)));
        Assert.False(Native.Find(method, Native.TypeOf(text), "Substring", Native.Binding(int32, int32, int32)));
        Assert.Equal("Substring", ((System.Reflection.MethodBase)Module1.xi((b.aj*)((nint)method + 4))).Name);
    }
}
