/*
 * Same 12-byte, three-int layout as NativeItem, copied by pointer so that value1 and value2 carry
 * over.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct NativeMarker
{
    public int header;
    public int value1;
    public int value2;

    public static unsafe void CopyFrom(NativeMarker* destination, NativeMarker* source)
    {
        // Both pointers must be valid; destination's header ends at zero whatever source held.
        destination->header = 0;
        destination->value1 = source->value1;
        destination->value2 = source->value2;
    }
}
