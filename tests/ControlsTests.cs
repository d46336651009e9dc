/*
 * Drives a Button through a site from CWinFormsEventsHelper and reads Kernel counters before and
 * after each step, so each assertion checks a change of one rather than an absolute value. The
 * first test also shows a Form whose owner is given as a CForeNetWin32Handle. The other tests
 * cover a missing site or control, and a site destroyed before its control.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CForeNet;
using fr;
using frim;
using Microsoft.VisualC.MFC;
using Xunit;

public unsafe class ControlsTests
{
    [Fact]
    public void SiteControlBecomesRuntimeObjectAndSiteHearsItsWindow()
    {
        CError error = default(CError);
        Button button = new Button();
        CWinFormsControlSite* site = CWinFormsEventsHelper.CreateSite(button);
        CRuntimeObjectImpl* control = Kernel.NewObject();
        // The baselines are read here, before CreateControl and Dispose, so the later checks can
        // expect a rise of exactly one.
        int created = Kernel.stub_count(Kernel.SiteCreated), destroyed = Kernel.stub_count(Kernel.SiteDestroyed);
        Assert.True(Module1.rg(control, (COleControlSite*)site));
        Assert.Same(button, Kernel.Target(control));
        Assert.True(Module1.vp((CRuntimeObject*)control, &error));
        button.CreateControl();
        Assert.Equal(created + 1, Kernel.stub_count(Kernel.SiteCreated));
        // The LastSite slot must hold this site's own address as an int, which ties the creation
        // notice to this site.
        Assert.Equal((int)site, Kernel.stub_count(Kernel.LastSite));
        // vp returned true before CreateControl and must return false once the button has its
        // window.
        Assert.False(Module1.vp((CRuntimeObject*)control, &error));
        button.Dispose();
        Assert.Equal(destroyed + 1, Kernel.stub_count(Kernel.SiteDestroyed));
        CWinFormsEventsHelper.DestroySite(site);
        Form window = new Form();
        window.Show();
        Form owned = new Form();
        owned.Show(new CForeNetWin32Handle(window.Handle));
        Assert.Same(window, owned.Owner);
        owned.Close();
        window.Close();
    }

    [Fact]
    public void NoSiteOrNoControlGivesFalse()
    {
        CRuntimeObjectImpl* control = Kernel.NewObject();
        Assert.False(Module1.rg(control, null));
        int errors = Kernel.stub_count(Kernel.InvalidArg);
        CWinFormsControlSite* site = CWinFormsEventsHelper.CreateSite(null);
        Assert.False(Module1.rg(control, (COleControlSite*)site));
        Assert.Equal(errors + 1, Kernel.stub_count(Kernel.InvalidArg));
        CWinFormsEventsHelper.DestroySite(site);
        // This site is a bare block from @new with a GCHandle to a null target written into it. rg
        // must refuse it as well, and InvalidArg must rise a second time.
        site = (CWinFormsControlSite*)Module1.@new((uint)sizeof(CWinFormsControlSite));
        *(int*)((byte*)site + 240) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
        Assert.False(Module1.rg(control, (COleControlSite*)site));
        Assert.Equal(errors + 2, Kernel.stub_count(Kernel.InvalidArg));
        CWinFormsEventsHelper.DestroySite(site);
    }

    [Fact]
    public void DestroyedSiteHearsNoMoreOfItsControl()
    {
        Button button = new Button();
        CWinFormsControlSite* site = CWinFormsEventsHelper.CreateSite(button);
        button.CreateControl();
        // The site is destroyed while the button still has its window, so the later Dispose must
        // leave SiteDestroyed at its baseline.
        CWinFormsEventsHelper.DestroySite(site);
        int destroyed = Kernel.stub_count(Kernel.SiteDestroyed);
        button.Dispose();
        Assert.Equal(destroyed, Kernel.stub_count(Kernel.SiteDestroyed));
    }
}
