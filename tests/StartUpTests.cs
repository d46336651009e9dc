/*
 * Follows module load and unload through Kernel.Log and the native startup state. Each test calls
 * mp first, after which the log ends with the detach entries and the state reads uninitialized.
 * The tests then rebuild or probe single pieces by hand.
 */
using System;
using Xunit;

public unsafe class StartUpTests
{
    [Fact]
    public void LoadStartsAndUnloadRunsTheExitListOnceNewestFirst()
    {
        Assert.StartsWith("RawDllMain(attach) InternalDllMain(attach) ", Kernel.Log);
        Module1.mp(null, EventArgs.Empty);
        Module1.mp(null, EventArgs.Empty);
        Assert.EndsWith("InternalDllMain(detach) RawDllMain(detach) ", Kernel.Log);
        // Splitting on an entry and subtracting one counts how often it occurs. A count of exactly
        // one shows that the second mp call added no detach.
        Assert.Equal(1, Kernel.Log.Split(new[] { "RawDllMain(detach)" }, StringSplitOptions.None).Length - 1);
        Assert.Equal(1, Kernel.Log.Split(new[] { "InternalDllMain(detach)" }, StringSplitOptions.None).Length - 1);
        Assert.Equal(__enative_startup_state.__uninitialized, Module1.__native_startup_state);
    }

    [Fact]
    public void FailedStepIsRolledBackAndReportedWithItsMessage()
    {
        Module1.mp(null, EventArgs.Empty);
        int dh = Module1.dh;
        // The state is set to initializing around the failing mr call. It is restored only after
        // mt has run on the LanguageSupport.
        Module1.__native_startup_state = __enative_startup_state.__initializing;
        LanguageSupport* languageSupport = Module1.ms((LanguageSupport*)Module1.@new((uint)sizeof(LanguageSupport)));
        Exception ex = Assert.ThrowsAny<Exception>(() => Module1.mr(languageSupport));
        Module1.mt(languageSupport);
        Module1.__native_startup_state = __enative_startup_state.__uninitialized;
        Assert.Equal("The C++ module failed to load during native initialization.\n", ex.Message);
        Assert.IsType<InvalidOperationException>(ex.InnerException);
        // After the failed step, dh must be unchanged, and dq, __onexitbegin_app_domain and nb
        // must be null.
        Assert.Equal(dh, Module1.dh);
        Assert.True(Module1.dq == null && Module1.__onexitbegin_app_domain == null);
        Assert.Null(Module1.nb());
    }

    [Fact]
    public void LockIsCreatedOnceAndTornDownByItsLastUser()
    {
        Module1.mp(null, EventArgs.Empty);
        Assert.Null(Module1.nb());
        Assert.True(Module1.nh());
        object first = Module1.nb();
        Assert.True(Module1.nh());
        Assert.Same(first, Module1.nb());
        // nh was called twice, so the first ni keeps the object and only the second ni clears it.
        Module1.ni();
        Assert.Same(first, Module1.nb());
        Module1.ni();
        Assert.Null(Module1.nb());
    }
}
