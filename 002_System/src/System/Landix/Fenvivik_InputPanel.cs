/*
 * Declares GDI entry points and two device-capability indexes for reading a device's logical
 * pixels per inch, together with a class built from a control and a Windows CE InputPanel. It
 * implements the standard dispose pattern: a flag that is set once, with finalization suppressed
 * after an explicit Dispose.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace System.Landix
{
	public class Fenvivik_InputPanel : IDisposable
	{

		#region Device Capabilities

		/// <summary>
		/// Index values passed to GetDeviceCaps to ask for logical pixels per inch along each axis.
		/// </summary>
		internal enum DeviceCapabilities : int
		{
			/// <summary>
			/// Logical pixels inch in X
			/// </summary>
			LogicalPixelsX = 88,
			/// <summary>
			/// Logical pixels inch in Y
			/// </summary>
			LogicalPixelsY = 90,
		}

		#endregion
		
		#region p/Invokes
		/// <summary>
		/// Returns the requested capability of the device context hdc.
		/// </summary>
		[DllImport("gdi32.dll", SetLastError = true)]
		internal static extern int GetDeviceCaps(IntPtr hdc, DeviceCapabilities index);

		[DllImport("gdi32.dll", SetLastError = true)]
		internal static extern bool DeleteDC(IntPtr hdc);

		/// <summary>
		/// Creates a device context for the named driver and device; each one created must be
		/// released with DeleteDC.
		/// </summary>
		[DllImport("gdi32.dll", SetLastError = true)]
		internal static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, IntPtr lpInitData);
		#endregion

		private bool disposed = false;

		public Fenvivik_InputPanel(System.Windows.Forms.Control _thiscontrol, Microsoft.WindowsCE.Forms.InputPanel _thisinp)
		{
		}
		
		public Fenvivik_InputPanel(System.Windows.Forms.Control _thiscontrol, Microsoft.WindowsCE.Forms.InputPanel _thisinp, bool _enabledautomatic)
		{
		}
		
		public void AddNumericText(System.Windows.Forms.Control _txt)
		{
			
		}
		
		public void AddUpperText(System.Windows.Forms.Control _txt)
		{
			
		}
		
		~Fenvivik_InputPanel()
		{
			Dispose(false);
		}

		/// <summary>
		/// Sets the disposed flag whether it is reached from Dispose or from the finalizer.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
				}
			}
			
			this.disposed = true;
		}

		public void Dispose()
		{

			// Dispose of the object and request that the
			// garbage collector not call the objects finalizer.

			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
