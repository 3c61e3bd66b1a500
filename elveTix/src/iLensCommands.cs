/*
 * Controls a lens controller over a serial port with short text commands and caches the values it
 * reports. LCInitPort opens either a NetSerialPort or a low-level SerialWrapper, starts a ReadPort
 * thread that appends incoming text to READ_BUFFER, and queries mode, version and lens ID. Every
 * command goes through LCPortWrite, which serializes callers on SYNC_LOCK, waits for a CR LF
 * terminated reply when the command expects one, and hands it to ProcessReceived. ProcessReceived
 * parses that reply into the fields the LCGet methods return. A one-second timer can repeat the ID
 * query to track lens presence, and LCBootload separately flashes firmware through bootloader page
 * writes.
 */
using System;
using System.Diagnostics;
using System.IO;  //<--this is for the file IO
using System.IO.Ports;  //serial port class
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Mutex = System.Threading.Mutex;
using Timer = System.Timers.Timer;

namespace elveTix
{

    class iLensCommands
    {
        internal string myPORTname = "";
        /// <summary>
        /// An empty path turns serial logging off; LCSerialLog sets it only after the file has been
        /// created or opened for writing, and clears it otherwise.
        /// </summary>
        internal string SERIAL_LOG_FILE_PATH = "";

        /// <summary>
        /// Chosen at init: true makes mySerialPort a SerialWrapper, false a NetSerialPort.
        /// </summary>
        internal bool LowLevelPort;
        internal NetSerialPort StdSerialPort;
        internal SerialWrapper LowLevelSerialPort;
        /// <summary>
        /// Holds whichever port LCInitPort or LCBootload opened; it is used through dynamic calls,
        /// so either type must provide IsOpen, Write, Flush, ReadString and Dispose.
        /// </summary>
        internal object mySerialPort;

        //Command Variables
        internal int BAUD = 57600;

        /// <summary>
        /// Holds the last ls, ln, vr or help reply with CR and LF trimmed; the matching getters
        /// return it after their LCPortWrite call.
        /// </summary>
        internal string DATA_RECEIVED = "";
        /// <summary>
        /// Appended to any command that does not already end with it, so callers may pass commands
        /// with or without it.
        /// </summary>
        internal string newline = "\n";
        internal int delay = 200;

        /// <summary>
        /// Fires at most once per start: QueryLensState stops it and LCPortWrite restarts it on
        /// exit only while LENS_HEARTBEAT is set, giving one ID query about every second.
        /// </summary>
        private Timer QUERY_LENS_STATE_TIMER = new Timer();  // this timer for automatically query lens state from when lens is connected
        private Stopwatch TIMEOUT_WATCH = new Stopwatch();
        /// <summary>
        /// LCPortWrite returns "?" if no reply byte has arrived this many milliseconds after the
        /// write; GetSTKreturn uses it as its whole read window.
        /// </summary>
        private int TIMEOUT_INITIAL_RESPONSE = 750; // max wait time for first return byte
        /// <summary>
        /// Extra milliseconds the reply deadline is pushed out, once after the first byte and again
        /// each time more bytes are seen.
        /// </summary>
        private int TIMEOUT_CONTINUED_RESPONSE = 100; // max wait time for each subsequent byte
        private int TIMEOUT_INCOMPLETE_RESPONSE = 250; //max total time to wait for the full return

        //Serial data reception
        private string COMMAND_SENT = "";
        /// <summary>
        /// Sentinel that LCInitPort polls until the ge reply, stored by ProcessReceived, replaces
        /// it.
        /// </summary>
        private string GE_RETURN = "WAIT";
        /// <summary>
        /// Appended to by the ReadPort thread and cleared by the command path; volatile so the
        /// waiting loops in LCPortWrite see new text.
        /// </summary>
        private volatile string READ_BUFFER = "";

        //Serial logging variables
        private Mutex LOG_LOCK = new Mutex();

        /// <summary>
        /// Held for the whole send-and-wait in LCPortWrite, so commands from the timer and from
        /// callers are sent and answered one at a time.
        /// </summary>
        private readonly object SYNC_LOCK = new object();
        
        internal bool QUIETMODE;
        internal int LENS_ID;

        //focus variables
        internal event EventHandler LensPresenceChanged;
        internal int MIN_FOCUS;
        internal int MAX_FOCUS;
        internal int FOCUS_OFFSET;
        internal int CURRENT_FOCUS;
        internal bool FOCUS_INIT;
        private bool FOCUS_CAL_ON_CONNECT;
        private bool AutoFocusMode = true; // true == auto (default on power up), false == manual

        //iris variables
        internal int MIN_IRIS_CLOSED_FSTOP;
        internal int MAX_IRIS_OPEN_FSTOP;
        internal int CURRENT_IRIS_FSTOP;
        internal int IRIS_MAX_STEPS;
        internal int CURRENT_IRIS_STEP;
        internal bool IRIS_INIT;
        /// <summary>
        /// Number after "ge " in the last ge command; ProcessReceived uses it to pick which zoom
        /// field the reply fills.
        /// </summary>
        private int GE_INDEX;
        /// <summary>
        /// Set per command; when true, the reply text stays in READ_BUFFER and is returned to the
        /// caller instead of "!".
        /// </summary>
        private bool EXTERNAL_CMD;
        /// <summary>
        /// True while the periodic ID query is enabled; it also decides whether LensPresent sends
        /// its own query.
        /// </summary>
        private bool LENS_HEARTBEAT;
        /// <summary>
        /// Lists the two-character command prefixes whose replies LCPortWrite waits for, while
        /// other prefixes are written and answered with "!" at once. The help entry is "?\n"
        /// because the prefix is the first two characters of "?" plus the newline.
        /// </summary>
        private List<string> COMMANDS_WITH_RETURNS = new List<string>()
        {
            "ls",
            "lc",
            "ln",
            "ad",
            "da",
            "pa",
            "pf",
            "fp",
            "fs",
            "lf",
            "pz",
            "ed",
            "vr",
            "sn",
            "?\n",
            "??",
            "id",
            "st",
            "lv",
            "gl",
            "ll",
            "gs",
            "ep",
            "cm",
            "fm",
            "sl"
        };
        //zoom variables
        internal int MIN_ZOOM;
        internal int MAX_ZOOM;
        internal int CUR_ZOOM;
        
        //Command Thread Control
        private ThreadStart ReadThreadRef;
        private Thread ReadThread;
        volatile bool BUSY = false;

        /// <summary>
        /// Built from the vr reply as major plus revision divided by 100 and reset to 0 on close;
        /// LCisAutoFocus queries fm only at 3.12 or later.
        /// </summary>
        internal decimal CLC_VERSION;

        volatile bool _LENS_PRESENT = false;
        bool _PREV_LENS_PRESENT = false;
        /// <summary>
        /// On each change of value it runs focus and iris init when the lens appears and raises
        /// LensPresenceChanged. Storing the same value again does nothing else.
        /// </summary>
        private bool LENS_PRESENT {
            get { return _LENS_PRESENT; }
            set {
                _LENS_PRESENT = value;
                if (value != _PREV_LENS_PRESENT)
                {
                    if (value)
                    {
                        // Set from ProcessReceived while LCPortWrite holds SYNC_LOCK, so these
                        // init commands re-enter the lock on the same thread, which Monitor
                        // permits, and run before the outer call returns.
                        LCInitFocus();
                        LCInitIris();
                    }
                    _PREV_LENS_PRESENT = value;
                    // Raised on its own thread, so handlers run outside the LCPortWrite call that
                    // detected the change and do not delay its return.
                    Thread t = new Thread(LensEvent);
                    t.Start();
                }
            }
        }

        void LensEvent() {
            // Handlers receive a null sender and null args, so they must read LensPresent rather
            // than the event arguments.
            LensPresenceChanged?.Invoke(null, null);
        }

        // returns whether or not a lens is connected
        internal bool LensPresent
        {
            get
            {
                // Without the heartbeat the cached presence could be stale, so an id query
                // refreshes it first. With the heartbeat on, the value from the last timed query
                // is returned as is.
                if (!LENS_HEARTBEAT)
                {
                    LCPortWrite("id" + newline, false);
                }
                return LENS_PRESENT;
            }
        }

        //True when port is open
        internal bool PORTOPEN
        {
            get {
                // Checks both the reference and the dynamic value for null before reading IsOpen,
                // so an unset port reads as closed.
                return (mySerialPort != null && (dynamic)mySerialPort != null && ((dynamic)mySerialPort).IsOpen) ? true : false; }
        }

        /// <summary>
        /// Set by LCInitPort from the ge 2 reply; RF also makes LCPortWrite wait for replies to
        /// bare three-character wi, ws, wp, cr and ge commands.
        /// </summary>
        internal bool RF;
        internal bool NewEF;
        /// <summary>
        /// When true, the error and status message boxes that check this flag are not shown, and
        /// failures are seen only through return values.
        /// </summary>
        internal bool _SuppressDialogs = false;

        /**********************************************************
        /                                                        /
        /      Control Methods
        /                                                        /
        /**********************************************************/

        // Close port
        // *******************************************************
        internal void LCPortClose()
        {
            // Closing an unopened port returns at once, so the method may be called repeatedly.
            if (!PORTOPEN) { return; }

            // Stop periodic lens queries
            QUERY_LENS_STATE_TIMER.Stop();
            // Matches the += in LCInitPort, so a later init does not attach QueryLensState twice.
            QUERY_LENS_STATE_TIMER.Elapsed -= QueryLensState;

            ((dynamic)mySerialPort).Dispose();
            // Disposing the port makes PORTOPEN false, which ends the ReadPort loop; Join waits
            // for that thread so no late read reaches READ_BUFFER after close.
            if (ReadThread != null)
            {
                ReadThread.Join();
            }
            // The cached version and init flags are reset so that a new connection reads them
            // again.
            CLC_VERSION = 0.0M;
            IRIS_INIT = FOCUS_INIT = false;
            // Setting the property raises LensPresenceChanged if a lens was present.
            LENS_PRESENT = false;
        }

        //Initialize port.  No auto init capability as of time of writing (03/14/2014)
        //*******************************************************


        internal int LCInitPort(string name, bool ESP32, bool llp)
        {
            //Periodic lens query setup
            QUERY_LENS_STATE_TIMER.Interval = 1000; //1 heartbeat/second
            // Removing before adding keeps a single QueryLensState handler even after repeated
            // init calls.
            QUERY_LENS_STATE_TIMER.Elapsed -= QueryLensState;
            QUERY_LENS_STATE_TIMER.Elapsed += new ElapsedEventHandler(QueryLensState);

            //Specify the port to be used and attempt to open port
            LowLevelPort = llp;
            myPORTname = name;

            //Create and open serial port
            if (!PORTOPEN)
            {
                if (LowLevelPort)
                {
                    // The \\.\ prefix is the Win32 device namespace form of the port name, which
                    // also reaches ports numbered above 9.
                    LowLevelSerialPort = new SerialWrapper("\\\\.\\" + myPORTname, BAUD, SerialWrapper.StopBits.One, SerialWrapper.Parity.None);
                    LowLevelSerialPort.Open();
                    mySerialPort = LowLevelSerialPort;
                }
                else
                {
                    StdSerialPort = new NetSerialPort(name, BAUD, Parity.None, 8, StopBits.One);
                    // RTS handshaking is used only when ESP32 is set; DTR and RTS are left
                    // unasserted.
                    StdSerialPort.Handshake = (ESP32) ? Handshake.RequestToSend : Handshake.None;
                    StdSerialPort.DtrEnable = false;
                    StdSerialPort.RtsEnable = false;
                    StdSerialPort.Open();
                    mySerialPort = StdSerialPort;
                }
                //if it won't open, opens, return -1
                if (!PORTOPEN)
                {
                    // This is the only path that returns -1; an already open port still returns 1
                    // below, after a message.
                    if (!_SuppressDialogs) { MessageBox.Show("Cannot connect to port."); }
                    return -1;
                }

                // Start Port Reads
                ((dynamic)mySerialPort).Flush();
                // The reader thread must run before any command is written, because LCPortWrite
                // waits on READ_BUFFER, which only ReadPort fills.
                ReadThreadRef = new ThreadStart(ReadPort);
                ReadThread = new Thread(ReadThreadRef);
                ReadThread.Start();

                // Set to quiet mode
                LCPortWrite("qm 1" + newline, false);
                // Forced true whatever the qm reply said, matching LCPortWrite, which refuses qm
                // 0.
                QUIETMODE = true;
                // Drops text left from the qm exchange before the ge query.
                LCClearBuffer();
                // A "?" return means a closed port or no complete reply, and storing "0" then
                // makes both RF and NewEF false.
                if (LCPortWrite("ge 2" + newline, false) == "?") { GE_RETURN = "0"; } // no reply: neither RF nor new EF
                while (GE_RETURN == "WAIT") //Prevents return before "ge 2" call completes
                {
                    Thread.Sleep(10);
                }
                // int.Parse throws if the ge reply is not an integer. A reply of 12 gives RF true
                // and NewEF false, 7 gives RF false and NewEF true, and 5 or less makes both
                // false.
                RF = (int.Parse(GE_RETURN) >= 10);
                NewEF = (int.Parse(GE_RETURN) > 5 && !RF);

                // Get CLC version
                LCPortWrite("vr" + newline, false);

                // The id reply sets LENS_PRESENT, which runs focus and iris init before this call
                // returns when a lens is detected.
                LCPortWrite("id" + newline, false);
            }
            else
            {
                if(!_SuppressDialogs) MessageBox.Show("Port already open.");
            }

            return 1;
        }

        // Enables/disable periodic lens checking
        // either to session long heartbeat (Enable = true)
        // or only at queries (Enable = false)
        // *******************************
        internal void LCPeriodicLensCheck(bool Enable)
        {
            LENS_HEARTBEAT = Enable;
            // The timer starts in both cases. With Enable false, the first QueryLensState still
            // sends one id query about a second later, but LCPortWrite then does not restart the
            // timer.
            QUERY_LENS_STATE_TIMER.Start();
        }

        void QueryLensState(object sender, ElapsedEventArgs e)
        {
            // Stopping first keeps the timer from firing again while the query waits on SYNC_LOCK.
            // With a closed port no write happens, so the timer stays stopped until started again.
            QUERY_LENS_STATE_TIMER.Stop();
            if(PORTOPEN)LCPortWrite("id" + newline, false);
        }

        internal void LCFocusCalibrationOnConnect(bool enable) { FOCUS_CAL_ON_CONNECT = enable; }

        internal bool LCisAutoFocus()
        {
            // Older controllers are not asked, and the cached mode is returned, which is auto
            // until an fm reply says otherwise; LCPortWrite appends the missing newline.
            if(CLC_VERSION >= 3.12M)LCPortWrite("fm", false);
            return AutoFocusMode;
        }


        // Initialize lens after connection
        // ********************************
        void LCInitFocus()
        {
            //Get Focus Params
            if (FOCUS_CAL_ON_CONNECT)
            {
                // The 4 s sleep runs while SYNC_LOCK is still held by the command that detected
                // the lens, so other commands wait through it.
                LCPortWrite("er" + newline, false);
                Thread.Sleep(4000);
            }
            // The lf reply sets the focus range and position and marks FOCUS_INIT.
            LCPortWrite("lf" + newline, false);
        }

        void LCInitIris()
        {
            // ad fills the f-stop range and current value and sets IRIS_INIT; lc supplies
            // IRIS_MAX_STEPS, which LCSetIrisStepAbsolute uses as its clamp.
            LCPortWrite("ad" + newline, false);
            LCPortWrite("lc" + newline, false);
        }


        // Iris Control Commands
        // **************************
        internal int LCSetIrisOpen()
        {
            // mo is not in COMMANDS_WITH_RETURNS, so LCPortWrite returns "!" as soon as the write
            // is made, and 1 confirms only that the port was open; the same holds for mc, mz and
            // mi below.
            return LCPortWrite("mo" + newline, false) == "!" ? 1 : -1;
        }

        // Iris Control Commands
        // **************************
        internal int LCSetIrisClosed()
        {
            return LCPortWrite("mc" + newline, false) == "!" ? 1 : -1;
        }

        // Focus Control Commands
        // **************************
        internal int LCSetFocusZero()
        {
            return LCPortWrite("mz" + newline, false) == "!" ? 1 : -1;
        }

        internal int LCSetFocusInf()
        {
            return LCPortWrite("mi" + newline, false) == "!" ? 1 : -1;
        }

        internal double LCGetIrisMinClosed() {
            // Lens presence is checked before the port, so after LCPortClose this shows "Lens not
            // detected" rather than the port message.
            if (!LENS_PRESENT)
            {
                ErrMsg(2); // no lens
                return -1;
            }
            if (PORTOPEN)
            {
                // Cached values are ten times the returned number: a cached 14 returns 1.4.
                return MIN_IRIS_CLOSED_FSTOP / 10.0;
            }
            ErrMsg(1);
            return -1;
        }

        internal double LCGetIrisMaxOpen() {
            if (!LENS_PRESENT)
            {
                ErrMsg(2); // no lens
                return -1;
            }
            if (PORTOPEN)
            {
                return MAX_IRIS_OPEN_FSTOP / 10.0;
            }
            ErrMsg(1);
            return -1;
        }

        internal double LCGetCurrentIris() {
            // Re-queries ad to refresh the cache; if the query fails, the last cached value is
            // still returned.
            LCPortWrite("ad" + newline, false);
            return CURRENT_IRIS_FSTOP / 10.0;
        }

        internal int LCGetCurrentIrisStep() {
            // Same pattern as LCGetCurrentIris: a failed pa query leaves the previous step value
            // to be returned.
            LCPortWrite("pa" + newline, false);
            return CURRENT_IRIS_STEP;
        }

        internal int LCGetIrisSteps() {
            // Cached from the lc reply at lens init; no query is sent.
            return IRIS_MAX_STEPS;
        }

        internal int LCGetFocusFar() {
            // MAX_FOCUS is already offset-corrected by the lf parse, so the usable range runs from
            // 0 to this value.
            if (PORTOPEN) return MAX_FOCUS;
            ErrMsg(1);
            return -1;
        }

        internal int LCGetFocusNear() {
            // The lf parse is the only place that sets MIN_FOCUS, and it sets it to 0.
            if (PORTOPEN) return MIN_FOCUS;
            ErrMsg(1);
            return -1;
        }

        internal int LCClearBuffer()
        {
            if (!PORTOPEN) { ErrMsg(1); return -1; }
            // Clears the cached text and asks the port to flush pending input; READ_BUFFER is not
            // touched here.
            DATA_RECEIVED = "";

            ((dynamic)mySerialPort).Flush();
            return 1;
        }

        internal string LCGetVersion()
        {
            LCPortWrite("vr" + newline, false);
            // DATA_RECEIVED keeps its previous text if the vr query gets no complete reply.
            return DATA_RECEIVED;
        }

        // All commands below require the lens be initialized.
        // **************************************
        // **************************************

        internal int LCSetIrisAbsolute(double diris)
        {
            // Scales by 10, truncates, then clamps to the cached range, so 5.67 gives 56. The
            // lower clamp runs last, so it wins if the range is inverted, and before any ad reply
            // both limits are 0, so every target becomes 0.
            int targetpos = (int)(diris*10);
            targetpos = targetpos > MAX_IRIS_OPEN_FSTOP ? MAX_IRIS_OPEN_FSTOP : targetpos;
            targetpos = targetpos < MIN_IRIS_CLOSED_FSTOP ? MIN_IRIS_CLOSED_FSTOP : targetpos;
            // ms expects no reply, so "?" and -1 come only from a closed port.
            return LCPortWrite("ms " + targetpos + newline, false) == "?" ? -1 : 1;
        }

        internal int LCSetIrisStepAbsolute(int stop)
        {
            int targetstop;
            // Clamps to 0..IRIS_MAX_STEPS: with 100 steps, 150 sends "ma 100" and -3 sends "ma 0".
            targetstop = stop < 0 ? 0 : stop > IRIS_MAX_STEPS ? IRIS_MAX_STEPS : stop;
            return LCPortWrite("ma " + targetstop + newline, false) == "?" ? -1 : 1;
        }

        internal int LCSetIrisIncremental(int stops)
        {
            // Relative move; the step count may be negative and is sent without any clamp.
            return LCPortWrite("mn " + stops + newline, false) == "?" ? -1 : 1;
        }

        internal int LCSetFocusAbsolute(int focus)
        {
            // The value is sent unchanged, with no clamp and no focus offset applied.
            return LCPortWrite("fa " + focus + newline, false) == "?" ? -1 : 1;
        }

        internal string LCGetLensName() {
            LCPortWrite("ln" + newline, false); // waits in LCPortWrite's lock for a command in flight
            return DATA_RECEIVED;
        }

        internal bool LCSerialLog(string filename) {
            if (!File.Exists(filename)) {
                try {
                    // Creating and immediately closing the file shows that the location is
                    // writable.
                    using(File.Create(filename)) { };
                } catch {
                    if (!_SuppressDialogs) {
                        MessageBox.Show("Can not create the log file in the specified location.\nLogging Disabled. ", "Can not create log file", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    SERIAL_LOG_FILE_PATH = "";
                    return false;
                }
            }
            else {
                try {
                    // Opening for read-write and closing again checks that the file can be written
                    // now, without changing its contents.
                    using (FileStream stream = File.Open(filename, FileMode.Open, FileAccess.ReadWrite)) {
                        stream.Close();
                    }
                } catch(Exception ex) when (ex is IOException || ex is UnauthorizedAccessException) {
                    if (!_SuppressDialogs) {
                        MessageBox.Show("Can not open the log file for writing.\nFile may be open or we do not have write permissions\nLogging Disabled. ", "Can not write to log file", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    SERIAL_LOG_FILE_PATH = "";
                    return false;
                }
            }
            // Only a successful check enables logging; LCWriteLog appends to this path from then
            // on.
            this.SERIAL_LOG_FILE_PATH = filename;
            return true;
        }

        //Send Command to port, message processed in the serialport_onrecive thread
        //***************************************************
        internal string LCPortWrite(string command, bool externalcmd)
        {
            // SYNC_LOCK is held for the whole exchange, so a second caller, including the
            // heartbeat timer, blocks until this reply is parsed or times out.
            lock (SYNC_LOCK)
            {
                bool Single_byte_return = false;
                bool Single_byte_return_ULTRA2 = false;

                int count = 0;
                // The heartbeat pauses during the exchange and restarts on each later exit, except
                // the closed-port return, only when LENS_HEARTBEAT is set.
                QUERY_LENS_STATE_TIMER.Stop();

                string retValue = "";
                if (!PORTOPEN) { ErrMsg(1); return "?"; }
                EXTERNAL_CMD = externalcmd;
                if (!command.EndsWith(newline)) { command += newline; }
                //Store Command being sent
                COMMAND_SENT = command.Substring(0, 2).ToLower();
                if (COMMAND_SENT == "ge" && command.Length > 3)
                {
                    // For "ge 12\n" this parses 12, because int.TryParse accepts the trailing
                    // newline as white space; a failed parse stores 0.
                    int.TryParse(command.Substring(3), out GE_INDEX);
                }
                // Clearing here drops anything the reader saw before this write, so only the reply
                // to this command is awaited.
                READ_BUFFER = "";

                // Only buffered mode (qm 1) commands will be supported at this time for CLC SDK
                //qm 0 is the only command that should return "?"
                if (command.Length >= 4 && command.Substring(0, 4).ToLower() == "qm 0")
                {
                    if (!_SuppressDialogs) MessageBox.Show("SDK only supports \"Quiet Mode\"", "Command Ignored", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (LENS_HEARTBEAT)
                    {
                        QUERY_LENS_STATE_TIMER.Start();
                    }
                    return "?";  // If not reassigned, returns error status
                }

                // Some commands return a single byte
                Single_byte_return_ULTRA2 = (RF && (COMMAND_SENT == "wi" && command.Length == 3 || COMMAND_SENT == "ws" && command.Length == 3 || COMMAND_SENT == "wp" && command.Length == 3 || COMMAND_SENT == "ge" && command.Length == 3));
                // The two flags differ only in cr, which sets Single_byte_return alone; both
                // require RF and a bare three-character command such as "wi\n".
                Single_byte_return = (RF && (COMMAND_SENT == "wi" && command.Length == 3 || COMMAND_SENT == "ws" && command.Length == 3 || COMMAND_SENT == "wp" && command.Length == 3 || COMMAND_SENT == "cr" && command.Length == 3 || COMMAND_SENT == "ge" && command.Length == 3));

                // A reply is awaited for listed prefixes, bare qm, ge with an index, bare to, and
                // the RF single-byte commands. For example "ge 2\n" waits, while "ms 40\n" is
                // written and returns "!" at once.
                if (COMMANDS_WITH_RETURNS.Contains(COMMAND_SENT) || (COMMAND_SENT == "qm" && command.Length == 3) || (COMMAND_SENT == "ge" && command.Length > 3) || (COMMAND_SENT == "to" && command.Length == 3) || Single_byte_return || Single_byte_return_ULTRA2)
                {
                    LCWriteLog("Sent: " + command);
                    ((dynamic)mySerialPort).Write(command);

                    //Wait until first byte or timeout
                    TIMEOUT_WATCH.Restart();
                    // Deadlines count from the write: 750 ms for the first byte, then 100 ms more,
                    // plus 100 ms each time the buffer grows. If the first byte arrives at 300 ms
                    // the deadline is 850 ms, and it moves to 950 ms if more text arrives before
                    // then.
                    int timeout = TIMEOUT_INITIAL_RESPONSE;
                    // Spins on the volatile READ_BUFFER, which the ReadPort thread fills about
                    // every 10 ms.
                    while (READ_BUFFER == "" && TIMEOUT_WATCH.ElapsedMilliseconds < timeout) { }
                    if (READ_BUFFER == "")
                    { //if no data after timeout, something went wrong, return error code
                        if (LENS_HEARTBEAT)
                        {
                            QUERY_LENS_STATE_TIMER.Start();
                        }
                        return "?";
                    }

                    //Wait for second byte, if still outstanding
                    count = READ_BUFFER.Length;
                    timeout += TIMEOUT_CONTINUED_RESPONSE;
                    // A reply is complete only when it ends with CR LF; partial text past the
                    // deadline counts as failure and stays in READ_BUFFER until the next write
                    // clears it.
                    while (!READ_BUFFER.EndsWith("\r\n") && TIMEOUT_WATCH.ElapsedMilliseconds < timeout)
                    {
                        if (READ_BUFFER.Length > count) timeout += TIMEOUT_CONTINUED_RESPONSE;
                        count = READ_BUFFER.Length;
                    }
                    // ProcessReceived updates the cached fields before this method returns, so
                    // getters can read them right after the call.
                    if (READ_BUFFER.EndsWith("\r\n")) { ProcessReceived(); }
                    else
                    {
                        if (LENS_HEARTBEAT)
                        {
                            QUERY_LENS_STATE_TIMER.Start();
                        }
                        return "?";
                    }

                    // External callers get the raw reply, CR LF included, because ProcessReceived
                    // leaves READ_BUFFER intact for them; internal callers get "!".
                    if (EXTERNAL_CMD)
                    {
                        retValue = READ_BUFFER;
                    }
                    else
                    {
                        retValue = "!";
                    }
                }
                else
                {
                    LCWriteLog("Sent: " + command);
                    ((dynamic)mySerialPort).Write(command);
                    // Commands without replies are not confirmed; "!" means only that the write
                    // was made.
                    retValue = "!";
                }
                if (LENS_HEARTBEAT)
                {
                    QUERY_LENS_STATE_TIMER.Start();
                }
                return retValue;
            }
        }

        internal int LCGetLensMaxFocalLength()
        {
            // The reply fills MAX_ZOOM through GE_INDEX 12; if it fails, the previous value is
            // returned. LCGetLensMinFocalLength works the same way with index 10.
            LCPortWrite("ge 12" + newline, false);
            return MAX_ZOOM;
        }

        internal int LCGetLensMinFocalLength()
        {
            LCPortWrite("ge 10" + newline, false);
            return MIN_ZOOM;
        }

        internal int LCGetLensFocalLength()
        {
            LCPortWrite("pz" + newline, false);
            // pz is sent first, then ge 11 fills CUR_ZOOM.
            LCPortWrite("ge 11" + newline, false);
            return CUR_ZOOM;
        }

        void LCWriteLog(string data) {
            if (SERIAL_LOG_FILE_PATH != "") {
                // The mutex serializes appends, and finally releases it even if AppendAllText
                // throws, in which case the exception reaches the caller.
                LOG_LOCK.WaitOne();
                try {
                    File.AppendAllText(SERIAL_LOG_FILE_PATH, data);
                } finally {
                    LOG_LOCK.ReleaseMutex();
                }
            }
        }
        
        internal int LCGetCurrentFocus() {
            // The lf reply refreshes the focus range and position together, so CURRENT_FOCUS is
            // returned offset-corrected.
            LCPortWrite("lf" + newline, false);
            return CURRENT_FOCUS;
        }

        internal string LCGetLensStatus()
        {
            // The ls reply is stored in DATA_RECEIVED by ProcessReceived and returned here, or the
            // previous text if no complete reply came.
            LCPortWrite("ls" + newline, false);
            return DATA_RECEIVED;
        }

        internal string LCGetHelp()
        {
            // The "?" command is matched as "?\n" in COMMANDS_WITH_RETURNS and ProcessReceived, so
            // its reply lands in DATA_RECEIVED.
            LCPortWrite("?" + newline, false);
            return DATA_RECEIVED;
        }

        string LCPortRead() {
            if (!PORTOPEN) {
                // Returns "-1" as text when the port is closed, not the "?" that LCPortWrite uses.
                return ("-1"); //port is closed
            }
            // Waits 200 ms for the reader, then moves whatever has arrived into DATA_RECEIVED and
            // empties READ_BUFFER.
            Thread.Sleep(200);
            DATA_RECEIVED = READ_BUFFER;
            READ_BUFFER = "";
            return DATA_RECEIVED;
        }

        internal string LCSaveFocusState() {
            // es expects no reply, so the result is "!" when the port is open and "?" when it is
            // closed; er behaves the same.
            return LCPortWrite("es" + newline, false);
        }

        internal string LCRestoreFocusState() {
            // er is also sent by LCInitFocus before lf when calibration on connect is enabled.
            return LCPortWrite("er" + newline, false);
        }
        
        private void ProcessReceived()
        {
            //Get Rid of Ending Line Feed and Carriage Return
            string returnString = "";
            // The trimmed text is parsed, while the log line keeps the CR LF.
            returnString = READ_BUFFER.TrimEnd(new char[] { '\r', '\n' });
            LCWriteLog("Received: " + READ_BUFFER);
            // For external commands READ_BUFFER is kept so LCPortWrite can return it.
            if(!EXTERNAL_CMD) READ_BUFFER = "";

            string[] returnValues;
            switch (COMMAND_SENT)
            {
                case "qm":
                    // Quiet mode is taken as on when the reply ends in 1 or is empty.
                    QUIETMODE = (returnString.EndsWith("1") || (returnString == "")) ? true : false;
                    break;
                case "lf":
                    // Parse the returnString for Focus Parameters
                    returnValues = returnString.Split(',');
                    // The lf reply is offset, maximum and current, comma separated, and both
                    // branches subtract the offset so the range starts at 0. "-50,1000,300" gives
                    // MAX_FOCUS 1050 and CURRENT_FOCUS 350, "20,1000,300" gives 980 and 280, and a
                    // missing or non-numeric field throws.
                    FOCUS_OFFSET = int.Parse(returnValues[0]);
                    MIN_FOCUS = 0;
                    if (FOCUS_OFFSET < 0)
                    {
                        MAX_FOCUS = int.Parse(returnValues[1]) + (-FOCUS_OFFSET);
                        CURRENT_FOCUS = int.Parse(returnValues[2]) + (-FOCUS_OFFSET);
                    }
                    else
                    {
                        MAX_FOCUS = int.Parse(returnValues[1]) - (FOCUS_OFFSET);
                        CURRENT_FOCUS = int.Parse(returnValues[2]) - (FOCUS_OFFSET);
                    }

                    FOCUS_INIT = true;
                    break;

                case "pa":
                    // Parse the returnString for Step Position
                    returnValues = returnString.Split(',');
                    // Only the first field of the pa reply is used.
                    CURRENT_IRIS_STEP = int.Parse(returnValues[0]);
                    break;
                case "ad":
                    // Parse the returnString for fstops
                    returnValues = returnString.Split(',');
                    // The ad reply is minimum, maximum and current, each ten times the value the
                    // iris getters return.
                    MIN_IRIS_CLOSED_FSTOP = int.Parse(returnValues[0]);
                    MAX_IRIS_OPEN_FSTOP = int.Parse(returnValues[1]);
                    CURRENT_IRIS_FSTOP = int.Parse(returnValues[2]);
                    IRIS_INIT = true;
                    break;
                case "lc":
                    returnValues = returnString.Split(',');
                    // Only the third field of the lc reply is used.
                    IRIS_MAX_STEPS = int.Parse(returnValues[2]);
                    break;
                case "id":
                    // A non-numeric reply leaves LENS_PRESENT unchanged, though TryParse still
                    // sets LENS_ID to 0.
                    if (!int.TryParse(returnString, out LENS_ID)) break;
                    LENS_PRESENT = (LENS_ID > 0) ? true : false;// Return equals 0 if no lens, !=0 if lens
                    break;
                case "ls"://alt return
                case "?\n"://test
                case "ln":
                case "vr":
                    DATA_RECEIVED = returnString;
                    // Any of these replies that contains both Version and Rev is read as a
                    // version: "Version 3 Rev 12" splits into words 1 and 3 and gives 3 + 12/100 =
                    // 3.12.
                    if (returnString.Contains("Version") && returnString.Contains("Rev"))
                    {
                        string[] newstr = returnString.Split(' ');
                        CLC_VERSION = decimal.Parse(newstr[1]) + (decimal.Parse(newstr[3]) / 100);
                    }
                    break;
                case "fm":
                    // Only an exact "MF" means manual; any other reply counts as auto.
                    AutoFocusMode = (returnString == "MF") ? false : true;
                    break;
                case "ge":
                    // GE_INDEX 10, 11 and 12 fill the zoom fields; other indexes, such as 2 at
                    // init, only set GE_RETURN.
                    switch (GE_INDEX)
                    {
                        case 10:
                            MIN_ZOOM = int.Parse(returnString);
                            break;
                        case 11:
                            CUR_ZOOM = int.Parse(returnString);
                            break;
                        case 12:
                            MAX_ZOOM = int.Parse(returnString);
                            break;
                    }
                    GE_RETURN = returnString;
                    break;
            }
            if (COMMAND_SENT == "") { READ_BUFFER = ""; }
            // Reset after parsing; LCPortWrite sets it again before the next write.
            COMMAND_SENT = "";
        }

        // Read port continuously in new thread
        //*************************************
        private void ReadPort()
        {
            int bytesToRead = 2048;
            string retValue;
            // Polls about every 10 ms while the port stays open, reading up to 2048 characters per
            // call; the loop exits once LCPortClose disposes the port.
            while (PORTOPEN)
            {
                retValue = "";
                retValue = (string)((dynamic)mySerialPort).ReadString(bytesToRead);
                if (retValue != "")
                {
                    READ_BUFFER += retValue ;
                }
                Thread.Sleep(10);
            }
        }

        // Error Messages
        // ***************
        private void ErrMsg(int err)
        {
            string outmsg = "";
            // Codes: 1 means the port is not open, 2 means no lens, 3 means quiet mode is
            // required, and any other value gives a generic text.
            switch (err)
            {
                case 1:
                    outmsg = "Port must be initialized before running lens commands.";
                    break;
                case 2:
                    outmsg = "Lens not detected.";
                    break;
                case 3:
                    outmsg = "This SDK only supports Quiet Mode (qm 1). Please set lens controller to quiet mode to sent commands through SDK.";
                    break;
                default:
                    outmsg = "Unkown error";
                    break;
            }
            if (!_SuppressDialogs) { MessageBox.Show(outmsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        }

        internal bool LCBootload(string hexfile, string port, bool VirtualPort)
        {
            byte[] bytes = new byte[32];
            List<byte> firmware = new List<byte>();
            bool FirmwareMangled = false;
            bool ILL_Bootloader_Detected = false;
            byte ILL_BL_VERSION_MAJOR = 0x00;
            byte ILL_BL_VERSION_MINOR = 0x00;

            // If the port is already open, the existing LowLevelSerialPort is used. Otherwise the
            // named port is opened through SerialWrapper at BAUD, since every bootloader write
            // below goes to LowLevelSerialPort directly.
            if (!PORTOPEN)
            {
                LowLevelSerialPort = new SerialWrapper("\\\\.\\" + port, BAUD, SerialWrapper.StopBits.One, SerialWrapper.Parity.None);
                LowLevelSerialPort.Open();
                mySerialPort = LowLevelSerialPort;
                if (!PORTOPEN)
                {
                    if (!_SuppressDialogs) { MessageBox.Show("Cannot connect to port."); }
                    return false;
                }
                //Clear anythign futher in the comm pipe
                LowLevelSerialPort.Flush();
            }

            // Load the Firmware form the specified file
            //***********************************************************************
            if (!ReadFirmwareFile(hexfile, ref firmware, ref FirmwareMangled)) { return false; }

            // Load the firmware into the pages
            //***********************************************************************
            FirmwarePages pages = CreateFirmwarePages(firmware, ref FirmwareMangled);

            // Send commands to enter the bootloader
            //***********************************************************************
            LowLevelSerialPort.Write("bl 0" + newline);
            // "bl 0" is written directly, outside LCPortWrite and SYNC_LOCK, then one second
            // passes before pending input is discarded.
            System.Threading.Thread.Sleep(1000);

            // Flush any remaining characters in the read buffer
            //***********************************************************************
            if (VirtualPort) { VirtualFlush(); } else { LowLevelSerialPort.Flush(); } //Not a real flush! More like a bleed-off of the ccomm line

            // Send the sync command and verify 2 byte return
            //***********************************************************************
            LowLevelSerialPort.Write(new byte[] { STK500.STK_GET_SYNC, STK500.CRC_EOP });
            // Each step checks the reply's first and last bytes; any failure returns false after
            // GetSTKreturn names the failed step.
            if (!GetSTKreturn(2, ref bytes, "Test Sync"))
            {
                return false;
            }

            // Read the bootloader version to determine if belbetec bootloader is being used
            //******************************************************************************
            LowLevelSerialPort.Write(new byte[] { STK500.STK_GET_PARAMETER, STK500.STK_SW_MAJOR, STK500.CRC_EOP });
            if (!GetSTKreturn(3, ref bytes, "Read BL Version Major"))
            {
                return false;
            }

            // The parameter value sits between the two framing bytes of the three-byte reply.
            ILL_BL_VERSION_MAJOR = bytes[1];
            LowLevelSerialPort.Write(new byte[] { STK500.STK_GET_PARAMETER, STK500.STK_SW_MINOR, STK500.CRC_EOP });
            if (!GetSTKreturn(3, ref bytes, "Read BL Version Minor"))
            {
                return false;
            }

            ILL_BL_VERSION_MINOR = bytes[1];

            // Check if the belbetec bootloader is being used
            //*************************************************************
            if (ILL_BL_VERSION_MAJOR == 0x69 && ILL_BL_VERSION_MINOR == 0x6C)
            {
                // One specific major and minor pair marks a bootloader that accepts the mangle
                // key; any other pair is handled as a standard bootloader.
                ILL_Bootloader_Detected = true;
            }
            else
            {
                ILL_Bootloader_Detected = false;
            }

            // Counts in two-byte units: it advances by half of MicroBytesPerPage per page, so
            // 128-byte pages give addresses 0, 64, 128.
            ushort loadAddress = 0;
            // Mangle Firmware if needed (.hex)
            //*************************************************************
            if (FirmwareMangled)
            {
                // .ill firmware is mangled: a detected bootloader receives the key and decodes on
                // the device, otherwise DeMangle decodes every page here before sending. .hex
                // firmware is sent as is.
                if (ILL_Bootloader_Detected)
                {
                    // Enable the Mangle if the BELBETEC bootloader is detected
                    LowLevelSerialPort.Write(new byte[] { STK500.ill_SET_MANGLE, pages.Mangle, STK500.CRC_EOP });
                    if (!GetSTKreturn(2, ref bytes, "Set belbetec Code"))
                    {
                        return false;
                    }
                }
                else
                {
                    DeMangle(ref pages);
                }
            }

            // Set the load address and write each page
            //*************************************************************
            FrmProgressBar bar = new FrmProgressBar("Loading Firmware", pages.PagesUsed);
            bar.Show();
            for (int j = 0; j < pages.PagesUsed; j++)
            {
                // The address goes low byte first, then high byte.
                LowLevelSerialPort.Write(new byte[] { STK500.STK_LOAD_ADDRESS, (byte)(loadAddress & 0x00FF), (byte)((loadAddress & 0xFF00) >> 8), STK500.CRC_EOP });
                if (!GetSTKreturn(2, ref bytes, "Load Address"))
                {
                    bar.Dispose();
                    return false;
                }
                // The whole page array is written as one command; CreateFirmwarePages fills only
                // its data range, from index 4 to the second-to-last byte.
                LowLevelSerialPort.Write(pages.Pages[j]);
                if (!GetSTKreturn(2, ref bytes, "Page Load"))
                {
                    bar.Dispose();
                    return false;
                }
                loadAddress += (ushort)(pages.MicroBytesPerPage / 2);
                bar.ProgressTick();
            }
            bar.Hide();
            bar.Dispose();
            // Send the tell the processor to exit program mode.
            //*************************************************************
            LowLevelSerialPort.Write(new byte[] { STK500.STK_LEAVE_PROGMODE, STK500.CRC_EOP });
            // Sent only after every page has been accepted; any earlier failure has already
            // returned.
            if (!GetSTKreturn(2, ref bytes, "Leave Program Mode"))
            {
                return false;
            }

            return true;
        }

        void VirtualFlush()
        {
            // For virtual ports, pending input is drained by one read of up to 256 bytes instead
            // of Flush.
            byte[] bytes = new byte[256];
            LowLevelSerialPort.Read(bytes);
        }

        private bool GetSTKreturn(int expectedBytes, ref byte[] bytes, string step)
        {
            int awaiting = expectedBytes;
            int incoming;
            int flushCounter = 0;
            byte[] rtnBytes = new byte[32];
            // Clearing the buffer first keeps bytes from a previous step from passing the check.
            Array.Clear(bytes, 0, bytes.Length);
            Stopwatch watch = Stopwatch.StartNew();
            // Reads until the expected count has arrived or 750 ms pass, copying at most
            // bytes.Length bytes.
            while (awaiting > 0 && watch.ElapsedMilliseconds < TIMEOUT_INITIAL_RESPONSE)
            {
                incoming = LowLevelSerialPort.Read(rtnBytes);
                for (int byt = 0; byt < incoming && flushCounter < bytes.Length; byt++)
                {
                    bytes[flushCounter++] = rtnBytes[byt];
                }
                awaiting -= incoming;
                System.Threading.Thread.Sleep(5);
            }
            // Only the first byte and the byte at expectedBytes - 1 are checked; a short reply
            // leaves zeros in the positions never filled.
            if (bytes[0] != STK500.STK_INSYNC || bytes[expectedBytes - 1] != STK500.STK_OK)
            {
                MessageBox.Show("No bootloader response in " + step + ".", "STK500 Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else
            {
                return true;
            }
        }

        private bool ReadFirmwareFile(string file, ref List<byte> firmware, ref bool FirmwareMangled)
        {

            // clear the firmware vector
            firmware.Clear();

            //*************************************************************
            // Read the firmware as a binary file
            // The binary can be from the compiler or from an BELBETEC HEX run through a patcher...
            if (!File.Exists(file))
            {
                MessageBox.Show("Firmware file does not exist", "Firmware Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The extension decides the format: .ill is read raw and marked mangled, while .hex is
            // parsed as Intel HEX and marked unmangled. The check is case-sensitive, so .HEX is
            // rejected.
            if (!file.EndsWith(".ill") && !file.EndsWith(".hex"))
            {
                MessageBox.Show("Firmware file type is not correct.\n*.ill or *.hex expected.", "Firmware Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (file.EndsWith(".ill"))
            {
                FirmwareMangled = true;
                try
                {
                    using (BinaryReader reader = new BinaryReader((File.Open(file, FileMode.Open))))
                    {
                        // Every byte of the .ill file is kept; CreateFirmwarePages later takes the
                        // first one as the mangle key.
                        while (reader.BaseStream.Position != reader.BaseStream.Length)
                        {
                            firmware.Add(reader.ReadByte());
                        }
                    }
                }
                catch (System.Exception)
                {
                    MessageBox.Show("Failed to read firmware file", "Firmware Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else if (file.EndsWith(".hex"))
            {
                FirmwareMangled = false;
                // Hex file => the hardcore route - read it, parse it, load it
                try
                {
                    using (var fStream = File.OpenRead(file))
                    using (var stream = new StreamReader(fStream, System.Text.Encoding.ASCII, true)) //This enforces ASCII, and gracefully handles a byte order mark
                    {
                        int bytecount = 0;
                        string hexln;
                        while ((hexln = stream.ReadLine()) != null)
                        {
                            //extract bytecount
                            byte bytesInRow, line_type;
                            // Intel HEX fields are read by position: byte count at 1, record type
                            // at 7, and data from 9, two hex digits per byte. Only type 0 data
                            // records are kept, appended in file order with their record addresses
                            // ignored.
                            bytesInRow = byte.Parse(hexln.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
                            line_type = byte.Parse(hexln.Substring(7, 2), System.Globalization.NumberStyles.HexNumber);
                            if (line_type == 0)
                            {
                                for (int i = 0; i < bytesInRow; i++)
                                {
                                    firmware.Add(byte.Parse(hexln.Substring(9 + (i * 2), 2), System.Globalization.NumberStyles.HexNumber));
                                    bytecount++;
                                }
                            }
                        }
                        // Pads with 0xFF up to a multiple of 128 bytes: 300 data bytes get 84
                        // more, for 384 in total.
                        while ((bytecount % 128) != 0)
                        {
                            firmware.Add(0xFF);
                            bytecount++;
                        }
                    }
                }
                catch (System.Exception)
                {
                    MessageBox.Show("Failed to read firmware file", "Firmware Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }

        private FirmwarePages CreateFirmwarePages(List<byte> firmware, ref bool FirmwareMangled)
        {
            // Get the list as an array
            byte[] firmwareArr = firmware.ToArray();

            //Make Firmware Pages
            //***********************************************************************
            int fwc = 0;
            int totalData = firmwareArr.Count();
            FirmwarePages pages = new FirmwarePages();
            if (FirmwareMangled)
            {
                // For mangled firmware, the first byte is the key, not page data.
                pages.Mangle = firmwareArr[fwc++];
            }
            while (fwc < totalData)
            {
                // Data fills indexes 4 to BytesPerPage - 2 of each page, and the last page is
                // padded with 0xFF. With 128 data bytes per page, 1000 bytes make 8 pages, the
                // last holding 104 data bytes and 24 padding bytes.
                for (int MByte = 4; MByte < pages.BytesPerPage - 1; MByte++)
                {
                    pages.Pages[pages.PagesUsed][MByte] = (fwc < totalData) ? firmwareArr[fwc++] : (byte)0xFF;

                }

                // Pages must hold an array for every page this loop fills, and the count grows
                // with the firmware size.
                pages.PagesUsed++;

            }
            return pages;
        }

        private void DeMangle(ref FirmwarePages firmware)
        {
            for (int j = 0; j < firmware.PagesUsed; j++)
            {
                for (int k = 4; k < firmware.BytesPerPage - 1; k++)
                {
                    // Each data byte becomes the complement of byte plus key, kept to 8 bits: 0x10
                    // with key 0x05 gives 0x15, whose complement is 0xEA. Only indexes 4 to
                    // BytesPerPage - 2 change.
                    firmware.Pages[j][k] = (byte)(~(firmware.Pages[j][k] + firmware.Mangle) & 0xFF);
                }
            }
        }
    }
}
