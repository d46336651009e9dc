// The host example: does the kernel's part in each use of the DLL on input that it makes, through
// KeForeNet.dll and the native stand-in library, and prints what comes back.
using System;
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
    private static void Main()
    {
        Console.WriteLine("== Module start-up and shut-down");
        // ml sets cw to 1 as its last step, so True means the whole start-up ran. ml moves the
        // native state from uninitialized through initializing to initialized only when lv reports
        // a module DLL; otherwise the state stays where it was.
        Console.WriteLine($"loaded: domain started {Module1.cw == 1}, native start-up {Module1.__native_startup_state}");
        Console.WriteLine($"the stand-in saw at load: {Kernel.Log}");
        // The log is printed again when the process exits, so it can be compared with the line
        // above.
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
        // These are baselines. Later lines print differences from them, not totals.
        int live = Kernel.stub_count(Kernel.Live), frees = Kernel.stub_count(Kernel.Frees), bstrFrees = Kernel.stub_count(Kernel.BstrFrees);
        // empty starts as a zero block pointer. The other strings are left for the calls below to
        // fill.
        _bstr_t first, copy, empty = default(_bstr_t), emptyCopy, filled;
        // fixed pins the managed string, so the char pointer stays valid during the call.
        fixed (char* s = "Grüße, ядро")
        {
            Module1.nn(&first, s);
        }
        Console.WriteLine($"nn, read back with pw: {Module1.pu(&first)}");
        _bstr_t.CopyConstruct(&copy, &first);
        // As pu reads it, the first int of a _bstr_t is its block address, and the block's first
        // int is the BSTR.
        int block = *(int*)&first;
        // The copy holds the same block address. The int at offset 8 of that block is printed as
        // its count.
        Console.WriteLine($"copy shares the block: {*(int*)&copy == block}, count {*(int*)(block + 8)}");
        // The same address is passed as both source and target. The read-back shows the text
        // survives.
        Module1.np(&first, &first);
        Console.WriteLine($"assigned to itself: {Module1.pu(&first)}");
        Module1.no(&first);
        _bstr_t.Destruct(&copy);
        bstrFrees = Kernel.stub_count(Kernel.BstrFrees) - bstrFrees;
        // The block frees are total frees minus string frees. For example, if Frees rose by 2 and
        // BstrFrees by 1, the block count printed is 1.
        Console.WriteLine($"both released: block freed {Kernel.stub_count(Kernel.Frees) - frees - bstrFrees}, string freed {bstrFrees}");
        // Copying a zero block pointer should leave the copy's first int zero as well.
        _bstr_t.CopyConstruct(&emptyCopy, &empty);
        Console.WriteLine($"null copied stays null: {*(int*)&emptyCopy == 0}");
        // The returned slot is written directly with a new BSTR, and pu then reads it back through
        // the same _bstr_t.
        char** slot = Module1.nr(&filled);
        fixed (char* s = "filled by the kernel")
        {
            *slot = Module1.SysAllocString(s);
        }
        Console.WriteLine($"nr slot, read back: {Module1.pu(&filled)}");
        Module1.no(&filled);
        CAtlBasePtr atl = Kernel.Atl("ATL string"), atlCopy;
        // The original is destroyed before the copy is read, so the text printed depends only on
        // the copy. px builds it from ya's pointer and yb's length.
        CAtlBasePtr.CopyConstruct(&atlCopy, &atl);
        CAtlBasePtr.Destruct(&atl);
        Console.WriteLine($"ATL string copied, original destroyed, copy reads: {Module1.px(&atlCopy)} ({Module1.yb((am*)&atlCopy)} chars)");
        CAtlBasePtr.Destruct(&atlCopy);
        Console.WriteLine($"stand-in: blocks left live {Kernel.stub_count(Kernel.Live) - live}, bad frees {Kernel.stub_count(Kernel.BadFrees)}");
    }

    private static void Compile()
    {
        Console.WriteLine("== Compile a module");
        // The positions matter: 0 and 1 are modules, 2 the callback, 3 the list and 4 the make
        // args. The casts below use these indexes.
        void*[] kernel = { Kernel.kn_new(Kernel.Module), Kernel.kn_new(Kernel.Module), Kernel.kn_new(Kernel.Callback), Kernel.kn_new(Kernel.List), Kernel.kn_new(Kernel.MakeArgs) };
        Kernel.kn_add(kernel[4], "System.Xml, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
        // No assembly has this name. The loader's Assembly.Load throws an IOException for it,
        // which is caught, so the reference is left unloaded.
        Kernel.kn_add(kernel[4], "NoSuch.Assembly");
        // qs reads the modules as pModules + i. Names and texts below are paired with them by
        // index.
        IForeNETModule** modules = stackalloc IForeNETModule*[] { (IForeNETModule*)kernel[0], (IForeNETModule*)kernel[1] };
        char** names = stackalloc char*[] { Kernel.Bstr("Main"), Kernel.Bstr("Empty") };
        // The second module has empty text.
        char** texts = stackalloc char*[] { Kernel.Bstr("Sub Main;\nBegin\nEnd Sub Main;"), Kernel.Bstr("") };
        // The count 2 matches the three arrays. qs returns Compiler.Compile's result and, in its
        // finally block, disposes every source, reference, visitor and loader. Each of these
        // releases its pointer through abm.
        bool ok = Module1.qs(modules, names, texts, 2, (IForeCallbackInfo*)kernel[2], (IStringList*)kernel[3], (IForeNETMakeArgs*)kernel[4]);
        // Messages are read until kn_message returns 0.
        for (int i = 0; Kernel.kn_message(kernel[2], i, out int kind, out int line, out int column, out char* module, out char* text) != 0; i++)
        {
            Console.WriteLine($"callback: {(tagForeCompilerMessageType)kind} module '{Module1.pw(module)}' line {line} column {column}: {Module1.pw(text)}");
        }
        for (int i = 0; i < Kernel.kn_count(kernel[3]); i++)
        {
            _bstr_t text;
            // Each text is destroyed inside the loop, so no _bstr_t outlives its iteration.
            Module1.yv((IStringList*)kernel[3], &text, i);
            Console.WriteLine($"message list: {Module1.pu(&text)}");
            _bstr_t.Destruct(&text);
        }
        Console.WriteLine($"compiled without error: {ok}");
        Console.Write("releases (modules, callback, list, make args):");
        // The release counts show how many times the disposals inside qs released each pointer.
        foreach (void* p in kernel)
        {
            Console.Write($" {Kernel.kn_releases(p)}");
        }
        Console.WriteLine();
        // qs keeps only managed strings made by pw, so the BSTRs can be freed once it returns.
        for (int i = 0; i < 2; i++)
        {
            Module1.SysFreeString(names[i]);
            Module1.SysFreeString(texts[i]);
        }
        // These are freed only after their release counts were printed.
        foreach (void* p in kernel)
        {
            Kernel.kn_free(p);
        }
    }

    private static void Runtime()
    {
        Console.WriteLine("== Reach .NET objects");
        CError error = default(CError);
        CRuntimeImpl* runtime = Kernel.New<CRuntimeImpl>();
        Module1.ri(runtime, 1);
        CRuntimeObjectImpl* text = Kernel.FromVariant(VarEnum.VT_BSTR, (IntPtr)Kernel.Bstr("Hello, kernel"));
        CRuntimeTypeImpl* stringType = Kernel.New<CRuntimeTypeImpl>();
        Module1.rw(stringType, text);
        // As rh notes, runtime objects other than CRuntimeObjectImpl keep their .NET handle at
        // offset 4. CRuntimeObjectImpl keeps it at offset 8, as re and rf use.
        Console.WriteLine($"rw: {Module1.xg((aq*)((nint)stringType + 4))}");
        CRuntimeType* comparable = (CRuntimeType*)Kernel.TypeNamed("System.IComparable"), objectType = (CRuntimeType*)Kernel.TypeNamed("System.Object");
        Console.WriteLine($"uf IComparable from String: {Module1.uf(comparable, (CRuntimeType*)stringType, &error)}, String from Object: {Module1.uf((CRuntimeType*)stringType, objectType, &error)}");
        // Kernel.Forms makes the names assembly-qualified, as rx requires for types outside
        // mscorlib.
        CRuntimeObjectImpl* form = Kernel.Construct("System.Windows.Forms.Form" + Kernel.Forms), button = Kernel.Construct("System.Windows.Forms.Button" + Kernel.Forms);
        CRuntimeTypeImpl* formType = Kernel.New<CRuntimeTypeImpl>();
        Module1.rw(formType, form);
        Console.WriteLine($"ug Form: {Module1.ug((CRuntimeType*)formType, &error)}, String: {Module1.ug((CRuntimeType*)stringType, &error)}");
        Console.WriteLine($"vp Button without a window: {Module1.vp((CRuntimeObject*)button, &error)}, the text: {Module1.vp((CRuntimeObject*)text, &error)}");
        CRuntimeTypeImpl* int32 = Kernel.TypeNamed("System.Int32");
        // ry passes these two Int32 types to GetMethod as the exact parameter list.
        CRuntimeMethodBindingImpl* binding = Kernel.Binding(int32, int32);
        CRuntimeMethodImpl* method = Kernel.New<CRuntimeMethodImpl>();
        // GetMethod returns null for a name the type lacks.
        Console.WriteLine($"rz Substring(Int32, Int32): {Kernel.Find(method, stringType, "Substring", binding)}, Substrnig: {Kernel.Find(method, stringType, "Substrnig", binding)}, kept: {Module1.xi((aj*)((nint)method + 4))}");
        CRuntimeMethodArgsImpl* args = Kernel.New<CRuntimeMethodArgsImpl>();
        Module1.sb(args, method);
        Console.WriteLine($"sb, uw: {Module1.uw((CRuntimeMethodArgs*)args, &error)} arguments");
        // Worked example: "Hello, kernel".Substring(7, 6) starts at 'k' (index 7) and takes 6
        // chars, giving "kernel".
        CRuntimeObjectImpl* seven = Kernel.FromVariant(VarEnum.VT_I4, (IntPtr)7), six = Kernel.FromVariant(VarEnum.VT_I4, (IntPtr)6), result = Kernel.NewObject();
        Module1.uz((CRuntimeMethodArgs*)args, &error, 0, (CRuntimeObject*)seven);
        Module1.uz((CRuntimeMethodArgs*)args, &error, 1, (CRuntimeObject*)six);
        // sa reads the argument values from the args handle, invokes the method on the text's .NET
        // value and stores the return value through result's handle at offset 8.
        Module1.sa(method, text, args, result, &error);
        // The buffer is sized to a tagVARIANT, whose first short is the variant type.
        byte* variant = stackalloc byte[sizeof(tagVARIANT)];
        Module1.rm(runtime, result, (tagVARIANT*)variant);
        Console.WriteLine($"called, rm: VARIANT type {*(short*)variant} holding \"{Marshal.GetObjectForNativeVariant((IntPtr)variant)}\"");
        // The BSTR sits at offset 8 of the VARIANT. GetObjectForNativeVariant made a managed copy
        // of it, so the native string is freed here.
        Marshal.FreeBSTR(*(IntPtr*)(variant + 8));
        // Index 5 is out of range for two arguments. The failure lands in error, where qb puts the
        // message at 0 and the HRESULT at 4.
        Module1.uz((CRuntimeMethodArgs*)args, &error, 5, (CRuntimeObject*)six);
        Console.WriteLine($"uz argument 5 of 2: CError \"{Module1.pu((_bstr_t*)&error)}\", HRESULT 0x{*(int*)((byte*)&error + 4):X8}");
        // This releases the message that qb stored in error.
        Module1.no((_bstr_t*)&error);
        int live = Kernel.stub_count(Kernel.Live);
        // Objects free their handle at offset 8 with rf. The others below free theirs at offset 4
        // with rj. In both cases the handle is freed before the memory is deleted.
        foreach (CRuntimeObjectImpl* o in new[] { (IntPtr)text, (IntPtr)seven, (IntPtr)six, (IntPtr)result })
        {
            Module1.rf(o);
            Module1.delete(o);
        }
        Module1.rj(args);
        Module1.delete(args);
        Module1.rj(method);
        Module1.delete(method);
        Module1.rj(binding);
        Module1.delete(binding);
        Module1.rj(runtime);
        Module1.delete(runtime);
        Console.WriteLine($"released: blocks freed {live - Kernel.stub_count(Kernel.Live)}");
    }

    private static void Events()
    {
        Console.WriteLine("== Events");
        CError error = default(CError);
        CRuntimeImpl* runtime = Kernel.New<CRuntimeImpl>();
        Module1.ri(runtime, 1);
        CRuntimeObjectImpl* button = Kernel.Construct("System.Windows.Forms.Button" + Kernel.Forms), panel = Kernel.Construct("System.Windows.Forms.Panel" + Kernel.Forms);
        void* onClick = Kernel.kn_new(Kernel.Invoke), onAdded = Kernel.kn_new(Kernel.Invoke);
        // Each event call goes through CEventHandler.EventHandler to abr with the attached
        // callback.
        CRuntimeEventHandlerImpl* click = Kernel.Attach(button, "Click", onClick), added = Kernel.Attach(panel, "ControlAdded", onAdded);
        Button target = (Button)Kernel.Target(button);
        target.PerformClick();
        target.PerformClick();
        ((Panel)Kernel.Target(panel)).Controls.Add(new Label());
        Console.WriteLine($"Click (EventHandler) reached the kernel {Kernel.kn_calls(onClick, 0)} times, ControlAdded (ControlEventHandler) {Kernel.kn_calls(onAdded, 0)} time");
        Module1.vm((CRuntimeEventHandler*)click, &error);
        Module1.vm((CRuntimeEventHandler*)added, &error);
        // After vm, this click should leave the Click count unchanged.
        target.PerformClick();
        Console.WriteLine($"detached with vm, another click: {Kernel.kn_calls(onClick, 0)} times");
        void* callback = Kernel.kn_new(Kernel.Form);
        CRuntimeEventHandlerFormImpl* hook = Kernel.New<CRuntimeEventHandlerFormImpl>();
        Form form = new Form();
        Module1.sp(hook, form, (CRuntimeEventForm*)callback);
        form.Show();
        Console.WriteLine($"form shown: shown {Kernel.kn_calls(callback, 0)}, destroyed {Kernel.kn_calls(callback, 1)}");
        form.Close();
        Console.WriteLine($"form closed: shown {Kernel.kn_calls(callback, 0)}, destroyed {Kernel.kn_calls(callback, 1)}");
        // sq disposes the handler first, clearing m_Invoke, and then frees its handle with rj.
        Module1.sq(hook);
    }

    private static void Controls()
    {
        Console.WriteLine("== WinForms inside the kernel's windows");
        CError error = default(CError);
        Button button = new Button();
        CWinFormsControlSite* site = CWinFormsEventsHelper.CreateSite(button);
        CRuntimeObjectImpl* control = Kernel.NewObject();
        // rg binds the empty runtime object to the site's control.
        Console.WriteLine($"rg: {Module1.rg(control, (COleControlSite*)site)}, type {Kernel.Target(control).GetType()}");
        Console.WriteLine($"vp before its window: {Module1.vp((CRuntimeObject*)control, &error)}");
        button.CreateControl();
        Console.WriteLine($"window created: site told {Kernel.stub_count(Kernel.SiteCreated)} time (this site: {Kernel.stub_count(Kernel.LastSite) == (int)site}), vp: {Module1.vp((CRuntimeObject*)control, &error)}");
        button.Dispose();
        Console.WriteLine($"window destroyed: site told {Kernel.stub_count(Kernel.SiteDestroyed)} time (this site: {Kernel.stub_count(Kernel.LastSite) == (int)site})");
        CWinFormsEventsHelper.DestroySite(site);
        // A site without a control tests rg's failure path.
        site = CWinFormsEventsHelper.CreateSite(null);
        Console.WriteLine($"site without a control: rg {Module1.rg(control, (COleControlSite*)site)}, invalid-argument errors {Kernel.stub_count(Kernel.InvalidArg)}");
        CWinFormsEventsHelper.DestroySite(site);
        Form window = new Form { Text = "the kernel's window" };
        window.Show();
        Form owned = new Form();
        // Form.Show with an IWin32Window sets Owner when the handle belongs to a Form in this
        // process.
        owned.Show(new CForeNetWin32Handle(window.Handle));
        Console.WriteLine($"form shown with CForeNetWin32Handle: owner is the kernel's window: {owned.Owner == window}");
        Form dialog = new Form();
        Form dialogOwner = null;
        // ShowDialog blocks until the dialog closes, so the owner is captured and the dialog
        // closed from inside its own Shown handler.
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
}
