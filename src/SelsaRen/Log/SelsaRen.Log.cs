/*
 * Owns native objects through NativeResource and declares thin native helpers plus the numeric
 * enumerations of the log API. NativeResource holds one pointer and hands out the pointer stored
 * in that object's first field. On disposal it passes the object to Module1.b and then to
 * Module1.fqd before clearing it. Three of the Native* structs show no fields and forward destroy
 * or copy requests for a pointer to Module1 overloads named a. The enums and IValueWriter only
 * declare values and signatures.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Both native calls run only when nativeObject is non-null. The pointer is cleared afterwards,
/// so a second release does nothing.
/// </summary>
internal class NativeResource : System.IDisposable
{
	private unsafe aji* nativeObject;

	internal unsafe NativeResource(aji* nativeObject)
	{
		this.nativeObject = nativeObject;
	}

	private unsafe void ReleaseNative()
	{
		aji* ptr = this.nativeObject;
		if (ptr != null)
		{
			Module1.b(ptr);
			Module1.fqd((void*)ptr);
		}
		this.nativeObject = null;
	}

	public unsafe bke* GetNativePointer()
	{
		// Call only while nativeObject is still set, since it is read through without a check and
		// is null after Dispose; GetHandleValue reads the same field and returns the same value.
		return *(bke**)this.nativeObject;
	}

	public unsafe bke* GetHandleValue()
	{
		return *(bke**)this.nativeObject;
	}

	protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			// Both branches perform the same release, so disposing and finalizing paths have one
			// effect.
			aji* ptr = this.nativeObject;
			if (ptr != null)
			{
				Module1.b(ptr);
				Module1.fqd((void*)ptr);
			}
			this.nativeObject = null;
		}
		else
		{
			this.ReleaseNative();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeBlock
{
	public unsafe static void Destroy(NativeBlock* block)
	{
		// Reinterpreting the block pointer as as7* selects the matching a overload.
		Module1.a((as7*)block);
	}
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeRefCounted
{
	public unsafe static void Copy(NativeRefCounted* target, NativeRefCounted* source)
	{
		// Both pointers are passed unchanged, and the two-argument a overload is picked.
		Module1.a(target, source);
	}

	public unsafe static void Destroy(NativeRefCounted* value)
	{
		Module1.a(value);
	}
}

internal struct NativeAssignable
{
	public unsafe static void Assign(NativeAssignable* target, NativeAssignable* source)
	{
	}
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeWrapper
{
	public unsafe static void Destroy(NativeWrapper* wrapper)
	{
		Module1.a((bp1*)wrapper);
	}
}

public enum Priority
{
	/// <summary>
	/// Unknown = -1 is the only value here outside the 0 to 2 range that Level shares with the same
	/// names.
	/// </summary>
	High = 2,
	Medium = 1,
	Low = 0,
	Unknown = -1
}

public enum Level
{
	High = 2,
	Medium = 1,
	Low = 0
}

public interface IValueWriter
{
	/// <summary>
	/// Every member takes a FormatVersion and an int index first, and only SetNumber, SetDate,
	/// SetText and AddNumber carry a value.
	/// </summary>
	void SetNumber(FormatVersion format, int index, ulong value);

	void Remove(FormatVersion format, int index);

	void Clear(FormatVersion format, int index);

	void SetDate(FormatVersion format, int index, DateTime value);

	void SetText(FormatVersion format, int index, string value);

	void AddNumber(FormatVersion format, int index, ulong value);

	void Commit(FormatVersion format, int index);

	[return: MarshalAs(UnmanagedType.U1)]
	bool Contains(FormatVersion format, int index);
}

public enum FormatVersion
{
	Release2009Apr08 = 20090408,
	Release2007Apr01 = 20070401,
	Release2009Jan23 = 20090123,
	Release2007Mar23 = 20070323,
	Release2007Mar22 = 20070322
}

public enum ControlCode
{
	Code41 = 41,
	Code40 = 40,
	None = 0,
	Code128 = 128,
	Code130 = 130,
	Code241 = 241,
	Code167 = 167,
	Code165 = 165,
	Code36 = 36,
	Code48 = 48,
	Code189 = 189,
	Code35 = 35,
	Code98 = 98,
	Code122 = 122,
	Code52 = 52,
	Code59 = 59,
	Code231 = 231,
	Code99 = 99,
	Code239 = 239,
	Code60 = 60,
	Code56 = 56,
	Code62 = 62,
	Code43 = 43,
	Code61 = 61,
	Code173 = 173,
	Code34 = 34,
	Code175 = 175,
	Code104 = 104,
	Code256 = 256,
	Code129 = 129,
	Code240 = 240,
	Code58 = 58,
	Code108 = 108,
	Code106 = 106,
	Code42 = 42,
	Code127 = 127
}

public enum BuildDate
{
	Release20051206 = 20051206,
	Release20051205 = 20051205,
	Release20051204 = 20051204,
	Release20051203 = 20051203,
	Release20051202 = 20051202
}

public enum ViewMode
{
	Second = 2,
	First = 1,
	Fifth = 5,
	Sixth = 6,
	Fourth = 4,
	Third = 3
}

public enum SeverityLevel
{
	Level10 = 10,
	Level9 = 9,
	Level8 = 8,
	Level7 = 7,
	Level0 = 0
}

public enum RevisionKind
{
	One = 1,
	Two = 2,
	Zero = 0,
	Release20090826 = 20090826,
	Release20090831 = 20090831
}

namespace SelsaRen.Log
{
	public enum DataSourceType
	{
		Unspecified = 20051124,
		Backup = 20051123,
		Detached = 20050906,
		Online = 20050905
	}

	public enum LogSourceType
	{
		Detached = 200505027,
		Backup = 200505026,
		Online = 200505025
	}

	public enum TransactionState
	{
		Aborted = 20050534,
		Committed = 20050533,
		Running = 20050532
	}

	public enum DmlOperationType
	{
		Delete = 3,
		Update = 2,
		Insert = 1
	}

	public enum DmlFilterFieldComparisonOperator
	{
		/// <summary>
		/// The same numbers recur across these enums: 20050533 is both LessThan here and
		/// TransactionState.Committed, so a bare int does not say which enum it belongs to.
		/// </summary>
		LessThan = 20050533,
		IsNull = 20050537,
		Like = 20050536,
		LessThanOrEqual = 20050535,
		GreaterThanOrEqual = 20050534,
		NotEqual = 20050531,
		Equal = 20050530,
		GreaterThan = 20050532
	}

	public enum DmlFilterFieldLogicalOperator
	{
		Or = 20050531,
		And = 20050530
	}
}
