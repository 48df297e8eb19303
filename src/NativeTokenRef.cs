/*
 * An 8-byte struct whose Destroy passes its own address to Module1.b.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeTokenRef
{
  [System.Runtime.CompilerServices.SpecialName]
  public static unsafe void Destroy(NativeTokenRef* instance)
  {
    Module1.b(instance);
  }
}
