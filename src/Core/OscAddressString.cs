namespace TorlaNor.Core
{
	/// <summary>
	/// This is a holder code for well-known OSC adress patterns (used in SpatCon, DAWs, etc.).
	/// </summary>
	public static class OscAddressString
	{
        #region  Out - from SpatCon5 to DAW 
        /// <summary>
        /// Outgoing messages carrying the listener rotation matrix and the connect notice.
        /// </summary>
        public const string OUT_LISTENER_MATRIX = "/spatcon/rotationmatrix";
		public const string OUT_CONNECT = "/spatcon/connected";
        public const string OUT_REQUEST_REFRESH_ALL = "/action/41743";
        #endregion

        #region Out and In - transport control
        /// <summary>
        /// Transport addresses are used in both directions.
        /// </summary>
        public const string TRANSPORT_PLAY = "/play";
        public const string TRANSPORT_PAUSE = "/pause";
        public const string TRANSPORT_STOP = "/stop";
        /// <summary>
        /// Sent to set the transport time; received when the transport time changes.
        /// </summary>
        public const string TRANSPORT_TIME = "/time"; //send to set transport time, receives when transport time changes
        public const string TRANSPORT_REPEAT = "/repeat";
        #endregion

        #region Out - from SpatCon to DAW
        public const string OUT_MARKER_CREATE = "/marker/addAt";
        /// <summary>
        /// Patterns with {0} need string.Format with the marker index, for example marker 2 gives
        /// "/marker/2/delete".
        /// </summary>
        public const string OUT_MARKER_DELETE = "/marker/{0}/delete";
        public const string OUT_MARKER_JUMP = "/marker/{0}";
        #endregion

        #region In - from DAW to SpatCon
        /// <summary>
        /// Incoming patterns; format them with the marker index before binding.
        /// </summary>
        public const string IN_MARKER_TIME = "/marker/{0}/time";
        public const string IN_MARKER_NUMBER = "/marker/{0}/number/str";
        public const string IN_LOOP_START = "/loop/start/time";
        public const string IN_LOOP_END = "/loop/end/time";
        #endregion
    }
}
