/*
 * Checks what reaches kernel objects made with Kernel.kn_new when they are handed to Module1.qs
 * and to the wrapper classes around the kernel's pointers. It covers which messages arrive and in
 * what order, how references load, and whether each pointer handed over is released exactly once.
 * Each test builds its kernel objects and casts them to the native interface types. It then calls
 * in and reads back through kn_message, kn_count and kn_releases before freeing the objects with
 * kn_free.
 */
using System.Collections.Generic;
using System.Reflection;
using Prognoz.Fore;
using Xunit;

public unsafe class CompileTests
{
    /// <summary>
    /// A full assembly display name that the loader is expected to resolve, set against
    /// "NoSuch.Assembly", which is expected not to load.
    /// </summary>
    private const string Xml = "System.Xml, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";

    /// <summary>
    /// Reads messages by index until kn_message returns 0 and formats each as kind, module,
    /// line:column and text. The kind is cast to tagForeCompilerMessageType so its name prints. A
    /// message with a null module prints nothing there, which leaves two spaces in the expected
    /// error line.
    /// </summary>
    private static List<string> Messages(void* callback)
    {
        List<string> messages = new List<string>();
        for (int i = 0; Kernel.kn_message(callback, i, out int kind, out int line, out int column, out char* module, out char* text) != 0; i++)
        {
            messages.Add($"{(tagForeCompilerMessageType)kind} {Module1.pw(module)} {line}:{column} {Module1.pw(text)}");
        }
        return messages;
    }

    [Fact]
    public void StartCompilesModulesAndReportsEachMessage()
    {
        // Two modules share one callback, list, make-args object and kernel assembly. args holds
        // two references by name plus one kernel assembly, and the only failure expected is the
        // name that does not exist.
        void* main = Kernel.kn_new(Kernel.Module), empty = Kernel.kn_new(Kernel.Module), callback = Kernel.kn_new(Kernel.Callback);
        void* list = Kernel.kn_new(Kernel.List), args = Kernel.kn_new(Kernel.MakeArgs), assembly = Kernel.kn_new(Kernel.Assembly);
        Kernel.kn_add(args, Xml);
        Kernel.kn_add(args, "NoSuch.Assembly");
        Kernel.kn_add(assembly, "KeForeNet");
        Kernel.kn_add_assembly(args, assembly);
        IForeNETModule** modules = stackalloc IForeNETModule*[] { (IForeNETModule*)main, (IForeNETModule*)empty };
        char** names = stackalloc char*[] { Kernel.Bstr("Main"), Kernel.Bstr("Empty") };
        // "Main" has two line breaks, so the reader counts 3 lines and the info message carries 3
        // as its line. "Empty" counts 0 lines, which adds a warning ahead of its info message.
        char** texts = stackalloc char*[] { Kernel.Bstr("Sub Main;\nBegin\nEnd Sub Main;"), Kernel.Bstr("") };

        bool ok = Module1.qs(modules, names, texts, 2, (IForeCallbackInfo*)callback, (IStringList*)list, (IForeNETMakeArgs*)args);

        // The result is false because one reference fails to load; the modules themselves give
        // only information and a warning.
        Assert.False(ok);
        Assert.Equal(new[]
        {
            "FORE_COMPILER_MESSAGE_INFORMATION Main 3:0 Lines: 3",
            "FORE_COMPILER_MESSAGE_WARNING Empty 0:0 The module is empty.",
            "FORE_COMPILER_MESSAGE_INFORMATION Empty 0:0 Lines: 0",
            "FORE_COMPILER_MESSAGE_ERROR  0:0 The reference does not load: NoSuch.Assembly",
        }, Messages(callback));
        // The list gets one entry per message, 4 in all. Entry 1 is expected to hold the warning's
        // text alone, without kind, module or position.
        Assert.Equal(4, Kernel.kn_count(list));
        _bstr_t text;
        Module1.yv((IStringList*)list, &text, 1);
        Assert.Equal("The module is empty.", Module1.pu(&text));
        _bstr_t.Destruct(&text);
        // Each of the six kernel objects must show exactly one release. The check after the loop
        // expects both slots of the caller's module array to have been cleared.
        foreach (void* p in new[] { (System.IntPtr)main, (System.IntPtr)empty, (System.IntPtr)callback, (System.IntPtr)list, (System.IntPtr)args, (System.IntPtr)assembly })
        {
            Assert.Equal(1, Kernel.kn_releases((void*)p));
        }
        Assert.True(modules[0] == null && modules[1] == null);
        Kernel.kn_free(main);
        Kernel.kn_free(empty);
        Kernel.kn_free(callback);
        Kernel.kn_free(list);
        Kernel.kn_free(args);
    }

    [Fact]
    public void ReferencesLoadByTheirNameOrNotAtAll()
    {
        IForeNETMakeArgs* args = null;
        IAssemblyLoader loader = new CForeNETReferenceLoader(&args);
        CForeNetAssemblyReference system = new CForeNetAssemblyReference(Xml), missing = new CForeNetAssemblyReference("NoSuch.Assembly");
        void* kernelAssembly = Kernel.kn_new(Kernel.Assembly);
        Kernel.kn_add(kernelAssembly, "KeForeNet");
        IForeNETAssembly* assembly = (IForeNETAssembly*)kernelAssembly;
        CForeNetAssemblyReference kernel = new CForeNetAssemblyReference(&assembly);
        // A reference built from a name loads by that name. One built from a kernel assembly is
        // expected to resolve to this DLL's own assembly, set m_bLoaded and print the name given
        // through kn_add.
        Assert.Equal("System.Xml", loader.Load(system).GetName().Name);
        Assert.Same(typeof(Module1).Assembly, loader.Load(kernel));
        Assert.True(kernel.m_bLoaded);
        Assert.Equal("KeForeNet", kernel.ToString());
        // A name that does not load gives null and leaves m_bLoaded false.
        Assert.Null(loader.Load(missing));
        Assert.False(missing.m_bLoaded);
        Assert.Null(loader.Load(new CForeNetAssemblyReference("")));
        kernel.Dispose();
        Kernel.kn_free(kernelAssembly);
    }

    [Fact]
    public void EachPointerIsReleasedExactlyOnce()
    {
        // Each wrapper takes the address of its pointer and is expected to null it, which the
        // assert below checks, so the wrapper alone then holds the reference.
        void* module = Kernel.kn_new(Kernel.Module), callback = Kernel.kn_new(Kernel.Callback), list = Kernel.kn_new(Kernel.List);
        void* args = Kernel.kn_new(Kernel.MakeArgs), assembly = Kernel.kn_new(Kernel.Assembly);
        IForeNETModule* pModule = (IForeNETModule*)module;
        IForeCallbackInfo* pCallback = (IForeCallbackInfo*)callback;
        IStringList* pList = (IStringList*)list;
        IForeNETMakeArgs* pArgs = (IForeNETMakeArgs*)args;
        IForeNETAssembly* pAssembly = (IForeNETAssembly*)assembly;
        CForeNETCodeSource source = new CForeNETCodeSource(&pModule, "Main", null);
        CForeNETMessageVisitor visitor = new CForeNETMessageVisitor(&pCallback, &pList);
        CForeNETReferenceLoader loader = new CForeNETReferenceLoader(&pArgs);
        CForeNetAssemblyReference reference = new CForeNetAssemblyReference(&pAssembly);
        Assert.True(pModule == null && pCallback == null && pList == null && pArgs == null && pAssembly == null);
        // Disposing every wrapper twice must still leave a release count of 1 per object, so a
        // second Dispose must not release again.
        for (int i = 0; i < 2; i++)
        {
            source.Dispose();
            visitor.Dispose();
            loader.Dispose();
            reference.Dispose();
        }
        foreach (System.IntPtr p in new[] { (System.IntPtr)module, (System.IntPtr)callback, (System.IntPtr)list, (System.IntPtr)args, (System.IntPtr)assembly })
        {
            Assert.Equal(1, Kernel.kn_releases((void*)p));
            Kernel.kn_free((void*)p);
        }
    }
}
