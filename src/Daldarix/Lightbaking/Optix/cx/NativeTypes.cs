/*
 * Declares field-less sequential structs whose only content is a fixed byte size, so C# code can
 * hold and pass native objects by pointer without seeing their fields.
 */
using System.Runtime.InteropServices;

namespace Daldarix.Lightbaking.Optix.cx
{
    // Opaque managed faces of the native baker's types, of their native sizes.
    [StructLayout(LayoutKind.Sequential, Size = 96)]
    internal struct OptixBaker
    {
    }

    /// <summary>
    /// C# sizeof and pointer arithmetic on these types use the declared Size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct float3
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct Int3Value
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 36)]
    internal struct shFloat9
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ILogReporter
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct IProgressReporter
    {
    }
}
