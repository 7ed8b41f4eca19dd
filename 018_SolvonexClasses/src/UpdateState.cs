/*
 * Holds per-control update bookkeeping as public fields: a timer, flags, last time and frame rate.
 */
using System;
using System.Threading;

namespace Solvonex.Classes
{
	internal class UpdateState
	{
		public ControlBase Control;
		public System.Threading.Timer Timer;
		public bool Needed;
		public bool Active;
		public DateTime LastTime;
		public double FrameRate;
		public bool FrameRateChanged;
		public bool CallBackActive;
	}
}
