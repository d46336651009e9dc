/*
 * Adapts native interface pointers and window handles to the managed interfaces of the
 * Prognoz.Fore compiler library and Windows Forms. Constructors taking a pointer-to-pointer move
 * ownership: they copy the caller's pointer into a field and null the caller's slot, so one object
 * holds each reference. The code source, message visitor and reference loader wrap pointers for
 * compiler callbacks, and CForeNetMakeRef bundles them with references for one build.
 * CEventHandler attaches a handler to an event by reflection and removes it later, so DoCreate
 * must run before DoDestroy. The struct helpers copy and destroy native-layout values.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;
using Microsoft.VisualC.MFC;
using Prognoz.Fore;
using Prognoz.Fore.Message;
using Prognoz.Fore.Util;
using Prognoz.Fore.Lexer;
#region VC++
namespace Microsoft.VisualC.MFC
{
    /// <summary>
    /// Wraps a raw native window handle so Windows Forms APIs that take an IWin32Window can use it
    /// as an owner window.
    /// </summary>
    public class CWin32Window : IWin32Window
    {
        unsafe public CWin32Window(HWND__* hWnd)
        {
            this.m_hWnd=hWnd;
        }
 
        unsafe public virtual IntPtr Handle
        {
            get
            {
                // Converts the stored pointer straight into an IntPtr, so a null handle comes back
                // as IntPtr.Zero.
                return (IntPtr)m_hWnd;
            }
        }

        unsafe private HWND__* m_hWnd;
    };
}
#endregion
#region ForeNet
    namespace ATL
    {
        [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
        internal struct CAtlBasePtr
        {
            [SpecialName]
            public static unsafe void CopyConstruct(CAtlBasePtr* o, CAtlBasePtr* p)
            {
                // Copying and destroying this four-byte value are both delegated to Module1
                // routines, which get the destination and source addresses.
                Module1.ye(o, p);
            }

            [SpecialName]
            public static unsafe void Destruct(CAtlBasePtr* o)
            {
                Module1.yf(o);
            }
        }
    }

    [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct _bstr_t
    {
        /// <summary>
        /// The shared block: the string at 0, a second buffer at 4 and the count at 8.
        /// </summary>
        [NativeCppClass, MiscellaneousBits(64), DebugInfoInPDB, StructLayout(LayoutKind.Sequential, Size = 12)]
        internal struct Data_t
        {
        }

        [SpecialName]
        public static unsafe void CopyConstruct(_bstr_t* o, _bstr_t* p)
        {
            // Only the pointer to the shared block is copied, so both values then refer to one
            // block, and its count at offset 8 is raised atomically to record the extra holder.
            int value = *(int*)p;
            *(int*)o = value;
            // A zero pointer means no block exists, so there is no count to raise.
            if (value != 0)
            {
                Module1.InterlockedIncrement((int*)(value + 8));
            }
        }

        [SpecialName]
        public static unsafe void Destruct(_bstr_t* o)
        {
            // The first four bytes are read as the block address, and zero means this value holds
            // nothing.
            uint value = (uint)(*(int*)o);
            if (value != 0u)
            {
                // Module1.nt gets the block, and the pointer is zeroed afterwards, so calling
                // Destruct a second time does nothing.
                Module1.nt((_bstr_t.Data_t*)value);
                *(int*)o = 0;
            }
        }
    }

    /// <summary>
    /// A plain carrier for the compilation info, message visitor, assembly loader and reference
    /// list used together in one build.
    /// </summary>
    internal class CForeNetMakeRef
    {
        public CForeNetMakeRef()
        {
        }

        public CompilationInfo Info;
        public IMessageVisitor Visitor;
        public IAssemblyLoader ReferenceLoader;
        public IList<Object> References;
    }

    partial class CForeNETCodeSource :  ICodeSource, IDisposable
    {
        #region ICodeSource Members
        string ICodeSource.Name
        {
            get 
            {
                return m_Name;
            }
        }
        #endregion
        #region IForeNETModule *
        unsafe public CForeNETCodeSource(IForeNETModule **_pModule, string _Name, string _Text)
        {
            // Takes over the module reference and clears the caller's pointer, so the caller won't
            // release it too.
            m_pModule = *_pModule;
            *_pModule = null;
            m_Name = _Name;
            m_Reader = null;
            // With null text no reader is created and m_Reader stays null, so code that reads the
            // source must allow for that.
            if( _Text != null )
            {
                m_Reader = new StringReader( _Text );
            }
        }
        #endregion
        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            // Called after Dispose(true) so the runtime skips finalizing an object that is already
            // cleaned up.
            System.GC.SuppressFinalize(this);
        }
        #endregion
        unsafe private IForeNETModule *m_pModule;
        private String m_Name;
        private TextReader m_Reader;
    }
    partial class CForeNETMessageVisitor : Prognoz.Fore.Message.IMessageVisitor, IDisposable
    {
        #region Constructor

        /// <summary>
        /// Takes ownership of both the callback and the message list, nulling each caller pointer
        /// after the copy.
        /// </summary>
        unsafe public CForeNETMessageVisitor( IForeCallbackInfo **pCallback, IStringList **pMessages )
        {
            IForeCallbackInfo *tCallback = *pCallback;
            *pCallback = null;
            m_pCallback = tCallback;
            IStringList *tMessages = *pMessages;
            *pMessages = null;
            m_pMessages = tMessages;
        }

        #endregion
        private void DoRelease()
        {
            ReleasePtrs();
        }
        #region IMessageVisitor

        public void Visit(WarningMessage message)
        {
            // Each Visit overload only maps its message class to the matching native message type
            // and passes both to VisitAbstract. For example, an ErrorMessage goes out as
            // FORE_COMPILER_MESSAGE_ERROR.
            VisitAbstract(tagForeCompilerMessageType.FORE_COMPILER_MESSAGE_WARNING, message); 
        }

        public void Visit(ErrorMessage message)
        {
            VisitAbstract(tagForeCompilerMessageType.FORE_COMPILER_MESSAGE_ERROR, message);
        }

        public void Visit(InfoMessage message)
        {
            VisitAbstract(tagForeCompilerMessageType.FORE_COMPILER_MESSAGE_INFORMATION, message);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            // The native pointers are released only on an explicit Dispose, not when called with
            // false.
            if (disposing)
            {
                ReleasePtrs();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
        unsafe public IForeCallbackInfo *m_pCallback;
        unsafe public IStringList *m_pMessages;
    };
    internal partial class CForeNetAssemblyReference : IDisposable
    {
        #region Constructor
        /// <summary>
        /// A reference given by name is marked as a system reference and has no native assembly
        /// pointer.
        /// </summary>
        public CForeNetAssemblyReference(String sAssembly)
        {
            m_bSystem = true;
            m_bLoaded = false;
            m_sAssembly = sAssembly;
        }

        /// <summary>
        /// A reference built from a native assembly is marked non-system, and this object takes
        /// over the pointer, nulling the caller's copy.
        /// </summary>
        unsafe public CForeNetAssemblyReference(IForeNETAssembly **pAssembly)
        {
            m_bSystem = false;
            m_bLoaded = false;
            IForeNETAssembly *tAssembly = *pAssembly;
            *pAssembly = null;
            m_pAssembly = tAssembly;
        }

        #endregion
        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
        public Boolean m_bSystem;
        public Boolean m_bLoaded;
        public String m_sAssembly;
        unsafe public IForeNETAssembly *m_pAssembly;
    }
    partial class CForeNETReferenceLoader : IAssemblyLoader, IDisposable
    {
        #region Constructor
        /// <summary>
        /// Takes ownership of the make arguments, nulling the caller's pointer.
        /// </summary>
        unsafe public CForeNETReferenceLoader( IForeNETMakeArgs **pArgs )
        {
            IForeNETMakeArgs *tArgs = *pArgs;
            *pArgs = null;
            m_pArgs = tArgs;
        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion
        unsafe public IForeNETMakeArgs *m_pArgs;
    }
    class CMethodArgs
    {
        #region Constructors
        /// <summary>
        /// This form sets no parameter info, so GetName needs the constructor that takes the method.
        /// </summary>
        public CMethodArgs(int Count)
        {
            m_ArgCount=0;
            m_Parameters=null;
            m_Values=null;
            // The value array exists only when Count is positive, so for zero or a negative count
            // m_Values stays null and GetAt and SetAt throw.
            m_ArgCount=Count;
            if (Count>0)
            {
                m_Values=new Object[Count];
            }
        }

        public CMethodArgs(MethodBase Method)
        {
            m_ArgCount=0;
            m_Parameters=null;
            m_Values=null;
            // The count comes from the method's parameter list. For a method with two parameters,
            // m_ArgCount is 2 and m_Values has two null slots.
            ParameterInfo[] p=Method.GetParameters();
            m_Parameters=p;
            int Len;
            Len=p.Length;
            m_ArgCount=Len;
            if (Len>0)
            {
                m_Values=new Object[Len];
            }
        }

        #endregion
        #region Initialize
        /// <summary>
        /// A positive count replaces m_Values with a new empty array. Otherwise the old array is
        /// kept, even though m_ArgCount changes.
        /// </summary>
        public void Init(int Count)
        {
            m_ArgCount=Count;
            if (Count>0)
            {
                m_Values=new Object[Count];
            }
        }

        #endregion
        #region Get Methods
        public int GetCount()
        {
            return m_ArgCount;
        }

        public String GetName(int Index)
        {
            // Throws when m_Parameters is null or Index is out of range.
            return m_Parameters[Index].Name;
        }

        public Object GetAt(int Index)
        {
            return m_Values[Index];
        }

        #endregion
        #region Set Methods
        public void SetAt(int Index, Object Value)
        {
            // Array.SetValue throws for an index outside the array, and the value must suit the
            // array's object element type.
            m_Values.SetValue(Value, Index);
        }

        #endregion
        #region Fields
        public int m_ArgCount;
        public ParameterInfo[] m_Parameters;
        public Object[] m_Values;
        #endregion
    }
    partial class CEventHandler
    {
        #region Constructor
        unsafe public CEventHandler(Object Instance, EventInfo EventInfo, CRuntimeEventInvoke *Invoke)
        {
            m_Invoke=null;
            m_Instance=Instance;
            m_EventInfo=EventInfo;
            m_Invoke=Invoke;
            m_bCreated=false;
        }

        #endregion
        #region CreateDelegate
        public Delegate CreateDelegate(EventInfo EventInfo)
        {
            // The handler is this object's EventHandler method, bound as a standard EventHandler
            // delegate.
            EventHandler hand=EventHandler;
            Type type=EventInfo.EventHandlerType;
            Delegate Method;
            // If the event uses another delegate type, a delegate of that type is built over the
            // same method and target. Delegate.CreateDelegate throws if the signatures don't
            // match.
            if(type!=hand.GetType())
            {
                Method=Delegate.CreateDelegate(type, this, hand.Method);
            }
            else
            {
                Method=hand;
            }
            return Method;
        }

        #endregion
        #region DoCreate
        public void DoCreate()
        {
            Object Instance=m_Instance;
            EventInfo EventInfo=m_EventInfo;
            if(EventInfo!=null)
            {
                // m_bCreated is set only once the handler is actually attached, so DoDestroy tries
                // a removal only after a successful DoCreate.
                Delegate method=CreateDelegate(EventInfo);
                if(method!=null)
                {
                    EventInfo.AddEventHandler(Instance, method);
                    m_bCreated=true;
                    return;
                }
            }
        }

        #endregion
        #region DoDestroy
        unsafe public void DoDestroy()
        {
            Object Instance=m_Instance;
            EventInfo EventInfo=m_EventInfo;
            // The fields are cleared before the removal, so a later DoCreate on this object does
            // nothing.
            m_Invoke=null;
            m_EventInfo=null;
            m_Instance=null;
            if(m_bCreated)
            {
                m_bCreated=false;
                if(EventInfo!=null)
                {
                    // A new delegate is built for the removal. It matches the attached one because
                    // delegates with the same target and method compare equal.
                    Delegate method=CreateDelegate(EventInfo);
                    EventInfo.RemoveEventHandler(Instance, method);
                }
            }
        }

        #endregion
        unsafe public CRuntimeEventInvoke *m_Invoke;
        public Object m_Instance;
        public EventInfo m_EventInfo;
        public bool m_bCreated;
    };

    partial class CEventHandlerForm : IDisposable
    {
        #region Constructor
        unsafe public CEventHandlerForm(CRuntimeEventForm *Invoke)
        {
            m_Invoke=null;
            m_Invoke=Invoke;
        }

        #endregion
        #region CreateDelegateShown
        public EventHandler CreateDelegateShown()
        {
            return EventShown;
        }

        public EventHandler CreateDelegateDestroyed()
        {
            return EventDestroyed;
        }

        /// <summary>
        /// Subscribes this object's shown and destroyed handlers to the form's handle creation and
        /// handle destruction. A null form is ignored.
        /// </summary>
        public void DoCreate(Form Instance)
        {
            if(Instance!=null)
            {
                Instance.HandleCreated+=EventShown;
                Instance.HandleDestroyed+=EventDestroyed;
            }
        }
        #endregion
        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
        unsafe public CRuntimeEventForm *m_Invoke;
    };
    /// <summary>
    /// Exposes an IntPtr handle as IWin32Window through an explicit interface member, so Handle is
    /// reachable only through the interface, while m_Handle can be read directly.
    /// </summary>
    class CForeNetWin32Handle : IWin32Window
    {
        public CForeNetWin32Handle(IntPtr Handle)
        {
            m_Handle=Handle;
        }

        #region IWin32Window Members
        IntPtr IWin32Window.Handle
        {
            get 
            {
                return m_Handle;
            }
        }

        #endregion
        public IntPtr m_Handle;
    }
#endregion
