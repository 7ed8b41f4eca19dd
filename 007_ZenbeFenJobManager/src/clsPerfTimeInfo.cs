/*
 * Reads the Windows high-resolution performance counter through Kernel32 calls.
 * GetPerformanceTimerTicks returns the raw count in counter units, not DateTime ticks; turning it
 * into time needs the rate from QueryPerformanceFrequency. TestIt samples the counter twenty
 * times, busy-looping for the first ten passes and sleeping one millisecond for the rest, taking
 * the difference between successive readings.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenbeFen.JobManager
{
	public class clsPerfTimeInfo
	{
		[ DllImport("Kernel32.dll") ]
			private static extern bool QueryPerformanceCounter( out long lpPerformanceCount );

		[ DllImport("Kernel32.dll") ]
			private static extern bool QueryPerformanceFrequency( out long lpFrequency );

		//------------------------------------------------------------------
		//------------------------------------------------------------------
		public static void TestIt()
		{
			//test mit usleep
			int i=0;

			DateTime t1;
			long c1,c2;

			DateTime ta=DateTime.Now;	//Counter(Wert, nicht Ticks!) ist Systemzeit-abhängig?!
			QueryPerformanceCounter(out c2);

			for(int iLoop=0;iLoop<20; iLoop++)
			{
				t1=DateTime.Now;
				QueryPerformanceCounter(out c1);	//liefert nicht denselben wert nach millisec!

				long l = c1-c2;

                c2 = c1;

				if(iLoop>=10)
				{	
					System.Threading.Thread.Sleep(1);
				}
				else
				{
					i=0;
					while(i<1000000)
					{
						// The step grows with iLoop, so iLoop 0 needs 1,000,000 passes and iLoop 9
						// needs 100,000 passes of 10.
						i=i+iLoop+1;
					}
				}
			}
		}
		//------------------------------------------------------------------
		private void calculateOffest()
		{
		}
		//------------------------------------------------------------------
		public static long GetPerformanceTimerTicks()
		{	
			long ticks=0;
			bool bSuccess=QueryPerformanceCounter(out ticks);
			return ticks;
		}
	}// class
}//namespace
