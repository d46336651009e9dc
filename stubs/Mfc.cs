// Stand-in for MFC's managed helper of a WinForms control site (outside code), and for the part of
// MFC that builds such a site around a control: a native block laid out as this DLL reads it, with
// a GCHandle to the helper at 240. The helper hands the control's handle created and destroyed to
// the site's handlers (Module1.pp and Module1.pq), with the site 236 bytes in, as MFC's site does.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.VisualC.MFC
{
    public class CWinFormsEventsHelper
    {
        public Control m_pControl;
        private unsafe readonly CWinFormsControlSite* m_pSink;

        internal unsafe CWinFormsEventsHelper(CWinFormsControlSite* pSink, Control pControl)
        {
            m_pSink = pSink;
            m_pControl = pControl;
            if (pControl != null)
            {
                pControl.HandleCreated += OnHandleCreated;
                pControl.HandleDestroyed += OnHandleDestroyed;
            }
        }

        private unsafe void OnHandleCreated(object sender, EventArgs e)
        {
            Module1.pp(m_pSink, sender, e);
        }

        private unsafe void OnHandleDestroyed(object sender, EventArgs e)
        {
            Module1.pq(m_pSink, sender, e);
        }

        /// <summary>
        /// A site for the control (none: a site whose helper holds no control).
        /// </summary>
        internal static unsafe CWinFormsControlSite* CreateSite(Control pControl)
        {
            CWinFormsControlSite* site = (CWinFormsControlSite*)Module1.@new((uint)sizeof(CWinFormsControlSite));
            CWinFormsEventsHelper helper = new CWinFormsEventsHelper((CWinFormsControlSite*)((byte*)site + 236), pControl);
            *(int*)((byte*)site + 240) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(helper));
            return site;
        }

        /// <summary>
        /// The control no longer reaches the site once it is destroyed.
        /// </summary>
        internal static unsafe void DestroySite(CWinFormsControlSite* site)
        {
            GCHandle handle = GCHandle.FromIntPtr((IntPtr)(*(int*)((byte*)site + 240)));
            CWinFormsEventsHelper helper = (CWinFormsEventsHelper)handle.Target;
            if (helper?.m_pControl != null)
            {
                helper.m_pControl.HandleCreated -= helper.OnHandleCreated;
                helper.m_pControl.HandleDestroyed -= helper.OnHandleDestroyed;
            }
            handle.Free();
            Module1.delete(site);
        }
    }
}
