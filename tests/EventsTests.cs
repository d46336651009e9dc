using System.Windows.Forms;
using ATL;
using CForeNet;
using fr;
using frim;
using Xunit;

public unsafe class EventsTests
{
    private static CRuntimeEventHandlerImpl* Attach(CRuntimeObjectImpl* instance, string eventName, void* invoke)
    {
        CRuntimeEventImpl* e = Native.New<CRuntimeEventImpl>();
        CAtlBasePtr atl = Native.Atl(eventName);
        Module1.sj(e, Native.TypeOf(instance), &atl);
        CAtlBasePtr.Destruct(&atl);
        CRuntimeEventHandlerImpl* handler = Native.New<CRuntimeEventHandlerImpl>();
        Module1.sl(handler, e, instance, (CRuntimeEventInvoke*)invoke);
        return handler;
    }

    [Fact]
    public void KernelHandlerIsCalledUntilDetached()
    {
        CError error = default(CError);
        CRuntimeObjectImpl* button = Native.Construct("System.Windows.Forms.Button" + Native.Forms);
        void* invoke = Kernel.kn_new(Kernel.Invoke);
        CRuntimeEventHandlerImpl* handler = Attach(button, "Click", invoke);
        ((Button)Native.Target(button)).PerformClick();
        ((Button)Native.Target(button)).PerformClick();
        Assert.Equal(2, Kernel.kn_calls(invoke, 0));
        Module1.vm((CRuntimeEventHandler*)handler, &error);
        ((Button)Native.Target(button)).PerformClick();
        Assert.Equal(2, Kernel.kn_calls(invoke, 0));
        Assert.Equal(0, *(int*)&error);
        Kernel.kn_free(invoke);
    }

    [Fact]
    public void OtherDelegateTypesDetachTwiceAndMissingEvents()
    {
        CError error = default(CError);
        CRuntimeObjectImpl* panel = Native.Construct("System.Windows.Forms.Panel" + Native.Forms);
        void* invoke = Kernel.kn_new(Kernel.Invoke);
        CRuntimeEventHandlerImpl* added = Attach(panel, "ControlAdded", invoke), missing = Attach(panel, "NoSuchEvent", invoke);
        ((Panel)Native.Target(panel)).Controls.Add(new Label());
        Assert.Equal(1, Kernel.kn_calls(invoke, 0));
        Module1.vm((CRuntimeEventHandler*)added, &error);
        Module1.vm((CRuntimeEventHandler*)added, &error);
        Module1.vm((CRuntimeEventHandler*)missing, &error);
        ((Panel)Native.Target(panel)).Controls.Add(new Label());
        Assert.Equal(1, Kernel.kn_calls(invoke, 0));
        Assert.Equal(0, *(int*)&error);
        Kernel.kn_free(invoke);
    }

    [Fact]
    public void FormReportsShownAndDestroyedUntilReleased()
    {
        void* callback = Kernel.kn_new(Kernel.Form);
        CRuntimeEventHandlerFormImpl* hook = Native.New<CRuntimeEventHandlerFormImpl>();
        Form form = new Form(), released = new Form();
        Module1.sp(hook, form, (CRuntimeEventForm*)callback);
        form.Show();
        Assert.Equal(1, Kernel.kn_calls(callback, 0));
        form.Close();
        Assert.Equal(1, Kernel.kn_calls(callback, 1));
        Module1.sp(hook, released, (CRuntimeEventForm*)callback);
        Module1.sq(hook);
        released.Show();
        released.Close();
        Assert.Equal(1, Kernel.kn_calls(callback, 0));
        Assert.Equal(1, Kernel.kn_calls(callback, 1));
        Kernel.kn_free(callback);
    }
}
