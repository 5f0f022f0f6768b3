/*
 * Watches for windows that the host opens over its main window while a transaction runs (warning
 * and error dialogs) and hands each one to a callback, which may close it. The watch is a Win32
 * event hook on the current process, started at construction and ended by Stop, Dispose or after
 * the given delay. SendMessage is the plain Win32 call on a window handle.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace AlneNex.One.UIBehaviours.Win32
{
    public sealed class WindowInterceptor : IDisposable
    {
        public delegate void ProcessWindow(IntPtr hwnd);

        private const uint EventObjectShow = 0x8002;
        private const uint WineventOutofcontext = 0x0000;
        private const uint WmClose = 0x0010;

        private readonly IntPtr _mainWindow;
        private readonly ProcessWindow _processWindow;
        private readonly WinEventDelegate _hookProc;
        private readonly List<IntPtr> _intercepted = new List<IntPtr>();
        private IntPtr _hook;

        public WindowInterceptor(IntPtr mainWindow, ProcessWindow processWindow)
        {
            _mainWindow = mainWindow;
            _processWindow = processWindow;
            // Kept in a field so the delegate handed to Win32 is not collected while hooked.
            _hookProc = OnWinEvent;
            Start();
        }

        public IReadOnlyList<IntPtr> InterceptedWindows => _intercepted;

        public void Start()
        {
            // The hook is a Win32 one: off Windows there is no host window to watch.
            if (_hook != IntPtr.Zero || !OperatingSystem.IsWindows()) return;
            _hook = SetWinEventHook(EventObjectShow, EventObjectShow, IntPtr.Zero, _hookProc,
                (uint)Environment.ProcessId, 0, WineventOutofcontext);
        }

        /// <summary>Ends the watch after the given number of milliseconds.</summary>
        public void Stop(double milliseconds = 0)
        {
            if (milliseconds > 0) Thread.Sleep(TimeSpan.FromMilliseconds(milliseconds));
            if (_hook == IntPtr.Zero) return;
            UnhookWinEvent(_hook);
            _hook = IntPtr.Zero;
        }

        /// <summary>
        /// Waits up to the given milliseconds for the intercepted windows to close; true when none
        /// is left open.
        /// </summary>
        public bool WaitForClose(double milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (_intercepted.Exists(IsWindow) && watch.Elapsed.TotalMilliseconds < milliseconds)
                Thread.Sleep(10);
            Stop();
            return !_intercepted.Exists(IsWindow);
        }

        /// <summary>Closes the windows still open after the given milliseconds, then ends the watch.</summary>
        public void CloseWindowAfterSeconds(double milliseconds)
        {
            if (milliseconds > 0) Thread.Sleep(TimeSpan.FromMilliseconds(milliseconds));
            foreach (var hwnd in _intercepted)
            {
                if (IsWindow(hwnd)) hwnd.SendMessage(WmClose, 0, 0);
            }
            Stop();
        }

        public void Dispose()
        {
            Stop();
        }

        private void OnWinEvent(IntPtr hook, uint eventType, IntPtr hwnd, int idObject, int idChild, uint thread, uint time)
        {
            // Only whole windows (object id 0) owned by the watched main window count.
            if (idObject != 0 || hwnd == IntPtr.Zero) return;
            if (_mainWindow != IntPtr.Zero && GetWindow(hwnd, 4) != _mainWindow) return;
            _intercepted.Add(hwnd);
            _processWindow?.Invoke(hwnd);
        }

        private delegate void WinEventDelegate(IntPtr hook, uint eventType, IntPtr hwnd, int idObject, int idChild, uint thread, uint time);

        [DllImport("user32.dll")]
        private static extern IntPtr SetWinEventHook(uint eventMin, uint eventMax, IntPtr module, WinEventDelegate proc, uint processId, uint threadId, uint flags);

        [DllImport("user32.dll")]
        private static extern bool UnhookWinEvent(IntPtr hook);

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindow(IntPtr hwnd, uint command);

        [DllImport("user32.dll")]
        private static extern bool IsWindow(IntPtr hwnd);
    }

    public static class WindowHandleExtensions
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageNative(IntPtr hwnd, uint message, IntPtr wParam, IntPtr lParam);

        public static IntPtr SendMessage(this IntPtr hwnd, uint message, int wParam, int lParam)
        {
            return SendMessageNative(hwnd, message, (IntPtr)wParam, (IntPtr)lParam);
        }
    }
}
