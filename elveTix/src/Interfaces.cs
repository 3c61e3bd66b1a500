/*
 * Declares three COM-visible contracts. IMyCom configures and queries a camera, and also carries
 * lens calls. IMyLens drives a lens through its own port. ImgHeaderCom builds an image header as
 * bytes. Only signatures are given here, so behavior depends entirely on the implementing classes.
 * On the camera side, most Set, Enable and Disable members return a string, while getters return
 * the value itself, and many method pairs also appear as properties, so a client can use either
 * style.
 */
using System.Runtime.InteropServices;

namespace elveTix
{
    /// <summary>
    /// IMyCom
    /// </summary>
    [ComVisible(true)]
    public interface IMyCom
    {
        /// <summary>
        /// With ComVisible(true), early-bound COM clients depend on the order of members in this
        /// declaration, so inserting, removing or reordering members in the middle changes the
        /// layout existing clients expect; new members belong at the end.
        /// </summary>
        string GetFPGAMajorRev();
        string GetFPGAMinorRev();
        string GetMicroMajorRev();
        string GetMicroMinorRev();
        /// <summary>
        /// The depth is a plain int with no range stated here; BitDepth further down exposes the
        /// same setting as a property.
        /// </summary>
        string SetBitDepth(int depth);
        int GetBitDepth();
        /// <summary>
        /// Exposure is a ushort, so it spans 0 to 65535; SetExpMS and SetExpUS take the same type
        /// and range for their millisecond and microsecond forms.
        /// </summary>
        string SoftwareTrigger(ushort exposure);
        string SetTestPatternInput();
        string SetTestPatternOutput();
        string DisableTestPattern();
        string GetTestPattern();
        string GetCameraSN();
        string SaveState();
        string SetTriggerSourceCC1();
        string SetTriggerSourceExt();
        string GetTriggerSource();
        int GetCameraTemp();
        int GetCameraClock();
        string SetOutputMode(string mode);
        string GetOutputMode();
        string SetReadoutModeFreeRun();
        string SetReadoutModeTriggerProgram();
        string SetReadoutModeTriggerPulseWidth();
        string SetReadoutModeTriggerDouble();
        string GetReadoutMode();
        string SetTaps(int taps);
        string SetExpMS(ushort exposure);
        string SetExpUS(ushort exposure);
        /// <summary>
        /// The exposure getters return int although the setters take ushort, so a value read back
        /// must be cast before it is passed to a setter again.
        /// </summary>
        int GetExpMS();
        int GetExpUS();
        string EnablePixelDefectCorrection();
        string EnableColumnDefectCorrection();
        string EnableRowDefectCorrection();
        string DisablePixelDefectCorrection();
        string DisableColumnDefectCorrection();
        string DisableRowDefectCorrection();
        bool GetPixelDefectCorrectionStatus();
        bool GetColumnDefectCorrectionStatus();
        bool GetRowDefectCorrectionStatus();
        string GetDLLVersion();
        /// <summary>
        /// Every field of UniversalSend is a string: a read/write selector, a target, an index and
        /// the data, with only the timeout given as an int.
        /// </summary>
        string UniversalSend(string r_w, string target, string index, string data, int timeout);
        string GetCameraType();
        string SetBaud(int baud);
        string SetAnalogGain(int gain);
        int GetAnalogGain();
        string EnableHotPixelCorrector();
        string DisableHotPixelCorrector();
        bool GetHotPixelCorrectorStatus();
        string SetHotPixelTypeMono();
        string SetHotPixelTypeBayer();
        string GetHotPixelType();
        string SetHotPixelThreshold(ushort Threshold);
        int GetHotPixelThreshold();
        string SetTriggerPolarityHigh();
        string SetTriggerPolarityLow();
        string GetTriggerPolarity();
        string SetStrobePolarityHigh();
        string SetStrobePolarityLow();
        string GetStrobePolarity();
        string EnableShading();
        string DisableShading();
        bool GetShadingStatus();
        string SetShadingTable(int table);
        int GetShadingTable();
        string GenerateShading();
        string EnableDigitalGain();
        string DisableDigitalGain();
        bool GetDigitalGainStatus();
        string SetDigitalGain(float gain);
        float GetDigitalGain();
        string SetDigitalOffset(int offset);
        int GetDigitalOffset();
        /// <summary>
        /// Marked obsolete with this message, so any use of it is flagged when a caller builds
        /// against this interface.
        /// </summary>
        [System.Obsolete("May not work on all camera types")]
        string RestoreFactoryState();
        string SetTECTargetTemp(int temp);
        int GetTECTargetTemp();
        int GetTECPCBTemp();
        int GetTECSensorTemp();
        string EnableTEC();
        string DisableTEC();
        bool GetTECStatus();
        string SetPreGain(int dB);
        int GetPreGain();
        string SetSensorGain(int gain);
        int GetSensorGain();
        string SetBlackLevel(ushort level);
        int GetBlackLevel();
        string EnableSequencer();
        string DisableSequencer();
        string DisableOSD();
        string GetOSD();
        string SetOSD(string OSD);
        string EnableFlatFieldCorrection();
        string DisableFlatFieldCorrection();
        bool GetFlatFieldStatus();
        string EnableOffsetCorrection();
        string DisableOffsetCorrection();
        /// <summary>
        /// GetOffetCorrectionStatus keeps this spelling, and renaming it would change the name that
        /// both COM and .NET callers bind to.
        /// </summary>
        bool GetOffetCorrectionStatus();
        /// <summary>
        /// From here on, properties repeat many of the methods above in typed form (bool, int,
        /// ushort, decimal or string), alongside read-only facts such as IsTEC, Connected and the
        /// revision strings.
        /// </summary>
        bool IsTEC { get; }
        bool TriggerPolarityHigh { get; set; }
        string GetVariant();
        string SetVariant(string variant);
        bool Connected { get; }
        string Variant { get; set; }
        int UniversalSensorType { get; }
        /// <summary>
        /// ConnectByRef takes its reference as a 64-bit long rather than a port name or number, and
        /// returns nothing.
        /// </summary>
        void ConnectByRef(long localSerialRefPtr);
        bool StrobePolarityHigh { get; set; }
        string CameraType { get; }
        string CameraName { get; }
        string TestPattern { get; set; }
        int BitDepth { get; set; }
        string FPGAMajorRev { get; }
        string FPGAMinorRev { get; }
        string MicroMajorRev { get; }
        string MicroMinorRev { get; }
        string CameraSN { get; set; }
        string SensorSN { get; }
        string FPGAFile { get; }
        string MicroFile { get; }
        string ProductionNotes { get; set; }
        /// <summary>
        /// PortConnect, PortNumberConnect and PortIDConnect all return an int and differ in how the
        /// port is chosen: by default, by number or by ID string.
        /// </summary>
        int PortConnect(int baud);
        bool ExternalTrigger { get; set; }
        string OutputMode { get; set; }
        string ReadoutMode { get; set; }
        ushort ExposureMS { get; set; }
        ushort ExposureUS { get; set; }
        bool PixelCorrectionEnabled { get; set; }
        bool ColumnCorrectionEnabled { get; set; }
        bool RowCorrectionEnabled { get; set; }
        /// <summary>
        /// BaudRate is write-only; SetBaud is the matching method form and returns a string.
        /// </summary>
        int BaudRate { set; }
        int AnalogGain { get; set; }
        /// <summary>
        /// AnalogGainX gives the analog gain as a decimal alongside the int AnalogGain, so both
        /// representations exist for one setting.
        /// </summary>
        decimal AnalogGainX { get; set; }
        bool HotPixelCorrectorEnabled { get; set; }
        bool HotPixelTypeMono { get; set; }
        ushort HotPixelThreshold { get; set; }
        int PortNumberConnect(int baud, int port);
        /// <summary>
        /// FailNotFound defaults to false, and COM clients see it as an optional argument; the
        /// AutoBaudConnect overload that takes a port ID repeats the same default.
        /// </summary>
        int PortIDConnect(int baud, string portID, bool FailNotFound = false);
        bool ShadingEnabled { get; set; }
        int ShadingTable { get; set; }
        bool DigitalGainEnabled { get; set; }
        float DigitalGain { get; set; }
        int DigitalOffset { get; set; }
        int TECTargetTemp { get; set; }
        int TECPCBTemp { get; }
        int TECSensorTemp { get; }
        bool TECEnabled { get; set; }
        int CameraTemp { get; }
        int CameraClock { get; }
        int PreGain { get; set; }
        int SensorGain { get; set; }
        ushort BlackLevel { get; set; }
        bool BlackClampEnabled { get; set; }
        string OSD { get; set; }
        bool FlatFieldCorrectionEnabled { get; set; }
        bool OffsetCorrectionEnabled { get; set; }
        /// <summary>
        /// The AutoBaudConnect overloads take no port, a port number or a port ID, and none of them
        /// takes a baud rate.
        /// </summary>
        int AutoBaudConnect();
        int AutoBaudConnect(int port);
        int AutoBaudConnect(string portID, bool FailNotFound = false);
        void ClosePort();
        /// <summary>
        /// LastCommandSuccess, LastCommand, LastErrorCause and LastCameraResponse describe the most
        /// recent exchange and are where to look when a returned string is not enough.
        /// </summary>
        bool LastCommandSuccess { get; }
        string LastCommand { get; }
        string LastErrorCause { get; }
        string LastCameraResponse { get; }
        /// <summary>
        /// InitializeCLC and the lens members after it reuse IMyLens names, so a camera client can
        /// reach lens operations without holding a separate IMyLens object.
        /// </summary>
        string InitializeCLC();
        bool LensPresent();
        double GetIrisMin();
        double GetIrisMax();
        int GetIrisSteps();
        double GetIrisCurrent();
        int GetIrisCurrentStep();
        int GetFocusFar();
        int GetFocusNear();
        string GetVersion();
        int SetIrisClosed();
        int SetIrisOpen();
        int SetFocusZero();
        int SetFocusInfinity();
        int SetIrisStepAbsolute(int step);
        int SetIrisAbsolute(double iris);
        int SetIrisIncremental(int steps);
        int SetFocusAbsolute(int focus);
        string GetLensName();
        int GetFocusCurrent();
        string GetLensStatus();
        bool LensConnected { get; }
        decimal FirmwareVersion { get; }
        bool AutoFocusMode { get; }
        /// <summary>
        /// SuppressDialogs appears on both IMyCom and IMyLens, each with get and set.
        /// </summary>
        bool SuppressDialogs { get; set; }
        int LensCurrentFocalLength { get; }
        int LensMinFocalLength { get; }
        int LensMaxFocalLength { get; }
    }

    /// <summary>
    /// IMyLens
    /// </summary>
    [ComVisible(true)]
    public interface IMyLens
    {
        /// <summary>
        /// PortOpen takes a port name plus two optional flags, both false by default, and returns
        /// an int; PortClose is its counterpart.
        /// </summary>
        void PortClose();
        int PortOpen(string name, bool ESP32 = false, bool LowLevelPort = false);
        double GetIrisMin();
        double GetIrisMax();
        int GetIrisSteps();
        double GetIrisCurrent();
        int GetIrisCurrentStep();
        int SetIrisOpen();
        int SetIrisClosed();
        int GetFocusFar();
        int GetFocusNear();
        string GetVersion();
        int SetIrisAbsolute(double iris);
        int SetIrisIncremental(int steps);
        int SetFocusAbsolute(int focus);
        string GetLensName();
        int GetFocusCurrent();
        string GetLensStatus();
        /// <summary>
        /// PortWrite sends a raw command string and returns the reply as a string.
        /// </summary>
        string PortWrite(string command);
        bool LensPresent();
        void LensHeartbeat(bool Enable);
        void FocusCalibrationOnConnect(bool Enable);
        string SaveFocusState();
        /// <summary>
        /// RestoreFocusSatate keeps this spelling as its bound name and pairs with SaveFocusState.
        /// </summary>
        string RestoreFocusSatate();
        bool SerialLogPath(string logfile);
        /// <summary>
        /// Bootload takes a hex file path and a port name, with VirtualPort false by default, and
        /// reports the outcome as a bool.
        /// </summary>
        bool Bootload(string HexFile, string Port, bool VirtualPort = false);
        bool LensConnected { get; }
        bool PortConnected { get; }
        bool RFlens { get; }
        bool AutoFocusMode { get; }
        bool SuppressDialogs { get; set; }
        int SetFocusZero();
        int SetFocusInfinity();
        int SetIrisStepAbsolute(int steps);
        int LensCurrentFocalLength { get; }
        int LensMinFocalLength { get; }
        int LensMaxFocalLength { get; }
    }

    /// <summary>
    /// ImgHeaderCom
    /// </summary>
    [ComVisible(true)]
    public interface ImgHeaderCom
    {
        /// <summary>
        /// CreateHeader returns the header as bytes, while the setters below feed in the make,
        /// description, model, Bayer pattern and color gains.
        /// </summary>
        byte[] CreateHeader();
        void SetMake(string Make);
        void SetDescription(string Decription);
        void SetModel(string Model);
        /// <summary>
        /// Because the parameter is of type ImageHeader.BayerPattern, COM clients need that enum to
        /// call this method.
        /// </summary>
        void SetBayerPattern(ImageHeader.BayerPattern Pattern);
        void SetColorGains(double[] Gains);
        /// <summary>
        /// Unlike the other setters, which return void, UpdateDateTime and SetDateTime return a
        /// byte array, and SetDateTime takes its value as a string.
        /// </summary>
        byte[] UpdateDateTime();
        byte[] SetDateTime(string dateTime);
    }
}
