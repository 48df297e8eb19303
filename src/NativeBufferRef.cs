/*
 * An 8-byte struct whose Destroy passes its own address, as bc*, to Module1.a.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeBufferRef
{
  [System.Runtime.CompilerServices.SpecialName]
  public static unsafe void Destroy(NativeBufferRef* instance)
  {
    Module1.a((bc*) instance);
  }
}
