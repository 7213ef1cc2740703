/*
 * Runs the main SingleChannelECG window on a single-threaded apartment until it closes.
 */
using System;
using System.Windows.Forms;

namespace SingleChannelECG
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new SingleChannelECG());
		}
	}
}
