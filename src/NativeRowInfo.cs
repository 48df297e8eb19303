/*
 * A 36-byte struct whose Flush passes its own address, as alc*, to Module1.fli.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct NativeRowInfo
{
  [System.Runtime.CompilerServices.SpecialName]
  public static unsafe void Flush(NativeRowInfo* instance)
  {
    Module1.fli((alc*) instance);
  }
}
