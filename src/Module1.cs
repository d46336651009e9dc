/*
 * Connects a native module to the CLR. It declares the entry points it calls in KeForeNetNative,
 * runs the module's start-up and teardown, and lets native structures reach managed objects
 * through GCHandles kept as 32-bit ints in their words. On start-up, mr counts the domain in dh,
 * runs ml and keeps the current step's message in a handle slot. If start-up fails, mq rolls the
 * count back and the fault is rethrown with the last message set. When the domain unloads or the
 * process exits, mp releases the count and calls mo at zero. The remaining helpers run refcounted
 * _bstr_t blocks and runtime object bridges, which report managed exceptions to native callers
 * through qb.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using a;
using ATL;
using b;
using CForeNet;
using CForeNetImport;
using fr;
using frim;
using Microsoft.VisualC.MFC;
using w = ATL.CAtlBasePtr;

internal partial class Module1
{
	/// <summary>
	/// A once-only latch for mp: the first handler call swaps it from 0 to 1 with
	/// Interlocked.Exchange, so later calls see 1 and return, and lz re-arms it.
	/// FixedAddressValueType keeps each of these statics at one address, so native code can hold a
	/// pointer to it.
	/// </summary>
	[FixedAddressValueType]
	internal static int cm;

	/// <summary>
	/// A progress state that me resets to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State cp;

	/// <summary>
	/// A flag that ma clears.
	/// </summary>
	[FixedAddressValueType]
	internal static bool cr;

	/// <summary>
	/// A progress state that mc resets to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State cu;

	/// <summary>
	/// The gate for mp: while it is 0, unload and exit events do nothing. ly sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int cw;

	/// <summary>
	/// A progress state that mb resets to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State cz;

	/// <summary>
	/// A progress state that md resets to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State dc;

	/// <summary>
	/// The capacity of the app-domain exit list, in entries. _initatexit_app_domain sets it to 32,
	/// which fits its 128-byte block at 4 bytes per entry.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// The exit lists' ends are function-pointer lists held as void*: Mono cannot load a field typed
	/// delegate*&lt;void&gt;*.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* __onexitbegin_app_domain;

	/// <summary>
	/// _initatexit_app_domain starts this equal to the begin pointer, which marks the list as
	/// empty. Like the begin pointer, it holds the encoded form from _encode_pointer, not a raw
	/// address.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* __onexitend_app_domain;

	/// <summary>
	/// A GCHandle kept as a raw pointer: mz turns it back into a boxed GCHandle, or returns null
	/// while it is null. ne clears it before it hands a fresh object to na.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* ds;

	/// <summary>
	/// A nesting count kept by ne and ni. ne starts it at 0 when nd reports nothing and then adds
	/// one, and ni calls nc when the count drops back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int dt;

	[FixedAddressValueType]
	internal static bh eo;

	[FixedAddressValueType]
	internal static bh fb;

	/// <summary>
	/// ll calls this with reason 1 and lm calls it with reason 0, the DllMain process-attach and
	/// process-detach codes. Both pass the instance handle that ll saved.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	public static extern unsafe int InternalDllMain(HINSTANCE__* p0, uint p1, void* p2);

	/// <summary>
	/// ll stores the result in the first word of a PostDllMain, and a nonzero value there is the
	/// only case in which ll and lm call InternalDllMain.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int AfxIsModuleDll();

	/// <summary>
	/// ll keeps the returned handle as a 32-bit int at offset 4 of the PostDllMain, so that lm can
	/// pass it back.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe HINSTANCE__* AfxGetInstanceHandleHelper();

	/// <summary>
	/// lp and lq call this with reason 1 and a null handle, and lr calls it with reason 0.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	public static extern unsafe int RawDllMain(HINSTANCE__* p0, uint p1, void* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	public static extern unsafe void* _getFiberPtrId();

	/// <summary>
	/// A cdecl import: the int argument is passed on unchanged.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _amsg_exit(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	public static extern void __security_init_cookie();

	/// <summary>
	/// The Win32 Sleep, taking the delay in milliseconds.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void Sleep(uint p0);

	/// <summary>
	/// Reports a failed start-up: the step's message, with what made it fail.
	/// </summary>
	public static void xv(string p0, Exception p1)
	{
		// Throws with p1 as the inner exception. mr passes null for p1 when the fault was not an
		// Exception.
		throw new Exception(p0, p1);
	}

	public static void xv(string p0)
	{
		throw new Exception(p0);
	}

	public static void xw()
	{
		throw new Exception();
	}

	/// <summary>
	/// A failed rollback: both the original fault and the rollback's, the original first.
	/// </summary>
	public static void xx(Exception p0, Exception p1)
	{
		// FindAll drops null entries. Example: mq passes null for a rollback fault that was not an
		// Exception, giving an aggregate of just the original fault, and two nulls give an empty
		// aggregate.
		throw new AggregateException(Array.FindAll(new Exception[] { p0, p1 }, e => e != null));
	}

	/// <summary>
	/// Registers p0 for the domain's unload and the process's exit.
	/// </summary>
	public static void xy(EventHandler p0)
	{
		AppDomain.CurrentDomain.DomainUnload += p0;
		// With both events hooked, p0 can be called twice in one shutdown. mp guards against this
		// with the cm latch.
		AppDomain.CurrentDomain.ProcessExit += p0;
	}

	/// <summary>
	/// mn calls this only while dk is set, and then resets the native start-up state and dk, so a
	/// second mn does not call it again.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _cexit();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	/// <summary>
	/// _initatexit_m and _initatexit_app_domain store their exit-list blocks only in this encoded
	/// form, so a reader must pass them through _decode_pointer to get the address back.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _encode_pointer(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern unsafe void* _decode_pointer(void* p0);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void* _encoded_null();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// ThisCall imports take the native object they act on as p0. The same holds for every ThisCall
	/// import below.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe char* ya(am* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int yb(am* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe char* yc(am* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool yd(am* p0);

	/// <summary>
	/// Three overloads that share the name ye and differ only in their second argument (none,
	/// another w*, or a wide string), plus a fourth further down that takes a VARIANT.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe w* ye(w* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe w* ye(w* p0, w* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe w* ye(w* p0, char* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void yf(w* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe w* yg(w* p0, w* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe w* yg(w* p0, char* p1);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe am* yh(am* p0, IAtlStringMgr* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void yi(am* p0);

	/// <summary>
	/// nn and ns get their _bstr_t.Data_t blocks from this and check the result for null before
	/// they write to it. A null block is raised as a COM error once the pointer has been stored.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* @new(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public static extern unsafe void* LocalFree(void* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void yj(_variant_t* p0, tagVARIANT* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	public static extern unsafe w* yk(w* p0, char* p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	public static extern unsafe _bstr_t* yl(_bstr_t* p0, w* p1);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void AfxThrowInvalidArgException();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe int ym(CWnd* p0, CControlCreationInfo* p1, uint p2, tagPOINT* p3, tagSIZE* p4, CWnd* p5, uint p6);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	public static extern unsafe _bstr_t* yn(_bstr_t* p0, IForeNETAssembly* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CObject* yo(CMakeArgs p0, IUnknown* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void yp(CMakeArgs p0, IForeNETAssembly* p1, CObjectPtr* p2, IUnknown** p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	public static extern unsafe void yq(tagVARIANT p0, IUnknown** p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe w* yr(w* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	public static extern unsafe w* ys(w* p0, w* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void yt(CMakeArgs* p0);

	/// <summary>
	/// nt uses this to free the string held in the first word of a _bstr_t.Data_t, once the block's
	/// count reaches zero.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void SysFreeString(char* p0);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int yu(IStringList* p0, _bstr_t* p1);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe _bstr_t* yv(IStringList* p0, _bstr_t* p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public static extern void AfxThrowOleException(int p0);

	/// <summary>
	/// Copies p3 bytes from p2 into p0, whose size is p1, and returns a nonzero error code instead
	/// of copying when p1 is too small.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int memcpy_s(void* p0, uint p1, void* p2, uint p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe _bstr_t* yw(INamedEntityModel* p0, _bstr_t* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe CControlCreationInfo* yx(CControlCreationInfo* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe AFX_MAINTAIN_STATE2* yy(AFX_MAINTAIN_STATE2* p0, AFX_MODULE_STATE* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint yz(IMetabaseObjectDescriptor* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ao* za(IMetabaseObjectDescriptor* p0, ao* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int zb(IMetabaseObjectDescriptor* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe au* zc(IMetabaseObjectDescriptor* p0, au* p1, IMetabaseBindContext* p2);

	/// <summary>
	/// nn, ns, the pointer accessors (wc to xa) and xp raise failures through this, passing the
	/// HRESULT as p0.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _com_issue_error(int p0);

	/// <summary>
	/// nl, nt, and the rollback paths in nn and ns release native blocks through this.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern unsafe void delete(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int _purecall();

	/// <summary>
	/// nt calls this on the second word of a _bstr_t.Data_t when that word is nonzero.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern unsafe void zd(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe an* ze(IMetabaseObjectDescriptors* p0, an* p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int zf(IMetabaseObjectDescriptors* p0);

	/// <summary>
	/// The OLE Automation conversion: it converts p1 into p0 as the type p3, using the flags p2.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public static extern unsafe int VariantChangeType(tagVARIANT* p0, tagVARIANT* p1, ushort p2, ushort p3);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern unsafe int zg(IForeCallbackInfo* p0, _bstr_t* p1, _bstr_t* p2, _bstr_t* p3, tagForeCompilerMessageType p4, int p5, int p6);

	/// <summary>
	/// Sets the VARIANT to the empty type without freeing any previous contents.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void VariantInit(tagVARIANT* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public static extern void AfxThrowMemoryException();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int AfxDeactivateActCtx(uint p0, uint p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void _com_issue_errorex(int p0, IUnknown* p1, _GUID* p2);

	/// <summary>
	/// The COleControlSite imports up to aaj take the site as p0. The zi overloads differ only in
	/// taking a point and size or a rectangle for placement.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe COleControlSite* zh(COleControlSite* p0, COleControlContainer* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe int zi(COleControlSite* p0, CWnd* p1, _GUID* p2, char* p3, uint p4, tagPOINT* p5, tagSIZE* p6, uint p7, CFile* p8, int p9, char* p10);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe int zi(COleControlSite* p0, CWnd* p1, _GUID* p2, char* p3, uint p4, tagRECT* p5, uint p6, CFile* p7, int p8, char* p9);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int zj(COleControlSite* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void zk(COleControlSite* p0, int p1, ushort p2, ushort p3, void* p4, byte* p5, sbyte* p6);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint zo(COleControlSite* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int zp(COleControlSite* p0, uint p1, uint p2, uint p3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int zq(COleControlSite* p0, uint p1, uint p2, uint p3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void zr(COleControlSite* p0, char* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe void zs(COleControlSite* p0, w* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int zt(COleControlSite* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int zu(COleControlSite* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe void zv(COleControlSite* p0, int p1, int p2, int p3, int p4);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int zw(COleControlSite* p0, CWnd* p1, int p2, int p3, int p4, int p5, uint p6);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe int zx(COleControlSite* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int zy(COleControlSite* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe int zz(COleControlSite* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe CWnd* aaa(COleControlSite* p0, tagMSG* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe CWnd* aaa(COleControlSite* p0);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void aab(COleControlSite* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe void aac(COleControlSite* p0, int p1, ushort p2, char* p3, CWnd* p4);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void aad(COleControlSite* p0, int p1, CWnd* p2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int aae(COleControlSite* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void aaf(COleControlSite* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe void aag(COleControlSite* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe int aah(COleControlSite* p0, _GUID* p1, CFile* p2, int p3, char* p4);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe AFX_INTERFACEMAP* aai();

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe AFX_INTERFACEMAP* aaj(COleControlSite* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int aak(ICollection* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe IAtlStringMgr* AfxGetStringManager();

	/// <summary>
	/// Returns the decremented value, and nt takes a result of 0 as the sign to free the block.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int InterlockedDecrement(int* p0);

	/// <summary>
	/// Returns the incremented value. np uses it only for its side effect on a _bstr_t.Data_t
	/// count.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int InterlockedIncrement(int* p0);

	/// <summary>
	/// The CCmdTarget imports from aal to abe all take the target object as p0.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe CRuntimeClass* aal(CCmdTarget* p0);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int aam(CCmdTarget* p0, uint p1, int p2, void* p3, AFX_CMDHANDLERINFO* p4);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void aan(CCmdTarget* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int aao(CCmdTarget* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int aap(CCmdTarget* p0, _GUID* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe uint aaq(CCmdTarget* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CTypeLibCache* aar(CCmdTarget* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int aas(CCmdTarget* p0, uint p1, ITypeLib** p2);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe AFX_MSGMAP* aat(CCmdTarget* p0);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe AFX_OLECMDMAP* aau(CCmdTarget* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe AFX_DISPMAP* aav(CCmdTarget* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe AFX_CONNECTIONMAP* aaw(CCmdTarget* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe AFX_EVENTSINKMAP* aax(CCmdTarget* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe uint aay(CCmdTarget* p0, void* p1, void** p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe uint aaz(CCmdTarget* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe uint aba(CCmdTarget* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe int abb(CCmdTarget* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe IUnknown* abc(CCmdTarget* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int abd(CCmdTarget* p0, CPtrArray* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe IConnectionPoint* abe(CCmdTarget* p0, _GUID* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe w* ye(w* p0, tagVARIANT* p1);

	/// <summary>
	/// Frees whatever the VARIANT owns and leaves it empty. nv and rm rely on this to reset a
	/// value.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int VariantClear(tagVARIANT* p0);

	/// <summary>
	/// The CWinFormsControlSite imports take the site as p0. The managed pp and pq step back 236
	/// bytes to find the site before they call abl or aag.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe int abf(CWinFormsControlSite* p0, int p1, tagMSG* p2);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void abg(CWinFormsControlSite* p0, int p1, ushort p2, void* p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe void abh(CWinFormsControlSite* p0, int p1, ushort p2, sbyte* p3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe uint abi(CWinFormsControlSite* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	public static extern unsafe int abj(CWinFormsControlSite* p0, CControlCreationInfo* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int abk(CWinFormsControlSite* p0, CWnd* p1, _GUID* p2, CControlCreationInfo* p3, char* p4, uint p5, tagPOINT* p6, tagSIZE* p7, uint p8, CFile* p9, int p10, char* p11);

	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void abl(CWinFormsControlSite* p0);

	/// <summary>
	/// This import shares the name pp with the managed event handler further down, and the argument
	/// types decide which one a call reaches.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe void pp(CWinFormsControlSite* p0, aj* p1, ak* p2);

	/// <summary>
	/// pw takes the length from here instead of scanning for a terminator, so BSTRs with embedded
	/// zero characters convert in full.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe uint SysStringLen(char* p0);

	/// <summary>
	/// nn stores the returned copy in the first word of a new _bstr_t.Data_t. A null return for a
	/// non-null input is raised as a COM error.
	/// </summary>
	[DllImport("KeForeNetNative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe char* SysAllocString(char* p0);

	/// <summary>
	/// Fills a two-word PostDllMain. The first word gets AfxIsModuleDll's result, and the second
	/// gets the instance handle as a 32-bit int. Only when the first word is nonzero does ll run
	/// InternalDllMain with reason 1. lm reads both words back, so o must stay alive and unchanged
	/// until lm runs.
	/// </summary>
	internal static unsafe PostDllMain* ll(PostDllMain* o)
	{
		*(int*)o = 0;
		*(int*)o = Module1.AfxIsModuleDll();
		HINSTANCE__* hInstance = Module1.AfxGetInstanceHandleHelper();
		*(int*)((nint)o + 4) = (int)hInstance;
		bool flag = *(int*)o != 0;
		if (flag)
		{
			Module1.InternalDllMain(hInstance, 1U, null);
		}
		return o;
	}

	/// <summary>
	/// Undoes ll: when ll saw a nonzero AfxIsModuleDll result, this passes the saved handle to
	/// InternalDllMain with reason 0. Otherwise it does nothing.
	/// </summary>
	internal static unsafe void lm(PostDllMain* o)
	{
		bool flag = *(int*)o != 0;
		if (flag)
		{
			Module1.InternalDllMain((HINSTANCE__*)(*(int*)((nint)o + 4)), 0U, null);
		}
	}

	/// <summary>
	/// Calls RawDllMain with reason 1 and returns o, whose contents are never touched.
	/// </summary>
	internal static unsafe PostRawDllMain* lp(PostRawDllMain* o)
	{
		Module1.RawDllMain(null, 1U, null);
		return o;
	}

	/// <summary>
	/// Calls RawDllMain with reason 1 and then passes lr to _atexit_m, pairing this attach call
	/// with lr's detach call.
	/// </summary>
	internal static unsafe void lq()
	{
		Module1.RawDllMain(null, 1U, null);
		Module1._atexit_m(&Module1.lr);
	}

	/// <summary>
	/// The detach half of lq: it calls RawDllMain with reason 0 and a null handle.
	/// </summary>
	internal static unsafe void lr()
	{
		Module1.RawDllMain(null, 0U, null);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ls()
	{
		// Example: a dllmain reason of 1 with a vcclrit reason of uint.MaxValue gives false. A
		// dllmain reason of 2 gives true, and so does any vcclrit reason other than uint.MaxValue,
		// or a dllmain reason of uint.MaxValue.
		return Module1.__native_dllmain_reason == uint.MaxValue || Module1.__native_vcclrit_reason != uint.MaxValue || (Module1.__native_dllmain_reason != 1U && Module1.__native_dllmain_reason != 0U);
	}

	/// <summary>
	/// Returns 0 for any cookie. Its signature matches mn, which also takes a void* cookie and
	/// returns int.
	/// </summary>
	internal static unsafe int lt(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool lw()
	{
		// True when lu holds and de is clear, or when lv holds, dg is clear and the native
		// start-up state is still __uninitialized. The && operators bind before ||.
		return Module1.lu() && !Module1.de || Module1.lv() && !Module1.dg && Module1.__native_startup_state == __enative_startup_state.__uninitialized;
	}

	/// <summary>
	/// With cw back at 0, mp's first test fails, so later unload or exit events skip the exit
	/// callback.
	/// </summary>
	internal static void ly()
	{
		Module1.cw = 0;
	}

	/// <summary>
	/// Clearing cm re-arms mp's latch, so the next qualifying event runs the exit path again.
	/// </summary>
	internal static void lz()
	{
		Module1.cm = 0;
	}

	internal static void ma()
	{
		Module1.cr = false;
	}

	/// <summary>
	/// Each of mb, mc, md and me returns one progress field to NotStarted and leaves the others
	/// alone.
	/// </summary>
	internal static void mb()
	{
		Module1.cz = Progress.State.NotStarted;
	}

	internal static void mc()
	{
		Module1.cu = Progress.State.NotStarted;
	}

	internal static void md()
	{
		Module1.dc = Progress.State.NotStarted;
	}

	internal static void me()
	{
		Module1.cp = Progress.State.NotStarted;
	}

	/// <summary>
	/// Stores this step's message in the handle slot before it runs lx, so that if lx fails, mr's
	/// catch reads this text back through mx.
	/// </summary>
	internal static unsafe void mg(LanguageSupport* o)
	{
		Module1.mw((c*)o, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		Module1.lx();
	}

	/// <summary>
	/// Sets the registration message and then hooks mp to both DomainUnload and ProcessExit through
	/// xy. If the registration throws, mr reports this text.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void mk(LanguageSupport* o)
	{
		Module1.mw((c*)o, "The C++ module failed to load during registration for the unload events.\n");
		Module1.xy(new EventHandler(Module1.mp));
	}

	internal static void mm()
	{
		Module1._app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback, then clears de. _cexit runs only when dk is set, followed by the reset
	/// of the native start-up state to __uninitialized and the clearing of dk, so a repeated call
	/// skips _cexit. dg is cleared last, and the result is always 0.
	/// </summary>
	internal static unsafe int mn(void* cookie)
	{
		Module1._exit_callback();
		Module1.de = false;
		bool flag = Module1.dk;
		if (flag)
		{
			Module1._cexit();
			Module1.__native_startup_state = __enative_startup_state.__uninitialized;
			Module1.dk = false;
		}
		Module1.dg = false;
		return 0;
	}

	/// <summary>
	/// PrePrepareMethod and the reliability contract let the runtime prepare this handler ahead of
	/// time, so it can run as part of a constrained region during unload.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void mp(object source, EventArgs arguments)
	{
		// xy hooks this handler to both DomainUnload and ProcessExit, so it can be called twice.
		// The Exchange lets only the first caller through while cw is nonzero, and the
		// short-circuit leaves cm untouched while cw is 0.
		bool flag = (Module1.cw != 0) && (Interlocked.Exchange(ref Module1.cm, 1) == 0);
		if (flag)
		{
			// The decrement is taken before the exit callback, so the callback runs on every pass.
			// Example: dh at 1 becomes 0, the callback runs and then mo runs. dh at 2 becomes 1
			// and mo is skipped.
			bool flag2 = Interlocked.Decrement(ref Module1.dh) == 0;
			Module1._app_exit_callback();
			if (flag2)
			{
				Module1.mo();
			}
		}
	}

	/// <summary>
	/// Rolls back a start-up whose dh increment had already happened. If the rollback itself fails,
	/// xx throws an AggregateException that holds the start-up fault and the rollback fault, and
	/// mr's own rethrow is never reached.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static unsafe void mq(LanguageSupport* o, Exception innerException)
	{
		try
		{
			// Decrements first, matching the order in mp, so mo runs only when this domain held
			// the last count.
			bool flag = Interlocked.Decrement(ref Module1.dh) == 0;
			Module1.mm();
			if (flag)
			{
				Module1.mo();
			}
		}
		catch (Exception ex)
		{
			Module1.xx(innerException, ex);
		}
		catch
		{
			// A throw that is not an Exception passes null for the rollback fault, and xx drops
			// it, so the aggregate holds only innerException, or nothing if that is null too.
			Module1.xx(innerException, null);
		}
	}

	/// <summary>
	/// Runs module start-up for one domain. It sets a default failure message, counts the domain in
	/// dh, then calls ml. On any failure it undoes the count through mq and throws through xv, with
	/// the last message stored in o and the fault as the inner exception.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void mr(LanguageSupport* o)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			Module1.mw((c*)o, "The C++ module failed to load.\n");
			// The increment and the flag are set inside a finally after an empty try, which runs
			// in a constrained region, so a thread abort cannot land between the increment and the
			// flag. The catch then knows exactly whether dh needs rolling back.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref Module1.dh);
				flag = true;
			}
			Module1.ml(o);
		}
		catch (Exception ex)
		{
			// A fault raised before the increment leaves flag false, so the count is not
			// decremented for a domain that never added to it.
			if (flag)
			{
				Module1.mq(o, ex);
			}
			// mx returns whatever step message was set last, so the thrown exception names the
			// step that failed rather than the generic text.
			Module1.xv(Module1.mx((c*)o), ex);
		}
		catch
		{
			if (flag)
			{
				Module1.mq(o, null);
			}
			Module1.xv(Module1.mx((c*)o), null);
		}
	}

	/// <summary>
	/// Allocates the message handle in o's first word through mu. mt frees it, and both must
	/// bracket any mw or mx call on o.
	/// </summary>
	internal static unsafe LanguageSupport* ms(LanguageSupport* o)
	{
		Module1.mu((c*)o);
		return o;
	}

	internal static unsafe void mt(LanguageSupport* o)
	{
		Module1.mv((c*)o);
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target and keeps its value as a 32-bit int in the first
	/// word of o. mw later sets the target.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe c* mu(c* o)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		void* value = intPtr.ToPointer();
		*(int*)o = (int)value;
		return o;
	}

	/// <summary>
	/// Frees the handle and zeroes the word. After this, mw or mx on the same o builds a GCHandle
	/// from zero, which throws InvalidOperationException.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void mv(c* o)
	{
		IntPtr intPtr = new IntPtr(*(int*)o);
		GCHandle gchandle = (GCHandle)intPtr;
		gchandle.Free();
		*(int*)o = 0;
	}

	/// <summary>
	/// Replaces the handle's target with value, so only the most recent message is kept, and
	/// returns o for chaining.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe c* mw(c* o, string value)
	{
		IntPtr intPtr = new IntPtr(*(int*)o);
		GCHandle gchandle = (GCHandle)intPtr;
		gchandle.Target = value;
		return o;
	}

	/// <summary>
	/// Reads the handle's target as a string. This is null when mu ran but mw never did.
	/// </summary>
	internal static unsafe string mx(c* o)
	{
		IntPtr intPtr = new IntPtr(*(int*)o);
		GCHandle gchandle = (GCHandle)intPtr;
		return (string)gchandle.Target;
	}

	/// <summary>
	/// Wraps ds back into a GCHandle, boxed because the return type is ValueType. While ds is null
	/// it returns null instead of building a handle from zero.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ValueType mz()
	{
		void* ptr = Module1.ds;
		if (ptr != null)
		{
			IntPtr intPtr = new IntPtr(Module1.ds);
			return GCHandle.FromIntPtr(intPtr);
		}
		return null;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool nd()
	{
		// True when nb returns a non-null value.
		return Module1.nb() != null;
	}

	/// <summary>
	/// On the first call, or whenever nd reports nothing, this clears ds, passes a fresh object to
	/// na and starts dt at 0. Every call then adds one. Example: the first call leaves dt at 1, and
	/// a second call with nd true leaves it at 2.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void ne()
	{
		bool flag = !Module1.nd();
		if (flag)
		{
			object obj = new object();
			Module1.ds = null;
			Module1.na(obj);
			Module1.dt = 0;
		}
		Module1.dt++;
	}

	/// <summary>
	/// Enters the monitor on nb's object only when nd is true, and reports whether it did. A caller
	/// should call ng only after this returns true, or Monitor.Exit throws for a lock this thread
	/// does not hold.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool nf()
	{
		bool result = false;
		bool flag = Module1.nd();
		if (flag)
		{
			Monitor.Enter(Module1.nb());
			result = true;
		}
		return result;
	}

	/// <summary>
	/// The matching exit for nf. It returns false without touching any monitor when nd is false.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ng()
	{
		bool result = false;
		bool flag = Module1.nd();
		if (flag)
		{
			Monitor.Exit(Module1.nb());
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Adds one nesting level through ne and then reports through nd whether that left something in
	/// place.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool nh()
	{
		Module1.ne();
		return Module1.nd();
	}

	/// <summary>
	/// Removes one nesting level and calls nc when the count reaches 0. Example: after two ne
	/// calls, the first ni leaves dt at 1 and the second calls nc.
	/// </summary>
	[DebuggerStepThrough]
	internal static void ni()
	{
		Module1.dt--;
		bool flag = Module1.dt == 0;
		if (flag)
		{
			Module1.nc();
		}
	}

	/// <summary>
	/// Sets up the module exit list: 128 unmanaged bytes hold 32 entries of 4 bytes. dq and dr both
	/// start at the encoded block address, so begin equals end and the list is empty. Returns 1 on
	/// success, or 0 when nh fails and nothing is allocated.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_m()
	{
		int result = 0;
		bool flag = Module1.nh();
		if (flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			Module1.dq = Module1._encode_pointer(intPtr.ToPointer());
			Module1.dr = Module1.dq;
			Module1.dp = 32U;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Does the same for the app-domain exit list, but returns 1 even when nh fails and the fields
	/// stay unset.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_app_domain()
	{
		bool flag = Module1.nh();
		if (flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			Module1.__onexitbegin_app_domain = Module1._encode_pointer(intPtr.ToPointer());
			Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
			Module1.__exit_list_size_app_domain = 32U;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle nj()
	{
		// Every call to nk resolves its token against this module, so tokens from other modules
		// would resolve to the wrong method or fail.
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The pointer value passed in is taken as a 32-bit metadata token, not as an address. It is
	/// resolved to a method handle in this module, and the method's real native entry point is
	/// returned.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> nk(delegate*<void*> methodToken)
	{
		IntPtr functionPointer = Module1.nj().ResolveMethodHandle((int)methodToken).GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}

	internal static unsafe void nl(void* p)
	{
		Module1.delete(p);
	}

	/// <summary>
	/// Builds a _bstr_t from a wide string. The new Data_t block holds the BSTR copy at offset 0, a
	/// second pointer at offset 4 that starts as 0, and a reference count at offset 8 that starts
	/// at 1. A null s gives a block with a null BSTR and no error.
	/// </summary>
	internal static unsafe _bstr_t* nn(_bstr_t* o, char* s)
	{
		_bstr_t.Data_t* ptr = (_bstr_t.Data_t*)Module1.@new((uint)sizeof(_bstr_t.Data_t));
		bool flag = false;
		_bstr_t.Data_t* ptr2;
		try
		{
			bool flag2 = ptr != null;
			if (flag2)
			{
				*(int*)((nint)ptr + 4) = 0;
				*(int*)((nint)ptr + 8) = 1;
				char* ptr3 = Module1.SysAllocString(s);
				*(int*)ptr = (int)ptr3;
				// A failed copy is raised only when s was not null, since a null source
				// legitimately gives a null BSTR.
				bool flag3 = ptr3 == null && s != null;
				if (flag3)
				{
					Module1._com_issue_error(-2147024882);
				}
				ptr2 = ptr;
			}
			else
			{
				ptr2 = null;
			}
			flag = true;
		}
		finally
		{
			// flag is set only at the end of the try, so the block is deleted only when an error
			// escaped, such as the one raised just above. On success, o takes ownership of it.
			bool flag4 = !flag;
			if (flag4)
			{
				Module1.delete(ptr);
			}
		}
		*(int*)o = (int)ptr2;
		// This catches a failed @new: the null pointer is already stored in o, and the error is
		// raised afterwards.
		bool flag5 = ptr2 == null;
		if (flag5)
		{
			Module1._com_issue_error(-2147024882);
		}
		return o;
	}

	/// <summary>
	/// Releases o's block, if any, through nt and zeroes the slot, so that repeating the call does
	/// nothing.
	/// </summary>
	internal static unsafe void no(_bstr_t* o)
	{
		uint num = (uint)(*(int*)o);
		bool flag = num != 0U;
		if (flag)
		{
			Module1.nt((_bstr_t.Data_t*)num);
			*(int*)o = 0;
		}
	}

	/// <summary>
	/// Assignment with sharing: the old block is released, the source's pointer is copied and its
	/// count is raised. The self-check comes first, because with o equal to s and a count of 1,
	/// releasing the old block would free the data that is about to be copied.
	/// </summary>
	internal static unsafe _bstr_t* np(_bstr_t* o, _bstr_t* s)
	{
		bool flag = (nint)o != (nint)s;
		if (flag)
		{
			uint num = (uint)(*(int*)o);
			bool flag2 = num != 0U;
			if (flag2)
			{
				Module1.nt((_bstr_t.Data_t*)num);
				*(int*)o = 0;
			}
			int num2 = *(int*)s;
			*(int*)o = num2;
			bool flag3 = num2 != 0;
			if (flag3)
			{
				Module1.InterlockedIncrement((int*)(num2 + 8));
			}
		}
		return o;
	}

	/// <summary>
	/// Replaces o with an empty block through ns and returns the address of that block's BSTR slot,
	/// ready to receive a string from a native out-parameter. Whatever gets written there is then
	/// owned by o.
	/// </summary>
	internal static unsafe char** nr(_bstr_t* o)
	{
		Module1.ns(o, null);
		return (char**)(*(int*)o);
	}

	/// <summary>
	/// Unlike nn, this does not copy s: the new block takes s itself as its BSTR with a count of 1,
	/// so nt later frees s with SysFreeString. The caller must not free s after this.
	/// </summary>
	internal static unsafe void ns(_bstr_t* o, char* s)
	{
		uint num = (uint)(*(int*)o);
		bool flag = num != 0U;
		if (flag)
		{
			Module1.nt((_bstr_t.Data_t*)num);
			*(int*)o = 0;
		}
		_bstr_t.Data_t* ptr = (_bstr_t.Data_t*)Module1.@new((uint)sizeof(_bstr_t.Data_t));
		bool flag2 = false;
		_bstr_t.Data_t* ptr2;
		try
		{
			bool flag3 = ptr != null;
			if (flag3)
			{
				*(int*)((nint)ptr + 4) = 0;
				*(int*)((nint)ptr + 8) = 1;
				*(int*)ptr = (int)s;
				ptr2 = ptr;
			}
			else
			{
				ptr2 = null;
			}
			flag2 = true;
		}
		finally
		{
			bool flag4 = !flag2;
			if (flag4)
			{
				Module1.delete(ptr);
			}
		}
		*(int*)o = (int)ptr2;
		bool flag5 = ptr2 == null;
		if (flag5)
		{
			Module1._com_issue_error(-2147024882);
		}
	}

	/// <summary>
	/// Drops one reference and returns the remaining count. At zero, it frees the BSTR at offset 0,
	/// passes the offset-4 pointer to zd if that is set, and deletes the block. Example: a count of
	/// 2 returns 1 and frees nothing.
	/// </summary>
	internal static unsafe uint nt(_bstr_t.Data_t* o)
	{
		uint num = (uint)Module1.InterlockedDecrement((int*)((nint)o + 8));
		bool flag = num == 0U && o != null;
		if (flag)
		{
			uint num2 = (uint)(*(int*)o);
			bool flag2 = num2 != 0U;
			if (flag2)
			{
				Module1.SysFreeString((char*)num2);
			}
			uint num3 = (uint)(*(int*)((nint)o + 4));
			bool flag3 = num3 != 0U;
			if (flag3)
			{
				Module1.zd((void*)num3);
			}
			Module1.delete(o);
		}
		return num;
	}

	internal static unsafe void nv(_variant_t* o)
	{
		Module1.VariantClear((tagVARIANT*)o);
	}

	/// <summary>
	/// Hands over ownership: it returns the stored pointer and zeroes the slot, so the holder no
	/// longer releases it. A null slot returns null and is left as it is.
	/// </summary>
	internal static unsafe CObject* pk(CObjectPtr* o)
	{
		CObject* ptr = (CObject*)(*(int*)o);
		bool flag = ptr != null;
		if (flag)
		{
			*(int*)o = 0;
		}
		return ptr;
	}

	/// <summary>
	/// Tests the lOp bits against the flag word at offset 4. Example: flags 6 with lOp 2 gives
	/// true, and flags 4 with lOp 1 gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool pn(CMakeArgs* o, int lOp)
	{
		return (*(int*)((nint)o + 4) & lOp) != 0;
	}

	/// <summary>
	/// o points 236 bytes into the site object, so the handler steps back to the site's start
	/// before calling abl. The sender and event arguments are not passed on.
	/// </summary>
	internal static unsafe void pp(CWinFormsControlSite* o, object value, EventArgs e)
	{
		Module1.abl((CWinFormsControlSite*)((byte*)o - 236));
	}

	/// <summary>
	/// Uses the same 236-byte step back as pp, but calls aag on the site seen as a COleControlSite.
	/// </summary>
	internal static unsafe void pq(CWinFormsControlSite* o, object value, EventArgs e)
	{
		Module1.aag((COleControlSite*)((byte*)o - 236));
	}

	/// <summary>
	/// Reads the handle at offset 240 and returns the m_pControl of its CWinFormsEventsHelper
	/// target. A missing helper or a null control raises AfxThrowInvalidArgException instead of
	/// returning null. A target of any other type makes the cast throw.
	/// </summary>
	internal static unsafe Control pr(CWinFormsControlSite* o)
	{
		nint value = new IntPtr(*(int*)((nint)o + 240));
		GCHandle gchandle = (GCHandle)value;
		Control control = ((CWinFormsEventsHelper)gchandle.Target)?.m_pControl;
		bool flag = gchandle.Target == null || control == null;
		if (flag)
		{
			Module1.AfxThrowInvalidArgException();
		}
		return control;
	}

	/// <summary>
	/// Frees the GCHandle at offset 4 and zeroes the word, so the structure no longer refers to a
	/// freed handle.
	/// </summary>
	internal static unsafe void ps(CControlCreationInfoEx* o)
	{
		GCHandle gchandle = (GCHandle)(IntPtr)(*(int*)((nint)o + 4));
		gchandle.Free();
		*(int*)((nint)o + 4) = 0;
	}

	/// <summary>
	/// The BSTR's stored length bounds the copy, so embedded zero characters are kept, and no
	/// terminator is needed within that length.
	/// </summary>
	internal static unsafe string pw(char* Value)
	{
		int num = (int)Module1.SysStringLen(Value);
		return new string(Value, 0, num);
	}

	internal static unsafe void qr(CAppDomain* o, w* sPath)
	{
	}

	/// <summary>
	/// Returns false for a null site. Otherwise it stores the site's control, found through pr, as
	/// the target of the handle at offset 8 of o. pr raises an error rather than returning a null
	/// control.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool rg(CRuntimeObjectImpl* o, COleControlSite* pCtrlSite)
	{
		bool result = false;
		bool flag = pCtrlSite != null;
		if (flag)
		{
			object value = Module1.pr((CWinFormsControlSite*)pCtrlSite);
			nint value2 = new IntPtr(*(int*)((nint)o + 8));
			GCHandle gchandle = (GCHandle)value2;
			gchandle.Target = value;
			bool flag2 = gchandle.Target != null;
			if (flag2)
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Stores Category at offset 8 and makes the current application domain the target of the
	/// handle at offset 4.
	/// </summary>
	internal static unsafe void ri(CRuntimeImpl* o, int Category)
	{
		*(int*)((nint)o + 8) = Category;
		object value = Thread.GetDomain();
		nint value2 = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle = (GCHandle)value2;
		gchandle.Target = value;
	}

	/// <summary>
	/// Fills Value from the managed object behind the handle at offset 8 of Object. For a null
	/// Object, the VARIANT is cleared instead, so it never keeps stale contents.
	/// </summary>
	internal static unsafe void rm(CRuntimeImpl* o, CRuntimeObjectImpl* Object, tagVARIANT* Value)
	{
		bool flag = Object != null;
		if (flag)
		{
			nint value = new IntPtr(Value);
			nint value2 = new IntPtr(*(int*)((nint)Object + 8));
			GCHandle gchandle = (GCHandle)value2;
			Marshal.GetNativeVariantForObject(gchandle.Target, value);
		}
		else
		{
			Module1.VariantClear(Value);
		}
	}

	/// <summary>
	/// Replaces the handle target at offset 4 with a new binding sized for TypeCount types, which
	/// tf fills in one slot at a time.
	/// </summary>
	internal static unsafe void rq(CRuntimeMethodBindingImpl* o, CRuntimeImpl* pRuntime, int TypeCount)
	{
		CMethodBinding value = new CMethodBinding(TypeCount);
		nint value2 = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle = (GCHandle)value2;
		gchandle.Target = value;
	}

	internal static unsafe int rr(CRuntimeMethodBindingImpl* o)
	{
		nint value = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle = (GCHandle)value;
		return ((CMethodBinding)gchandle.Target).m_TypeCount;
	}

	/// <summary>
	/// rs and rt pass the binding flags across as a plain int, so native code sees BindingFlags bit
	/// for bit.
	/// </summary>
	internal static unsafe int rs(CRuntimeMethodBindingImpl* o)
	{
		nint value = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle = (GCHandle)value;
		return (int)((CMethodBinding)gchandle.Target).m_Flags;
	}

	internal static unsafe void rt(CRuntimeMethodBindingImpl* o, int Value)
	{
		nint value = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle = (GCHandle)value;
		((CMethodBinding)gchandle.Target).m_Flags = (BindingFlags)Value;
	}

	/// <summary>
	/// Stores the runtime type of the object behind pObject's handle in o's handle. A null target
	/// makes GetType throw a NullReferenceException.
	/// </summary>
	internal static unsafe void rw(CRuntimeTypeImpl* o, CRuntimeObjectImpl* pObject)
	{
		nint value = new IntPtr(*(int*)((nint)pObject + 8));
		GCHandle gchandle = (GCHandle)value;
		Type value2 = gchandle.Target.GetType();
		nint value3 = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle2 = (GCHandle)value3;
		gchandle2.Target = value2;
	}

	/// <summary>
	/// Stores ry's result as the target of o's handle only when it is non-null. If nothing is
	/// found, this returns false and o keeps its earlier target.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool rz(CRuntimeMethodImpl* o, CRuntimeTypeImpl* pType, w* sName, CRuntimeMethodBindingImpl* Binding)
	{
		MethodBase methodBase = Module1.ry(pType, sName, Binding);
		bool result = false;
		if (methodBase != null)
		{
			result = true;
			nint value = new IntPtr(*(int*)((nint)o + 4));
			GCHandle gchandle = (GCHandle)value;
			gchandle.Target = methodBase;
		}
		return result;
	}

	/// <summary>
	/// The arguments take the parameters of the stored method or constructor.
	/// </summary>
	internal static unsafe void sb(CRuntimeMethodArgsImpl* o, CRuntimeMethodImpl* pMethod)
	{
		nint value = new IntPtr(*(int*)((nint)pMethod + 4));
		GCHandle gchandle = (GCHandle)value;
		CMethodArgs value2 = new CMethodArgs((MethodBase)gchandle.Target);
		nint value3 = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle2 = (GCHandle)value3;
		gchandle2.Target = value2;
	}

	/// <summary>
	/// Replaces the arguments with an empty set of Count slots, which sg fills by index.
	/// </summary>
	internal static unsafe void sc(CRuntimeMethodArgsImpl* o, int Count)
	{
		CMethodArgs value = new CMethodArgs(Count);
		nint value2 = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle = (GCHandle)value2;
		gchandle.Target = value;
	}

	internal static unsafe int sd(CRuntimeMethodArgsImpl* o)
	{
		nint value = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle = (GCHandle)value;
		return ((CMethodArgs)gchandle.Target).m_ArgCount;
	}

	/// <summary>
	/// A null ValueObject stores null at Index, which passes a null argument rather than skipping
	/// the slot.
	/// </summary>
	internal static unsafe void sg(CRuntimeMethodArgsImpl* o, int Index, CRuntimeObjectImpl* ValueObject)
	{
		object value;
		if (ValueObject != null)
		{
			nint value2 = new IntPtr(*(int*)((nint)ValueObject + 8));
			GCHandle gchandle = (GCHandle)value2;
			value = gchandle.Target;
		}
		else
		{
			value = null;
		}
		nint value3 = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle2 = (GCHandle)value3;
		((CMethodArgs)gchandle2.Target).SetAt(Index, value);
	}

	/// <summary>
	/// Builds a handler from the event's EventInfo, the instance behind pInstance, and the native
	/// invoke callback. It is stored in o's handle before DoCreate runs, so even if DoCreate
	/// throws, the handle holds it and sm can still call DoDestroy.
	/// </summary>
	internal static unsafe void sl(CRuntimeEventHandlerImpl* o, CRuntimeEventImpl* pEvent, CRuntimeObjectImpl* pInstance, CRuntimeEventInvoke* pInvoke)
	{
		nint value = new IntPtr(*(int*)((nint)pEvent + 4));
		GCHandle gchandle = (GCHandle)value;
		EventInfo eventInfo = (EventInfo)gchandle.Target;
		nint value2 = new IntPtr(*(int*)((nint)pInstance + 8));
		GCHandle gchandle2 = (GCHandle)value2;
		CEventHandler value3 = new CEventHandler(gchandle2.Target, eventInfo, pInvoke);
		nint value4 = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle3 = (GCHandle)value4;
		gchandle3.Target = value3;
		((CEventHandler)gchandle3.Target).DoCreate();
	}

	/// <summary>
	/// Calls DoDestroy only when a handler was stored, so calling this before sl, or when sl failed
	/// before the store, does nothing.
	/// </summary>
	internal static unsafe void sm(CRuntimeEventHandlerImpl* o)
	{
		nint value = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle = (GCHandle)value;
		bool flag = gchandle.Target != null;
		if (flag)
		{
			((CEventHandler)gchandle.Target).DoDestroy();
		}
	}

	/// <summary>
	/// Stores the form handler in o's handle before it attaches it to pInstance, the same order
	/// that sl uses.
	/// </summary>
	internal static unsafe void sp(CRuntimeEventHandlerFormImpl* o, Form pInstance, CRuntimeEventForm* pInvoke)
	{
		CEventHandlerForm value = new CEventHandlerForm(pInvoke);
		nint value2 = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle = (GCHandle)value2;
		gchandle.Target = value;
		((CEventHandlerForm)gchandle.Target).DoCreate(pInstance);
	}

	/// <summary>
	/// A null Value stores a null type at Index.
	/// </summary>
	internal static unsafe void tf(CRuntimeMethodBindingImpl* o, int Index, CRuntimeTypeImpl* Value)
	{
		Type type;
		if (Value != null)
		{
			nint value = new IntPtr(*(int*)((nint)Value + 4));
			GCHandle gchandle = (GCHandle)value;
			type = (Type)gchandle.Target;
		}
		else
		{
			type = null;
		}
		nint value2 = new IntPtr(*(int*)((nint)o + 4));
		GCHandle gchandle2 = (GCHandle)value2;
		((CMethodBinding)gchandle2.Target).SetAt(Index, type);
	}

	/// <summary>
	/// Native callers get the flags, or 0 if reading them throws. The exception is passed to qb
	/// with pError instead of crossing into native code.
	/// </summary>
	internal static unsafe int tw(CRuntimeMethodBinding* o, CError* pError)
	{
		int result = 0;
		try
		{
			result = Module1.rs((CRuntimeMethodBindingImpl*)o);
		}
		catch (Exception ex)
		{
			Module1.qb(ex, pError);
		}
		return result;
	}

	/// <summary>
	/// Sets the flags under the same rule: exceptions go to qb and never reach the native caller.
	/// </summary>
	internal static unsafe void tx(CRuntimeMethodBinding* o, CError* pError, int Value)
	{
		try
		{
			Module1.rt((CRuntimeMethodBindingImpl*)o, Value);
		}
		catch (Exception ex)
		{
			Module1.qb(ex, pError);
		}
	}

	/// <summary>
	/// Returns the type count, or 0 after passing a failure to qb.
	/// </summary>
	internal static unsafe int ty(CRuntimeMethodBinding* o, CError* pError)
	{
		int result = 0;
		try
		{
			result = Module1.rr((CRuntimeMethodBindingImpl*)o);
		}
		catch (Exception ex)
		{
			Module1.qb(ex, pError);
		}
		return result;
	}

	/// <summary>
	/// Sets one binding slot and passes any exception to qb.
	/// </summary>
	internal static unsafe void ua(CRuntimeMethodBinding* o, CError* pError, int Index, CRuntimeType* Value)
	{
		try
		{
			Module1.tf((CRuntimeMethodBindingImpl*)o, Index, (CRuntimeTypeImpl*)Value);
		}
		catch (Exception ex)
		{
			Module1.qb(ex, pError);
		}
	}

	/// <summary>
	/// True when a value of t's type can be assigned to o's type, for example Control from Form.
	/// Either type being null gives false, and a thrown exception gives false after it is passed to
	/// qb.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool uf(CRuntimeType* o, CRuntimeType* t, CError* pError)
	{
		bool result = false;
		try
		{
			Type from = Module1.xg((aq*)((nint)o + 4));
			Type type = Module1.xg((aq*)((nint)t + 4));
			if (from != null && type != null)
			{
				result = from.IsAssignableFrom(type);
			}
		}
		catch (Exception ex)
		{
			Module1.qb(ex, pError);
		}
		return result;
	}

	/// <summary>
	/// True when the type is Form or derives from it. A null type gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ug(CRuntimeType* o, CError* pError)
	{
		bool result = false;
		try
		{
			Type type = Module1.xg((aq*)((nint)o + 4));
			if (type != null)
			{
				result = typeof(Form).IsAssignableFrom(type);
			}
		}
		catch (Exception ex)
		{
			Module1.qb(ex, pError);
		}
		return result;
	}

	/// <summary>
	/// Starts at -1, so a failure reported through qb is distinguishable from an argument list with
	/// zero entries.
	/// </summary>
	internal static unsafe int uw(CRuntimeMethodArgs* o, CError* pError)
	{
		int result = -1;
		try
		{
			result = Module1.sd((CRuntimeMethodArgsImpl*)o);
		}
		catch (Exception ex)
		{
			Module1.qb(ex, pError);
		}
		return result;
	}

	/// <summary>
	/// Sets one argument slot and passes any exception to qb.
	/// </summary>
	internal static unsafe void uz(CRuntimeMethodArgs* o, CError* pError, int Index, CRuntimeObject* Value)
	{
		try
		{
			Module1.sg((CRuntimeMethodArgsImpl*)o, Index, (CRuntimeObjectImpl*)Value);
		}
		catch (Exception ex)
		{
			Module1.qb(ex, pError);
		}
	}

	/// <summary>
	/// Tears down the event handler and passes any exception to qb.
	/// </summary>
	internal static unsafe void vm(CRuntimeEventHandler* o, CError* pError)
	{
		try
		{
			Module1.sm((CRuntimeEventHandlerImpl*)o);
		}
		catch (Exception ex)
		{
			Module1.qb(ex, pError);
		}
	}

	/// <summary>
	/// True only for a Control whose window has not been created yet. Any other object, or a null
	/// target, gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool vp(CRuntimeObject* o, CError* pError)
	{
		bool result = false;
		try
		{
			Control control = Module1.xi((aj*)((nint)o + 8)) as Control;
			bool flag = control != null && !control.Created;
			if (flag)
			{
				result = true;
			}
		}
		catch (Exception ex)
		{
			Module1.qb(ex, pError);
		}
		return result;
	}

	/// <summary>
	/// Reads the interface pointer in o's first word and raises a COM error with -2147467261 when
	/// it is 0, so callers never get a null interface. The accessors we, wg, wt, ww and xa repeat
	/// this check for their own interface types.
	/// </summary>
	internal static unsafe IIOStream* wc(x* o)
	{
		uint num = (uint)(*(int*)o);
		bool flag = num == 0U;
		if (flag)
		{
			Module1._com_issue_error(-2147467261);
		}
		return (IIOStream*)num;
	}

	internal static unsafe IResourceStrings* we(y* o)
	{
		uint num = (uint)(*(int*)o);
		bool flag = num == 0U;
		if (flag)
		{
			Module1._com_issue_error(-2147467261);
		}
		return (IResourceStrings*)num;
	}

	internal static unsafe IResourceBinaries* wg(z* o)
	{
		uint num = (uint)(*(int*)o);
		bool flag = num == 0U;
		if (flag)
		{
			Module1._com_issue_error(-2147467261);
		}
		return (IResourceBinaries*)num;
	}

	/// <summary>
	/// True when o's first word holds a non-null pointer. Nothing is raised for null.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool wl(al* o)
	{
		return *(int*)o != 0;
	}

	internal static unsafe IForeNETModuleContent* wt(ae* o)
	{
		uint num = (uint)(*(int*)o);
		bool flag = num == 0U;
		if (flag)
		{
			Module1._com_issue_error(-2147467261);
		}
		return (IForeNETModuleContent*)num;
	}

	internal static unsafe IForeNETAssembly* ww(n* o)
	{
		uint num = (uint)(*(int*)o);
		bool flag = num == 0U;
		if (flag)
		{
			Module1._com_issue_error(-2147467261);
		}
		return (IForeNETAssembly*)num;
	}

	internal static unsafe IForeNETModule* xa(k* o)
	{
		uint num = (uint)(*(int*)o);
		bool flag = num == 0U;
		if (flag)
		{
			Module1._com_issue_error(-2147467261);
		}
		return (IForeNETModule*)num;
	}

	/// <summary>
	/// Frees the handle in o's first word and zeroes that word. xh, xj and xl do the same for their
	/// own structures.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void xf(ap* o)
	{
		nint value = new IntPtr(*(int*)o);
		GCHandle gchandle = (GCHandle)value;
		gchandle.Free();
		*(int*)o = 0;
	}

	/// <summary>
	/// Returns the handle's target cast to Type. A target of another type makes the cast throw.
	/// </summary>
	internal static unsafe Type xg(aq* o)
	{
		nint value = new IntPtr(*(int*)o);
		GCHandle gchandle = (GCHandle)value;
		return (Type)gchandle.Target;
	}

	[DebuggerStepThrough]
	internal unsafe static void xh(aj* o)
	{
		nint value = new IntPtr(*(int*)o);
		GCHandle gchandle = (GCHandle)value;
		gchandle.Free();
		*(int*)o = 0;
	}

	internal unsafe static object xi(aj* o)
	{
		nint value = new IntPtr(*(int*)o);
		GCHandle gchandle = (GCHandle)value;
		return gchandle.Target;
	}

	[DebuggerStepThrough]
	internal unsafe static void xj(ak* o)
	{
		nint value = new IntPtr(*(int*)o);
		GCHandle gchandle = (GCHandle)value;
		gchandle.Free();
		*(int*)o = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static void xl(at* o)
	{
		nint value = new IntPtr(*(int*)o);
		GCHandle gchandle = (GCHandle)value;
		gchandle.Free();
		*(int*)o = 0;
	}

	/// <summary>
	/// Sets the Assembly as the handle's target and returns o, which xo reads back.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static av* xn(av* o, Assembly value)
	{
		nint value2 = new IntPtr(*(int*)o);
		GCHandle gchandle = (GCHandle)value2;
		gchandle.Target = value;
		return o;
	}

	internal unsafe static Assembly xo(av* o)
	{
		nint value = new IntPtr(*(int*)o);
		GCHandle gchandle = (GCHandle)value;
		return (Assembly)gchandle.Target;
	}

	/// <summary>
	/// Zeroes o before calling xr, so a failed call leaves o empty. Any negative result other than
	/// -2147467262 raises a COM error, while that value returns o as xr left it.
	/// </summary>
	internal unsafe static an* xp(an* o, IUnknown* p)
	{
		*(int*)o = 0;
		int num = Module1.xr(o, p);
		bool flag = num < 0;
		if (flag)
		{
			bool flag2 = num != -2147467262;
			if (flag2)
			{
				Module1._com_issue_error(num);
			}
		}
		return o;
	}
}
