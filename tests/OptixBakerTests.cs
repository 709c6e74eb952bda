/*
 * Uses xUnit to check exception serialization, the CUDA check, repeated disposal, and two Module1
 * helpers: one copies an embedded resource into native memory, the other destroys a baker block
 * depending on a flag. The class is unsafe because these helpers take and return raw pointers.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Daldarix.Lightbaking.Optix.cx;
using Xunit;

public unsafe class OptixBakerTests
{
    [Fact]
    public void ExceptionKeepsItsMessageThroughSerialization()
    {
        var formatter = new BinaryFormatter();
        var stream = new MemoryStream();
        // The round trip through BinaryFormatter checks that the message survives serialization.
        formatter.Serialize(stream, new OptixBakerException("no device"));
        stream.Position = 0;
        var copy = Assert.IsType<OptixBakerException>(formatter.Deserialize(stream));
        Assert.Equal("no device", copy.Message);
    }

    [Fact]
    public void CudaIsNotAvailableWithTheStandIn()
    {
        Assert.False(OptixBakerWrapper.isCudaAvailable());
    }

    [Fact]
    public void DisposingTwiceFreesNothingTwice()
    {
        var wrapper = new OptixBakerWrapper();
        wrapper.Dispose();
        // A second Dispose must neither throw nor free native memory again, so the test passes if
        // nothing fails.
        wrapper.Dispose();
    }

    [Fact]
    public void LoadManagedResourceCopiesTheNamedResourceOrReportsItMissing()
    {
        var expected = new MemoryStream();
        typeof(OptixBakerWrapper).Assembly.GetManifestResourceStream("optix_baker.ptx").CopyTo(expected);
        byte* bytes;
        // The name is NUL-terminated ASCII because the helper takes it as a C string.
        fixed (byte* name = Encoding.ASCII.GetBytes("optix_baker.ptx\0"))
        {
            Assert.True(Module1.loadManagedResource(&bytes, (sbyte*)name));
        }
        var copied = new byte[expected.Length];
        // The helper returns no length, so the resource's managed length sizes the copy.
        System.Runtime.InteropServices.Marshal.Copy((System.IntPtr)bytes, copied, 0, copied.Length);
        Assert.Equal(expected.ToArray(), copied);
        Module1.delete(bytes, (ulong)copied.Length);

        fixed (byte* name = Encoding.ASCII.GetBytes("missing.ptx\0"))
        {
            Assert.False(Module1.loadManagedResource(&bytes, (sbyte*)name));
        }
        Assert.True(bytes == null);
    }

    [Fact]
    public void DestroyOptixBakerFreesTheBlockOnlyWhenBitZeroIsSet()
    {
        var baker = (OptixBaker*)Module1.AllocateMemory(96);
        // Flag 2 leaves bit zero clear, so the block comes back unfreed.
        Assert.True(Module1.DestroyOptixBaker(baker, 2) == baker);
        // Still the caller's: freeing it here would abort as a double free had it been freed.
        Module1.delete(baker, 96);
        baker = (OptixBaker*)Module1.AllocateMemory(96);
        Assert.True(Module1.DestroyOptixBaker(baker, 1) == baker);
    }
}
