using System;
using System.IO;
using System.Runtime.InteropServices;

public partial class NativeStream : Stream
{
	/// <summary>
	/// Reads the native data behind the stream: r gives its length, q copies from a position and
	/// s tells whether it has data.
	/// </summary>
	private abstract class Accessor
	{
		public abstract long r();

		public abstract int q(byte[] buffer, int offset, long position, int count);

		public abstract bool s();
	}

	/// <summary>
	/// The data follow the native object's 32-bit count.
	/// </summary>
	private partial class PointerAccessor : Accessor, IDisposable
	{
		private NativeResource erx;

		public unsafe PointerAccessor(aia* source)
		{
			this.erx = new NativeResource((aji*)source);
		}

		public override long r()
		{
			return this.GetLength();
		}

		public override bool s()
		{
			return this.HasData();
		}

		/// <summary>
		/// Copies at most what is left after position.
		/// </summary>
		public override unsafe int q(byte[] buffer, int offset, long position, int count)
		{
			int num = (int)Math.Max(0L, Math.Min((long)count, this.GetLength() - position));
			if (num > 0)
			{
				Marshal.Copy((IntPtr)((byte*)this.erx.GetNativePointer() + 4 + position), buffer, offset, num);
			}
			return num;
		}

		public virtual unsafe long GetLength()
		{
			// The 32-bit count is widened as unsigned, so 0xFFFFFFFF gives 4294967295 rather than
			// -1.
			int num = (*(int*)this.erx.GetNativePointer());
			return (long)((uint)num);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool HasData()
		{
			return global::Module1.ffs(this.erx.GetNativePointer());
		}

		protected virtual void Dispose3([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				((IDisposable)this.erx).Dispose();
			}
		}

		public void Dispose()
		{
			this.Dispose3(true);
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// The data are pointed to by the native object's first field.
	/// </summary>
	private partial class ObjectAccessor : Accessor, IDisposable
	{
		private NativeResource erz;

		public unsafe ObjectAccessor(aji* source)
		{
			this.erz = new NativeResource(source);
		}

		public override long r()
		{
			return this.GetLength();
		}

		public override bool s()
		{
			return this.IsFlagSet();
		}

		/// <summary>
		/// Copies at most what is left after position.
		/// </summary>
		public override unsafe int q(byte[] buffer, int offset, long position, int count)
		{
			int num = (int)Math.Max(0L, Math.Min((long)count, this.GetLength() - position));
			if (num > 0)
			{
				Marshal.Copy((IntPtr)(*(byte**)this.erz.GetNativePointer() + position), buffer, offset, num);
			}
			return num;
		}

		public virtual unsafe long GetLength()
		{
			NativeResource resource = this.erz;
			// A null native pointer reports length 0 instead of being dereferenced.
			if (resource.GetNativePointer() == null)
			{
				return 0L;
			}
			// The 64-bit length sits at byte offset 168 of the native object. The flag byte sits
			// at offset 176.
			return *(long*)((byte*)resource.GetNativePointer() + 168);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool IsFlagSet()
		{
			NativeResource resource = this.erz;
			// Returns false for a null pointer. Otherwise any nonzero byte counts as set.
			return !(resource.GetNativePointer() == null) && *((byte*)resource.GetNativePointer() + 176) != 0;
		}

		protected virtual void Dispose4([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				((IDisposable)this.erz).Dispose();
			}
		}

		public void Dispose()
		{
			this.Dispose4(true);
			GC.SuppressFinalize(this);
		}
	}

	private void ReleaseUnmanaged()
	{
	}

	private void ReleaseManaged()
	{
		((IDisposable)this.ept).Dispose();
		this.ReleaseUnmanaged();
	}

	/// <summary>
	/// The stream is read-only: Write, SetLength, Flush and the Position setter all throw
	/// NotSupportedException.
	/// </summary>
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
			return this.ept.r();
		}
	}

	public override long Position
	{
		get
		{
			return this.epu;
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		// Reads from the current position epu. The position then moves by num, the count actually
		// copied, not by the requested count.
		int num = this.ept.q(buffer, offset, this.epu, count);
		this.Seek((long)num, SeekOrigin.Current);
		return num;
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		switch (origin)
		{
			case SeekOrigin.Begin:
				this.epu = offset;
				break;
			case SeekOrigin.Current:
				this.epu += offset;
				break;
			case SeekOrigin.End:
				this.epu = this.ept.r() + offset;
				break;
		}
		return this.epu;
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
			return this.ept.s();
		}
	}

	/// <summary>
	/// Both constructors start at position 0. The accessor type follows the pointer type passed in.
	/// </summary>
	internal unsafe NativeStream(aia* source)
	{
		this.ept = new NativeStream.PointerAccessor(source);
		this.epu = 0L;
	}

	internal unsafe NativeStream(aji* source)
	{
		this.ept = new NativeStream.ObjectAccessor(source);
		this.epu = 0L;
	}

	private NativeStream.Accessor ept;
	private long epu;

	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			// The finally block makes base.Dispose run even if the release step throws.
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
