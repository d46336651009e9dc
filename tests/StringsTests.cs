/*
 * Checks sharing of _bstr_t and CAtlBasePtr text: a copy must point at the same block as the
 * original. The Frees, BstrFrees, BadFrees and Live counters must show each buffer freed once,
 * only when its last holder lets go.
 */
using ATL;
using Xunit;

public unsafe class StringsTests
{
    private static int Count(int which)
    {
        return Kernel.stub_count(which);
    }

    [Fact]
    public void SharedStringIsBuiltSharedAndFreedOnce()
    {
        int frees = Count(Kernel.Frees), bstrFrees = Count(Kernel.BstrFrees);
        _bstr_t first, copy;
        fixed (char* s = "Grüße, ядро")
        {
            Module1.nn(&first, s);
        }
        Assert.Equal("Grüße, ядро", Module1.pu(&first));
        _bstr_t.CopyConstruct(&copy, &first);
        int block = *(int*)&first;
        Assert.Equal(block, *(int*)&copy);
        // With two holders of one block, the word at block + 8 reads 2. After self-assignment
        // below, it stays at 1.
        Assert.Equal(2, *(int*)(block + 8));
        Module1.no(&first);
        // Releasing first while copy still holds the block frees nothing, and the text stays
        // readable through copy.
        Assert.Equal(frees, Count(Kernel.Frees));
        Assert.Equal("Grüße, ядро", Module1.pu(&copy));
        _bstr_t.Destruct(&copy);
        // The second Destruct on the zeroed copy must free nothing more, leaving one BSTR free and
        // two Frees in all.
        _bstr_t.Destruct(&copy);
        Assert.Equal(0, *(int*)&copy);
        Assert.Equal(bstrFrees + 1, Count(Kernel.BstrFrees));
        Assert.Equal(frees + 2, Count(Kernel.Frees));
    }

    [Fact]
    public void SelfAssignmentAndNullCopiesKeepWhatTheyHold()
    {
        _bstr_t text, empty = default(_bstr_t), emptyCopy;
        fixed (char* s = "kept")
        {
            Module1.nn(&text, s);
        }
        int block = *(int*)&text;
        // Assigning text to itself must keep the same block and its count of one.
        Module1.np(&text, &text);
        Assert.Equal(block, *(int*)&text);
        Assert.Equal(1, *(int*)(block + 8));
        Assert.Equal("kept", Module1.pu(&text));
        _bstr_t.CopyConstruct(&emptyCopy, &empty);
        Assert.Equal(0, *(int*)&emptyCopy);
        Module1.np(&text, &empty);
        Assert.Equal(0, *(int*)&text);
        // BadFrees is compared with zero outright, not with a baseline.
        Assert.Equal(0, Count(Kernel.BadFrees));
    }

    [Fact]
    public void CountReachingZeroFreesBothBuffers()
    {
        _bstr_t text;
        fixed (char* s = "two buffers")
        {
            Module1.nn(&text, s);
        }
        int block = *(int*)&text;
        *(int*)(block + 4) = (int)Module1.@new(12);
        int frees = Count(Kernel.Frees), bstrFrees = Count(Kernel.BstrFrees);
        Assert.Equal(0U, Module1.nt((_bstr_t.Data_t*)block));
        Assert.Equal(bstrFrees + 1, Count(Kernel.BstrFrees));
        Assert.Equal(frees + 3, Count(Kernel.Frees));
    }

    [Fact]
    public void NsReleasesWhatTheSlotHeldBefore()
    {
        _bstr_t slot;
        fixed (char* s = "before")
        {
            Module1.nn(&slot, s);
        }
        int bstrFrees = Count(Kernel.BstrFrees);
        char** filled = Module1.nr(&slot);
        Assert.Equal(bstrFrees + 1, Count(Kernel.BstrFrees));
        // The slot's block remains, but its first word is now zero. The returned pointer is where
        // the test stores a new BSTR.
        Assert.Equal(0, *(int*)*(int*)&slot);
        *filled = Kernel.Bstr("filled by the kernel");
        Assert.Equal("filled by the kernel", Module1.pu(&slot));
        Module1.no(&slot);
        Assert.Equal(bstrFrees + 2, Count(Kernel.BstrFrees));
    }

    [Fact]
    public void AtlStringCopiesShareTheTextUntilTheLastIsDestroyed()
    {
        int live = Count(Kernel.Live);
        CAtlBasePtr text = Kernel.Atl("ATL string"), copy, other = Kernel.Atl("other");
        CAtlBasePtr.CopyConstruct(&copy, &text);
        Assert.Equal(*(int*)&text, *(int*)&copy);
        CAtlBasePtr.Destruct(&text);
        Assert.Equal("ATL string", Module1.px(&copy));
        // Assigning copy into other replaces other's own text. Live returns to its start only if
        // every string is freed.
        Module1.yg(&other, &copy);
        Assert.Equal("ATL string", Module1.px(&other));
        CAtlBasePtr.Destruct(&copy);
        CAtlBasePtr.Destruct(&other);
        Assert.Equal(live, Count(Kernel.Live));
    }
}
