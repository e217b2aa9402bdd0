/*
 * Sets the device clock from a DateTime. ChangeSystemTime copies the year through the second into
 * a SystemTime struct and passes it by reference to the native SetSystemTime in coredll.
 */
using System;
using System.Runtime.InteropServices;

namespace UtilSystemTime
{
    public class UtilSystemTime
    {
        [DllImport("coredll",SetLastError=true)]
        public static extern bool SetSystemTime(
            ref SystemTime sysTime
            );

        /// <summary>
        /// The value is copied field by field with no time zone conversion, so the caller must
        /// already hold UTC, the time SetSystemTime expects.
        /// </summary>
        public static void ChangeSystemTime( DateTime utcDateTime)
        {
            SystemTime systime;

            systime = new SystemTime();

            /* set to the date or time you need */
            systime.wYear = (ushort)utcDateTime.Year;
            systime.wMonth = (ushort)utcDateTime.Month;
            systime.wDay = (ushort)utcDateTime.Day;
            systime.wHour = (ushort)utcDateTime.Hour;
            systime.wMinute = (ushort)utcDateTime.Minute;
            systime.wSecond = (ushort)utcDateTime.Second;
            SetSystemTime(ref systime);
        }

        /// <summary>
        /// Sequential layout keeps the eight ushort fields in declared order, so the native call
        /// reads them at the positions of the Win32 SYSTEMTIME it expects. ChangeSystemTime leaves
        /// day of week and milliseconds at zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SystemTime
        {
	        public ushort wYear;
	        public ushort wMonth;
	        public ushort wDayOfWeek;
	        public ushort wDay;
	        public ushort wHour;
	        public ushort wMinute;
	        public ushort wSecond;
	        public ushort wMiliseconds;
        }
    }
}
