/*
 * Groups fourteen string lists, one per camera feature, into a single object that callers fill and
 * read through public properties. The constructor gives every list an empty starting value, so a
 * new instance can be enumerated or appended to without null checks.
 */
using System.Collections.Generic;

namespace elveTix
{
    /// <summary>
    /// A plain data holder with no validation, ordering or de-duplication. The same string may
    /// appear twice in one list, and an empty list is an ordinary state.
    /// </summary>
    public class CmdsSupport
    {
        /// <summary>
        /// Get or Set the SaveState
        /// </summary>
        public List<string> SaveState { get; set; }
        /// <summary>
        /// Get or Set the Defects
        /// </summary>
        public List<string> Defects { get; set; }
        /// <summary>
        /// Get or Set the SetExpUS
        /// </summary>
        public List<string> SetExpUS { get; set; }
        /// <summary>
        /// Get or Set the SetExpMS
        /// </summary>
        public List<string> SetExpMS { get; set; }
        /// <summary>
        /// Get or Set the ReadExpUS
        /// </summary>
        public List<string> ReadExpUS { get; set; }
        /// <summary>
        /// Get or Set the ReadExpMS
        /// </summary>
        public List<string> ReadExpMS { get; set; }
        /// <summary>
        /// Get or Set the TestPattern
        /// </summary>
        public List<string> TestPattern { get; set; }
        /// <summary>
        /// Get or Set the SetTaps
        /// </summary>
        public List<string> SetTaps { get; set; }
        /// <summary>
        /// Get or Set the ReadoutMode
        /// </summary>
        public List<string> ReadoutMode { get; set; }
        /// <summary>
        /// Get or Set the BitDepth
        /// </summary>
        public List<string> BitDepth { get; set; }
        /// <summary>
        /// Get or Set the CL_OutputMode
        /// </summary>
        public List<string> CL_OutputMode { get; set; }
        /// <summary>
        /// Get or Set the SetTriggerMode
        /// </summary>
        public List<string> SetTriggerMode { get; set; }
        /// <summary>
        /// Get or Set the SoftTrig
        /// </summary>
        public List<string> SoftTrig { get; set; }
        /// <summary>
        /// Get or Set the BaudRate
        /// </summary>
        public List<string> BaudRate { get; set; }

        /// <summary>
        /// Every property has a public setter, so a caller can still replace any list after
        /// construction, including with null.
        /// </summary>
        public CmdsSupport()
        {
            // Each property gets its own new list. Adding to one list never changes another list
            // or another instance.
            SaveState = new List<string>();
            Defects = new List<string>();
            SetExpUS = new List<string>();
            SetExpMS = new List<string>();
            ReadExpUS = new List<string>();
            ReadExpMS = new List<string>();
            TestPattern = new List<string>();
            SetTaps = new List<string>();
            ReadoutMode = new List<string>();
            BitDepth = new List<string>();
            CL_OutputMode = new List<string>();
            SetTriggerMode = new List<string>();
            SoftTrig = new List<string>();
            // Any property added later needs a matching line here, or it starts as null.
            BaudRate = new List<string>();
        }
    }
}
