using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Eureka.Lib.Memory
{
	public class ProcessInspector
	{
		[DllImport("user32.dll")]
		private static extern int GetWindowThreadProcessId(int hwnd, out int processId);

		public static Process GetProcessByWindow(int hwnd)
		{
			int processId;
			GetWindowThreadProcessId(hwnd, out processId);
			return Process.GetProcessById(processId);
		}

		/// <summary>
		/// The bytes of physical memory (working set) the process uses.
		/// </summary>
		public static long GetProcessMemoryUsageById(int id)
		{
			return Process.GetProcessById(id).WorkingSet64;
		}
	}
}
