using System;

namespace elveTix
{
    /// <summary>
    /// Carries the details of a failed camera command to the SDKError event.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// "COM" for a port error, "CAM" for a missing or wrong camera reply, "CMD" for a refused call
        /// </summary>
        public string ErrorCause { get; set; }

        /// <summary>
        /// What the camera answered, if anything
        /// </summary>
        public string CameraResp { get; set; }

        /// <summary>
        /// The command that was sent
        /// </summary>
        public string Command { get; set; }
    }
}
