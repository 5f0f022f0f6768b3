/*
 * Deletes a printer port by opening a port-monitor handle through the spooler's ",XcvMonitor" name
 * form and sending that handle a "DeletePort" request. The request body is a DeletePortData
 * struct, marshalled into an unmanaged buffer whose size comes from Marshal.SizeOf. The monitor
 * handle is opened with server-admin access, and ClosePrinter runs on every path once OpenPrinter
 * has been called. Callers see an exception only from the argument checks, because any failure
 * after that is caught inside the method and not reported.
 */
using System;
using System.Runtime.InteropServices;

namespace PrinterSettings
{
    public class NativeMethods
    {
        /// <summary>
        /// Sequential Unicode layout lets Marshal.StructureToPtr copy this struct byte for byte
        /// into native memory; each ByValTStr field becomes a fixed inline character array, so a
        /// longer string is truncated to fit.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct DeletePortData
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string sztPortName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 49)]
            public string sztName;
            public uint dwVersion;
            public uint dwReserved;
        }

        internal enum PrinterAccess
        {
            ServerAdmin = 1,
            ServerEnum = 2,
            PrinterAdmin = 4,
            PrinterUse = 8,
            JobAdmin = 16,
            JobRead = 32,
            StandardRightsRequired = 0xF0000,
            /// <summary>
            /// Built by OR-ing the standard-rights mask with the admin and use bits.
            /// </summary>
            PrinterAllAccess = StandardRightsRequired | PrinterAdmin | PrinterUse
        }

        internal struct PrinterDefaults
        {
            public nint pDataType;
            public nint pDevMode;
            public PrinterAccess DesiredAccess;
        }

        [DllImport("winspool.drv")]
        private static extern bool OpenPrinter(string printerName, out nint phPrinter, ref PrinterDefaults printerDefaults);

        [DllImport("winspool.drv")]
        private static extern bool ClosePrinter(nint phPrinter);

        [DllImport("winspool.drv", CharSet = CharSet.Unicode)]
        private static extern bool XcvDataW(
            nint hXcv,
            string pszDataName,
            nint pInputData,
            uint cbInputData,
            out nint pOutputData,
            uint cbOutputData,
            out uint pcbOutputNeeded,
            out uint pdwStatus);

        public static void DeletePrinterPort(string configurationType, string portName)
        {
            // An empty string is rejected the same way as null, and both cases throw
            // ArgumentNullException.
            if (string.IsNullOrEmpty(configurationType))
            {
                throw new ArgumentNullException(nameof(configurationType));
            }
            if (string.IsNullOrEmpty(portName))
            {
                throw new ArgumentNullException(nameof(portName));
            }

            PrinterDefaults defaults = new()
            {
                DesiredAccess = PrinterAccess.ServerAdmin,
            };
            // The comma-prefixed name asks for a monitor handle rather than a printer handle; for
            // example, "Local Port" becomes ",XcvMonitor Local Port".
            _ = OpenPrinter(",XcvMonitor " + configurationType, out var printerHandle, ref defaults);
            try
            {
                DeletePortData deletePortData = new()
                {
                    dwVersion = 1,
                    dwReserved = 0,
                    sztPortName = portName
                };

                // The same byte count sizes the allocation and is passed as cbInputData, so the
                // monitor reads exactly the marshalled struct.
                var numBytes = (uint)Marshal.SizeOf(deletePortData);

                nint pNetData = Marshal.AllocHGlobal((int)numBytes);
                Marshal.StructureToPtr(deletePortData, pNetData, true);

                try
                {
                    // No output buffer is requested, because the output size is 0 and every out
                    // value is discarded.
                    _ = XcvDataW(printerHandle, "DeletePort", pNetData, numBytes, out _, 0, out _, out _);
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    // The buffer is freed here whether XcvDataW returns or throws.
                    Marshal.FreeHGlobal(pNetData);
                }
            }
            catch (Exception)
            {
                // ignore
            }
            finally
            {
                _ = ClosePrinter(printerHandle);
            }
        }
    }
}
