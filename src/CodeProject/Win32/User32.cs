/*
 * Declares user32 imports through P/Invoke to register and unregister a system hot key for a
 * window handle.
 */
using System;
using System.Runtime.InteropServices;

namespace CodeProject.Win32
{
   public class User32
   {
      [DllImport("user32.dll")]
      public static extern bool RegisterHotKey(IntPtr hWnd,int id, int fsModifiers, int vlc);
      [DllImport("user32.dll")]
      public static extern bool UnregisterHotKey(IntPtr hWnd, int id);
   }
}
