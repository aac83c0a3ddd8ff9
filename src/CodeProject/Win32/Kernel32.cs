/*
 * Declares kernel32 imports through P/Invoke for adding and deleting global atoms and for locking
 * and unlocking global memory handles.
 */
using System;
using System.Runtime.InteropServices;

namespace CodeProject.Win32
{
   public class Kernel32
   {
      [DllImport("kernel32.dll")]
      public static extern int GlobalAddAtom(String Name);

      [DllImport("kernel32.dll")]
      public static extern int GlobalDeleteAtom(int atom);

      [DllImport("kernel32.dll")]
      public static extern IntPtr GlobalLock(IntPtr hMem);
      [DllImport("kernel32.dll")]
      public static extern bool GlobalUnlock(IntPtr hMem);
   }
}
