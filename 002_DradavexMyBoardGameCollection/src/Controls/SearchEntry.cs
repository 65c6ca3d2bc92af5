using System;
using Xamarin.Forms;

namespace Dradavex.MyBoardGameCollection.Controls
{
	/// <summary>
	/// Runs ReturnCommand after typing, at most once per WaitPeriod milliseconds (default 500).
	/// </summary>
	public class SearchEntry : Entry, IDisposable
	{
		#region Constructors

		public SearchEntry() : base()
		{
			this.TextChanged += SearchBox_TextChanged;
		}
		#endregion


		#region Events
		/// <summary>
		/// Detaches the handler, so later text changes no longer schedule the command.
		/// </summary>
		public void Dispose()
		{
			this.TextChanged -= SearchBox_TextChanged;
		}
		private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			StartSearchTimer();
		}
		#endregion
		#region Properties

		private bool _waitStarted;
		public int WaitPeriod { get; set; } = 500;

		#endregion

		#region Methods

		private void StopSearchTimer()
		{
		}

		private void StartSearchTimer()
		{
			// While a wait is pending, further keystrokes are ignored; the command fires
			// WaitPeriod after the first keystroke, not the last.
			if (_waitStarted)
				return;

			StopSearchTimer();

			_waitStarted = true;
			Device.StartTimer(TimeSpan.FromMilliseconds(WaitPeriod), () =>
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					// Using command to disable this just for user input and not to 
					// exclude the use of that command in other way
					this.ReturnCommand?.Execute(null);
				});

				// Session finish
				_waitStarted = false;

				// Ensure cancel of timer, just in case...
				return false;
			});
		}
		#endregion
	}
}
