using System;

namespace GoogleMobileAds.Api{
	/// <summary>
	/// Event args passed in a failed to load ad event.
	/// </summary>
	public class AdFailedToLoadEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the error message.
		/// </summary>
		/// <value>The error message.</value>
		public string Message {
			// The public setter lets the code raising the event fill in the failure text.
			get;
			set;
		}
	}
}
