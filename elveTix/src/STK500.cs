/*
 * Holds the byte codes of the STK500 serial bootloader protocol used to program AVR
 * microcontrollers: reply codes, the end-of-packet marker and command bytes. The class is static
 * and internal, so only code in this assembly can use the constants.
 */
using System.IO.Ports;

namespace elveTix
{
    static class STK500
    {
        /// <summary>
        /// Reply codes: a device in sync answers each command with STK_INSYNC, then any data, then
        /// STK_OK or a failure code.
        /// </summary>
        internal const byte STK_OK = 0x10;
        internal const byte STK_FAILED = 0x11;
        internal const byte STK_UNKNOWN = 0x12;
        internal const byte STK_NODEVICE = 0x13;
        internal const byte STK_INSYNC = 0x14;
        internal const byte STK_NOSYNC = 0x15;
        internal const byte ADC_CHANNEL_ERROR = 0x16;
        internal const byte ADC_MEASURE_OK = 0x17;
        internal const byte PWM_CHANNEL_ERROR = 0x18;
        internal const byte PWM_ADJUST_OK = 0x19;
        /// <summary>
        /// CRC_EOP closes every command packet; if it is missing, the device answers STK_NOSYNC
        /// instead of carrying out the command.
        /// </summary>
        internal const byte CRC_EOP = 0x20; /* 'SPACE' */
        internal const byte STK_GET_SYNC = 0x30;
        internal const byte STK_GET_SIGN_ON = 0x31;
        internal const byte STK_SET_PARAMETER = 0x40;
        internal const byte STK_GET_PARAMETER = 0x41;
        internal const byte STK_SET_DEVICE = 0x42;
        internal const byte STK_SET_DEVICE_EXT = 0x45;
        internal const byte STK_ENTER_PROGMODE = 0x50;
        internal const byte STK_LEAVE_PROGMODE = 0x51;
        internal const byte STK_CHIP_ERASE = 0x52;
        internal const byte STK_CHECK_AUTOINC = 0x53;
        /// <summary>
        /// STK_LOAD_ADDRESS sets the address for the next page program or read, and for flash the
        /// protocol counts that address in 16-bit words.
        /// </summary>
        internal const byte STK_LOAD_ADDRESS = 0x55;
        internal const byte STK_UNIVERSAL = 0x56;
        internal const byte STK_PROG_FLASH = 0x60;
        internal const byte STK_PROG_DATA = 0x61;
        internal const byte STK_PROG_FUSE = 0x62;
        internal const byte STK_PROG_LOCK = 0x63;
        internal const byte STK_PROG_PAGE = 0x64;
        internal const byte STK_PROG_FUSE_EXT = 0x65;
        internal const byte STK_READ_FLASH = 0x70;
        internal const byte STK_READ_DATA = 0x71;
        internal const byte STK_READ_FUSE = 0x72;
        internal const byte STK_READ_LOCK = 0x73;
        internal const byte STK_READ_PAGE = 0x74;
        internal const byte STK_READ_SIGN = 0x75;
        internal const byte STK_READ_OSCCAL = 0x76;
        internal const byte STK_READ_FUSE_EXT = 0x77;
        internal const byte STK_READ_OSCCAL_EXT = 0x78;
        internal const byte STK_SW_MAJOR = 0x81;
        internal const byte STK_SW_MINOR = 0x82;
        /// <summary>
        /// ill_SET_MANGLE sits with the protocol codes, and its value 0x49 falls within the 0x4x
        /// range used by the parameter and device commands above.
        /// </summary>
        internal const byte ill_SET_MANGLE = 0x49;
    };
}
