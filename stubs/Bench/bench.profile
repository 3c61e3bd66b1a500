# Stand-in profile: the lens, lens controller and Camera Link camera that the bench simulates.

# The lens (focus in steps, aperture in Canon aperture units: f-number = 2^((a - 8) / 16))
lens name = EF24-70mm f/2.8L
lens id = 145
lens serial = 4711
focus far = 1000
focus offset = 0
focus start = 400
focus best = 620
sharpness peak = 150000
sharpness width = 120
aperture min = 32          # f/2.8
aperture max = 79          # f/21.6
aperture start = 40        # f/4
zoom min = 24
zoom max = 70
zoom start = 50

# The lens controller: version 3.12 (10 and up is an RF controller); bootloader "ill" reports
# the SDK's own bootloader, anything else another one
controller major = 3
controller minor = 12
bootloader = ill

# The camera: baud rate, registers "reg TT II [DDDD] = VVVV" (hex), strings read with
# CCStringRead ("string N = text") and EEPROM strings ("eeprom LENGTH START = text")
camera baud = 9600
reg 07 00 0003 = 0064      # micro major revision: the camera type
reg 07 00 0008 = 0500      # micro minor revision
reg 07 00 0004 = 00C0      # FPGA major revision
reg 07 00 0007 = 0012      # FPGA minor revision
reg 07 00 0020 = 0103      # universal sensor type (read as decimal)
reg 04 39 = 0002           # variant: Camera Link
reg 04 07 = 0028           # camera temperature
reg 00 90 0006 = 2710      # clock
reg 13 00 = 0042           # sensor serial number, low part
reg 13 02 = 1234           # sensor serial number, high part
string 0 = BT0042
string 4 = micro_v5.hex
string 5 = fpga_v12.bit
string 6 = CMV-Bench
eeprom 5200 5202 = Bench unit
