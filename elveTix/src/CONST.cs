using System;
using System.Collections.Generic;

namespace elveTix
{
    class CONST
    {
        #region Camera Model Names

        // Production & Proto
        internal const string FPGA_XMV_E6 = "04E6";		// XCAM-SDi: Production
        internal const string FPGA_XMV_E8 = "00E8";		// CMV-SDi: Production
        internal const string FPGA_XMV_E9 = "00E9";		// CMV-HDi: Production
        internal const string FPGA_RMV_EA = "00EA";		// RECCE-3: Production
        internal const string FPGA_TG3 = "00EB";
        internal const string TG3_SUB = "0100";		    // TG3 Model used by RMOD
        internal const string FPGA_RMV = "10EB";		// RECCE-3: Pre-Prod 
        internal const string FPGA_VMV = "00EC";		// Used by VMD
        internal const string FPGA_TG6 = "00EF";
        internal const string FPGA_HSV71 = "00F0";		// HSV (HSVKAC) Recording Camera
        internal const string FPGA_RECCE5P5 = "00F1";	// RECCE-5.5
        internal const string FPGA_HSVKAC = "00F2";		// HSVKAC (Obsolete)
        internal const string FPGA_HSVKAC_USB3 = "00F3";// HSVKAC (Obsolete)
        internal const string FPGA_HSV71_USB3 = "00F4";// Same as HSV71 (Obsolete)

        // Proto & EOL
        internal const string FPGA_RMA_47 = "0047";		// Recording Mod-A (use with OEM model id 0x70)
        internal const string FPGA_RMOD_50CMOS = "0048";// RMOD 50MP Engineering Build
        internal const string TYPE_50MCCD = "0051";		// 50M CCD

        // EOL
        internal const string FPGA_CMV_120CMOS = "00C0";// 120CMOS Prototype. 
        internal const string FPGA_CMV_UNIVERSAL = "0064";
        internal const string FPGA_FALCON100 = "0024";// Falcon100. Same project as CMV120GigE.
        internal const string FPGA_CMV_250CMOS = "00FA";// CMV250
        internal const string FPGA_GP65CMOS = "0065";// CMV500CMOS GP65CMOS Prototype. Uses CMV_Universal
        internal const string FPGA_GP51CMOS = "0052";// CMV500CMOS GP51CMOS Prototype. Uses CMV_Universal

        // List of cameras that have different variants
        // Initially created for Serial Number Database
        internal static readonly List<string> VARIANT_CAMERAS = new List<string>
        {
            FPGA_GP51CMOS,
            FPGA_GP65CMOS,
            FPGA_CMV_UNIVERSAL,
            FPGA_HSV71,
            FPGA_RMOD_50CMOS,
            FPGA_CMV_120CMOS
        };

        #endregion

        # region Constants Used for Alpha Numeric Operations
        /// <summary>
        /// Used for getting and setting serial number to
        /// HSV71 cameras
        /// </summary>
        internal const ushort ALPHA_NUM_SERIAL_NUM_HSV71_LEN = 0x9600;
        internal const ushort ALPHA_NUM_SERIAL_NUM_HSV71_PTR = 0x9602;
        //Sets the sectore size so that the value will no more be hard-coded
        internal const ushort ALPHA_NUM_SERIAL_NUM_HSV71_SIZE = 0x1E;

        /// <summary>
        /// Used for performing alpha numeric operations on RMOD-47
        /// cameras.
        /// </summary>
        internal const ushort ALPHA_NUM_SERIAL_NUM_RMV_47_LEN = 0x1E80;
        internal const ushort ALPHA_NUM_SERIAL_NUM_RMV_47_PTR = 0x1E82;
        //Sets the sectore size so that the value will no more be hard-coded
        internal const ushort ALPHA_NUM_SERIAL_NUM_RMV_47_SIZE = 0x1E;

        /// <summary>
        /// Used for performing alpha numeric operations on RMOD-50
        /// cameras.
        /// </summary>
        internal const ushort ALPHA_NUM_SERIAL_NUM_RMOD_50CMOS_LEN = 0x5020;
        internal const ushort ALPHA_NUM_SERIAL_NUM_RMOD_50CMOS_PTR = 0x5022;
        //Sets the sectore size so that the value will no more be hard-coded
        internal const ushort ALPHA_NUM_SERIAL_NUM_RMOD_50CMOS_SIZE = 0x1E;

        internal const ushort ALPHA_NUM_CAMERA_MODEL_RMOD_50CMOS_LEN = 0x5040;
        internal const ushort ALPHA_NUM_CAMERA_MODEL_RMOD_50CMOS_PTR = 0x5042;
        internal const ushort ALPHA_NUM_CAMERA_MODEL_RMOD_50CMOS_SIZE = 0xF;

        internal const ushort ALPHA_NUM_CAMERA_REV_RMOD_50CMOS_LEN = 0x5050;
        internal const ushort ALPHA_NUM_CAMERA_REV_RMOD_50CMOS_PTR = 0x5052;
        internal const ushort ALPHA_NUM_CAMERA_REV_RMOD_50CMOS_SIZE = 0x8;

        internal const ushort ALPHA_NUM_SENSOR_SERIAL_NUM_RMOD_50CMOS_LEN = 0x5060;
        internal const ushort ALPHA_NUM_SENSOR_SERIAL_NUM_RMOD_50CMOS_PTR = 0x5062;
        internal const ushort ALPHA_NUM_SENSOR_SERIAL_NUM_RMOD_50CMOS_SIZE = 0x1E;

        internal const ushort ALPHA_NUM_SENSOR_SERIAL_NUM_RMOD_120CMOS_LEN = 0x5020;
        internal const ushort ALPHA_NUM_SENSOR_SERIAL_NUM_RMOD_120CMOS_PTR = 0x5022;

        /// <summary>
        /// Manufacturer Notes Segment
        /// </summary>
        internal const ushort ALPHA_NUM_MFG_NOTES_RMOD_50CMOS_LEN = 0x5200;
        internal const ushort ALPHA_NUM_MFG_NOTES_RMOD_50CMOS_PTR = 0x5202;
        internal const ushort ALPHA_NUM_MFG_NOTES_RMOD_50CMOS_SIZE = 0x1FE;

        /// <summary>
        /// Manufacturer Notes Segment
        /// </summary>
        internal const ushort ALPHA_NUM_MFG_NOTES_RMOD_HSV71_LEN = 0x9400;
        internal const ushort ALPHA_NUM_MFG_NOTES_RMOD_HSV71_PTR = 0x9402;
        internal const ushort ALPHA_NUM_MFG_NOTES_RMOD_HSV71_SIZE = 0x1FE;

        /// <summary>
        /// CMOS 50MP
        /// Constants for file names for FPGA and MCU binaries
        /// </summary>
        internal const Int32 CMV50_FPGA_FILE_NAME = 0x5A00;
        internal const Int32 CMV50_MICRO_FILE_NAME = 0x5C00;
        internal const Int32 CMV50_SETTINGS_FILE_NAME = 0x5E00;

        /// <summary>
        /// CMOS 120MP
        /// Constants for file names for FPGA and MCU binaries
        /// </summary>
        internal const Int32 CMV120_FPGA_FILE_NAME = 0x6A00;
        internal const Int32 CMV120_MICRO_FILE_NAME = 0x6C00;
        internal const Int32 CMV120_SETTINGS_FILE_NAME = 0x6E00;

        /// <summary>
        /// HSVRMOD Constants for the file names
        /// </summary>
        internal const Int32 HSV_RMOD71_FPGA_FILE_NAME = 0x9A00;
        internal const Int32 HSV_RMOD71_MICRO_FILE_NAME = 0x9C00;

        /// <summary>
        /// The addresses for the camera name when retrieving
        /// for CMV and EMV cameras.
        /// </summary>
        internal const Int32 CAMERA_NAME_CMV_EMV_LEN = 0x5080;
        internal const Int32 CAMERA_NAME_CMV_EMV_PTR = 0x5082;
        internal const Int32 CAMERA_NAME_CMV_EMV_SIZE = 0x1E;

        #endregion

        #region Lens Operations

        internal const string LENS_GE_CMD = "30";
        internal const string LENS_READ_DATA = "03";
        internal const string LENS_TARGET = "32";
        internal struct GE
        {
            internal const int SN = 0,
            LENS_ATTACHED = 1,
            VER_MAJOR = 2,
            VER_MINOR = 3,
            APERTURE_MIN = 4,
            APERTURE_CUR = 5,
            APERTURE_MAX = 6,
            FOCUS_MIN = 7,
            FOCUS_CUR = 8,
            FOCUS_MAX = 9,
            ZOOM_MIN = 10,
            ZOOM_CUR = 11,
            ZOOM_MAX = 12,
            MF_ON = 13,
            IS_ON = 14,
            LENS_ID = 15,
            FNUM_MIN = 16,
            FNUM_CUR = 17,
            FNUM_MAX = 18,
            EXTENDED_DATA = 19,
            STATUS = 20;
        }

        internal const string READ_APERTURE_MIN = "16";
        internal const string READ_APERTURE_MAX = "17";
        internal const string READ_APERTURE_CURRENT = "18";

        internal const string SET_APERTURE_INCRETMENT = "18";
        internal const string SET_APERTURE_OPEN = "0B";
        internal const string SET_APERTURE_CLOSE = "0C";
        internal const string SET_APERTURE_ABSOLUTE = "0D";
        internal const string SET_APERTURE_POSITION = "0E";

        internal const string READ_FOCUS_ZERO = "19";
        internal const string READ_FOCUS_INFINITY = "1A";
        internal const string READ_FOCUS_CURRENT = "1B";

        internal const string SET_FOCUS_INCRETMENT = "17";
        internal const string SET_FOCUS_INFINITY = "04";
        internal const string SET_FOCUS_ZERO = "05";
        internal const string SET_FOCUS_ABSOLUTE = "06";
        internal const string SET_FOCUS_POSITION = "07";

        internal const string READ_ZOOM_MIN = "12";
        internal const string READ_ZOOM_MAX = "13";
        internal const string READ_ZOOM_CURRENT = "14";

        internal const string LENS_NAME = "1C";
        internal const int MAX_LENS_NAME = 16;

        internal const string CLC_FIRMWARE_MAJOR = "1D";
        internal const string CLC_FIRMWARE_MINOR = "1E";

        #endregion

        #region OEM Constants

        internal const string LENS_INIT = "00";
        internal const string LENS_GET_STATE = "01";

        /// <summary>
        /// Lookup table for gain
        /// </summary>
        internal static readonly SortedList<Decimal, int> DecimalGainToValue103 = new SortedList<Decimal, int>
            {
                { 1M, 0x05}, { 1.1M, 0x06}, { 1.2M, 0x07}, { 1.3M, 0x08 }, { 1.4M , 0x09 }, 
            	{ 1.5M, 0x0A }, { 1.6M, 0x0B }, { 1.7M, 0x0C}, { 1.8M, 0x0D }, { 1.9M, 0x0E },  
            	{ 2M, 0x0F }, { 2.1M, 0x18}, { 2.2M, 0x19}, { 2.3M, 0x1A}, { 2.4M, 0x1B}, 
            	{ 2.5M, 0x1C}, { 2.6M, 0x1D}, { 2.7M, 0x1E}, { 2.8M, 0x1F}, { 3.2M, 0x23},
            	{ 3.6M, 0x24}, { 4M, 0x25}, { 4.4M, 0x26}, { 4.8M, 0x27}, { 5.2M, 0x28}               
            };

        #endregion
    }
}
