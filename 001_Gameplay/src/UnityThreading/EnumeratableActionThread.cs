/*
 * Runs an enumerator-producing delegate on a ThreadBase-managed thread. The delegate receives the
 * thread as a ThreadBase and returns the IEnumerator that Do hands back to the base class.
 */
namespace UnityThreading {
	using System;
	using System.Collections;

	/// <summary>
	/// Represents a <see cref="ThreadBase"/> for running an <see cref="IEnumerator"/>-block inside a thread.
	/// </summary>
	public sealed class EnumeratableActionThread : ThreadBase {
		
		#region Fields

		private Func<ThreadBase, IEnumerator> enumeratableAction;
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="EnumeratableActionThread"/> class.
		/// </summary>
		/// <param name="enumeratableAction">The <see cref="IEnumerator"/>-block to run inside the <see cref="EnumeratableActionThread"/>.</param>
		public EnumeratableActionThread(Func<ThreadBase, IEnumerator> enumeratableAction) : this(enumeratableAction, true) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EnumeratableActionThread"/> class.
		/// </summary>
		/// <param name="enumeratableAction">The <see cref="IEnumerator"/>-block to run inside the <see cref="EnumeratableActionThread"/>.</param>
		/// <param name="autoStartThread">Determines whether the <see cref="EnumeratableActionThread" /> should be started.</param>
		public EnumeratableActionThread(Func<ThreadBase, IEnumerator> enumeratableAction, bool autoStartThread) : base("EnumeratableActionThread", Dispatcher.Current, false) {
			// Stored before Start, so Do finds it set whenever the thread begins.
			this.enumeratableAction = enumeratableAction;
			
			if (autoStartThread) {
				this.Start();
			}
		}
		
		#endregion
		
		#region Methods
		
		protected override IEnumerator Do() {
			// Do only calls the delegate and returns its enumerator. If the delegate is an
			// iterator method, none of its body runs until that enumerator is advanced, so
			// exceptions from the block surface during iteration, not here.
			return this.enumeratableAction(this);
		}
		
		#endregion
		
	}

}
