namespace TorlaNor.Core
{
	/// <summary>
	/// This enum indicates the various states a automation of an entire audio session (group of tracks) can be in.
	/// </summary>
	public enum SessionAutomationMode
	{
		/// <summary>
		/// Represents a automation-mode that cannot be modified.
		/// </summary>
        None,

		/// <summary>
		/// Represents the automation-mode TOUCH.
		/// </summary>
        Touch,

		/// <summary>
		/// Represents the automation-mode LATCH.
		/// </summary>
        Latch,

		/// <summary>
		/// Represents the automation-mode CROSS-OVER.
		/// </summary>
        CrossOver
	}
}
