/*
 * Connects managed code to the native "optix_baker" library. It declares P/Invoke entry points for
 * native memory, for creating and destroying a baker, and for baking probes into plain float or
 * shFloat9 output buffers. It also adds two helpers. loadManagedResource copies an embedded
 * assembly resource into memory from AllocateMemory and hands the pointer to the caller.
 * DestroyOptixBaker pairs the native destructor with an optional delete.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Daldarix.Lightbaking.Optix.cx;

internal partial class Module1
{
    /// <summary>
    /// The block returned here ends up with the caller of loadManagedResource, which writes into it
    /// and never frees it.
    /// </summary>
    [DllImport("optix_baker")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* AllocateMemory(ulong size);

    [DllImport("optix_baker")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void delete(void* pointer, ulong size);

    [DllImport("optix_baker")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsEnabled();

    [DllImport("optix_baker")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern OptixBaker* CreateOptixBaker(OptixBaker* p0, [MarshalAs(UnmanagedType.U1)] bool p1, ulong p2, float3* p3, ulong p4, Int3Value* p5, ulong p6, ILogReporter* p7);

    [DllImport("optix_baker")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void BakeProbes(OptixBaker* p0, [MarshalAs(UnmanagedType.U1)] bool p1, ulong p2, float3* p3, float3* p4, ulong p5, float* p6, float* p7, IProgressReporter* p8, ILogReporter* p9);

    [DllImport("optix_baker")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void BakeShFloat9Probes(OptixBaker* p0, [MarshalAs(UnmanagedType.U1)] bool p1, ulong p2, float3* p3, float3* p4, ulong p5, shFloat9* p6, shFloat9* p7, IProgressReporter* p8, ILogReporter* p9);

    [DllImport("optix_baker")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestructOptixBaker(OptixBaker* baker);

    /// <summary>
    /// On success it returns true with *outBytes pointing at a native copy of the resource; on any
    /// exception it returns false with *outBytes set to null. The byte count is not reported.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool loadManagedResource(byte** outBytes, sbyte* resourceFilename)
    {
        byte[] resourceBytes;
        byte* nativeBytes;
        MemoryStream memoryStream;
        try
        {
            // resourceFilename is read as a null-terminated sbyte string. An unknown name makes
            // GetManifestResourceStream return null, so CopyTo throws and control lands in the
            // catch.
            Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(new string(resourceFilename));
            memoryStream = new MemoryStream();
            resourceStream.CopyTo(memoryStream);
            resourceBytes = memoryStream.ToArray();
            // The size matches the resource length exactly, with no terminator added; a 0-byte
            // resource still requests a 0-size allocation.
            nativeBytes = (byte*)AllocateMemory((ulong)resourceBytes.Length);
            *outBytes = nativeBytes;
            Marshal.Copy(resourceBytes, 0, new IntPtr(nativeBytes), resourceBytes.Length);
            return true;
        }
        catch (Exception)
        {
            *outBytes = null;
            return false;
        }
    }

    /// <summary>
    /// Destroys the baker and, only when bit 0 of deleteFlags is set, also frees its 96-byte block; with
    /// the bit clear the memory stays with the caller. The same pointer is returned either way.
    /// </summary>
    internal unsafe static void* DestroyOptixBaker(OptixBaker* baker, uint deleteFlags)
    {
        // The destructor runs before delete so the baker's native state is torn down while its
        // storage is still valid.
        DestructOptixBaker(baker);
        if ((deleteFlags & 1u) != 0)
        {
            delete(baker, 96uL);
        }
        return baker;
    }
}
