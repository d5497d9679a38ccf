using System;

namespace Eureka.Lib.Util
{
	public class Timer
	{
		private DateTime start;
		private DateTime stop;

		public void Start()
		{
			start = DateTime.Now;
		}

		public void Stop()
		{
			stop = DateTime.Now;
		}

		/// <summary>
		/// The milliseconds between Start and Stop.
		/// </summary>
		public double Elapsed
		{
			get { return (stop - start).TotalMilliseconds; }
		}
	}
}
