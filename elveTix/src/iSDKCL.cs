using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Threading;
// 62 = ">" = write
// 60 = "<" = read
// 33 = "!" = ack
// 63 = "?" = nack

namespace elveTix
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class iSDKCL : IMyCom
    {
        /// <summary>
        ///  Fires when a camera error is encountered.
        /// </summary>
        public event EventHandler<ErrorEventArgs> SDKError;
        internal virtual void OnSDKError(ErrorEventArgs e)
        {
            if (SDKError != null)
                SDKError(this, e);
        }

        internal const byte WRITE = 62;
        internal const byte READ = 60;
        internal const byte ACK = 33;
        internal const byte NACK = 63;

        internal int serialIndex = -1;
        internal int connectPort = -1;
        internal string connectPortID = "";
        public readonly int timeoutDefault = 2000;

        internal iCamCommands iCam;

        internal string CAMERATYPE = "";
        internal string VARIANT = "";
        internal int UNIVERSAL_SENSOR = -1;
        internal string CMD_LOG_FILE_PATH = "";
        internal Mutex CAMERAMUTEX = new Mutex(false, "cameraDLLMutex");

        internal int localSupportedBaud;
        internal long localserialRefPtr;
        internal int numPorts;
        internal bool PORT_OPEN;
        internal TextBox MYBOX;
        internal TextBox LOG_TEXTBOX;
        internal bool AUTO_BAUD;
        internal int TRYBAUD;
        internal bool CL_ERROR;
        internal bool productionMode = false;
        internal bool WAIT_FOR_ACK = true;
        internal bool EXP_IS_USEC = true;
        internal string AUTO_BAUD_ERROR = "";
        public bool PixelCorrectionsQuickEnableMode = true;

        private int NAMEBYTES, IDBYTES, VERSION;
        private StringBuilder MANUFACTURERNAME = new StringBuilder("");
        private StringBuilder PORTID = new StringBuilder("");
        private int I;
        internal string[] PORTS = new string[100];
        internal string[] MFR = new string[100];
        internal string[] PORT_ID = new string[100];


        private enum clError
        {
            no_error = 0,
            user_buffer_too_small = -10001,
            manufacturer_dll_does_not_exist = -10002,
            port_does_not_exist = -10003, 
            cl_timeout = -10004, 
            invalid_index = -10005,
            invalid_reference = -10006, 
            error_not_found = -10007, 
            baud_rate_not_supported = -10008, 
            out_of_memory = -10009,
            unable_to_load_dll = -10098, 
            function_not_found = -10099, 
            serial_port_in_use = -20000,
        };

        public iSDKCL()
        {
            iCam = new iCamCommands(this);
        }

        [DllImport("clallserial.dll", EntryPoint = "clSerialInit")]
        private static extern int clSerialInit(int serialIndex, ref Int64 serialRefPtr);

        [DllImport("clallserial.dll", EntryPoint = "clGetSupportedBaudRates")]
        private static extern int clGetSupportedBaudRates(Int64 serialRefPtr, ref int baud);

        [DllImport("clallserial.dll", EntryPoint = "clSerialWrite")]
        private static extern int clSerialWrite(Int64 serialRefPtr, [MarshalAs(UnmanagedType.LPStr)] string Sendbuffer, ref int buffsize, int timeout);

        [DllImport("clallserial.dll", EntryPoint = "clGetNumBytesAvail")]
        private static extern int clGetNumBytesAvail(Int64 serialRefPtr, ref int NumBytes);

        [DllImport("clallserial.dll", EntryPoint = "clSerialRead")]
        private static extern int clSerialRead(Int64 serialRefPtr, [MarshalAs(UnmanagedType.LPStr)] StringBuilder Receivebuffer, ref int buffsize, int timeout);

        [DllImport("clallserial.dll", EntryPoint = "clSerialClose")]
        private static extern int clSerialClose(Int64 serialRefPtr);

        [DllImport("clallserial.dll", EntryPoint = "clSetBaudRate")]
        private static extern int clSetBaudRate(Int64 serialRefPtr, int baud);

        [DllImport("clallserial.dll", EntryPoint = "clFlushPort")]
        private static extern int clFlushPort(Int64 serialRefPtr);

        [DllImport("clallserial.dll", EntryPoint = "clGetNumPorts")]
        private static extern int clGetNumPorts(ref int numPorts);

        [DllImport("clallserial.dll", EntryPoint = "clGetPortInfo")]
        private static extern int clGetPortInfo(int serialIndex, [MarshalAs(UnmanagedType.LPStr)] StringBuilder manufacturerName, ref int nameBytes, [MarshalAs(UnmanagedType.LPStr)] StringBuilder portID, ref int IDBytes, ref int version);

 #region _communication
        internal int ClSerialInit(int serialIndex, ref Int64 serialRefPtr, bool suppressErrors)
        {
            int rtn;
            rtn = clSerialInit(serialIndex, ref serialRefPtr);
            ClErrorParse(rtn);
            return rtn;
        }

        internal int GetPortInfo(int serialindex, StringBuilder manufacturerName, ref int nameBytes, StringBuilder portID, ref int IDBytes, ref int version, bool suppressErrors)
        {
            int rtn;
            rtn = clGetPortInfo(serialindex, manufacturerName, ref nameBytes, portID, ref IDBytes, ref version);
            ClErrorParse(suppressErrors == true ? 0 : rtn);
            return rtn;
        }

        internal int GetNumPorts(ref int numPorts, bool suppressErrors)
        {
            int rtn;
            rtn = clGetNumPorts(ref numPorts);
            ClErrorParse(rtn);
            return rtn;
        }

        internal int ClSerialClose(ref Int64 serialRefPtr)
        {
            int rtn;
            rtn = clSerialClose(serialRefPtr);
            ClErrorParse(rtn);
            return rtn;
        }

        internal int ClFlushPort(ref Int64 serialRefPtr)
        {
            int rtn;
            rtn = clFlushPort(serialRefPtr);
            ClErrorParse(rtn);
            return rtn;
        }

        internal void FlushPort()
        {
            ClFlushPort(ref localserialRefPtr);
        }

        /// <summary>
        /// Closes the connection to the camera
        /// </summary>
        public void ClosePort()
        {
            ClFlushPort(ref localserialRefPtr);
            ClSerialClose(ref localserialRefPtr);
            PORT_OPEN = false;
        }

        /// <summary>
        /// Sets thevalue of the internal variables after an auto-baud has already taken
        /// place
        /// </summary>
        /// <param name="localSerialRefPtr">The serial port reference returned from autotbaud</param>
        public void ConnectByRef(long localSerialRefPtr)
        {
            localserialRefPtr = localSerialRefPtr;
            PORT_OPEN = true;
            CAMERATYPE = iCam.CCGetCameraType();
        }

        /// <summary>
        /// Automatically detects the correct baudrate of the camera and connects to it
        /// </summary>
        /// <param name="portID">Specific Port ID to connect to</param>
        /// <returns>
        /// Returns the detected baud rate if the connection succeeds. If the connection fails, returns -1.
        /// Also returns -1 is the user interrupts the process
        /// </returns>
        public int AutoBaudConnect(string portID, bool FailNotFound = false)
        {
            FAIL_NOT_FOUND_PORTID = FailNotFound;
            connectPortID = portID;
            return AutoBaudConnect();
        }

        /// <summary>
        /// Automatically detects the correct baudrate of the camera and connects to it
        /// </summary>
        /// <param name="port">Specific Port number to connect to</param>
        /// <returns>
        /// Returns the detected baud rate if the connection succeeds. If the connection fails, returns -1.
        /// Also returns -1 is the user interrupts the process
        /// </returns>
        public int AutoBaudConnect(int port)
        {
            connectPort = port;
            return AutoBaudConnect();
        }

        /// <summary>
        /// Automatically detects the correct baudrate of the camera and connects to it
        /// </summary>
        /// <returns>
        /// Returns the detected baud rate if the connection succeeds. If the connection fails, returns -1.
        /// Also returns -1 is the user interrupts the process
        /// </returns>
        public int AutoBaudConnect()
        {
            //brings up the autobaud form which will lock out the main application form
            AUTO_BAUD = true; //open dialog
            Form autobaud1 = new elveTix.autobaud(this);
            autobaud1.Show();

            //list of supported camera baudrates
            int[] testarray = new int[] { 115200, 9600, 19200, 38400, 57600, 230400, 460800, 921600 };

            //we will step through the above rates and try to connect
            //if a connect fails then we halt
            //if a connect gets the wrong baud then we move to the next
            for (int tstbaud = 0; tstbaud < 8; tstbaud++)
            {
                TRYBAUD = testarray[tstbaud];
                autobaud1.Refresh();
                if (PortConnect(TRYBAUD) == -1)
                {
                    autobaud1.Dispose();
                    AUTO_BAUD = false;//close dialog
                    return -1;
                }
                //check for correct baudrate
                if (AUTO_BAUD_ERROR != "wrongbaud")
                {
                    autobaud1.Dispose();
                    AUTO_BAUD = false;//close dialog
                    return testarray[tstbaud];
                }
                //check if user clicked cancel button
                if (autobaud1.DialogResult == DialogResult.Cancel)
                {
                    if (PORT_OPEN)
                        ClosePort();
                    autobaud1.Dispose();
                    AUTO_BAUD = false;//close dialog
                    AUTO_BAUD_ERROR = "error";
                    return -1;
                }
                //we are still not at the correct baudrate so we sleep for half a second and continue the loop
                Thread.Sleep(500);
            } 
            //we have tried all to baudrates and still are not connected
            //we close the connection and return an error
            autobaud1.Dispose();
            AUTO_BAUD = false;//close dialog
            if (AUTO_BAUD_ERROR == "wrongbaud")
            {
                if (PORT_OPEN)
                    ClosePort();
                if (!iCam._SuppressDialogs) 
                    MessageBox.Show("Can not find camera baud.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ErrorDisconnect();
            }
            return -1;
        }

        /// <summary>
        /// Connect to the camera based on the port number and baud rate.
        /// </summary>
        /// <param name="baud">The camera's baud rate.</param>
        /// <param name="port">The port number of the camera.</param>
        /// <returns>Returns 0 if the connection succeeds. If the connection fails, returns -1.</returns>
        public int PortNumberConnect(int baud, int port)
        {
            connectPort = port;
            return PortConnect(baud);
        }

        /// <summary>
        /// Connect to the camera based on the port ID and baud rate.
        /// </summary>
        /// <param name="baud">The camera's baud rate.</param>
        /// <param name="portID">THe port ID of the camera</param>
        /// <param name="FailNotFound">If false, user is prompted to select the correct port. If true, connection will fail (-1).
        /// </param>
        /// <returns>Returns 0 if the connection succeeds. If the connection fails, returns -1.
        /// </returns>
        public int PortIDConnect(int baud, string portID, bool FailNotFound = false)
        {
            FAIL_NOT_FOUND_PORTID = FailNotFound;
            connectPortID = portID;
            return PortConnect(baud);
        }


        /// <summary>
        /// Connect to the camera based only on the int of the baud rate.
        /// If this succeeds, port will be open. Otherwise return error
        /// Only 'CMD' errors allow use to continue with use.
        /// Anything else use must "ClosePort()" to try again.
        /// If an Autobaud process has just been conducted, the user
        /// could use the ConnectByRef call instead of the PortConnect call
        /// to save some time.
        /// </summary>
        /// <param name="baud">The baud rate of the camera.</param>
        /// <returns>0 is the port has been open, -1 if fail.</returns>
        public int PortConnect(int baud)
        {
            int localBaudIndex = 0;

            if (PORT_OPEN)
                ClosePort();

            CL_ERROR = false;
            switch (baud)
            {
                case (9600): localBaudIndex = 0x0001; break;
                case (19200): localBaudIndex = 0x0002; break;
                case (38400): localBaudIndex = 0x0004; break;
                case (57600): localBaudIndex = 0x0008; break;
                case (115200): localBaudIndex = 0x0010; break;
                case (230400): localBaudIndex = 0x0020; break;
                case (460800): localBaudIndex = 0x0040; break;
                case (921600): localBaudIndex = 0x0080; break;

            }
            //first, check for valid port info
            GetNumPorts(ref numPorts, false);
            if (CL_ERROR) 
                return -1;

            if (connectPort > -1 && connectPort < numPorts)
                serialIndex = connectPort;
            else
                connectPort = -1;

            if (numPorts == 1 && connectPort == -1)
            //if there is only one port, use it
            {
                serialIndex = 0;
            }
            else if (connectPort == -1)
            //there are multi com ports to sort through
            {
                //step through the ports and compare their port ID with
                //the requested one. Use the match if found.
                serialIndex = -1;
                for (I = 0; I <= numPorts - 1; I++)
                {
                    NAMEBYTES = 0;
                    IDBYTES = 0;
                    if (GetPortInfo(I, MANUFACTURERNAME, ref NAMEBYTES, PORTID, ref IDBYTES, ref VERSION, true) != 0)
                    {
                        MANUFACTURERNAME.EnsureCapacity(NAMEBYTES);
                        PORTID.EnsureCapacity(IDBYTES);
                        GetPortInfo(I, MANUFACTURERNAME, ref NAMEBYTES, PORTID, ref IDBYTES, ref VERSION, false);
                        if (CL_ERROR) 
                            return -1; 
                    }

                    PORTS[I] = I.ToString();
                    MFR[I] = MANUFACTURERNAME.ToString();
                    PORT_ID[I] = PORTID.ToString();
                    if (connectPortID == PORT_ID[I])
                        serialIndex = I;
                }

                //we did not find a match so we prompt the user to select the correct port
                if (serialIndex == -1)
                {
                    if (FAIL_NOT_FOUND_PORTID)
                        return -1;

                    frmPortSelectGrid portSelect = new frmPortSelectGrid(this);
                    portSelect.ShowDialog();
                }
            }	
            
            //now open the serial port index we determined
            ClSerialInit(serialIndex, ref localserialRefPtr, false);
            if (CL_ERROR) 
                return -1; 
            
            //try to access the port with a flush to see if the camera is really open

            ClFlushPort(ref localserialRefPtr);
            if (CL_ERROR)
                return -1;

            //now check if the sdk supports the selected baud rate

            ClGetSupportedBaudRates(ref localserialRefPtr, ref localSupportedBaud, true);
            if (CL_ERROR) 
                return -1; 

            if ((localBaudIndex & localSupportedBaud) == 0)
            {
                if (!iCam._SuppressDialogs) 
                    MessageBox.Show("clSetBaudRate Failed", " Baud Rate Not Supported", MessageBoxButtons.OK);
                return -1;
            }

            //the baud rate is supported so set the com port to this baud rate
            ClSetBaudRate(ref localserialRefPtr, localBaudIndex, false);
            if (CL_ERROR)
                return -1;

            PORT_OPEN = true;//everything checks out so we are ready to go
            CAMERATYPE = iCam.CCGetCameraType();
            if (CAMERATYPE == "?")
            {
                ErrorDisconnect();
                if (AUTO_BAUD == true)
                    return -2;
                return -1;
            }
            return 0;
        }


        // handle all the cl errors here
        internal bool ClErrorParse(int error)
        {
            string message;
            message = "Camera Link .dll error";

            if (error != 0)
            {
                
                switch (error)
                {
                    case (int)clError.baud_rate_not_supported:
                        message = message + " " + error.ToString() + "\r\nBaud Rate Not Supported";
                        break;
                    case (int)clError.user_buffer_too_small:
                        message = message + " " + error.ToString() + "\r\nBuffer Too Small";
                        break;
                    case (int)clError.error_not_found:
                        message = message + " " + error.ToString() + "\r\nError Not Found";
                        break;
                    case (int)clError.invalid_index:
                        message = message + " " + error.ToString() + "\r\nInvalid Index";
                        break;
                    case (int)clError.invalid_reference:
                        message = message + " " + error.ToString() + "\r\nInvalid Reference";
                        break;
                    case (int)clError.manufacturer_dll_does_not_exist:
                        message = message + " " + error.ToString() + "\r\nManufacturer Does Not Exist";
                        break;
                    case (int)clError.out_of_memory:
                        message = message + " " + error.ToString() + "\r\nOut of Memory";
                        break;
                    case (int)clError.port_does_not_exist:
                        message = message + " " + error.ToString() + "\r\nPort In Use";
                        break;
                    case (int)clError.cl_timeout:
                        message = message + " " + error.ToString() + "\r\nTimeout\r\nPossible Causes:\r\n - no camera power\r\n - camera response timeout";
                        break;
                    case (int)clError.function_not_found:
                        message = message + " " + error.ToString() + "\r\nFunction Not Found";
                        break;
                    case (int)clError.unable_to_load_dll:
                        message = message + " " + error.ToString() + "\r\nUnable to load dll";
                        break;
                    case (int)clError.serial_port_in_use:
                        message = message + " " + error.ToString() + "\r\nPort Open in another app";
                        break;
                    default:
                        message = message + " " + error.ToString() + "\r\nUnknown error";
                        break;
                }
                
                if (iCam._SuppressDialogs != true)
                    MessageBox.Show(message, " cl ERROR", MessageBoxButtons.OK);

                if (error != (int)clError.cl_timeout)
                    ErrorDisconnect();  // disconnect and close the port on all except timeout error
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Sets the logging textbox if you want to log commands to a textbox.
        /// </summary>
        /// <param name="box">The textbox that the commands should be logged to.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetTextBox(TextBox box)
        {
            MYBOX = box;
        }

        /// <summary>
        /// Sets the flag that tells the driver to wait for an ack ('!') and nack ('?')
        /// </summary>
        /// <param name="wait">True means wait for an ack/nack</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetWaitForAck(bool wait)
        {
            WAIT_FOR_ACK = wait;
        }

        //******************************Generic cl calls*****************//

        internal int ClSerialWrite(string sendstring, int bytes, int timeout, bool suppressErrors)
        {
            int rtn;
            rtn = clSerialWrite(localserialRefPtr, sendstring, ref bytes, timeout);
            ClErrorParse(rtn);
            return rtn;
        }


        internal int ClSerialRead(StringBuilder receivestring, int bytes, int timeout, bool suppressErrors)
        {
            int rtn;
            rtn = clSerialRead(localserialRefPtr, receivestring, ref bytes, timeout);
            if (rtn != 0 && rtn != (int)clError.cl_timeout) //supress timout error since we only need it when waiting for an ack
                ClErrorParse(rtn);
            return rtn;
        }

        internal void ClSetBaud(int baud)
        {
            int localBaudIndex = 0;
            switch (baud)
            {
                case (9600): localBaudIndex = 0x0001; break;
                case (19200): localBaudIndex = 0x0002; break;
                case (38400): localBaudIndex = 0x0004; break;
                case (57600): localBaudIndex = 0x0008; break;
                case (115200): localBaudIndex = 0x0010; break;
                case (230400): localBaudIndex = 0x0020; break;
                case (460800): localBaudIndex = 0x0040; break;
                case (921600): localBaudIndex = 0x0080; break;

            }
            ClSetBaudRate(ref localserialRefPtr, localBaudIndex, false);
        }



        internal int ClSetBaudRate(ref Int64 serialRefPtr, int baud, bool suppressErrors)
        {
            int rtn;
            rtn = clSetBaudRate(serialRefPtr, baud);
            ClErrorParse(rtn);
            return rtn;
        }

        internal int ClGetSupportedBaudRate()
        {
            return localSupportedBaud;
        }

        internal int ClGetSupportedBaudRates(ref Int64 serialRefPtr, ref int localSupportedBaud, bool suppressErrors)
        {
            int rtn;
            rtn = clGetSupportedBaudRates(serialRefPtr, ref localSupportedBaud);
            ClErrorParse(rtn);
            return rtn;
        }

        internal int ClGetNumBytesAvail(ref Int64 serialRefPtr, ref int bytes, bool suppressErrors)
        {
            int rtn;
            rtn = clGetNumBytesAvail(serialRefPtr, ref bytes);
            ClErrorParse(rtn);
            return rtn;
        }

        internal int GetNumBytesAvail()
        {
            int bytes = 0;
            ClGetNumBytesAvail(ref localserialRefPtr, ref bytes, false);
            return bytes;
        }

        internal void OpenPort()
        {
            clSerialInit(serialIndex, ref localserialRefPtr);
        }

        internal void SetSerialIndex(int index)
        {
            serialIndex = index;
        }
        #endregion

        #region properties
        /// <summary>
        /// True when the port to the camera is open
        /// </summary>
        public bool Connected
        {
            get { return PORT_OPEN; }
        }

        /// <summary>
        /// Path of the file the commands are logged to. Empty disables file logging.
        /// </summary>
        public string CmdLogFilePath
        {
            get { return CMD_LOG_FILE_PATH; }
            set { CMD_LOG_FILE_PATH = value; }
        }

        /// <summary>
        /// Textbox the commands are logged to. Null disables textbox logging.
        /// </summary>
        public TextBox LogTextbox
        {
            get { return LOG_TEXTBOX; }
            set { LOG_TEXTBOX = value; }
        }

        public bool IsTEC
        {
            get { return iCam.CCIsTEC(CAMERATYPE); }
        }

        public string Variant
        {
            get { return iCam.CCGetVariant(CAMERATYPE); }
            set { iCam.CCSetVariant(value, CAMERATYPE); }
        }

        public int UniversalSensorType
        {
            get { return iCam.CCGetUniversalSensor(); }
        }

        public bool TriggerPolarityHigh
        {
            get { return iCam.CCGetTriggerPolarity(CAMERATYPE); }
            set { iCam.CCSetTriggerPolarity(value, CAMERATYPE); }
        }

        public bool StrobePolarityHigh
        {
            get { return iCam.CCGetStrobePolarity(CAMERATYPE); }
            set { iCam.CCSetStrobePolarity(value, CAMERATYPE); }
        }

        public string CameraType
        {
            get { return CAMERATYPE; }
        }

        public string CameraName
        {
            get { return GetCameraName(); }
        }

        public string TestPattern
        {
            get { return iCam.CCGetTestPattern(CAMERATYPE); }
            set { iCam.CCSetTestPattern(value, CAMERATYPE); }
        }

        public int BitDepth
        {
            get { return iCam.CCGetBitDepth(CAMERATYPE); }
            set { iCam.CCSetBitDepth(value, CAMERATYPE); }
        }

        public string FPGAMajorRev
        {
            get { return iCam.CCGetFPGAMajorRev(); }
        }

        public string FPGAMinorRev
        {
            get { return iCam.CCGetFPGAMinorRev(); }
        }

        public string MicroMajorRev
        {
            get { return iCam.CCGetMicroMajorRev(); }
        }

        public string MicroMinorRev
        {
            get { return iCam.CCGetMicroMinorRev(); }
        }

        public string CameraSN
        {
            get { return iCam.CCReadCameraSN(CAMERATYPE); }
            set { iCam.CCSetCameraSN(value, CAMERATYPE); }
        }

        public string SensorSN
        {
            get { return iCam.CCReadSensorSN(CAMERATYPE); }
        }

        public string MicroFile
        {
            get { return iCam.CCGetMicroFile(CAMERATYPE); }
        }

        public string FPGAFile
        {
            get { return iCam.CCGetFPGAFile(CAMERATYPE); }
        }

        public string ProductionNotes
        {
            get { return iCam.CCGetProductionNotes(CAMERATYPE); }
            set { iCam.CCSetProductionNotes(value, CAMERATYPE); }
        }

        public bool ExternalTrigger
        {
            get { return iCam.CCGetTriggerMode(CAMERATYPE); }
            set { iCam.CCSetTriggerMode(value, CAMERATYPE); }
        }

        public string OutputMode
        {
            get { return iCam.CCGetOutputMode(CAMERATYPE); }
            set { iCam.CCSetOutputMode(value, CAMERATYPE); }
        }

        public string ReadoutMode
        {
            get { return iCam.CCGetReadoutMode(CAMERATYPE); }
            set { iCam.CCSetReadoutMode(value, CAMERATYPE); }
        }

        public ushort ExposureMS
        {
            get { return iCam.CCGetExpMS(CAMERATYPE); }
            set { iCam.CCSetExpMS(value, CAMERATYPE); }
        }

        public ushort ExposureUS
        {
            get { return iCam.CCGetExpUS(CAMERATYPE); }
            set { iCam.CCSetExpUS(value, CAMERATYPE); }
        }

        public bool PixelCorrectionEnabled
        {
            get { return iCam.CCGetDefectCorrections(CAMERATYPE).IndexOf('p') != -1; }
            set
            {
                if (CAMERATYPE == "0048" && PixelCorrectionsQuickEnableMode)
                {
                    iCam.CCEnableDefectCorrection("qp", value, CAMERATYPE);
                    return;
                }
                iCam.CCEnableDefectCorrection("p", value, CAMERATYPE);
            }
        }

        public bool ColumnCorrectionEnabled
        {
            get { return iCam.CCGetDefectCorrections(CAMERATYPE).IndexOf('c') != -1; }
            set { iCam.CCEnableDefectCorrection("c", value, CAMERATYPE); }
        }

        public bool RowCorrectionEnabled
        {
            get { return iCam.CCGetDefectCorrections(CAMERATYPE).IndexOf('r') != -1; }
            set { iCam.CCEnableDefectCorrection("r", value, CAMERATYPE); }
        }

        public int BaudRate
        {
            set { iCam.CCBaudRate(value, CAMERATYPE); }
        }

        public int AnalogGain
        {
            get { return iCam.CCGetAnalogGain(CAMERATYPE); }
            set { iCam.CCSetAnalogGain(value, CAMERATYPE); }
        }

        public decimal AnalogGainX
        {
            get { return iCam.CCGetAnalogGainX(CAMERATYPE); }
            set { iCam.CCSetAnalogGainX(value, CAMERATYPE); }
        }

        public bool HotPixelCorrectorEnabled
        {
            get { return iCam.CCGetHotPixelCorrectorStatus(CAMERATYPE); }
            set { iCam.CCEnableHotPixelCorrector(value, CAMERATYPE); }
        }

        public bool HotPixelTypeMono
        {
            get { return iCam.CCGetHotPixelType(CAMERATYPE); }
            set { iCam.CCSetHotPixelType(value, CAMERATYPE); }
        }

        public ushort HotPixelThreshold
        {
            get { return iCam.CCGetHotPixelThreshold(CAMERATYPE); }
            set { iCam.CCSetHotPixelThreshold(value, CAMERATYPE); }
        }

        public bool ShadingEnabled
        {
            get { return iCam.CCGetShadingStatus(CAMERATYPE); }
            set { iCam.CCEnableShading(value, CAMERATYPE); }
        }

        public int ShadingTable
        {
            get { return iCam.CCGetShadingTable(CAMERATYPE); }
            set { iCam.CCSetShadingTable(value, CAMERATYPE); }
        }

        public bool DigitalGainEnabled
        {
            get { return iCam.CCGetDigitalGainStatus(CAMERATYPE); }
            set { iCam.CCEnableDigitalGain(value, CAMERATYPE); }
        }

        public float DigitalGain
        {
            get { return iCam.CCGetDigitalGain(CAMERATYPE); }
            set { iCam.CCSetDigitalGain(value, CAMERATYPE); }
        }

        public int DigitalOffset
        {
            get { return iCam.CCGetDigitalOffset(CAMERATYPE); }
            set { iCam.CCSetDigitalOffset(value, CAMERATYPE); }
        }

        public int TECTargetTemp
        {
            get { return iCam.CCGetTECTargetTemp(CAMERATYPE); }
            set { iCam.CCSetTECTargetTemp(value, CAMERATYPE); }
        }

        public int TECPCBTemp
        {
            get { return iCam.CCGetTECPCBTemp(CAMERATYPE); }
        }

        public int TECSensorTemp
        {
            get { return iCam.CCGetTECSensorTemp(CAMERATYPE); }
        }

        public bool TECEnabled
        {
            get { return iCam.CCGetTECStatus(CAMERATYPE); }
            set { iCam.CCEnableTEC(value, CAMERATYPE); }
        }

        public int CameraTemp
        {
            get { return iCam.CCReadCameraTemperature(CAMERATYPE); }
        }

        public int CameraClock
        {
            get { return iCam.CCGetClockRate(CAMERATYPE); }
        }

        public int PreGain
        {
            get { return iCam.CCGetPreGain(CAMERATYPE); }
            set { iCam.CCSetPreGain(value, CAMERATYPE); }
        }

        public int SensorGain
        {
            get { return iCam.CCGetSensorGain(CAMERATYPE); }
            set { iCam.CCSetSensorGain(value, CAMERATYPE); }
        }

        public ushort BlackLevel
        {
            get
            {
                bool error = false;
                return iCam.CCGetBlackLevel(CAMERATYPE, ref error);
            }
            set { iCam.CCSetBlackLevel(value, CAMERATYPE); }
        }

        public bool BlackClampEnabled
        {
            get { return iCam.CCGetBlackClampStatus(CAMERATYPE); }
            set { iCam.CCEnableBlackClamp(value, CAMERATYPE); }
        }

        public string OSD
        {
            get { return iCam.CCGetOSD(CAMERATYPE); }
            set { iCam.CCSetOSD(value, CAMERATYPE); }
        }

        public bool FlatFieldCorrectionEnabled
        {
            get { return iCam.CCGetFlatFieldStatus(CAMERATYPE); }
            set { iCam.CCSetFlatField(value, CAMERATYPE); }
        }

        public bool OffsetCorrectionEnabled
        {
            get { return iCam.CCGetOffsetCorrectionStatus(CAMERATYPE); }
            set { iCam.CCSetOffsetCorrection(value, CAMERATYPE); }
        }

        public bool LastCommandSuccess
        {
            get { return iCam._LastCommandSuccess; }
        }

        public string LastCommand
        {
            get { return iCam._LastCommand; }
        }

        public string LastErrorCause
        {
            get { return iCam._LastErrorCause; }
        }

        public string LastCameraResponse
        {
            get { return iCam._LastCameraResp; }
        }
        #endregion

        /// <summary>
        /// Reads the camera type from the camera and stores it
        /// </summary>
        /// <returns>The camera type</returns>
        public string GetCameraType()
        {
            CAMERATYPE = iCam.CCGetCameraType();
            return CAMERATYPE;
        }

        /// <summary>
        /// Sends a read or write command to the camera and waits for the response
        /// </summary>
        /// <param name="r_w">"r" for read, "w" for write</param>
        /// <param name="target">target of the command</param>
        /// <param name="index">register index</param>
        /// <param name="data">data to send</param>
        /// <param name="timeout">timeout in ms</param>
        /// <returns>The data returned by the camera, or "?" on error</returns>
        public string UniversalSend(string r_w, string target, string index, string data, int timeout)
        {
            CAMERAMUTEX.WaitOne();
            try
            {
                string rtn = "";
                r_w = r_w.ToLower();
                target = Make_2(target);
                index = Make_2(index);
                data = Make_4(data);
                int err;
                Stopwatch watch = new Stopwatch();
                int expected = 0;
                int avail = 0;
                iCam._LastErrorCause = "";
                iCam._LastCameraResp = "";
                string csum = Checksum(data);
                iCam._LastCommand = "{" + r_w + target + index + data + csum + "}";
                if (!PORT_OPEN)
                {
                    iCam._LastErrorCause = "COM";
                    iCam._LastCommandSuccess = false;
                    if (!iCam._SuppressDialogs && MessageBox.Show("Port is not open", "CL Port Closed", MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
                        Application.Exit();
                    rtn = "?";
                }
                else
                {
                    FlushPort();
                    if (r_w != "r" && r_w != "w")
                    {
                        iCam._LastCommandSuccess = false;
                        iCam._LastErrorCause = "CMD";
                        rtn = "?";
                    }
                    else
                    {
                        expected = r_w == "r" ? 14 : 1;
                        err = ClSerialWrite(iCam._LastCommand, iCam._LastCommand.Length, timeout, false);
                        if (err != 0)
                        {
                            iCam._LastErrorCause = err == (int)clError.cl_timeout ? "CAM" : "COM";
                            iCam._LastCommandSuccess = false;
                            if (iCam._LastErrorCause == "COM")
                                ErrorDisconnect();
                            rtn = "?";
                        }
                        else
                        {
                            StringBuilder response;
                            bool received = false;
                            while (true)
                            {
                                watch.Restart();
                                response = new StringBuilder(14);
                                //wait until the expected number of characters arrived
                                while (avail != expected && watch.ElapsedMilliseconds < timeout)
                                {
                                    Application.DoEvents();
                                    ClGetNumBytesAvail(ref localserialRefPtr, ref avail, false);
                                    if (avail == 15)
                                    {
                                        ClSerialRead(response, 1, timeout, false);
                                        avail--;
                                        break;
                                    }
                                    Thread.Sleep(10);
                                }
                                if (avail == expected)
                                {
                                    err = ClSerialRead(response, expected, timeout, false);
                                    rtn = response.ToString();
                                    rtn = expected == 1 ? rtn.Substring(0, 1) : rtn.Substring(7, 4);
                                    iCam._LastCameraResp = response.ToString().Substring(0, avail);
                                    iCam._LastCommandSuccess = true;
                                    received = true;
                                    break;
                                }
                                if (AUTO_BAUD)
                                {
                                    return "wrongbaud";
                                }
                                if (iCam._SuppressDialogs)
                                    break;
                                DialogResult choice = MessageBox.Show("Exceeded timeout wiating for " + expected.ToString() + "characters on read \nAbort - Close app\nRetry - Continue Waiting\nIgnore - Continue ignoring return", " READ ERROR", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation);
                                if (choice == DialogResult.Abort)
                                    Application.Exit();
                                if (choice != DialogResult.Retry)
                                    break;
                                timeout *= 2;
                            }
                            if (!received)
                            {
                                if (avail != 0)
                                {
                                    response = new StringBuilder(avail);
                                    err = ClSerialRead(response, avail, timeout, false);
                                    iCam._LastCameraResp = response.ToString().Substring(0, avail);
                                }
                                iCam._LastCommandSuccess = false;
                                iCam._LastErrorCause = "CAM";
                                rtn = "?";
                            }
                        }
                    }
                }

                if (LOG_TEXTBOX != null)
                {
                    string logLine = "{" + r_w + target + index + data + Checksum(data) + "}" + rtn.PadRight(4);
                    System.Reflection.MethodBase caller = new StackTrace().GetFrame(1).GetMethod();
                    logLine = logLine + "   " + (caller.Name.StartsWith("CC") ? caller.Name.Substring(2) : caller.Name) + Environment.NewLine;
                    LOG_TEXTBOX.AppendText(logLine);
                }

                if (CMD_LOG_FILE_PATH != "")
                {
                    bool canLog = true;
                    if (!File.Exists(CMD_LOG_FILE_PATH))
                    {
                        try
                        {
                            using (File.Create(CMD_LOG_FILE_PATH))
                            {
                            }
                        }
                        catch
                        {
                            canLog = false;
                            if (!iCam._SuppressDialogs)
                                MessageBox.Show("Can not create the log file in the specified location", "Can not create log file", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    if (canLog)
                    {
                        string fileLine = "{" + r_w + target + index + data + Checksum(data) + "}     " + rtn.PadRight(4);
                        if (productionMode)
                        {
                            System.Reflection.MethodBase caller = new StackTrace().GetFrame(1).GetMethod();
                            fileLine = fileLine + "   " + caller.Name;
                        }
                        fileLine += Environment.NewLine;
                        File.AppendAllText(CMD_LOG_FILE_PATH, fileLine);
                    }
                }

                if (rtn == "?")
                {
                    ErrorEventArgs args = new ErrorEventArgs();
                    args.ErrorCause = iCam._LastErrorCause;
                    args.CameraResp = iCam._LastCameraResp;
                    args.Command = iCam._LastCommand;
                    OnSDKError(args);
                }
                return rtn;
            }
            finally
            {
                CAMERAMUTEX.ReleaseMutex();
            }
        }

        internal bool FAIL_NOT_FOUND_PORTID = false;

        //******************************Camera function calls*****************//
        internal void ErrorDisconnect()
        {
            if (CL_ERROR == false)
            {
                iCam._LastErrorCause = "COM";
                CL_ERROR = true;
                bool temp = iCam._SuppressDialogs;
                iCam._SuppressDialogs = true;
                ClFlushPort(ref localserialRefPtr);
                ClSerialClose(ref localserialRefPtr);
                localserialRefPtr = -1;
                PORT_OPEN = false;
                CL_ERROR = true;
                iCam._SuppressDialogs = temp;
            }
        }

        /// <summary>
        /// Returns the left portion of a string
        /// </summary>
        /// <param name="instring">string that we will execute the command on</param>
        /// <param name="numchar">specifies the number of characters to return</param>
        /// <returns>The left portion of the string</returns>
        internal string Left(string instring, int numchar)
        {
            string rtn = "";
            if (instring == "")
            {
                rtn = "-1";
            }
            else
            {
                rtn = instring.Substring(0, numchar);
            }
            return rtn;
        }

        /// <summary>
        /// Returns the right portion of a string
        /// </summary>
        /// <param name="instring">string that we will execut the command on</param>
        /// <param name="numchar">specifies the number of characters to return</param>
        /// <returns>The right portion of the string</returns>
        internal string Right(string instring, int numchar)
        {
            string rtn = "";
            if (instring == "")
            {
                rtn = "-1";
            }
            else
            {
                rtn = instring.Substring(instring.Length - numchar);
            }
            return rtn;
        }

        /// <summary>
        /// Returns the middle portion of a string
        /// </summary>
        /// <param name="instring">string that we will execute the command on</param>
        /// <param name="start">specifies the position to start returning characters</param>
        /// <param name="numchar">specifies the number of characters to return</param>
        /// <returns>The specified the middle portion of the string</returns>
        internal string Mid(string instring, int start, int numchar)
        {
            string rtn = "";
            if (instring == "")
            {
                rtn = "-1";
            }
            else
            {
                rtn = instring.Substring(start - 1, numchar);
            }
            return rtn;
        }

        /// <summary>
        /// Searches for the first occurance of a string within a string
        /// </summary>
        /// <param name="instring">instring that we will execute the command on</param>
        /// <param name="looking_for">specifies the character sequnce that we want to find</param>
        /// <returns>The first occurance of the character sequnce "looking_for" if there is one. -1 if not.</returns>
        internal int Instr(string instring, string looking_for)
        {
            int rtn;
            rtn = instring.IndexOf(looking_for);
            return rtn;
        }

        internal string Make_5(string instring)
        {// this is specific for characters
            string rtn;
            if (instring.Length == 1)
            {
                rtn = "0000" + instring;
            }
            else if (instring.Length == 2)
            {
                rtn = "000" + instring;
            }
            else if (instring.Length == 3)
            {
                rtn = "00" + instring;
            }
            else if (instring.Length == 4)
            {
                rtn = "0" + instring;
            }
            else
            {
                rtn = instring;
            }
            return rtn;
        }

        internal string Make_4(string instring)
        {//right string
            string rtn;
            rtn = "0000";
            if (instring.Length == 1)
            {
                rtn = "000" + instring;
            }
            else if (instring.Length == 2)
            {
                rtn = "00" + instring;
            }
            else if (instring.Length == 3)
            {
                rtn = "0" + instring;
            }
            else if (instring.Length == 4)
            {
                rtn = instring;
            }
            else if (instring.Length > 4)
            {
                rtn = instring.Substring(instring.Length - 4);
            }
            return rtn;
        }

        internal string Make_2(string instring)
        {
            string rtn;
            rtn = "";
            if (instring.Length >= 3)
            {
                rtn = instring.Substring(instring.Length - 2);
            }
            else if (instring.Length == 1)
            {
                rtn = "0" + instring;
            }
            else
            {
                rtn = instring;
            }
            return rtn;
        }

        /// <summary>
        /// Create a checksum for the given data
        /// </summary>
        /// <param name="instring">string that we will calculate the checksum on</param>
        /// <returns>string containg the checksum for hte data</returns>
        public string Checksum(string instring)
        {
            int csum = 0;
            string left, right;
            if (instring.Length < 4)
            {
                instring = Make_4(instring);
            }
            left = Left(instring, 2);
            right = Right(instring, 2);
            csum = (int.Parse(left, System.Globalization.NumberStyles.HexNumber) + int.Parse(right, System.Globalization.NumberStyles.HexNumber));
            csum = 256 - csum;
            return (Make_2(csum.ToString("x")));
        }

        /// <summary>
        /// Gets a string from the camera eeprom (FPGA version 242 or greater)
        /// </summary>
        /// <param name="len_address">The address of the string length stored in the camera</param>
        /// <param name="str_address">The address within the camera where the string is saved</param>
        /// <param name="descrip">text that discribes the string</param>
        /// <param name="max_len">maximum length of the string if it is not 0</param>
        /// <returns>The string read from the camera</returns>
        internal string ReadCameraString(long len_address, long str_address, string descrip, long max_len)
        {
            string tmpstr;
            string str_len;
            string rtn;
            long cnt;
            long len;
            long address;
            long val;
            str_len = Make_4(len_address.ToString("X"));
            tmpstr = UniversalSend("r", "03", "0e", str_len, timeoutDefault);
            if (!long.TryParse(tmpstr, System.Globalization.NumberStyles.HexNumber, null, out len))
                len = -1;
            if (len == -1 || len == 0)
            { //error
                rtn = "?";
                len = 1;
            }
            else
            {
                if (len > max_len)
                {
                    len = max_len;
                }
                rtn = "";
                address = str_address;
                for (cnt = 0; cnt < len; cnt++)
                {
                    tmpstr = Make_4(address.ToString("X"));
                    str_len = UniversalSend("r", "03", "0e", tmpstr, timeoutDefault);
                    if (str_len == "?")
                        return "?";
                    val = long.Parse(Mid(str_len, 3, 2), System.Globalization.NumberStyles.HexNumber);
                    rtn = rtn + ((char)val).ToString();
                    address = address + 1;
                }
            }
            return (rtn);
        }

        /// <summary>
        /// Sends a string to the camera eeprom to be saved
        /// </summary>
        /// <param name="len_address">The address of the string length to be stored in the camera</param>
        /// <param name="str_address">The address within the camera where the string is to be saved</param>
        /// <param name="str">String to save in the camera</param>
        /// <param name="descrip">text that discribes the string</param>
        /// <param name="max_len">maximum length of the string if it is not 0</param>
        internal void WriteCameraString(long len_address, long str_address, string str, string descrip, long max_len)
        {
            string len_str;
            long len = 0;
            string tmpstr;
            string hex_str;
            long str_begin;
            long i;
            len = str.Length;
            if (len > max_len)
            {
                len = max_len;
            }
            len_str = Make_4(len.ToString("X"));
            WriteCameraEEPROM_BYTE(len_str, len_address, 0);
            tmpstr = str;
            str_begin = str_address;
            for (i = 0; i < len; i++)
            {
                hex_str = Make_4(((int)tmpstr[(int)i]).ToString("X"));
                WriteCameraEEPROM_BYTE(hex_str, str_begin, 0);
                str_begin = str_begin + 1;
            }

        }

        /// <summary>
        /// Maps data sent to camera for saving in EEPROM
        /// </summary>
        /// <param name="str">stirng containing data to save</param>
        /// <param name="base_address">the start of where the address space in the brick starts</param>
        /// <param name="offset_address">the offset from the base address</param>
        internal void WriteCameraEEPROM(string str, long base_address, long offset_address)
        {
            string tmpstr;
            UniversalSend("w", "03", "0c", str, timeoutDefault);//write the data for the address
            long addr = base_address + offset_address;
            tmpstr = Make_4(addr.ToString("X"));
            UniversalSend("w", "03", "0d", tmpstr, timeoutDefault);//write the camera the memory address
        }

        /// <summary>
        /// Maps data sent to camera for saving in EEPROM of length one
        /// </summary>
        /// <param name="str">stirng containing data to save</param>
        /// <param name="base_address">the start of where the address space in the brick starts</param>
        /// <param name="offset_address">the offset from the base address</param>
        internal void WriteCameraEEPROM_BYTE(string str, long base_address, long offset_address)
        {
            string tmpstr;
            UniversalSend("w", "03", "0c", str, timeoutDefault);//write the data for the address
            long addr = base_address+offset_address;
            tmpstr = Make_4(addr.ToString("X"));
            UniversalSend("w", "03", "0e", tmpstr, timeoutDefault);//write the camera the memory address
        }
        

        /// <summary>
        /// Logs the commands to a textbox
        /// </summary>
        /// <param name="instring">text to add to the textbox</param>
        internal void echo_string(string instring)
        {
            int rtn;
            rtn = MYBOX.TextLength;
            if (rtn >= 60000)
            {
                MYBOX.Text = Right(MYBOX.Text, 4097);
                rtn = MYBOX.TextLength;
            }
            MYBOX.SelectionStart = rtn;
            MYBOX.SelectedText = instring + "\r\n";
        }

        /// <summary>
        /// Returns the model applicable to the camera
        /// </summary>
        /// <returns>Current model of the camera</returns>
        public string GetCameraName()
        {
            string sensor_type, model, front_str;
            string str = null;
            ushort Rev = 128;
            string sel = "FB";
            string reg = "02";
            string data = "0020";
            model = "Unknown";
            front_str = "";

            if (CAMERATYPE == "0024" || (CAMERATYPE == "0064" && (int.Parse(iCam.CCGetMicroMinorRev(), System.Globalization.NumberStyles.HexNumber) >= 816)))
            {
                return iCam.CCStringRead(6);
            }

            if (CAMERATYPE == "00FA")//returns the Universal sensor type
            {
                //return unit name if possible
                return ReadCameraString(0x5080, 0x5082, "Rd Camera Name", 30);
            }

            switch (FPGAMajorRev)
            {
                case "00E8": sensor_type = "XMV-"; break;
                case "00E9": sensor_type = "XMV-"; break;
                case "00EA": sensor_type = "RMV-"; break;
                case "00EB": sensor_type = "RMV-"; break;
                case "00EF":
                    {
                        sensor_type = "RMV2-";
                        if ((int.Parse(FPGAMinorRev, System.Globalization.NumberStyles.HexNumber) >= Rev) && (UniversalSend("r", sel, reg, data, timeoutDefault) == data))
                            front_str = " USB3";
                        break;
                    }
                case "00EC": sensor_type = "VMV-"; break;
                case "00F0": sensor_type = "RMOD-71M " + Variant; str = ""; model = ""; break;
                case "00F1": sensor_type = "Recce-"; break;
                case "00F2": sensor_type = "RMV-"; break;
                case "00F3": sensor_type = "RMV USB3 -"; break;
                case "00F4": sensor_type = "RMOD-71M USB3"; str = ""; model = ""; break;
                case "0047": sensor_type = "RMV "; str = "NONE"; model = "47051"; break;
                case "0048": sensor_type = "CMV-50M " + Variant; str = ""; model = ""; break;
                case "0051": sensor_type = "RMV-50M"; break;
                case "00C0": sensor_type = "CMV-120M " + Variant; str = ""; model = ""; break;
                case "0065": sensor_type = "CMV-65M " + Variant; str = ""; model = ""; break;
                case "0052": sensor_type = "CMV-51M " + Variant; str = ""; model = ""; break;
                case "0016": sensor_type = "RMV "; str = ""; model = "16801"; break;//original MV16000 2009
                default: sensor_type = "Unknown-"; break;
            }


            if (str == null)
            {// in the odd cases we have prefilled  this with ""
                // if we didn't take one of those cases then go by the address

                str = UniversalSend("r", "04", "1b", "000c", timeoutDefault);
                switch (str)
                {
                    case "002b": model = "29050"; break;
                    case "002B": model = "29050"; break;
                    case "0067": model = "16070"; break;
                    case "0065": model = "16050"; break;
                    case "0085": model = "8050"; break;
                    case "0045": model = "4050"; break;
                    case "0035": model = "2150"; break;
                    case "0025": model = "2050"; break;
                    case "0027": model = "2070"; break;
                    case "0015": model = "1050"; break;
                    case "0020": model = "2020"; break;
                    case "0029": model = "HD-2093"; break;



                    case "00AA": model = "1010"; break;//this is the RoboCam
                    case "00aa": model = "1010"; break;//this is the RoboCam upgrade
                    case "00AB": model = "1010"; break;//this is the RoboCam
                    case "00ab": model = "1010"; break;//this is the RoboCam upgrade
                    case "0028": model = "285"; break;
                    case "0021": model = "2001"; break;
                    case "0022": model = "2020"; break;
                    case "0040": model = "40XX"; break;
                    case "0011": model = "11000"; break;
                    case "0034": model = "340"; break;
                    case "0016": model = "16000"; break;
                    case "0041": model = "40000"; break;
                    case "0047":
                    case "0048": model = "4070"; break;
                    case "0051": model = "50100"; break; //Huntsman 51M
                    case "0055": model = "12040"; break; //Hayabusa-12M
                    case "0056": model = "06040"; break;//Gannet-6M
                    case "00C0":
                    case "0071": model = "71M"; break;
                    case "00D7": model = "EMV-246/247"; break;
                }
            }
            return (sensor_type + model + front_str);
        }

        /// <summary>
        /// Returns the build number of the elveTix-DotNET.dll
        /// </summary>
        /// <returns>The build number parmeter of the dll</returns>
        public string GetDLLVersion()
        {
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        ///<summary>
        ///Set the testpattern output of the camera to be from the sync and control logic block
        ///</summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetTestPatternInput()
        {
            return iCam.CCSetTestPattern("input", CAMERATYPE);
        }

        ///<summary>
        ///Set the testpattern output of the camera to be generated from within the FPGA
        ///</summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetTestPatternOutput()
        {
            return iCam.CCSetTestPattern("output", CAMERATYPE);
        }
        
        ///<summary>
        ///No Test patten will show through the camera
        ///Real image data should be present
        ///</summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string DisableTestPattern()
        {
            return iCam.CCSetTestPattern("disable", CAMERATYPE);
        }

        /// <summary>
        /// Returns a string indicating the camera's current mode
        /// </summary>
        /// <returns>input, output, or disabled; indicates which mode the test pattern is in</returns>
        public string GetTestPattern()
        {
            return iCam.CCGetTestPattern(CAMERATYPE);
        }


        /// <summary>
        /// DEPRECATED 
        /// This function can be replaced with
        /// CameraClock
        ///  A debug function used to get the camera clock rate
        /// </summary>
        /// <returns>
        /// Returns the camera clock rate if the command succeeds.
        /// Return -1 if the command fails.
        /// </returns>
        public int GetCameraClock()
        {
            return iCam.CCGetClockRate(CAMERATYPE);
        }

        /// <summary>
        /// Allow the user to set the bit depth of the sensor output.
        /// </summary>
        /// <param name="depth">
        /// The number of bits in the image
        /// </param>
        /// <returns>
        /// returns the camera response: “!”(acknowledge) if the command is valid or “?” .
        ///  The response is terminated with a carriage return “\r”               
        ///  if the camera responded within the CUI timeout window
        /// </returns>
        public string SetBitDepth(int depth)
        {
            return iCam.CCSetBitDepth(depth, CAMERATYPE);
        }


        /// <summary>
        /// Get the bit depth setting of the camera.
        /// </summary>
        /// <returns>The current bit depth setting of the camera</returns>
        public int GetBitDepth()
        {
            return iCam.CCGetBitDepth(CAMERATYPE);
        }

        /// <summary>
        /// Trigger a software capture of the camera.
        /// </summary>
        /// <param name="exposure">Exposure time in μs</param>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SoftwareTrigger(ushort exposure)
        {
            return iCam.CCSoftTrigger(exposure, CAMERATYPE);
        }

        /// <summary>
        /// Returns the MAJOR FPGA revision.  
        /// Version number is discerned as follows:
        /// eg If GetFPGAMajorRev = “02” and GetFPGAMinorRev = “13”
        /// then FPGA = 02.13
        /// </summary>
        /// <returns>The current FPGA major revision of the camera</returns> 
        public string GetFPGAMajorRev()
        {
            return iCam.CCGetFPGAMajorRev();
        }

        /// <summary>
        /// Returns the MINOR FPGA revision.  
        /// Version number is discerned as follows:
        /// eg If GetFPGAMajorRev = “02” and GetFPGAMinorRev = “13”
        /// then FPGA = 02.13
        /// </summary>
        /// <returns>The current FPGA minor revision of the camera</returns> 
        public string GetFPGAMinorRev()
        {
            return iCam.CCGetFPGAMinorRev();
        }


        /// <summary>
        ///  Returns the MAJOR microprocessor revision.  
        ///  Version number is discerned as follows:
        ///  eg If GetMicroMajorRev = “02” and GetMicroMinorRev = “13”
        ///  then microprocessor version = 02.13
        /// </summary>
        /// <returns>The current microprocessor major revision of the camera</returns>
        public string GetMicroMajorRev()
        {
            return iCam.CCGetMicroMajorRev();
        }

        /// <summary>
        /// Returns the MINOR microprocessor revision.  
        /// Version number is discerned as follows:
        /// eg If GetMicroMajorRev = “02” and GetMicroMinorRev = “13”
        /// then microprocessor version = 02.13
        /// </summary>
        /// <returns>The current microprocessor minor revision of the camera</returns>
        public string GetMicroMinorRev()
        {
            return iCam.CCGetMicroMinorRev();
        }

        /// <summary>
        /// Returns the camera serial number
        /// </summary>
        /// <returns>The serial number of the camera</returns>
        public string GetCameraSN()
        {
            return iCam.CCReadCameraSN(CAMERATYPE);
        }

        /// <summary>
        /// Allows the user to save the configuration to the camera’s non volatile memory
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SaveState() { return iCam.CCSaveState(CAMERATYPE); }

        /// <summary>
        /// Allowsthe user to set the trigger source to the camera’s control register 
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetTriggerSourceCC1()
        {
            return iCam.CCSetTriggerMode(false, CAMERATYPE);
        }

        /// <summary>
        /// Allows the user to set the camera to accept an external trigger as a trigger source
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetTriggerSourceExt()
        {
            return iCam.CCSetTriggerMode(true, CAMERATYPE);
        }

        /// <summary>
        /// Returns the current trigger source of the camera
        /// </summary>
        /// <returns>Returns a string containing "ext" or "cc1" indicating the trigger source</returns>
        public string GetTriggerSource()
        {
            string triggerSource;
            triggerSource = iCam.CCGetTriggerMode(CAMERATYPE) ? "ext" : "cc1";
            if (!iCam._LastCommandSuccess)
                return "?";
            return triggerSource;
        }

        /// <summary>
        /// DEPRECATED 
        /// This function can be replaced with
        /// seting OutputMode
        /// Sets the camera’s image output format
        /// </summary>
        /// <param name="mode">input for convert, or output</param>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetOutputMode(string mode) 
        {
            return iCam.CCSetOutputMode(mode, CAMERATYPE);
        }

        /// <summary>
        /// DEPRECATED 
        /// This function can be replaced with
        /// getting OutputMode
        /// Returns the camera’s current image output format
        /// </summary>
        /// <returns>Returns a string containg convert or output to indicate the current output mode</returns>
        public string GetOutputMode()
        {
            return iCam.CCGetOutputMode(CAMERATYPE);
        }

        /// <summary>
        /// Sets the camera to free run mode (No trigger)
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetReadoutModeFreeRun() { return iCam.CCSetReadoutMode("fr", CAMERATYPE); }

        /// <summary>
        /// Sets the camera to TriggerProgram mode, a global shuter type of trigger
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetReadoutModeTriggerProgram() { return iCam.CCSetReadoutMode("tp", CAMERATYPE); }

        /// <summary>
        /// Sets the camera to trigger pulse width
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetReadoutModeTriggerPulseWidth() { return iCam.CCSetReadoutMode("tpw", CAMERATYPE); }

        /// <summary>
        /// Sets the camera to Trigger Double
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetReadoutModeTriggerDouble() { return iCam.CCSetReadoutMode("td", CAMERATYPE); }

        /// <summary>
        /// Returns a string indicating the current readout mode
        /// </summary>
        /// <returns>Returns the string "fr" for free run, "tp" for triggered program, "tpw" for trigger pulse width, or "td" for trigger double</returns>
        public string GetReadoutMode()
        {
            return iCam.CCGetReadoutMode(CAMERATYPE);
        }

        /// <summary>
        /// Sets the output taps of the camera (affecting readout speed)
        /// </summary>
        /// <param name="taps">1, 2, or 4</param>
        /// <returns></returns>
        public string SetTaps(int taps)
        {
            return iCam.CCSetTaps(taps, CAMERATYPE);
        }

        /// <summary>
        /// set the exposure.  May need to use SetTriggercc1() and/or SetConverModeCC1() first.
        /// </summary>
        /// <param name="exposure"></param>
        /// <returns>
        /// response 
        /// </returns>
        public string SetExpMS(ushort exposure)
        {
            return iCam.CCSetExpMS(exposure, CAMERATYPE);
        }

        /// <summary>
        /// Sets the exposure.
        /// </summary>
        /// <param name="exposure">Exposure time in μs</param>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetExpUS(ushort exposure)
        {
            return iCam.CCSetExpUS(exposure, CAMERATYPE);
        }


        /// <summary>
        /// Gets the current exposure in milliseconds
        /// </summary>
        /// <returns>
        /// Exposure time in milliseconds (or -1 on error)
        /// </returns>
        public int GetExpMS()
        {
            return iCam.CCGetExpMS(CAMERATYPE);
        }

        /// <summary>
        /// Gets the current exposure in microseconds
        /// </summary>
        /// <returns>
        /// Exposure time in microseconds (or -1 on error)
        /// </returns>
        public int GetExpUS()
        {
            return iCam.CCGetExpUS(CAMERATYPE);
        }

        /// <summary>
        /// Enable pixel defect correction only
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string EnablePixelDefectCorrection()
        {
            return iCam.CCEnableDefectCorrection("p", true, CAMERATYPE);
        }

        /// <summary>
        /// Enable column defect correction only
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string EnableColumnDefectCorrection()
        {
            return iCam.CCEnableDefectCorrection("c", true, CAMERATYPE);
        }
        /// <summary>
        /// Enable row defect correction only
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string EnableRowDefectCorrection()
        {
            return iCam.CCEnableDefectCorrection("r", true, CAMERATYPE);
        }

        /// <summary>
        /// Disable pixel defect correction
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string DisablePixelDefectCorrection()
        {
            return iCam.CCEnableDefectCorrection("p", false, CAMERATYPE);
        }

        /// <summary>
        /// Disable column defect correction
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string DisableColumnDefectCorrection()
        {
            return iCam.CCEnableDefectCorrection("c", false, CAMERATYPE);
        }

        /// <summary>
        /// Disable row defect correction
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string DisableRowDefectCorrection()
        {
            return iCam.CCEnableDefectCorrection("r", false, CAMERATYPE);
        }

        /// <summary>
        /// Get current defect correction (pixel) status
        /// </summary>
        /// <returns>Returns true if pixel defect correction is enabled, false otherwise</returns>
        public bool GetPixelDefectCorrectionStatus()
        {
            string rtn;
            rtn = iCam.CCGetDefectCorrections(CAMERATYPE);
            if (rtn.IndexOf('p') != -1)//the corrections has the 'p' in it so it is enabled
                return true;
            return false;
        }

        /// <summary>
        /// Get current defect correction (column) status
        /// </summary>
        /// <returns>Returns true if column defect correction is enabled, false otherwise</returns>
        public bool GetColumnDefectCorrectionStatus()
        {
            string rtn;
            rtn = iCam.CCGetDefectCorrections(CAMERATYPE);
            if (rtn.IndexOf('c') != -1)
                return true;
            return false;
        }
        /// <summary>
        /// Get current defect correction (row) status
        /// </summary>
        /// <returns>Returns true if row defect correction is enabled, false otherwise</returns>
        public bool GetRowDefectCorrectionStatus()
        {
            string rtn;
            rtn = iCam.CCGetDefectCorrections(CAMERATYPE);
            if (rtn != "?" && rtn.IndexOf('r') != -1)
                return true;
            return false;
        }

        #region extensions to selective mux

        //******************************Free functions*****************//

        /// <summary>
        /// Changes the baud rate of the camera. Also changes the baud rate of the port.
        /// </summary>
        /// <param name="baud">the new baud rate</param>
        /// <returns>
        /// Returns “!”(acknowledge) if the command is valid  or “?”
        /// </returns>
        public string SetBaud(int baud)
        {
            return iCam.CCBaudRate(baud, CAMERATYPE);
        }

        /// <summary>
        /// Sets the current analog gain in the camera.
        /// </summary>
        /// <param name="gain">A value between -6 dB and 24 dB</param>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetAnalogGain(int gain)
        {
            return iCam.CCSetAnalogGain(gain, CAMERATYPE);
        }

        /// <summary>
        /// Returns the analog gain of the camera.
        /// </summary>
        /// <returns>A value between -6 dB and 24 dB.
        /// </returns>
        public int GetAnalogGain()
        {
            return iCam.CCGetAnalogGain(CAMERATYPE);
        }


        /// <summary>
        /// Enables the hot pixel corrector of the camera. 
        /// Uses the current Threshold and type(mono/bayer)
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string EnableHotPixelCorrector()
        {
            return iCam.CCEnableHotPixelCorrector(true, CAMERATYPE);
        }

        /// <summary>
        /// Disables the hot pixel corrector of the camera.
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string DisableHotPixelCorrector()
        {
            return iCam.CCEnableHotPixelCorrector(false, CAMERATYPE);
        }

        /// <summary>
        /// Returns a boolean value indicating whether the hot pixel corrector is enabled or disabled
        /// </summary>
        /// <returns>Returns true if the Hot Pixel Corrector is enabled or false if it is disabled</returns>
        public bool GetHotPixelCorrectorStatus()
        {
            return iCam.CCGetHotPixelCorrectorStatus(CAMERATYPE);
        }

        /// <summary>
        /// Sets the Hot Pixel Corrector to mono
        /// </summary>
        /// <returns></returns>
        public string SetHotPixelTypeMono()
        {
            return iCam.CCSetHotPixelType(true, CAMERATYPE);
        }
        /// <summary>
        /// Sets the Hot Pixel Corrector to bayer
        /// </summary>
        public string SetHotPixelTypeBayer()
        {
            return iCam.CCSetHotPixelType(false, CAMERATYPE);
        }

        /// <summary>
        /// Returns a string indicating whether the Hot Pixel Corrector is using mono or bayer mode
        /// </summary>
        /// <returns>Returns the string "mono" or "bayer", which ever is true</returns>
        public string GetHotPixelType()
        {
            string rtn;
            rtn = iCam.CCGetHotPixelType(CAMERATYPE) ? "mono" : "bayer";
            if (!iCam._LastCommandSuccess)
                return "?";
            return rtn;
        }

        /// <summary>
        /// Sets the threshold of the Hot Pixel Corrector
        /// </summary>
        /// <param name="Threshold">An integer between 0 and 400 (set Threshold = Threshold/16)</param>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetHotPixelThreshold(ushort Threshold)
        {
            return iCam.CCSetHotPixelThreshold(Threshold, CAMERATYPE);
        }

        /// <summary>
        /// Returns an integer representing the hot pixel corretor threshold
        /// </summary>
        /// <returns> Returns the current threshold if the command succeeds. Return -1 if the command fails.</returns>
        public int GetHotPixelThreshold()
        {
            return iCam.CCGetHotPixelThreshold(CAMERATYPE);
        }

        /// <summary>
        /// Sets the trigger polarity to high
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetTriggerPolarityHigh()
        {
            return iCam.CCSetTriggerPolarity(true, CAMERATYPE);
        }


        /// <summary>
        /// Sets the trigger polarity to low
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetTriggerPolarityLow()
        {
            return iCam.CCSetTriggerPolarity(false, CAMERATYPE);
        }
        

        /// <summary>
        /// Returns a string indicating whether the trigger polarity is low or high
        /// </summary>
        /// <returns>Returns the string "high" or "low", which ever is true</returns>
        public string GetTriggerPolarity()
        {
            string polarity;
            polarity = iCam.CCGetTriggerPolarity(CAMERATYPE) ? "high" : "low";
            if (!iCam._LastCommandSuccess)
                return "?";
            return polarity;
        }

        /// <summary>
        /// Sets the Strobe polarity to high
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetStrobePolarityHigh()
        {
            return iCam.CCSetStrobePolarity(true, CAMERATYPE);
        }


        /// <summary>
        /// Sets the Strobe polarity to low
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetStrobePolarityLow()
        {
            return iCam.CCSetStrobePolarity(false, CAMERATYPE);
        }


        /// <summary>
        /// Returns a string indicating whether the Strobe polarity is low or high
        /// </summary>
        /// <returns>Returns the string "high" or "low", which ever is true</returns>
        public string GetStrobePolarity()
        {
            string polarity;
            polarity = iCam.CCGetStrobePolarity(CAMERATYPE) ? "high" : "low";
            if (!iCam._LastCommandSuccess)
                return "?";
            return polarity;
        }

       
        /// <summary>
        /// Enables the shading correction.
        /// The user must populate the GetShading tables first.  See GetShadingSeq.c,
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string EnableShading()
        {
            return iCam.CCEnableShading(true, CAMERATYPE);
        }

        /// <summary>
        /// Disables the shading correction.
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string DisableShading()
        {
            return iCam.CCEnableShading(false, CAMERATYPE);
        }

        /// <summary>
        /// Gets the Shading Correction current status
        /// </summary>
        /// <returns>true if Shading Correction is enabled, false if disabled</returns>
        public bool GetShadingStatus()
        {
            return iCam.CCGetShadingStatus(CAMERATYPE);
        }

        /// <summary>
        /// Select which calibration table to save to or to use
        /// </summary>
        /// <param name="table">0, 1, or 2; 0 for miliseconds (smaller exposures), 1 or 2 (or any number really) for microsecond exposures (larger)</param>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetShadingTable(int table)
        {
            return iCam.CCSetShadingTable(table, CAMERATYPE);
        }

        /// <summary>
        /// Gets current shading table that is in use
        /// </summary>
        /// <returns>Returns an int that is currently being used</returns>
        public int GetShadingTable()
        {
            return iCam.CCGetShadingTable(CAMERATYPE);
        }


        /// <summary>
        /// Generates shading tables for current exposure time so we can use shading.
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string GenerateShading()
        {
            return iCam.CCGenerateShading(CAMERATYPE);
        }

        /// <summary>
        /// Enables the digital gain feature
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string EnableDigitalGain()
        {
            return iCam.CCEnableDigitalGain(true, CAMERATYPE);
        }

        /// <summary>
        /// Disables the digital gain feature
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string DisableDigitalGain()
        {
            return iCam.CCEnableDigitalGain(false, CAMERATYPE);
        }

        /// <summary>
        /// Gets whether or not the digital gain, including the offset, is enabled
        /// </summary>
        /// <returns>true if gain and offset are enabled, false if either is disabled</returns>
        public bool GetDigitalGainStatus()
        {
            return iCam.CCGetDigitalGainStatus(CAMERATYPE);
        }

        /// <summary>
        /// Sets the digital gain to the value passed in.
        /// </summary>
        /// <param name="gain">The desired current gain.  Should be between 0.01 and 15.99</param>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetDigitalGain(float gain)
        {
            return iCam.CCSetDigitalGain(gain, CAMERATYPE);
        }

        /// <summary>
        /// Gets the current digital gain
        /// </summary>
        /// <returns>Returns current gain if the command succeeds. If the command fails returns -1.</returns>
        public float GetDigitalGain()
        {
            return iCam.CCGetDigitalGain(CAMERATYPE);
        }

        /// <summary>
        /// Sets the digital offset to the value passed
        /// </summary>
        /// <param name="offset">The desired current offset.  Should be between -2048 and 2047</param>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetDigitalOffset(int offset)
        {
            return iCam.CCSetDigitalOffset(offset, CAMERATYPE);
        }

        /// <summary>
        /// Gets the current value of the digital offset
        /// </summary>
        /// <returns>Returns current offset if the command succeeds. If the command fails returns -1.</returns>
        public int GetDigitalOffset()
        {
            return iCam.CCGetDigitalOffset(CAMERATYPE);
        }

        /// <summary>
        /// Restores the camera factory state.  Should be called before connecting to the camera.
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        [Obsolete("May not work on all camera types")]
        public string RestoreFactoryState() { return iCam.CCRestoreFactoryState(CAMERATYPE); }

        /// <summary>
        /// Sets the camera's target temperature (in hundredths of a degree Celcius)
        /// </summary>
        /// <param name="temp">The desired current temperature</param>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetTECTargetTemp(int temp)
        {
            return iCam.CCSetTECTargetTemp(temp, CAMERATYPE);
        }

        /// <summary>
        /// Gets the current target temperature (in hundredths of a degree Celcius)
        /// </summary>
        /// <returns>Returns target temperature if the command succeeds. If the command fails returns -1.</returns>
        public int GetTECTargetTemp()
        {
            return iCam.CCGetTECTargetTemp(CAMERATYPE);
        }

        /// <summary>
        /// Gets the current Peltier (TEC) PCB temperature ( in hundredths of a degree Celsius)
        /// </summary>
        /// <returns>Returns PCB temp if the command succeeds. Returns -1 if the command fails.</returns>
        public int GetTECPCBTemp()
        {
            return iCam.CCGetTECPCBTemp(CAMERATYPE);
        }

        /// <summary>
        /// Gets the current camera board temperature (in hundredths of a degree Celsius)
        /// </summary>
        /// <returns>Returns current temperature if the command succeeds. Returns -1 if the command fails.</returns>
        public int GetCameraTemp()
        {
            return iCam.CCReadCameraTemperature(CAMERATYPE);
        }

        /// <summary>
        /// Gets the sensor temperature (hundredths of a degree C)
        /// </summary>
        /// <returns> Returns current temperature if the command succeeds. Returns -1 if the command fails.</returns>
        public int GetTECSensorTemp()
        {
            return iCam.CCGetTECSensorTemp(CAMERATYPE);
        }

        /// <summary>
        /// Enables the Peltier (TEC) system
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string EnableTEC()
        {
            return iCam.CCEnableTEC(true, CAMERATYPE);
        }

        /// <summary>
        /// Disables the Peltier (TEC) system
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string DisableTEC()
        {
            return iCam.CCEnableTEC(false, CAMERATYPE);
        }

        /// <summary>
        /// Gets the current status of the Peltier (TEC) system
        /// </summary>
        /// <returns>Returns true if the TEC system is enabled, false otherwise.</returns>
        public bool GetTECStatus()
        {
            return iCam.CCGetTECStatus(CAMERATYPE);
        }

        /// <summary>
        /// Sets the current pre gain.
        /// </summary>
        /// <param name="dB">The desired gain in dB (-6 to 24).  An exception is thrown if the value is out of bounds.</param>
        /// <returns>Returns string containing the camera response</returns>
        public string SetPreGain(int dB)
        {
            return iCam.CCSetPreGain(dB, CAMERATYPE);
        }

        /// <summary>
        /// Gets the current preamp gain
        /// </summary>
        /// <returns>
        /// returns the current preamp gain on success
        /// returns -1 if command fails
        /// </returns>
        public int GetPreGain()
        {
            return iCam.CCGetPreGain(CAMERATYPE);
        }

        /// <summary>
        /// Sets the current sensor Gain
        /// </summary>
        /// <param name="gain"></param>
        /// <returns>The response from the camera</returns>
        public string SetSensorGain(int gain)
        {
            return iCam.CCSetSensorGain(gain, CAMERATYPE);
        }

        /// <summary>
        /// Gets the current sensor Gain
        /// </summary>
        /// <returns></returns>
        public int GetSensorGain()
        {
            return iCam.CCGetSensorGain(CAMERATYPE);
        }

        /// <summary>
        /// Sets the camera image background level by adjusting the video offset
        /// </summary>
        /// <param name="level">An integer value from 0 to 1023, equal to 0% to 100% of ADC input range.</param>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetBlackLevel(ushort level)
        {
            return iCam.CCSetBlackLevel(level, CAMERATYPE);
        }


        /// <summary>
        /// Gets the camera image background level
        /// </summary>
        /// <returns>
        /// Returns current balcklevel if the command succeeds. If the command fails, returns -1.
        /// </returns>
        public int GetBlackLevel()
        {
            bool error = false;
            int rtn = iCam.CCGetBlackLevel(CAMERATYPE, ref error);
            if (error)
            {
                rtn = -1;
            }
            return rtn;
        }


        /// <summary>
        /// Enables the programmable sequencer if present
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string EnableSequencer()
        {
            return iCam.CCEnableSequencer(true, CAMERATYPE);
        }

        /// <summary>
        /// Disables the programmable sequencer if present
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string DisableSequencer()
        {
            return iCam.CCEnableSequencer(false, CAMERATYPE);
        }

        /// <summary>
        /// Disables the On-Screen Display 
        /// If present
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string DisableOSD()
        {
            return iCam.CCSetOSD("off", CAMERATYPE);
        }

        /// <summary>
        /// Set the On-Screen Display text string to bottom display
        /// If present, only includes the first 40 characters of the string.
        /// </summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetOSD(string OSD)
        {
            return iCam.CCSetOSD(OSD, CAMERATYPE);
        }

        ///<summary>
        ///Get the current On-Screen Display text string from Bottom display
        ///If present
        ///</summary>
        ///<returns>Returns a string which contains the response from the camera</returns>
        public string GetOSD()
        {
            return iCam.CCGetOSD(CAMERATYPE);
        }

        ///<summary>
        ///Enables the Flat Field Correction
        ///</summary>
        ///<returns>Returns a string which contains the response from the camera</returns>
        public string EnableFlatFieldCorrection() { return iCam.CCSetFlatField(true, CAMERATYPE); }


        ///<summary>
        ///Disables the Flat Field Correction
        ///</summary>
        ///<returns>Returns a string which contains the response from the camera</returns>
        public string DisableFlatFieldCorrection() { return iCam.CCSetFlatField(false, CAMERATYPE); }

        ///<summary>
        ///Gets the Flat Field Correction status
        ///</summary>
        ///<returns>Returns a bool which contains the response from the camera</returns>
        public bool GetFlatFieldStatus()
        {
            return iCam.CCGetFlatFieldStatus(CAMERATYPE);
        }
        #endregion

        ///<summary>
        ///Enable offset correction mode
        ///</summary>
        ///<returns>Returns a string which contains the response from the camera</returns>
        public string EnableOffsetCorrection()
        {
            return iCam.CCSetOffsetCorrection(true, CAMERATYPE);
        }

        ///<summary>
        ///Disable offset correction mode
        ///</summary>
        ///<returns>Returns a string which contains the response from the camera</returns>
        public string DisableOffsetCorrection()
        {
            return iCam.CCSetOffsetCorrection(false, CAMERATYPE);
        }

        ///<summary>
        ///Gets the offest correction status
        ///</summary>
        ///<returns>Returns true if offset correction is enabled</returns>
        public bool GetOffetCorrectionStatus()
        {
            return iCam.CCGetOffsetCorrectionStatus(CAMERATYPE);
        }

        ///<summary>
        ///Returns the variant string
        ///</summary>
        ///<returns>Returns a string depending what camera type loaded</returns>
        public string GetVariant()
        {
            return iCam.CCGetVariant(CAMERATYPE);
        }

        ///<summary>
        ///sets the variant string. Used in RMOD-71m and CMV cameras only
        ///</summary>
        /// <returns>Returns a string which contains the response from the camera</returns>
        public string SetVariant(string variant)
        {
            return iCam.CCSetVariant(variant, CAMERATYPE);
        }

        /// <summary>
        /// Turns on full production mode that can be used in testing station software.
        /// If the user enters the correct password to the dialog box
        /// the calls to 
        /// _ EnableProductionMode()
        /// _ CalibrateBlackFF()
        /// _ CalibrateBrightFF()
        /// </summary>
        /// <param name="password"> A password from the calling program. If it does not match,
        /// the user is prompted for the password.
        /// </param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool EnableProductionMode(string password = null)
        {

            string pass;
            int d, m, y, y1, y2, temp;
            d = DateTime.Now.Day;
            m = DateTime.Now.Month;
            y = DateTime.Now.Year;
            y1 = y / 100; //look at first two digits
            y2 = y % 100; //now look at last two digits
            temp = d + m;
            temp = temp * 100 + (y1 + y2);
            pass = "ill" + temp.ToString();

            if (password != null && password == pass)
                productionMode = true;
            else
            {
                frmPassword frmPW = new frmPassword(pass);
                if (frmPW.ShowDialog() != DialogResult.OK)
                    return false;
                productionMode = true;
            }
            return productionMode;
        }


        /// <summary>
        /// Runs calibration on Black Flat Field
        /// </summary>
        /// <returns>Returns response from camera</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string CalibrateBlackFF()
        {
            return iCam.CCCalibrateBlackFF(CAMERATYPE);
        }

        /// <summary>
        /// Runs calibration on Bright Flat Field
        /// </summary>
        /// <returns>Returns response from camera</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string CalibrateBrightFF()
        {
            return iCam.CCCalibrateBrightFF(CAMERATYPE);
        }


        /// <summary>
        /// Initalizes the camera link command set and 
        /// gathers information about the camera.
        /// This function must be called before calling any
        /// other function besides HasCameraRespond() or CCGetCameraType()
        /// </summary>
        /// <returns> Returns the response to the command </returns>
        public string InitializeCLC()
        {
            return iCam.CCInitializeCLC(CAMERATYPE);
        }

        #region LensCommands
        /// <summary>
        /// Returns true if there is a lens connected, false otherwise
        /// </summary>
        public bool LensPresent()
        {
            return iCam.CCLensPresent(CAMERATYPE);
        }

        /// <summary>
        /// Returns the minimum position the iris will close to when calling the
        /// SetIrisClosed() command
        /// </summary>
        public double GetIrisMin()
        {
            return iCam.CCGetIrisMinClosed(CAMERATYPE);
        }

        /// <summary>
        /// Returns the maximum position the iris will open to when calling the
        /// SetIrisOpen() command
        /// </summary>
        public double GetIrisMax()
        {
            return iCam.CCGetIrisMaxOpen(CAMERATYPE);
        }

        /// <summary>
        /// Returns the number of steps from complete closed to complete open iris position
        /// </summary>
        public int GetIrisSteps()
        {
            return iCam.CCGetIrisSteps(CAMERATYPE);
        }

        /// <summary>
        /// Returns the current iris step index from the open/close calibration.
        /// </summary>
        public int GetIrisCurrentStep()
        {
            return iCam.CCGetCurrentIrisStep(CAMERATYPE);
        }

        /// <summary>
        /// Returns the current unitless absolute iris opening. Also called iris ring.
        /// </summary>
        public double GetIrisCurrent()
        {
            return iCam.CCGetCurrentIris(CAMERATYPE);
        }

        /// <summary>
        /// Returns the value for the focus at the long distance requested by the 
        /// lens (this value typically is zero except in special situations)
        /// </summary>
        public int GetFocusFar()
        {
            return iCam.CCGetFocusFar(CAMERATYPE);
        }

        /// <summary>
        /// Returns the value for the focus at the short distance requested by the 
        /// lens (this value typically changes depending on the focus range and
        /// focus lead of the specific lens)
        /// </summary>
        public int GetFocusNear()
        {
            return iCam.CCGetFocusNear(CAMERATYPE);
        }

        /// <summary>
        /// Returns the iris and focus initialization version information
        /// </summary>
        public string GetVersion()
        {
            return iCam.CCGetVersionString(CAMERATYPE);
        }

        /// <summary>
        /// Send command to close the lens iris
        /// </summary>
        /// <returns> Returns 0 if the command succeeds. If the command fails, returns -1. </returns>
        public int SetIrisClosed()
        {
            return iCam.CCSetIrisClosed(CAMERATYPE);
        }

        /// <summary>
        /// Send command to open the lens iris
        /// </summary>
        /// <returns> Returns 0 if the command succeeds. If the command fails, returns -1. </returns>
        public int SetIrisOpen()
        {
            return iCam.CCSetIrisOpen(CAMERATYPE);
        }

        /// <summary>
        /// Send command to set the lens zero focus
        /// </summary>
        /// <returns> Returns 0 if the command succeeds. If the command fails, returns -1. </returns>
        public int SetFocusZero()
        {
            return iCam.CCSetFocusZero(CAMERATYPE);
        }

        /// <summary>
        /// Send command to set the focus at infinity
        /// </summary>
        /// <returns> Returns 0 if the command succeeds. If the command fails, returns -1. </returns>
        public int SetFocusInfinity()
        {
            return iCam.CCSetFocusInf(CAMERATYPE);
        }

        /// <summary>
        /// Send command to set lens iris step count to value passed in
        /// Good for repeatability and compatability
        /// </summary>
        /// <param name="step">An integer of the steps count</param>
        /// <returns> Returns the steps requested if the command succeeds. If the command fails, returns -1. </returns>
        public int SetIrisStepAbsolute(int step)
        {
            return iCam.CCSetIrisStepAbsolute(CAMERATYPE, step);
        }

        /// <summary>
        /// Send command to set lens iris opening to float point number passed in
        /// Good for repeatability
        /// </summary>
        /// <param name="iris">An float of the open/close iris</param>
        /// <returns> Returns the iris requested if the command succeeds. If the command fails, returns -1. </returns>
        public int SetIrisAbsolute(double iris)
        {
            return iCam.CCSetIrisAbsolute(CAMERATYPE, iris);
        }

        /// <summary>
        /// Send command to set lens iris opening to steps requested passed in
        /// </summary>
        /// <param name="steps">An integer of the open/close iris steps</param>
        /// <returns> Returns the steps requested if the command succeeds. If the command fails, returns -1. </returns>
        public int SetIrisIncremental(int steps)
        {
            return iCam.CCSetIrisIncremental(CAMERATYPE, steps);
        }

        /// <summary>
        /// Send command to set lens focus distance to value passed in
        /// Good for repeatability and compatability
        /// </summary>
        /// <param name="focus">An integer of the distance to focus</param>
        /// <returns> Returns the focus distance requested if the command succeeds. If the command fails, returns -1. </returns>
        public int SetFocusAbsolute(int focus)
        {
            return iCam.CCSetFocusAbsolute(CAMERATYPE, focus);
        }

        /// <summary>
        /// Returns the lens name that is attached to the camera
        /// </summary>
        /// <returns> Returns lens name if the command succeeds. If the command fails, returns ?. </returns>
        public string GetLensName()
        {
            return iCam.CCGetLensName(CAMERATYPE);
        }

        /// <summary>
        /// Returns the current focus distance
        /// Not just a step counter
        /// </summary>
        /// <returns> Returns focus if the command succeeds. If the command fails, returns -1. </returns>
        public int GetFocusCurrent()
        {
            return iCam.CCGetCurrentFocus(CAMERATYPE);
        }

        /// <summary>
        /// Returns the status of the lens that is attached to the camera
        /// </summary>
        /// <returns> Returns the lens status reported by the camera. </returns>
        public string GetLensStatus()
        {
            return iCam.CCGetLensStatus(CAMERATYPE);
        }

        /// <summary>
        /// True if there is a lens connected
        /// </summary>
        public bool LensConnected
        {
            get { return iCam.CCLensPresent(CAMERATYPE); }
        }

        /// <summary>
        /// The lens firmware version
        /// </summary>
        public decimal FirmwareVersion
        {
            get { return iCam.CCGetVersionDecimal(CAMERATYPE); }
        }

        /// <summary>
        /// True if the lens is in auto focus mode
        /// </summary>
        public bool AutoFocusMode
        {
            get { return iCam.CCisAutoFocus(CAMERATYPE); }
        }

        /// <summary>
        /// The current focal length of the lens
        /// </summary>
        public int LensCurrentFocalLength
        {
            get { return iCam.CCGetLensFocalLength(CAMERATYPE); }
        }

        /// <summary>
        /// The minimum focal length of the lens
        /// </summary>
        public int LensMinFocalLength
        {
            get { return iCam.CCGetLensMinFocalLength(CAMERATYPE); }
        }

        /// <summary>
        /// The maximum focal length of the lens
        /// </summary>
        public int LensMaxFocalLength
        {
            get { return iCam.CCGetLensMaxFocalLength(CAMERATYPE); }
        }

        #endregion

        /// <summary>
        /// When true, no message boxes are shown on errors
        /// </summary>
        public bool SuppressDialogs
        {
            get { return iCam._SuppressDialogs; }
            set { iCam._SuppressDialogs = value; }
        }

        [Obsolete("Spelling mistake use SuppressDialogs")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool SupressDialogs
        {
            get { return iCam._SuppressDialogs; }
            set { iCam._SuppressDialogs = value; }
        }
    }
}
