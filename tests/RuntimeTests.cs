/*
 * Strings and integers enter as VARIANTs through Kernel.FromVariant, types are looked up by name,
 * and methods are found by name and parameter binding. Arguments are then placed into a
 * CRuntimeMethodArgsImpl before sa invokes the method. Results come back out through rm into a
 * VARIANT. Failures are read from the CError's words rather than caught as exceptions.
 */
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
        return Kernel.FromVariant(VarEnum.VT_BSTR, (IntPtr)Kernel.Bstr("Hello, kernel"));
    }

    /// <summary>
    /// Substring(Int32, Int32) of the text, bound, found and given two arguments.
    /// </summary>
    private static CRuntimeMethodArgsImpl* Substring(CRuntimeObjectImpl* text, CRuntimeMethodImpl* method)
    {
        CRuntimeTypeImpl* int32 = Kernel.TypeNamed("System.Int32");
        Assert.True(Kernel.Find(method, Kernel.TypeOf(text), "Substring", Kernel.Binding(int32, int32)));
        CRuntimeMethodArgsImpl* args = Kernel.New<CRuntimeMethodArgsImpl>();
        // The args are tied to the method here, and the callers' uw check of 2 matches the two
        // Int32 parameters of the method.
        Module1.sb(args, method);
        return args;
    }

    [Fact]
    public void KernelTypesBindsAndCallsAMethod()
    {
        CError error = default(CError);
        CRuntimeImpl* runtime = Kernel.New<CRuntimeImpl>();
        Module1.ri(runtime, 1);
        CRuntimeObjectImpl* text = Text(), result = Kernel.NewObject();
        CRuntimeTypeImpl* stringType = Kernel.TypeOf(text);
        Assert.Equal(typeof(string), Module1.xg((b.aq*)((nint)stringType + 4)));
        // These assertions treat uf's first argument as the target type. string fits IComparable,
        // giving true; object does not fit string, giving false.
        Assert.True(Module1.uf((CRuntimeType*)Kernel.TypeNamed("System.IComparable"), (CRuntimeType*)stringType, &error));
        Assert.False(Module1.uf((CRuntimeType*)stringType, (CRuntimeType*)Kernel.TypeNamed("System.Object"), &error));
        CRuntimeObjectImpl* form = Kernel.Construct("System.Windows.Forms.Form" + Kernel.Forms);
        Assert.True(Module1.ug((CRuntimeType*)Kernel.TypeOf(form), &error));
        Assert.False(Module1.ug((CRuntimeType*)stringType, &error));
        Assert.True(Module1.vp((CRuntimeObject*)Kernel.Construct("System.Windows.Forms.Button" + Kernel.Forms), &error));
        Assert.False(Module1.vp((CRuntimeObject*)text, &error));
        CRuntimeMethodImpl* method = Kernel.New<CRuntimeMethodImpl>();
        CRuntimeMethodArgsImpl* args = Substring(text, method);
        Assert.Equal(2, Module1.uw((CRuntimeMethodArgs*)args, &error));
        // Substring(7, 6) on the 13-character "Hello, kernel" starts at the k and takes six
        // characters, so the result should be "kernel".
        Module1.uz((CRuntimeMethodArgs*)args, &error, 0, (CRuntimeObject*)Kernel.FromVariant(VarEnum.VT_I4, (IntPtr)7));
        Module1.uz((CRuntimeMethodArgs*)args, &error, 1, (CRuntimeObject*)Kernel.FromVariant(VarEnum.VT_I4, (IntPtr)6));
        Module1.sa(method, text, args, result, &error);
        byte* variant = stackalloc byte[sizeof(tagVARIANT)];
        // rm writes into a stack VARIANT that the test owns. By the VARIANT layout, vt sits at
        // offset 0 and bstrVal at offset 8, which is why the BSTR is freed from offset 8
        // afterwards.
        Module1.rm(runtime, result, (tagVARIANT*)variant);
        Assert.Equal((short)VarEnum.VT_BSTR, *(short*)variant);
        Assert.Equal("kernel", Marshal.GetObjectForNativeVariant((IntPtr)variant));
        Marshal.FreeBSTR(*(IntPtr*)(variant + 8));
        Assert.Equal(0, *(int*)&error);
    }

    [Fact]
    public void MissingTypeIsAssignableToNothing()
    {
        CError error = default(CError);
        CRuntimeType* missing = (CRuntimeType*)Kernel.TypeNamed("No.Such.Type"), text = (CRuntimeType*)Kernel.TypeOf(Text());
        Assert.False(Module1.uf(missing, text, &error));
        // An unknown type fails uf in both directions and fails ug as well, and none of these
        // calls sets an error.
        Assert.False(Module1.uf(text, missing, &error));
        Assert.False(Module1.ug(missing, &error));
        Assert.Equal(0, *(int*)&error);
    }

    [Fact]
    public void NullRuntimeObjectGivesEmptyVariantAndNullArgument()
    {
        byte* variant = stackalloc byte[sizeof(tagVARIANT)];
        *(short*)variant = (short)VarEnum.VT_BSTR;
        *(IntPtr*)(variant + 8) = (IntPtr)Kernel.Bstr("the kernel's");
        int bstrFrees = Kernel.stub_count(Kernel.BstrFrees);
        // The VARIANT is preloaded with a BSTR. After rm with no runtime and no object, it must
        // read VT_EMPTY, and BstrFrees must rise by one.
        Module1.rm(null, null, (tagVARIANT*)variant);
        Assert.Equal((short)VarEnum.VT_EMPTY, *(short*)variant);
        Assert.Equal(bstrFrees + 1, Kernel.stub_count(Kernel.BstrFrees));
        CRuntimeMethodArgsImpl* args = Kernel.New<CRuntimeMethodArgsImpl>();
        Module1.sc(args, 1);
        Module1.sg(args, 0, Text());
        // Setting slot 0 to null after a value must clear the slot. The word four bytes into args
        // is read as a GCHandle to the CMethodArgs, and GetAt(0) on that object must give null.
        Module1.sg(args, 0, null);
        Assert.Null(((CMethodArgs)GCHandle.FromIntPtr((IntPtr)(*(int*)((nint)args + 4))).Target).GetAt(0));
    }

    [Fact]
    public void ExceptionsReachTheCErrorAndNotTheCaller()
    {
        CError error = default(CError);
        CRuntimeObjectImpl* text = Text(), result = Kernel.NewObject();
        CRuntimeMethodImpl* method = Kernel.New<CRuntimeMethodImpl>();
        CRuntimeMethodArgsImpl* args = Substring(text, method);
        // Index 5 is past the two slots. The call must not throw, and the IndexOutOfRangeException
        // HResult must land in the word four bytes into the CError.
        Module1.uz((CRuntimeMethodArgs*)args, &error, 5, (CRuntimeObject*)text);
        Assert.Equal(new IndexOutOfRangeException().HResult, *(int*)((byte*)&error + 4));
        Module1.sg(args, 0, Kernel.FromVariant(VarEnum.VT_I4, (IntPtr)7));
        // From start 7, a length of 60 runs far past the 13 characters. Substring then fails with
        // ArgumentOutOfRangeException, whose message names length, and the result object keeps no
        // target.
        Module1.sg(args, 1, Kernel.FromVariant(VarEnum.VT_I4, (IntPtr)60));
        int bstrFrees = Kernel.stub_count(Kernel.BstrFrees);
        Module1.sa(method, text, args, result, &error);
        Assert.Equal(bstrFrees + 1, Kernel.stub_count(Kernel.BstrFrees));
        Assert.Contains("length", Module1.pu((_bstr_t*)&error));
        Assert.Equal(new ArgumentOutOfRangeException().HResult, *(int*)((byte*)&error + 4));
        Assert.Null(Kernel.Target(result));
        // The message is read through the CError's leading _bstr_t, which is released here.
        Module1.no((_bstr_t*)&error);
    }

    [Fact]
    public void ConstructorTakesItsArgumentsByParameter()
    {
        CError error = default(CError);
        CRuntimeTypeImpl* int32 = Kernel.TypeNamed("System.Int32");
        CRuntimeMethodImpl* constructor = Kernel.New<CRuntimeMethodImpl>();
        Assert.True(Kernel.Find(constructor, Kernel.TypeNamed("System.Version"), ".ctor", Kernel.Binding(int32, int32)));
        CRuntimeMethodArgsImpl* args = Kernel.New<CRuntimeMethodArgsImpl>();
        Module1.sb(args, constructor);
        Assert.Equal(2, Module1.uw((CRuntimeMethodArgs*)args, &error));
        Module1.sg(args, 0, Kernel.FromVariant(VarEnum.VT_I4, (IntPtr)7));
        Module1.sg(args, 1, Kernel.FromVariant(VarEnum.VT_I4, (IntPtr)6));
        CRuntimeObjectImpl* result = Kernel.NewObject();
        Module1.sa(constructor, null, args, result, &error);
        Assert.Equal(new Version(7, 6), Kernel.Target(result));
    }

    [Fact]
    public void FailedLookupKeepsTheEarlierMethod()
    {
        CRuntimeMethodImpl* method = Kernel.New<CRuntimeMethodImpl>();
        CRuntimeObjectImpl* text = Text();
        Substring(text, method);
        CRuntimeTypeImpl* int32 = Kernel.TypeNamed("System.Int32");
        // A name with no match fails, and so does a three-Int32 binding. xi still reports
        // Substring afterwards, so a failed Find keeps the earlier method.
        Assert.False(Kernel.Find(method, Kernel.TypeOf(text), "Substrnig", Kernel.Binding(int32, int32)));
        Assert.False(Kernel.Find(method, Kernel.TypeOf(text), "Substring", Kernel.Binding(int32, int32, int32)));
        Assert.Equal("Substring", ((System.Reflection.MethodBase)Module1.xi((b.aj*)((nint)method + 4))).Name);
    }
}
