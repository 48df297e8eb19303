/*
 * Presents bytes held in native memory as a read-only, seekable Stream. The constructor overload
 * picks one of two Accessor subclasses, which differ in where they find the length and the bytes.
 * Every length, copy and has-data query goes through that accessor. The stream itself only tracks
 * a position: Read copies from it and then moves it with Seek, while the Position setter, Write,
 * SetLength and Flush throw. Disposing the stream disposes the accessor, which releases its
 * NativeResource.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

public partial class NativeStream : Stream
{
	/// <summary>
	/// Reads the native data behind the stream: DataLength gives its length, CopyData copies from a
	/// position and ContainsData tells whether it has data.
	/// </summary>
	private abstract class Accessor
	{
		public abstract long DataLength();

		public abstract int CopyData(byte[] buffer, int offset, long position, int count);

		public abstract bool ContainsData();
	}

	/// <summary>
	/// The data follow the native object's 32-bit count.
	/// </summary>
	private partial class PointerAccessor : Accessor, IDisposable
	{
		private NativeResource resource;

		public unsafe PointerAccessor(aia* source)
		{
			this.resource = new NativeResource((aji*)source);
		}

		public override long DataLength()
		{
			return this.GetLength();
		}

		public override bool ContainsData()
		{
			return this.HasData();
		}

		/// <summary>
		/// Copies at most what is left after position.
		/// </summary>
		public override unsafe int CopyData(byte[] buffer, int offset, long position, int count)
		{
			// The result lies between 0 and count, so the int cast cannot overflow. With a length
			// of 10, position 7 and count 5 it is min(5, 3) = 3. At position 12 the remainder is
			// -2, the result is 0 and nothing is copied.
			int copied = (int)Math.Max(0L, Math.Min(count, this.GetLength() - position));
			if (copied > 0)
			{
				// The 4 skips the leading 32-bit count, so position 0 is the first data byte.
				Marshal.Copy((IntPtr)((byte*)this.resource.GetNativePointer() + 4 + position), buffer, offset, copied);
			}
			return copied;
		}

		public virtual unsafe long GetLength()
		{
			// Casting through uint keeps the length non-negative: a stored 0xFFFFFFFF gives
			// 4294967295, not -1.
			int count = (*(int*)this.resource.GetNativePointer());
			return (long)((uint)count);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool HasData()
		{
			return Module1.ffs(this.resource.GetNativePointer());
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.resource.Dispose();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// The data are pointed to by the native object's first field.
	/// </summary>
	private partial class ObjectAccessor : Accessor, IDisposable
	{
		private NativeResource resource;

		public unsafe ObjectAccessor(aji* source)
		{
			this.resource = new NativeResource(source);
		}

		public override long DataLength()
		{
			return this.GetLength();
		}

		public override bool ContainsData()
		{
			return this.IsFlagSet();
		}

		/// <summary>
		/// Copies at most what is left after position.
		/// </summary>
		public override unsafe int CopyData(byte[] buffer, int offset, long position, int count)
		{
			int copied = (int)Math.Max(0L, Math.Min(count, this.GetLength() - position));
			if (copied > 0)
			{
				// The native object's first field is read as a pointer, and position is added to
				// that pointer rather than to the object's address.
				Marshal.Copy((IntPtr)(*(byte**)this.resource.GetNativePointer() + position), buffer, offset, copied);
			}
			return copied;
		}

		public virtual unsafe long GetLength()
		{
			// A null pointer gives length 0 and IsFlagSet gives false, so CopyData copies nothing
			// for any non-negative position.
			if (this.resource.GetNativePointer() == null)
			{
				return 0L;
			}
			// The length is a 64-bit value at byte offset 168 of the native object, and the byte
			// read by IsFlagSet sits at offset 176.
			return *(long*)((byte*)this.resource.GetNativePointer() + 168);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool IsFlagSet()
		{
			return !(this.resource.GetNativePointer() == null) && *((byte*)this.resource.GetNativePointer() + 176) != 0;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.resource.Dispose();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	private void ReleaseUnmanaged()
	{
	}

	private void ReleaseManaged()
	{
		((IDisposable)this.accessor).Dispose();
		this.ReleaseUnmanaged();
	}

	public override bool CanRead
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return true;
		}
	}

	public override bool CanSeek
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return true;
		}
	}

	public override bool CanWrite
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return false;
		}
	}

	public override void Flush()
	{
		throw new NotSupportedException();
	}

	public override long Length
	{
		get
		{
			return this.accessor.DataLength();
		}
	}

	public override long Position
	{
		get
		{
			return this.position;
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		// Reads from the current position. The position then moves by the count actually copied,
		// not by the requested count.
		int copied = this.accessor.CopyData(buffer, offset, this.position, count);
		this.Seek(copied, SeekOrigin.Current);
		return copied;
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		switch (origin)
		{
			case SeekOrigin.Begin:
				// Seek does no clamping: a position past the end is stored as given, and a later
				// Read there copies 0 bytes.
				this.position = offset;
				break;
			case SeekOrigin.Current:
				this.position += offset;
				break;
			case SeekOrigin.End:
				// With a length of 10 and an offset of -4, the new position is 6.
				this.position = this.accessor.DataLength() + offset;
				break;
		}
		return this.position;
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		throw new NotSupportedException();
	}

	public virtual bool HasData
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return this.accessor.ContainsData();
		}
	}

	internal unsafe NativeStream(aia* source)
	{
		this.accessor = new NativeStream.PointerAccessor(source);
		this.position = 0L;
	}

	internal unsafe NativeStream(aji* source)
	{
		this.accessor = new NativeStream.ObjectAccessor(source);
		this.position = 0L;
	}

	/// <summary>
	/// Set once by a constructor and never replaced; position starts at 0 and changes only through
	/// Seek, which Read also calls.
	/// </summary>
	private NativeStream.Accessor accessor;
	private long position;

	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			// The finally makes base.Dispose run even if disposing the accessor throws.
			try
			{
				this.ReleaseManaged();
			}
			finally
			{
				base.Dispose(true);
			}
		}
		else
		{
			try
			{
				this.ReleaseUnmanaged();
			}
			finally
			{
				base.Dispose(false);
			}
		}
	}
}
