using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Prognoz.Fore;
using Prognoz.Fore.Message;
#region ForeNet
    partial class CForeNETCodeSource
    {
        #region ICodeSource Members
        TextReader ICodeSource.Reader
        {
            get
            {
                return m_Reader;
            }
        }
        #endregion
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            unsafe
            {
                // The slot is cleared with the release, so the module is released once.
                if (disposing && m_pModule != null)
                {
                    Module1.abm((IUnknown*)m_pModule);
                    m_pModule = null;
                }
            }
        }
    }
    partial class CForeNETMessageVisitor
    {
        /// <summary>
        /// The message goes to the kernel's callback with its module, text, kind, line and column, and
        /// its text to the message list. The callback's third text is left empty.
        /// </summary>
        unsafe private void VisitAbstract(tagForeCompilerMessageType Type, AbstractMessage message)
        {
            _bstr_t module;
            _bstr_t text;
            _bstr_t none = default(_bstr_t);
            fixed (char* pModule = message.Module, pText = message.Text)
            {
                Module1.nn(&module, pModule);
                Module1.nn(&text, pText);
            }
            try
            {
                Module1.zg(m_pCallback, &module, &text, &none, Type, message.Line, message.Column);
                Module1.yu(m_pMessages, &text);
            }
            finally
            {
                _bstr_t.Destruct(&text);
                _bstr_t.Destruct(&module);
            }
        }

        unsafe private void ReleasePtrs()
        {
            if (m_pCallback != null)
            {
                Module1.abm((IUnknown*)m_pCallback);
                m_pCallback = null;
            }
            if (m_pMessages != null)
            {
                Module1.abm((IUnknown*)m_pMessages);
                m_pMessages = null;
            }
        }
    }
    internal partial class CForeNetAssemblyReference
    {
        /// <summary>
        /// The name that the compiler reports the reference by.
        /// </summary>
        public override String ToString()
        {
            return m_sAssembly;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            unsafe
            {
                if (disposing && m_pAssembly != null)
                {
                    Module1.abm((IUnknown*)m_pAssembly);
                    m_pAssembly = null;
                }
            }
        }
    }
    partial class CForeNETReferenceLoader
    {
        #region IAssemblyLoader Members
        /// <summary>
        /// A system reference loads by its name, one of the kernel's assemblies by the name that it
        /// gives (yn). Null when it does not load.
        /// </summary>
        unsafe Assembly IAssemblyLoader.Load(object Reference)
        {
            CForeNetAssemblyReference reference = (CForeNetAssemblyReference)Reference;
            if (!reference.m_bSystem)
            {
                _bstr_t name;
                Module1.yn(&name, reference.m_pAssembly);
                reference.m_sAssembly = Module1.pu(&name);
                _bstr_t.Destruct(&name);
            }
            Assembly assembly = null;
            try
            {
                assembly = Assembly.Load(reference.m_sAssembly);
            }
            catch (IOException)
            {
            }
            catch (ArgumentException)
            {
            }
            reference.m_bLoaded = assembly != null;
            return assembly;
        }
        #endregion
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            unsafe
            {
                if (disposing && m_pArgs != null)
                {
                    Module1.abm((IUnknown*)m_pArgs);
                    m_pArgs = null;
                }
            }
        }
    }
    /// <summary>
    /// The parameter types and flags that a method is looked up by (ry).
    /// </summary>
    class CMethodBinding
    {
        public CMethodBinding(int TypeCount)
        {
            m_TypeCount=TypeCount;
            m_Flags=BindingFlags.Default;
            m_Types=new Type[TypeCount];
        }

        public void SetAt(int Index, Type Value)
        {
            m_Types[Index]=Value;
        }

        public int m_TypeCount;
        public BindingFlags m_Flags;
        public Type[] m_Types;
    }
    partial class CEventHandler
    {
        /// <summary>
        /// Bound to every event that DoCreate attaches; each call reaches the kernel's handler.
        /// </summary>
        unsafe public void EventHandler(Object sender, EventArgs e)
        {
            if(m_Invoke!=null)
            {
                Module1.abr(m_Invoke);
            }
        }
    }
    partial class CEventHandlerForm
    {
        unsafe public void EventShown(Object sender, EventArgs e)
        {
            if(m_Invoke!=null)
            {
                Module1.abt(m_Invoke);
            }
        }

        unsafe public void EventDestroyed(Object sender, EventArgs e)
        {
            if(m_Invoke!=null)
            {
                Module1.abu(m_Invoke);
            }
        }

        /// <summary>
        /// Lets go of the kernel's callback, so later events no longer reach it.
        /// </summary>
        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            m_Invoke=null;
        }
    }
#endregion
