// Stand-in for the log engine's native library, which is absent: the native structs that the
// managed half names, each sized for what the managed code reads.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct as7
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct bp1
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct aia
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct a0b
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct bc
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct zr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct bgy
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct eu
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct aji
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct a36
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct afe
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct aca
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ad6
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct avd
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct bta
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct arl
{
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct ayk
{
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct alc
{
}

/// <summary>
/// A 32-bit count at 0, a 64-bit length at 168 and a flag byte at 176.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 184)]
internal struct bke
{
}
