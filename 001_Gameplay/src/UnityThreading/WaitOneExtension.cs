/*
 * Shorthands for ManualResetEvent.WaitOne with exitContext false, taking a millisecond or TimeSpan
 * timeout; a zero timeout only tests the signal.
 */
namespace UnityThreading {
	using System;
	using System.Threading;
	
	public static class WaitOneExtension {
		
		#region Methods
		
		public static bool InterWaitOne(this ManualResetEvent that, int ms) {
			return that.WaitOne(ms, false);
		}
		
		public static bool InterWaitOne(this ManualResetEvent that, TimeSpan duration) {
			return that.WaitOne(duration, false);
		}
		
		#endregion
		
	}

}
