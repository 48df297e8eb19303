/*
 * An 8-byte struct whose Destroy passes its own address to Module1.a.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativePageRef
{
  [System.Runtime.CompilerServices.SpecialName]
  public static unsafe void Destroy(NativePageRef* instance)
  {
    Module1.a(instance);
  }
}
