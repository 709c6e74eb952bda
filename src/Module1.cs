using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Daldarix.Lightbaking.Optix.cx;

internal partial class Module1
{
    [DllImport("optix_baker")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* AllocateMemory(ulong p0);

    [DllImport("optix_baker")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void delete(void* p0, ulong p1);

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
    internal unsafe static extern void DestructOptixBaker(OptixBaker* p0);

    /// <summary>
    /// Returns true only when the resource was copied into native memory; on any exception outBytes
    /// is set to null and false is returned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool loadManagedResource(byte** outBytes, sbyte* resourceFilename)
    {
        byte[] r;
        byte* t;
        MemoryStream x;
        try
        {
            // A missing resource gives a null stream, so CopyTo throws and the method returns
            // false.
            Stream by = Assembly.GetExecutingAssembly().GetManifestResourceStream(new string(resourceFilename));
            x = new MemoryStream();
            by.CopyTo(x);
            r = x.ToArray();
            // The native buffer holds exactly the resource length, e.g. a 4096-byte resource gets
            // 4096 bytes, with no terminator added.
            t = (byte*)AllocateMemory((ulong)r.Length);
            *outBytes = t;
            IntPtr @as = new IntPtr(t);
            Marshal.Copy(r, 0, @as, r.Length);
            return true;
        }
        catch (Exception)
        {
            *outBytes = null;
            return false;
        }
    }

    /// <summary>
    /// Destroys the baker and, only when bit 0 of A_0 is set, also frees its 96-byte block; with
    /// the bit clear the memory stays with the caller. The same pointer is returned either way.
    /// </summary>
    internal unsafe static void* DestroyOptixBaker(OptixBaker* r, uint A_0)
    {
        // Runs the destructor before any release, since the object must not be used after delete.
        DestructOptixBaker(r);
        if ((A_0 & 1u) != 0)
        {
            delete(r, 96uL);
        }
        return r;
    }
}
