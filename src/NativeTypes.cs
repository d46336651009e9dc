/*
 * Declares the native C++ types that the managed side of this DLL only ever points at. Each struct
 * is empty, so its StructLayout Size alone sets its sizeof, and managed code has no fields to
 * read. Code reaches a struct's contents through pointer offsets, as Kernel.Target reads at o + 8
 * and CWinFormsEventsHelper.CreateSite writes at site + 240. Blocks are allocated by sizeof, as
 * Kernel.New<T> passes sizeof(T) to Module1.@new. A Size therefore has to cover every offset read
 * or written in its block; one that is too small leads to writes past the allocation. The three
 * enums take their numbers from declaration order.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

// Windows and OLE. tagVARIANT has the 24 bytes that the runtime's marshaller writes in a 64-bit process.
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
public struct HWND__
{
}

/// <summary>
/// Like HWND__ above, this is a 4-byte block with no fields. Its size matters only where it is
/// allocated or measured with sizeof, not where it is passed by pointer.
/// </summary>
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HINSTANCE__
{
}

/// <summary>
/// Kernel.FromVariant stackallocs sizeof(tagVARIANT) bytes, writes the VARTYPE as a short at offset
/// 0 and an IntPtr at offset 8, so the value ends at byte 16, inside these 24. VariantInit and
/// VariantClear then work on the whole block.
/// </summary>
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct tagVARIANT
{
}

/// <summary>
/// _variant_t adds no data to the VARIANT it wraps, so it keeps the same 24 bytes; the two sizes
/// have to change together.
/// </summary>
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct _variant_t
{
}

/// <summary>
/// A GUID's Data1 to Data4 take 4 + 2 + 2 + 8 = 16 bytes.
/// </summary>
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _GUID
{
}

/// <summary>
/// The shown code reaches IUnknown and the interface structs after it only through pointers. The
/// tests cast kn_new results straight to IForeNETModule*, IForeCallbackInfo* and the like, which
/// changes no bytes.
/// </summary>
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IUnknown
{
}

/// <summary>
/// Two 32-bit coordinates, x then y: 4 + 4 = 8 bytes.
/// </summary>
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct tagPOINT
{
}

/// <summary>
/// cx and cy, 4 bytes each.
/// </summary>
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct tagSIZE
{
}

/// <summary>
/// left, top, right and bottom, 4 bytes each: 4 × 4 = 16.
/// </summary>
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct tagRECT
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct tagMSG
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _EXCEPTION_POINTERS
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ITypeLib
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IConnectionPoint
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ICollection
{
}

// MFC and ATL.
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CObject
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CObjectPtr
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CCmdTarget
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CWnd
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CFile
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CPtrArray
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CRuntimeClass
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CTypeLibCache
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct COleControlContainer
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct COleControlSite
{
}

/// <summary>
/// CWinFormsEventsHelper.CreateSite allocates sizeof this type, gives its helper the address 236
/// bytes in and stores the helper's GCHandle as an int at 240. That int ends exactly at 244, so a
/// smaller Size makes CreateSite and DestroySite reach past the block.
/// </summary>
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 244)]
internal struct CWinFormsControlSite
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CControlCreationInfo
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CControlCreationInfoEx
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AFX_CMDHANDLERINFO
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AFX_CONNECTIONMAP
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AFX_DISPMAP
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AFX_EVENTSINKMAP
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AFX_INTERFACEMAP
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AFX_MAINTAIN_STATE2
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AFX_MODULE_STATE
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AFX_MSGMAP
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AFX_OLECMDMAP
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IAtlStringMgr
{
}

// The kernel's interfaces that KeForeNet.cs holds, and its event callbacks.
internal enum tagForeCompilerMessageType
{
    /// <summary>
    /// Declaration order numbers these 0, 1 and 2. CompileTests casts the kind that kn_message
    /// reports straight to this enum and compares the printed names, so inserting or reordering
    /// members changes which name each kind shows.
    /// </summary>
    FORE_COMPILER_MESSAGE_INFORMATION,
    FORE_COMPILER_MESSAGE_WARNING,
    FORE_COMPILER_MESSAGE_ERROR
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IForeNETModule
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IForeNETAssembly
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IForeNETMakeArgs
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IForeCallbackInfo
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IStringList
{
}

/// <summary>
/// Kernel.Attach takes the invoke target as void* and casts it to this type only to match the
/// parameter; no bytes change.
/// </summary>
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CRuntimeEventInvoke
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CRuntimeEventForm
{
}

// C++ run-time start-up.
internal static class Progress
{
    /// <summary>
    /// NotStarted is 0, Started 1 and Finished 2 by declaration order; inserting a member would
    /// renumber the ones after it.
    /// </summary>
    internal enum State
    {
        NotStarted,
        Started,
        Finished
    }
}

/// <summary>
/// __uninitialized is 0, __initializing 1 and __initialized 2, again by declaration order.
/// </summary>
internal enum __enative_startup_state
{
    __uninitialized,
    __initializing,
    __initialized
}

internal class ThisModule
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct LanguageSupport
{
}

[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct PostDllMain
{
}

/// <summary>
/// Size 1 is the smallest a C++ object may have, the size C++ gives a class with no data members.
/// </summary>
[NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct PostRawDllMain
{
}

// The kernel's other interfaces.
namespace CForeNetImport
{
    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IForeNETModuleContent
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IIOStream
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IResourceStrings
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IResourceBinaries
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IMetabaseObjectDescriptor
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IMetabaseObjectDescriptors
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IMetabaseBindContext
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct INamedEntityModel
    {
    }
}

// This DLL's own native classes. CError: the message (_bstr_t) at 0, the HRESULT at 4.
namespace CForeNet
{
    /// <summary>
    /// Kernel.Construct declares one as default(CError) on the stack and passes its address, so all
    /// 8 bytes start out zeroed.
    /// </summary>
    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CError
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CMakeArgs
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct CAppDomain
    {
    }
}

// The runtime objects' interface forms.
namespace frim
{
    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct CRuntimeObject
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct CRuntimeType
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct CRuntimeMethodBinding
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct CRuntimeMethodArgs
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct CRuntimeEventHandler
    {
    }
}

// The runtime objects. The .NET part is a GCHandle at 4 (at 8 in CRuntimeObjectImpl); CRuntimeImpl keeps its category at 8.
namespace fr
{
    /// <summary>
    /// The category's 4 bytes at offset 8 end at 12, which is exactly the Size.
    /// </summary>
    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct CRuntimeImpl
    {
    }

    /// <summary>
    /// Kernel.NewObject allocates sizeof this type, and Kernel.Target reads a 4-byte b.aj slot at
    /// offset 8, which ends at 12. Any slot added after it needs a larger Size.
    /// </summary>
    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct CRuntimeObjectImpl
    {
    }

    /// <summary>
    /// This and the other 8-byte types in this namespace end right after the 4-byte slot at offset
    /// 4. Kernel.New&lt;T&gt; allocates them by this sizeof, so adding data means raising the Size.
    /// </summary>
    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CRuntimeTypeImpl
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CRuntimeMethodImpl
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CRuntimeMethodBindingImpl
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CRuntimeMethodArgsImpl
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CRuntimeEventImpl
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CRuntimeEventHandlerImpl
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct CRuntimeEventHandlerFormImpl
    {
    }
}

// COM pointer slots, and the ATL base string.
namespace a
{
    /// <summary>
    /// Every struct in this namespace is a 4-byte block with no fields.
    /// </summary>
    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct k
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct n
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct x
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct y
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct z
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ae
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct al
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct am
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct an
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ao
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct au
    {
    }
}

// GCHandle slots.
namespace b
{
    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct c
    {
    }

    /// <summary>
    /// Kernel.Target casts the address 8 bytes into a CRuntimeObjectImpl to a pointer of this type,
    /// so these 4 bytes fill that object's last bytes.
    /// </summary>
    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct aj
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ak
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ap
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct aq
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct at
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct av
    {
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct bh
    {
    }
}
