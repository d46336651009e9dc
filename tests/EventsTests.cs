/*
 * Attaches objects made by Kernel.kn_new to WinForms events by name and counts how often each is
 * called. The tests then check that vm, or sq on a form hook, stops further calls. Each test
 * passes its object to kn_free at the end.
 */
using System.Windows.Forms;
using ATL;
using CForeNet;
using fr;
using frim;
using Xunit;

public unsafe class EventsTests
{
    [Fact]
    public void KernelHandlerIsCalledUntilDetached()
    {
        CError error = default(CError);
        CRuntimeObjectImpl* button = Kernel.Construct("System.Windows.Forms.Button" + Kernel.Forms);
        void* invoke = Kernel.kn_new(Kernel.Invoke);
        CRuntimeEventHandlerImpl* handler = Kernel.Attach(button, "Click", invoke);
        ((Button)Kernel.Target(button)).PerformClick();
        ((Button)Kernel.Target(button)).PerformClick();
        // Two PerformClick calls must give exactly two calls on slot 0.
        Assert.Equal(2, Kernel.kn_calls(invoke, 0));
        Module1.vm((CRuntimeEventHandler*)handler, &error);
        ((Button)Kernel.Target(button)).PerformClick();
        Assert.Equal(2, Kernel.kn_calls(invoke, 0));
        // The CError started from default, so its first word must still be zero after the attach,
        // the clicks and vm.
        Assert.Equal(0, *(int*)&error);
        Kernel.kn_free(invoke);
    }

    [Fact]
    public void OtherDelegateTypesDetachTwiceAndMissingEvents()
    {
        CError error = default(CError);
        CRuntimeObjectImpl* panel = Kernel.Construct("System.Windows.Forms.Panel" + Kernel.Forms);
        void* invoke = Kernel.kn_new(Kernel.Invoke);
        // ControlAdded uses ControlEventHandler rather than EventHandler, and NoSuchEvent names no
        // event on Panel, yet Attach is still called for both.
        CRuntimeEventHandlerImpl* added = Kernel.Attach(panel, "ControlAdded", invoke), missing = Kernel.Attach(panel, "NoSuchEvent", invoke);
        ((Panel)Kernel.Target(panel)).Controls.Add(new Label());
        Assert.Equal(1, Kernel.kn_calls(invoke, 0));
        Module1.vm((CRuntimeEventHandler*)added, &error);
        // vm runs twice on the same handler and once on the handler for the missing event, and the
        // CError must stay at zero through all three calls.
        Module1.vm((CRuntimeEventHandler*)added, &error);
        Module1.vm((CRuntimeEventHandler*)missing, &error);
        ((Panel)Kernel.Target(panel)).Controls.Add(new Label());
        Assert.Equal(1, Kernel.kn_calls(invoke, 0));
        Assert.Equal(0, *(int*)&error);
        Kernel.kn_free(invoke);
    }

    [Fact]
    public void FormReportsShownAndDestroyedUntilReleased()
    {
        void* callback = Kernel.kn_new(Kernel.Form);
        CRuntimeEventHandlerFormImpl* hook = Kernel.New<CRuntimeEventHandlerFormImpl>();
        Form form = new Form(), released = new Form();
        Module1.sp(hook, form, (CRuntimeEventForm*)callback);
        form.Show();
        // Slot 0 counts the Show, and slot 1 counts the Close.
        Assert.Equal(1, Kernel.kn_calls(callback, 0));
        form.Close();
        Assert.Equal(1, Kernel.kn_calls(callback, 1));
        Module1.sp(hook, released, (CRuntimeEventForm*)callback);
        // After sq, showing and closing the second form must leave both slots at one.
        Module1.sq(hook);
        released.Show();
        released.Close();
        Assert.Equal(1, Kernel.kn_calls(callback, 0));
        Assert.Equal(1, Kernel.kn_calls(callback, 1));
        Kernel.kn_free(callback);
    }
}
