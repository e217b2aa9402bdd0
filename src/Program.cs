/*
 * Starts the program by running dlgMain as the main message loop.
 */
using System;
using System.Windows.Forms;

namespace BarcodeScan
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new dlgMain());
		}
	}
}
