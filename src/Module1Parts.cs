using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using a;
using b;
using CForeNet;
using fr;
using frim;
using Prognoz.Fore;
using w = ATL.CAtlBasePtr;

namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// net48 lacks this attribute; the compiler finds it by name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
	internal sealed class ModuleInitializerAttribute : Attribute
	{
	}
}

internal partial class Module1
{
	[FixedAddressValueType]
	internal static bool de;

	[FixedAddressValueType]
	internal static bool dg;

	[FixedAddressValueType]
	internal static int dh;

	[FixedAddressValueType]
	internal static PostDllMain dj;

	[FixedAddressValueType]
	internal static bool dk;

	[FixedAddressValueType]
	internal static uint dp;

	[FixedAddressValueType]
	internal static unsafe void* dq;

	[FixedAddressValueType]
	internal static unsafe void* dr;

	internal static uint __native_dllmain_reason = uint.MaxValue;

	internal static uint __native_vcclrit_reason = uint.MaxValue;

	internal static __enative_startup_state __native_startup_state;

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int xr(an* p0, IUnknown* p1);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe uint abm(IUnknown* p0);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int abn(IForeNETMakeArgs* p0);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe _bstr_t* abo(IForeNETMakeArgs* p0, _bstr_t* p1, int p2);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int abp(IForeNETMakeArgs* p0);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe IForeNETAssembly* abq(IForeNETMakeArgs* p0, int p1);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int abr(CRuntimeEventInvoke* p0);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int abt(CRuntimeEventForm* p0);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int abu(CRuntimeEventForm* p0);

	/// <summary>
	/// Attaches the module's PostDllMain (ll) and registers lo for the matching detach at exit.
	/// </summary>
	internal static unsafe void ln()
	{
		fixed (PostDllMain* o = &Module1.dj)
		{
			Module1.ll(o);
		}
		Module1._atexit_m(&Module1.lo);
	}

	internal static unsafe void lo()
	{
		fixed (PostDllMain* o = &Module1.dj)
		{
			Module1.lm(o);
		}
	}

	/// <summary>
	/// True in the process's default domain, where the per-process start-up runs.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool lu()
	{
		return AppDomain.CurrentDomain.IsDefaultAppDomain();
	}

	/// <summary>
	/// True when the native start-up belongs to this module: a module DLL, as ll tests.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool lv()
	{
		return Module1.AfxIsModuleDll() != 0;
	}

	/// <summary>
	/// de records that the per-process start-up ran in the default domain.
	/// </summary>
	internal static void lx()
	{
		Module1.de = Module1.lu();
	}

	/// <summary>
	/// The start-up steps in order, each after setting the message that reports its failure. The
	/// native step runs once per process; a start-up already in progress is a failure. cw marks
	/// the domain as started, for mp.
	/// </summary>
	internal static unsafe void ml(LanguageSupport* o)
	{
		Module1.ly();
		Module1.lz();
		Module1.ma();
		Module1.mb();
		Module1.mc();
		Module1.md();
		Module1.me();
		Module1.cp = Progress.State.Started;
		Module1.mw((c*)o, "The C++ module failed to load during exit list initialization.\n");
		Module1._initatexit_m();
		Module1._initatexit_app_domain();
		Module1.cp = Progress.State.Finished;
		Module1.cu = Progress.State.Started;
		Module1.mw((c*)o, "The C++ module failed to load during native initialization.\n");
		bool flag = Module1.__native_startup_state == __enative_startup_state.__initializing;
		if (flag)
		{
			throw new InvalidOperationException("The native start-up is already in progress.");
		}
		bool flag2 = Module1.__native_startup_state == __enative_startup_state.__uninitialized && Module1.lv();
		if (flag2)
		{
			Module1.__native_startup_state = __enative_startup_state.__initializing;
			Module1.lq();
			Module1.ln();
			Module1.__native_startup_state = __enative_startup_state.__initialized;
			Module1.dk = true;
		}
		Module1.dg = true;
		Module1.cu = Progress.State.Finished;
		Module1.cz = Progress.State.Started;
		Module1.mg(o);
		Module1.cz = Progress.State.Finished;
		Module1.dc = Progress.State.Started;
		Module1.mk(o);
		Module1.dc = Progress.State.Finished;
		Module1.cw = 1;
	}

	/// <summary>
	/// Runs when KeForeNet.dll loads.
	/// </summary>
	[ModuleInitializer]
	internal static unsafe void mj()
	{
		LanguageSupport languageSupport;
		Module1.ms(&languageSupport);
		try
		{
			Module1.mr(&languageSupport);
		}
		finally
		{
			Module1.mt(&languageSupport);
		}
	}

	/// <summary>
	/// Runs an exit list newest first and frees it. The list is cleared before it runs, so it runs
	/// once, and its hold on the lock (nh) ends with it. Its slots are read as void**: Mono cannot
	/// take the size of a function pointer type.
	/// </summary>
	internal static unsafe void mi(ref void* begin, ref void* end)
	{
		bool flag = begin != null;
		if (flag)
		{
			void** ptr = (void**)Module1._decode_pointer(begin);
			void** ptr2 = (void**)Module1._decode_pointer(end);
			begin = null;
			end = null;
			while (ptr2 > ptr)
			{
				ptr2--;
				((delegate*<void>)(*ptr2))();
			}
			Marshal.FreeHGlobal((IntPtr)ptr);
			Module1.ni();
		}
	}

	internal static unsafe void mo()
	{
		Module1.mn(null);
	}

	[DebuggerStepThrough]
	internal static unsafe void na(object value)
	{
		Module1.ds = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	[DebuggerStepThrough]
	internal static object nb()
	{
		ValueType value = Module1.mz();
		return value != null ? ((GCHandle)value).Target : null;
	}

	[DebuggerStepThrough]
	internal static unsafe void nc()
	{
		ValueType value = Module1.mz();
		if (value != null)
		{
			((GCHandle)value).Free();
			Module1.ds = null;
		}
	}

	/// <summary>
	/// Adds func to the process exit list (dq to dr, dp slots of 4 bytes). 0 when the list is full or
	/// not set up.
	/// </summary>
	internal static unsafe int _atexit_m(delegate*<void> func)
	{
		int result = 0;
		bool flag = Module1.nf();
		try
		{
			bool flag2 = Module1.dq != null;
			if (flag2)
			{
				void** ptr = (void**)Module1._decode_pointer(Module1.dq);
				void** ptr2 = (void**)Module1._decode_pointer(Module1.dr);
				bool flag3 = (byte*)(ptr2 + 1) <= (byte*)ptr + Module1.dp * 4U;
				if (flag3)
				{
					*ptr2 = func;
					Module1.dr = Module1._encode_pointer(ptr2 + 1);
					result = 1;
				}
			}
		}
		finally
		{
			if (flag)
			{
				Module1.ng();
			}
		}
		return result;
	}

	internal static unsafe void _app_exit_callback()
	{
		Module1.mi(ref Module1.__onexitbegin_app_domain, ref Module1.__onexitend_app_domain);
	}

	internal static unsafe void _exit_callback()
	{
		Module1.mi(ref Module1.dq, ref Module1.dr);
	}

	/// <summary>
	/// The text of a _bstr_t, read from the BSTR at 0 in its block. A null block gives null.
	/// </summary>
	internal static unsafe string pu(_bstr_t* o)
	{
		uint num = (uint)(*(int*)o);
		return num != 0U ? Module1.pw((char*)(*(int*)num)) : null;
	}

	internal static unsafe string px(w* o)
	{
		return new string(Module1.ya((am*)o), 0, Module1.yb((am*)o));
	}

	/// <summary>
	/// Writes the exception into the kernel's CError: its message as a _bstr_t at 0, replacing the
	/// one there, and its HRESULT at 4.
	/// </summary>
	internal static unsafe void qb(Exception ex, CError* pError)
	{
		Module1.no((_bstr_t*)pError);
		fixed (char* s = ex.Message)
		{
			Module1.nn((_bstr_t*)pError, s);
		}
		*(int*)((nint)pError + 4) = ex.HResult;
	}

	/// <summary>
	/// Compiles the kernel's modules, each handed over with its name and text, with its callback,
	/// message list and make arguments. What the start builds takes over each pointer and releases
	/// it once when disposed. True when no error was reported.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool qs(IForeNETModule** pModules, char** sNames, char** sTexts, int Count, IForeCallbackInfo* pCallback, IStringList* pMessages, IForeNETMakeArgs* pArgs)
	{
		CForeNetMakeRef make = new CForeNetMakeRef();
		make.Info = new CompilationInfo();
		make.References = new List<object>();
		for (int i = 0; i < Count; i++)
		{
			make.Info.Sources.Add(new CForeNETCodeSource(pModules + i, Module1.pw(sNames[i]), Module1.pw(sTexts[i])));
		}
		int num = Module1.abn(pArgs);
		for (int i = 0; i < num; i++)
		{
			_bstr_t name;
			Module1.abo(pArgs, &name, i);
			make.References.Add(new CForeNetAssemblyReference(Module1.pu(&name)));
			_bstr_t.Destruct(&name);
		}
		num = Module1.abp(pArgs);
		for (int i = 0; i < num; i++)
		{
			IForeNETAssembly* assembly = Module1.abq(pArgs, i);
			make.References.Add(new CForeNetAssemblyReference(&assembly));
		}
		CForeNETMessageVisitor visitor = new CForeNETMessageVisitor(&pCallback, &pMessages);
		CForeNETReferenceLoader loader = new CForeNETReferenceLoader(&pArgs);
		make.Visitor = visitor;
		make.ReferenceLoader = loader;
		try
		{
			return Compiler.Compile(make.Info, make.Visitor, make.ReferenceLoader, make.References);
		}
		finally
		{
			foreach (ICodeSource source in make.Info.Sources)
			{
				((IDisposable)source).Dispose();
			}
			foreach (object reference in make.References)
			{
				((IDisposable)reference).Dispose();
			}
			visitor.Dispose();
			loader.Dispose();
		}
	}

	[DebuggerStepThrough]
	internal static unsafe CRuntimeObjectImpl* re(CRuntimeObjectImpl* o)
	{
		Module1.mu((c*)((nint)o + 8));
		return o;
	}

	[DebuggerStepThrough]
	internal static unsafe void rf(CRuntimeObjectImpl* o)
	{
		Module1.xh((aj*)((nint)o + 8));
	}

	/// <summary>
	/// Constructs a runtime object that keeps its .NET part at 4 (all but CRuntimeObjectImpl): an empty
	/// handle, as mu makes for c. rj frees it when the kernel releases the object.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe T* rh<T>(T* o) where T : unmanaged
	{
		Module1.mu((c*)((nint)o + 4));
		return o;
	}

	[DebuggerStepThrough]
	internal static unsafe void rj<T>(T* o) where T : unmanaged
	{
		Module1.xf((ap*)((nint)o + 4));
	}

	/// <summary>
	/// The reverse of rm: Object then holds the .NET value of the kernel's variant.
	/// </summary>
	internal static unsafe void rn(CRuntimeImpl* o, CRuntimeObjectImpl* Object, tagVARIANT* Value)
	{
		object value = Marshal.GetObjectForNativeVariant(new IntPtr(Value));
		nint value2 = new IntPtr(*(int*)((nint)Object + 8));
		GCHandle gchandle = (GCHandle)value2;
		gchandle.Target = value;
	}

	/// <summary>
	/// The type named sName (assembly-qualified outside mscorlib). A missing type is stored as null.
	/// </summary>
	internal static unsafe void rx(CRuntimeTypeImpl* o, w* sName)
	{
		Type value = Type.GetType(Module1.px(sName));
		nint value2 = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle = (GCHandle)value2;
		gchandle.Target = value;
	}

	/// <summary>
	/// The method of pType's type named sName, with the binding's flags and exactly its parameter
	/// types; the constructor when sName is the constructor's name. Null when there is none.
	/// </summary>
	internal static unsafe MethodBase ry(CRuntimeTypeImpl* pType, w* sName, CRuntimeMethodBindingImpl* Binding)
	{
		Type type = Module1.xg((aq*)((nint)pType + 4));
		string name = Module1.px(sName);
		nint value = new IntPtr(*(int*)((nint)Binding + 4));
		GCHandle gchandle = (GCHandle)value;
		CMethodBinding binding = (CMethodBinding)gchandle.Target;
		bool flag = name == ConstructorInfo.ConstructorName;
		if (flag)
		{
			return type.GetConstructor(binding.m_Flags, null, binding.m_Types, null);
		}
		return type.GetMethod(name, binding.m_Flags, null, binding.m_Types, null);
	}

	/// <summary>
	/// Calls the method with the arguments' values on the instance (none for a static method or a
	/// constructor) and puts what it returns, or the new object, into pResult. An exception, the
	/// method's own rather than its wrapper, goes to pError.
	/// </summary>
	internal static unsafe void sa(CRuntimeMethodImpl* o, CRuntimeObjectImpl* pInstance, CRuntimeMethodArgsImpl* pArgs, CRuntimeObjectImpl* pResult, CError* pError)
	{
		try
		{
			nint value = new IntPtr(*(int*)((nint)o + 4));
			GCHandle gchandle = (GCHandle)value;
			MethodBase method = (MethodBase)gchandle.Target;
			nint value2 = new IntPtr(*(int*)((nint)pArgs + 4));
			GCHandle gchandle2 = (GCHandle)value2;
			CMethodArgs args = (CMethodArgs)gchandle2.Target;
			object[] values = new object[args.GetCount()];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = args.GetAt(i);
			}
			object instance = pInstance != null ? Module1.xi((aj*)((nint)pInstance + 8)) : null;
			ConstructorInfo constructor = method as ConstructorInfo;
			object result = constructor != null ? constructor.Invoke(values) : method.Invoke(instance, values);
			nint value3 = new IntPtr(*(int*)((nint)pResult + 8));
			GCHandle gchandle3 = (GCHandle)value3;
			gchandle3.Target = result;
		}
		catch (TargetInvocationException ex)
		{
			Module1.qb(ex.InnerException, pError);
		}
		catch (Exception ex2)
		{
			Module1.qb(ex2, pError);
		}
	}

	/// <summary>
	/// The event of pType's type named sName. A name that the type lacks stores null, and sl then
	/// attaches nothing.
	/// </summary>
	internal static unsafe void sj(CRuntimeEventImpl* o, CRuntimeTypeImpl* pType, w* sName)
	{
		EventInfo value = Module1.xg((aq*)((nint)pType + 4)).GetEvent(Module1.px(sName));
		nint value2 = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle = (GCHandle)value2;
		gchandle.Target = value;
	}

	/// <summary>
	/// The form handler lets go of the kernel's callback before the handle is freed.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void sq(CRuntimeEventHandlerFormImpl* o)
	{
		nint value = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle = (GCHandle)value;
		(gchandle.Target as IDisposable)?.Dispose();
		Module1.rj(o);
	}
}
