/*
 * Three ints in a fixed 12-byte sequential layout, with a raw-pointer copy from one instance to
 * another.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct NativeItem
{
    public int header;
    public int value1;
    public int value2;

    public static unsafe void CopyFrom(NativeItem* destination, NativeItem* source)
    {
        // The header is reset to zero instead of being copied.
        destination->header = 0;
        destination->value1 = source->value1;
        destination->value2 = source->value2;
    }
}
