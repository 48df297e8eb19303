/*
 * An 8-byte struct whose Destroy passes its own address, as eu*, to Module1.a.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeTimestamp
{
  [System.Runtime.CompilerServices.SpecialName]
  public static unsafe void Destroy(NativeTimestamp* instance)
  {
    Module1.a((eu*) instance);
  }
}
