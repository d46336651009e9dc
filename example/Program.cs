// The host example: does the kernel's part of each job on input that it makes, through
// KeForeNet.dll and the native stand-in library, and prints what comes back.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using a;
using ATL;
using b;
using CForeNet;
using fr;
using frim;
using Microsoft.VisualC.MFC;

internal static unsafe class Program
{
    private const string Forms = ", System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";

    private static void Main()
    {
        Console.WriteLine("== Module start-up and shut-down");
        Console.WriteLine($"loaded: domain started {Module1.cw == 1}, native start-up {Module1.__native_startup_state}");
        Console.WriteLine($"the stand-in saw at load: {Kernel.Log}");
        AppDomain.CurrentDomain.ProcessExit += (s, e) => Console.WriteLine($"the stand-in saw at exit: {Kernel.Log}");
        Strings();
        Compile();
        Runtime();
        Events();
        Controls();
    }

    private static void Strings()
    {
        Console.WriteLine("== Shared strings");
        int live = Kernel.stub_count(Kernel.Live), frees = Kernel.stub_count(Kernel.Frees), bstrFrees = Kernel.stub_count(Kernel.BstrFrees);
        _bstr_t first, copy, empty = default(_bstr_t), emptyCopy, filled;
        fixed (char* s = "Grüße, ядро")
        {
            Module1.nn(&first, s);
        }
        Console.WriteLine($"nn, read back with pw: {Module1.pu(&first)}");
        _bstr_t.CopyConstruct(&copy, &first);
        int block = *(int*)&first;
        Console.WriteLine($"copy shares the block: {*(int*)&copy == block}, count {*(int*)(block + 8)}");
        Module1.np(&first, &first);
        Console.WriteLine($"assigned to itself: {Module1.pu(&first)}");
        Module1.no(&first);
        _bstr_t.Destruct(&copy);
        bstrFrees = Kernel.stub_count(Kernel.BstrFrees) - bstrFrees;
        Console.WriteLine($"both released: block freed {Kernel.stub_count(Kernel.Frees) - frees - bstrFrees}, string freed {bstrFrees}");
        _bstr_t.CopyConstruct(&emptyCopy, &empty);
        Console.WriteLine($"null copied stays null: {*(int*)&emptyCopy == 0}");
        char** slot = Module1.nr(&filled);
        fixed (char* s = "filled by the kernel")
        {
            *slot = Module1.SysAllocString(s);
        }
        Console.WriteLine($"nr slot, read back: {Module1.pu(&filled)}");
        Module1.no(&filled);
        CAtlBasePtr atl = Atl("ATL string"), atlCopy;
        CAtlBasePtr.CopyConstruct(&atlCopy, &atl);
        CAtlBasePtr.Destruct(&atl);
        Console.WriteLine($"ATL string copied, original destroyed, copy reads: {Module1.px(&atlCopy)} ({Module1.yb((am*)&atlCopy)} chars)");
        CAtlBasePtr.Destruct(&atlCopy);
        Console.WriteLine($"stand-in: blocks left live {Kernel.stub_count(Kernel.Live) - live}, bad frees {Kernel.stub_count(Kernel.BadFrees)}");
    }

    private static void Compile()
    {
        Console.WriteLine("== Compile a module");
        void*[] kernel = { Kernel.kn_new(Kernel.Module), Kernel.kn_new(Kernel.Module), Kernel.kn_new(Kernel.Callback), Kernel.kn_new(Kernel.List), Kernel.kn_new(Kernel.MakeArgs) };
        Kernel.kn_add(kernel[4], "System.Xml, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
        Kernel.kn_add(kernel[4], "NoSuch.Assembly");
        IForeNETModule** modules = stackalloc IForeNETModule*[] { (IForeNETModule*)kernel[0], (IForeNETModule*)kernel[1] };
        char** names = stackalloc char*[] { Bstr("Main"), Bstr("Empty") };
        char** texts = stackalloc char*[] { Bstr("Sub Main;\nBegin\nEnd Sub Main;"), Bstr("") };
        bool ok = Module1.qs(modules, names, texts, 2, (IForeCallbackInfo*)kernel[2], (IStringList*)kernel[3], (IForeNETMakeArgs*)kernel[4]);
        for (int i = 0; Kernel.kn_message(kernel[2], i, out int kind, out int line, out int column, out char* module, out char* text) != 0; i++)
        {
            Console.WriteLine($"callback: {(tagForeCompilerMessageType)kind} module '{Module1.pw(module)}' line {line} column {column}: {Module1.pw(text)}");
        }
        for (int i = 0; i < Kernel.kn_count(kernel[3]); i++)
        {
            _bstr_t text;
            Module1.yv((IStringList*)kernel[3], &text, i);
            Console.WriteLine($"message list: {Module1.pu(&text)}");
            _bstr_t.Destruct(&text);
        }
        Console.WriteLine($"compiled without error: {ok}");
        Console.Write("releases (modules, callback, list, make args):");
        foreach (void* p in kernel)
        {
            Console.Write($" {Kernel.kn_releases(p)}");
        }
        Console.WriteLine();
        for (int i = 0; i < 2; i++)
        {
            Module1.SysFreeString(names[i]);
            Module1.SysFreeString(texts[i]);
        }
        foreach (void* p in kernel)
        {
            Kernel.kn_free(p);
        }
    }

    private static void Runtime()
    {
        Console.WriteLine("== Reach .NET objects");
        CError error = default(CError);
        CRuntimeImpl* runtime = New<CRuntimeImpl>();
        Module1.ri(runtime, 1);
        CRuntimeObjectImpl* text = FromVariant(runtime, 8, (IntPtr)Bstr("Hello, kernel"));
        CRuntimeTypeImpl* stringType = New<CRuntimeTypeImpl>();
        Module1.rw(stringType, text);
        Console.WriteLine($"rw: {Module1.xg((aq*)((nint)stringType + 4))}");
        CRuntimeType* comparable = (CRuntimeType*)TypeNamed("System.IComparable"), objectType = (CRuntimeType*)TypeNamed("System.Object");
        Console.WriteLine($"uf IComparable from String: {Module1.uf(comparable, (CRuntimeType*)stringType, &error)}, String from Object: {Module1.uf((CRuntimeType*)stringType, objectType, &error)}");
        CRuntimeObjectImpl* form = Construct(runtime, "System.Windows.Forms.Form" + Forms), button = Construct(runtime, "System.Windows.Forms.Button" + Forms);
        CRuntimeTypeImpl* formType = New<CRuntimeTypeImpl>();
        Module1.rw(formType, form);
        Console.WriteLine($"ug Form: {Module1.ug((CRuntimeType*)formType, &error)}, String: {Module1.ug((CRuntimeType*)stringType, &error)}");
        Console.WriteLine($"vp Button without a window: {Module1.vp((CRuntimeObject*)button, &error)}, the text: {Module1.vp((CRuntimeObject*)text, &error)}");
        CRuntimeMethodBindingImpl* binding = New<CRuntimeMethodBindingImpl>();
        Module1.rq(binding, runtime, 2);
        Module1.rt(binding, (int)(BindingFlags.Public | BindingFlags.Instance));
        CRuntimeTypeImpl* int32 = TypeNamed("System.Int32");
        Module1.tf(binding, 0, int32);
        Module1.tf(binding, 1, int32);
        CRuntimeMethodImpl* method = New<CRuntimeMethodImpl>();
        Console.WriteLine($"rz Substring(Int32, Int32): {Find(method, stringType, "Substring", binding)}, Substrnig: {Find(method, stringType, "Substrnig", binding)}, kept: {Module1.xi((aj*)((nint)method + 4))}");
        CRuntimeMethodArgsImpl* args = New<CRuntimeMethodArgsImpl>();
        Module1.sb(args, method);
        Console.WriteLine($"sb, uw: {Module1.uw((CRuntimeMethodArgs*)args, &error)} arguments");
        CRuntimeObjectImpl* seven = FromVariant(runtime, 3, (IntPtr)7), six = FromVariant(runtime, 3, (IntPtr)6), result = NewObject();
        Module1.uz((CRuntimeMethodArgs*)args, &error, 0, (CRuntimeObject*)seven);
        Module1.uz((CRuntimeMethodArgs*)args, &error, 1, (CRuntimeObject*)six);
        Module1.sa(method, text, args, result, &error);
        byte* variant = stackalloc byte[sizeof(tagVARIANT)];
        Module1.rm(runtime, result, (tagVARIANT*)variant);
        Console.WriteLine($"called, rm: VARIANT type {*(short*)variant} holding \"{Marshal.GetObjectForNativeVariant((IntPtr)variant)}\"");
        Marshal.FreeBSTR(*(IntPtr*)(variant + 8));
        Module1.uz((CRuntimeMethodArgs*)args, &error, 5, (CRuntimeObject*)six);
        Console.WriteLine($"uz argument 5 of 2: CError \"{Module1.pu((_bstr_t*)&error)}\", HRESULT 0x{*(int*)((byte*)&error + 4):X8}");
        Module1.no((_bstr_t*)&error);
    }

    private static void Events()
    {
        Console.WriteLine("== Events");
        CError error = default(CError);
        CRuntimeImpl* runtime = New<CRuntimeImpl>();
        Module1.ri(runtime, 1);
        CRuntimeObjectImpl* button = Construct(runtime, "System.Windows.Forms.Button" + Forms), panel = Construct(runtime, "System.Windows.Forms.Panel" + Forms);
        void* onClick = Kernel.kn_new(Kernel.Invoke), onAdded = Kernel.kn_new(Kernel.Invoke);
        CRuntimeEventHandlerImpl* click = Attach(button, "Click", onClick), added = Attach(panel, "ControlAdded", onAdded);
        Button target = (Button)Module1.xi((aj*)((nint)button + 8));
        target.PerformClick();
        target.PerformClick();
        ((Panel)Module1.xi((aj*)((nint)panel + 8))).Controls.Add(new Label());
        Console.WriteLine($"Click (EventHandler) reached the kernel {Kernel.kn_calls(onClick, 0)} times, ControlAdded (ControlEventHandler) {Kernel.kn_calls(onAdded, 0)} time");
        Module1.vm((CRuntimeEventHandler*)click, &error);
        Module1.vm((CRuntimeEventHandler*)added, &error);
        target.PerformClick();
        Console.WriteLine($"detached with vm, another click: {Kernel.kn_calls(onClick, 0)} times");
        void* callback = Kernel.kn_new(Kernel.Form);
        CRuntimeEventHandlerFormImpl* hook = New<CRuntimeEventHandlerFormImpl>();
        Form form = new Form();
        Module1.sp(hook, form, (CRuntimeEventForm*)callback);
        form.Show();
        Console.WriteLine($"form shown: shown {Kernel.kn_calls(callback, 0)}, destroyed {Kernel.kn_calls(callback, 1)}");
        form.Close();
        Console.WriteLine($"form closed: shown {Kernel.kn_calls(callback, 0)}, destroyed {Kernel.kn_calls(callback, 1)}");
        Module1.sq(hook);
    }

    private static void Controls()
    {
        Console.WriteLine("== WinForms inside the kernel's windows");
        CError error = default(CError);
        Button button = new Button();
        CWinFormsControlSite* site = CWinFormsEventsHelper.CreateSite(button);
        CRuntimeObjectImpl* control = NewObject();
        Console.WriteLine($"rg: {Module1.rg(control, (COleControlSite*)site)}, type {Module1.xi((aj*)((nint)control + 8)).GetType()}");
        Console.WriteLine($"vp before its window: {Module1.vp((CRuntimeObject*)control, &error)}");
        button.CreateControl();
        Console.WriteLine($"window created: site told {Kernel.stub_count(Kernel.SiteCreated)} time (this site: {Kernel.stub_count(Kernel.LastSite) == (int)site}), vp: {Module1.vp((CRuntimeObject*)control, &error)}");
        button.Dispose();
        Console.WriteLine($"window destroyed: site told {Kernel.stub_count(Kernel.SiteDestroyed)} time (this site: {Kernel.stub_count(Kernel.LastSite) == (int)site})");
        CWinFormsEventsHelper.DestroySite(site);
        site = CWinFormsEventsHelper.CreateSite(null);
        Console.WriteLine($"site without a control: rg {Module1.rg(control, (COleControlSite*)site)}, invalid-argument errors {Kernel.stub_count(Kernel.InvalidArg)}");
        CWinFormsEventsHelper.DestroySite(site);
        Form window = new Form { Text = "the kernel's window" };
        window.Show();
        Form owned = new Form();
        owned.Show(new CForeNetWin32Handle(window.Handle));
        Console.WriteLine($"form shown with CForeNetWin32Handle: owner is the kernel's window: {owned.Owner == window}");
        Form dialog = new Form();
        Form dialogOwner = null;
        dialog.Shown += (s, e) =>
        {
            dialogOwner = dialog.Owner;
            dialog.Close();
        };
        dialog.ShowDialog(new CWin32Window((HWND__*)window.Handle));
        Console.WriteLine($"dialog shown with CWin32Window: owner is the kernel's window: {dialogOwner == window}");
        owned.Close();
        window.Close();
    }

    private static T* New<T>() where T : unmanaged
    {
        return Module1.rh((T*)Module1.@new((uint)sizeof(T)));
    }

    private static CRuntimeObjectImpl* NewObject()
    {
        return Module1.re((CRuntimeObjectImpl*)Module1.@new((uint)sizeof(CRuntimeObjectImpl)));
    }

    private static char* Bstr(string s)
    {
        fixed (char* p = s)
        {
            return Module1.SysAllocString(p);
        }
    }

    private static CAtlBasePtr Atl(string s)
    {
        CAtlBasePtr atl;
        fixed (char* p = s)
        {
            Module1.ye(&atl, p);
        }
        return atl;
    }

    /// <summary>
    /// A runtime object holding the kernel's VARIANT of the type vt (VT_I4 3, VT_BSTR 8).
    /// </summary>
    private static CRuntimeObjectImpl* FromVariant(CRuntimeImpl* runtime, short vt, IntPtr value)
    {
        byte* variant = stackalloc byte[sizeof(tagVARIANT)];
        Module1.VariantInit((tagVARIANT*)variant);
        *(short*)variant = vt;
        *(IntPtr*)(variant + 8) = value;
        CRuntimeObjectImpl* o = NewObject();
        Module1.rn(runtime, o, (tagVARIANT*)variant);
        Module1.VariantClear((tagVARIANT*)variant);
        return o;
    }

    private static CRuntimeTypeImpl* TypeNamed(string name)
    {
        CRuntimeTypeImpl* type = New<CRuntimeTypeImpl>();
        CAtlBasePtr atl = Atl(name);
        Module1.rx(type, &atl);
        CAtlBasePtr.Destruct(&atl);
        return type;
    }

    private static bool Find(CRuntimeMethodImpl* method, CRuntimeTypeImpl* type, string name, CRuntimeMethodBindingImpl* binding)
    {
        CAtlBasePtr atl = Atl(name);
        bool found = Module1.rz(method, type, &atl, binding);
        CAtlBasePtr.Destruct(&atl);
        return found;
    }

    /// <summary>
    /// A new object of the type named, made through its public constructor without parameters.
    /// </summary>
    private static CRuntimeObjectImpl* Construct(CRuntimeImpl* runtime, string typeName)
    {
        CError error = default(CError);
        CRuntimeMethodBindingImpl* binding = New<CRuntimeMethodBindingImpl>();
        Module1.rq(binding, runtime, 0);
        Module1.rt(binding, (int)(BindingFlags.Public | BindingFlags.Instance));
        CRuntimeMethodImpl* constructor = New<CRuntimeMethodImpl>();
        Find(constructor, TypeNamed(typeName), ".ctor", binding);
        CRuntimeMethodArgsImpl* args = New<CRuntimeMethodArgsImpl>();
        Module1.sc(args, 0);
        CRuntimeObjectImpl* o = NewObject();
        Module1.sa(constructor, null, args, o, &error);
        return o;
    }

    private static CRuntimeEventHandlerImpl* Attach(CRuntimeObjectImpl* instance, string eventName, void* invoke)
    {
        CRuntimeTypeImpl* type = New<CRuntimeTypeImpl>();
        Module1.rw(type, instance);
        CRuntimeEventImpl* e = New<CRuntimeEventImpl>();
        CAtlBasePtr atl = Atl(eventName);
        Module1.sj(e, type, &atl);
        CAtlBasePtr.Destruct(&atl);
        CRuntimeEventHandlerImpl* handler = New<CRuntimeEventHandlerImpl>();
        Module1.sl(handler, e, instance, (CRuntimeEventInvoke*)invoke);
        return handler;
    }
}
