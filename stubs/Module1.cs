// Stand-in for the log engine's native library, which is absent: the calls that the managed half
// makes, doing their work in managed code. Installing on a server is not carried out: the calls
// report through EngineHost what they would do.
using System.Runtime.InteropServices;

internal static unsafe class Module1
{
  /// <summary>
  /// The engine's table of record data: the column lengths of each session record under its handle.
  /// </summary>
  private static System.Collections.Generic.Dictionary<int, int[]> records;
  private static int lastHandle;

  /// <summary>
  /// Starts the engine: creates the table of record data once. A later call changes nothing.
  /// </summary>
  internal static void f()
  {
    if (Module1.records == null)
      Module1.records = new System.Collections.Generic.Dictionary<int, int[]>();
  }

  /// <summary>
  /// Keeps the columns under a new handle and returns a record whose first word is that handle.
  /// </summary>
  internal static afe* CreateRecord(yt[] columns)
  {
    int[] lengths = new int[columns.Length];
    for (int index = 0; index < columns.Length; index++)
      lengths[index] = columns[index].length;
    Module1.lastHandle++;
    Module1.records.Add(Module1.lastHandle, lengths);
    afe* record = (afe*) NativeMemory.AllocZeroed((System.UIntPtr) sizeof(afe));
    *(int*) record = Module1.lastHandle;
    return record;
  }

  internal static short fip(int data)
  {
    return (short) Module1.records[data].Length;
  }

  internal static int b(int data)
  {
    int length = 0;
    foreach (int columnLength in Module1.records[data])
      length += columnLength;
    return length;
  }

  internal static void b(afe* record)
  {
    Module1.records.Remove(*(int*) record);
  }

  internal static void fqd(void* memory)
  {
    NativeMemory.Free(memory);
  }

  internal static bool ffs(bke* value)
  {
    return *(int*) value != 0;
  }

  /// <summary>
  /// Destroys a value in place: frees the block that its first pointer-sized field owns and clears
  /// that field. The overloads below all do this.
  /// </summary>
  private static void Destroy(void* value)
  {
    NativeMemory.Free(*(void**) value);
    *(void**) value = null;
  }

  internal static void a(aia* value)
  {
    Module1.Destroy(value);
  }

  internal static void a(a0b* value)
  {
    Module1.Destroy(value);
  }

  internal static void a(zr* value)
  {
    Module1.Destroy(value);
  }

  internal static void a(bgy* value)
  {
    Module1.Destroy(value);
  }

  internal static void a(bc* value)
  {
    Module1.Destroy(value);
  }

  internal static void a(eu* value)
  {
    Module1.Destroy(value);
  }

  internal static void a(as7* value)
  {
    Module1.Destroy(value);
  }

  internal static void a(bp1* value)
  {
    Module1.Destroy(value);
  }

  internal static void a(NativePageRef* value)
  {
    Module1.Destroy(value);
  }

  internal static void a(NativeSlotRef* value)
  {
    Module1.Destroy(value);
  }

  internal static void b(a36* value)
  {
    Module1.Destroy(value);
  }

  internal static void b(aji* value)
  {
    Module1.Destroy(value);
  }

  internal static void b(NativeCellRef* value)
  {
    Module1.Destroy(value);
  }

  internal static void b(NativeTokenRef* value)
  {
    Module1.Destroy(value);
  }

  internal static void fix(ayk* value)
  {
    Module1.Destroy(value);
  }

  internal static void fli(alc* value)
  {
    Module1.Destroy(value);
  }

  /// <summary>
  /// Shares the source's block, whose first 32-bit word counts its owners.
  /// </summary>
  internal static void a(NativeRefCounted* target, NativeRefCounted* source)
  {
    int* block = *(int**) source;
    if (block != null)
      *block = *block + 1;
    *(int**) target = block;
  }

  /// <summary>
  /// Drops one owner of the block and frees it when none is left.
  /// </summary>
  internal static void a(NativeRefCounted* value)
  {
    int* block = *(int**) value;
    if (block != null)
    {
      *block = *block - 1;
      if (*block == 0)
        NativeMemory.Free(block);
    }
    *(int**) value = null;
  }

  internal static void CopyComponent(string component)
  {
    Module1.Report("Copied " + component);
  }

  internal static void RemoveComponent(string component)
  {
    Module1.Report("Removed " + component);
  }

  internal static void RegisterComponent(string component)
  {
    Module1.Report("Registered " + component);
  }

  internal static void UnregisterComponent(string component)
  {
    Module1.Report("Unregistered " + component);
  }

  /// <summary>
  /// A null login stands for the default server logon.
  /// </summary>
  internal static void InstallComponent(string component, string server, string login, string password)
  {
    Module1.Report("Installed " + component + " on " + server + " as " + Module1.LogonName(login));
  }

  internal static void UninstallComponent(string component, string server, string login, string password)
  {
    Module1.Report("Uninstalled " + component + " from " + server + " as " + Module1.LogonName(login));
  }

  private static string LogonName(string login)
  {
    if (login == null)
      return "the default server logon";
    return login;
  }

  private static void Report(string message)
  {
    fixed (char* text = message)
      EngineHost.OnMessageRaw(NativeMessageLevel.Third, text);
  }
}
