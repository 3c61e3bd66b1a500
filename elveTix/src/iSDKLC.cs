using System;
using System.IO.Ports;
using System.Linq;

namespace elveTix
{
    [System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class iSDKLC : IMyLens
    {
        private iLensCommands iLens;

        // New event to bubble up library event to C++ master
        public event EventHandler LensPresenceChanged;

        public iSDKLC()
        {
            // Constructor creates a new iLens comm class
            iLens = new iLensCommands();

            // Inbound event handler - used to catch event from iLensComands library
            // and re-throw the events after any additional processing

            iLens.LensPresenceChanged += new EventHandler(LensAttachedDetached);

        }
        private void LensAttachedDetached(object sender, EventArgs e)
        {
            // pass on the event ....
            if (LensPresenceChanged != null)
                LensPresenceChanged(null, e);
        }

        public bool LensConnected { get { return iLens.LensPresent; } }

        public decimal FirmwareVersion { get { return iLens.CLC_VERSION; } }

        public bool PortConnected { get { return iLens.PORTOPEN; } }

        public bool RFlens { get { return iLens.RF; } }

        public bool AutoFocusMode { get { return iLens.LCisAutoFocus(); } }

        public bool SuppressDialogs
        {
            get { return iLens._SuppressDialogs; }
            set { iLens._SuppressDialogs = value; }
        }

        /// <summary>
        /// DEPRECATED !!!
        /// Misspelled property name has been corrected!!!
        /// </summary>
        [Obsolete("Spelling mistake use SuppressDialogs")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool SupressDialogs
        {
            get { return iLens._SuppressDialogs; }
            set { iLens._SuppressDialogs = value; }
        }

        public int LensCurrentFocalLength
        {
            get { return iLens.LCGetLensFocalLength(); }
        }

        public int LensMinFocalLength
        {
            get { return iLens.LCGetLensMinFocalLength(); }
        }

        public int LensMaxFocalLength
        {
            get { return iLens.LCGetLensMaxFocalLength(); }
        }
        /// <summary>
        /// Sets the path of the serial log used by the iLens Controller
        /// </summary>
        /// <param name="logfile">The full path to teh serial log</param>
        /// <returns>Boolean result of the request</returns>
        public bool SerialLogPath(string logfile)
        {
            return iLens.LCSerialLog(logfile);
        }

        /// <summary>
        /// Closes the COM port and nulls out the serial port object
        /// </summary>
        public void PortClose()
        {
            iLens.LCPortClose();
        }
        public void FocusCalibrationOnConnect(bool Enable)
        {
            iLens.LCFocusCalibrationOnConnect(Enable);
        }
        public void LensHeartbeat(bool Enable)
        {
            iLens.LCPeriodicLensCheck(Enable);
        }
        /// <summary>
        /// Opens the requested COM port
        /// </summary>
        /// <param name="name">Name of the COM port to open (e.g. COM3, COM5)</param>
        /// <returns>0 = Success; -1 = Failed to open port</returns>
        public int PortOpen(string name, bool ESP32 = false, bool LowLevelPort = false)
        {
            return iLens.LCInitPort(name, ESP32, LowLevelPort);
        }
        public int SetIrisOpen()
        {
            return iLens.LCSetIrisOpen();
        }
        public int SetIrisClosed()
        {
            return iLens.LCSetIrisClosed();
        }

        /// <summary>
        /// Get the Minimum Iris Position (individually calibrated for each Lens)
        /// </summary>
        /// <returns>0=Success; -1=Failed Operation; </returns>
        public double GetIrisMin()
        {
            return iLens.LCGetIrisMinClosed();
        }

        /// <summary>
        /// Get the Maximum Iris Position (open, individually calibrated for each lens)
        /// </summary>
        public double GetIrisMax()
        {
            return iLens.LCGetIrisMaxOpen();
        }

        /// <summary>
        /// Get the Number of Iris Steps (individually calibrated for each Lens)
        /// </summary>
        /// <returns>0=Success; -1=Failed Operation; </returns>
        public int GetIrisSteps()
        {
            return iLens.LCGetIrisSteps();
        }

        /// <summary>
        /// Gets the current iris level as a float (F/Stop)
        /// </summary>
        /// <returns>0=Success; -11=Failed Operation; </returns>
        public double GetIrisCurrent()
        {
            return iLens.LCGetCurrentIris();
        }

        /// <summary>
        /// Gets the current iris step level as an Int
        /// </summary>
        /// <returns>0=Success; -11=Failed Operation; </returns>
        public int GetIrisCurrentStep()
        {
            return iLens.LCGetCurrentIrisStep();
        }
        public int GetFocusFar()
        {
            return iLens.LCGetFocusFar();
        }
        public int GetFocusNear()
        {
            return iLens.LCGetFocusNear();
        }

        /// <summary>
        /// Gets the Controller Version (communication board, not the CLC)
        /// </summary>
        /// <returns>Controller software version</returns>
        public string GetVersion()
        {
            return iLens.LCGetVersion();
        }

        public int SetIrisAbsolute(double iris)
        {
            return iLens.LCSetIrisAbsolute(iris);
        }
        public int SetIrisIncremental(int steps)
        {
            return iLens.LCSetIrisIncremental(steps);
        }
        public int SetFocusAbsolute(int focus)
        {
            return iLens.LCSetFocusAbsolute(focus);
        }

        /// <summary>
        /// Gets the Optical Block Lens Name attached to the CLC mainboard
        /// </summary>
        /// <returns>Lens name string</returns>
        public string GetLensName()
        {
            return iLens.LCGetLensName();
        }

        /// <summary>
        /// Gets the Current focus level
        /// </summary>
        /// <returns>0=Success; -12=Failed Operation; </returns>
        public int GetFocusCurrent()
        {
            return iLens.LCGetCurrentFocus();
        }

        /// <summary>
        /// Gets the Current focus and iris level
        /// </summary>
        /// <returns>lensstatus string in the form: "focus,iris"</returns>
        public string GetLensStatus()
        {
            return iLens.LCGetLensStatus();
        }

        /// <summary>
        /// Write commands to the CLC
        /// </summary>
        /// <param name="command">command string to be sent to the CLC</param>
        /// <returns>String returned by the CLC</returns>
        public string PortWrite(string command)
        {
            return iLens.LCPortWrite(command, true);
        }
        /// <summary>
        /// Save littleFocus for RF lens interface
        /// </summary>
        /// <returns>littlefocus</returns>
        public string SaveFocusState()
        {
            return iLens.LCSaveFocusState();
        }
        /// <summary>
        /// Restore the RF lens for littleFocus
        /// </summary>
        /// <returns>lensstatus string in the form: "focus,iris"</returns>
        public string RestoreFocusSatate()
        {
            return iLens.LCRestoreFocusState();
        }
        /// <summary>
        /// Indicator as to whether or not a valid lens is actually attached.
        /// </summary>
        /// <returns>False or True</returns>
        public bool LensPresent()
        {
            return iLens.LensPresent;
        }

        /// <summary>
        /// Bootload the CLC Serial Board
        /// </summary>
        /// <param name="HexFile">Path\Name of the Hex firmware file</param>
        /// <returns>boolean indicating success or failure</returns>
        public bool Bootload(string HexFile, string Port, bool VirtualPort = false)
        {
            return iLens.LCBootload(HexFile, Port, VirtualPort);
        }

        /// <summary>
        /// Sets Focus level 0 ("0" ASCI) 
        /// </summary>
        /// <returns>0=Success; -12=Failed Operation; </returns>
        public int SetFocusZero()
        {
            return iLens.LCSetFocusZero();
        }

        /// <summary>
        /// Sets Focus infinity ("~", ASCI tilda) 
        /// </summary>
        /// <returns>0=Success; -12=Failed Operation; </returns>
        public int SetFocusInfinity()
        {
            return iLens.LCSetFocusInf();
        }

        /// <summary>
        /// Sets Iris to Step Position  
        /// </summary>
        /// <returns>0=Success; -12=Failed Operation; </returns>
        public int SetIrisStepAbsolute(int steps)
        {
            return iLens.LCSetIrisStepAbsolute(steps);
        }
    }
}
