// Stand-in for the lens: the one simulated lens that the lens controller line and the camera's
// lens target both drive.
using System;

namespace Bench
{
    /// <summary>
    /// Focus in steps from 0 to the far limit, aperture in Canon aperture units
    /// (f-number = 2^((a - 8) / 16)), zoom in mm. Moves are clamped to the lens's ranges.
    /// </summary>
    public class Lens
    {
        public readonly object Sync = new object();
        public string Name;
        public int Id, Serial, Major, Minor;
        public bool Present = true, ManualFocus;
        public int FocusFar, FocusOffset, Focus, SavedFocus, FocusBest, SharpnessPeak, SharpnessWidth;
        public int ApertureMin, ApertureMax, Aperture;
        public int ZoomMin, ZoomMax, Zoom;

        public Lens(Profile profile)
        {
            Name = profile.Text("lens name", "Bench Lens");
            Id = profile.Number("lens id", 1);
            Serial = profile.Number("lens serial");
            Major = profile.Number("controller major", 3);
            Minor = profile.Number("controller minor", 12);
            FocusFar = profile.Number("focus far", 1000);
            FocusOffset = profile.Number("focus offset");
            Focus = SavedFocus = profile.Number("focus start");
            FocusBest = profile.Number("focus best", FocusFar / 2);
            SharpnessPeak = profile.Number("sharpness peak", 100000);
            SharpnessWidth = profile.Number("sharpness width", 100);
            ApertureMin = profile.Number("aperture min", 32);
            ApertureMax = profile.Number("aperture max", 79);
            Aperture = profile.Number("aperture start", ApertureMin);
            ZoomMin = profile.Number("zoom min", 50);
            ZoomMax = profile.Number("zoom max", ZoomMin);
            Zoom = profile.Number("zoom start", ZoomMin);
        }

        /// <summary>
        /// RF controllers (major version 10 and up) count iris steps in aperture units, the
        /// others from the aperture minimum.
        /// </summary>
        public int IrisStep
        {
            get { return Aperture - (Major >= 10 ? 0 : ApertureMin); }
        }

        public int IrisSteps
        {
            get { return ApertureMax - ApertureMin; }
        }

        public void MoveFocus(int focus)
        {
            Focus = Math.Max(0, Math.Min(FocusFar, focus));
        }

        public void MoveAperture(int aperture)
        {
            Aperture = Math.Max(ApertureMin, Math.Min(ApertureMax, aperture));
        }

        public void MoveIrisStep(int step)
        {
            MoveAperture(step + (Major >= 10 ? 0 : ApertureMin));
        }

        /// <summary>
        /// Ten times the f-number of an aperture value, truncated.
        /// </summary>
        public static int FNumber10(int aperture)
        {
            return (ushort)(10 * Math.Sqrt(Math.Pow(2, (aperture - 8) / 8.0)));
        }

        /// <summary>
        /// The aperture value nearest to ten times an f-number.
        /// </summary>
        public static int ApertureOf(int fNumber10)
        {
            return (int)Math.Round(8 + 16 * Math.Log(fNumber10 / 10.0, 2));
        }

        /// <summary>
        /// The camera's sharpness reading: highest at the best-focus step, falling away from it on
        /// both sides.
        /// </summary>
        public long Sharpness
        {
            get
            {
                double d = (double)(Focus - FocusBest) / SharpnessWidth;
                return (long)(SharpnessPeak / (1 + d * d));
            }
        }

        /// <summary>
        /// Entry n of the controller's lens table (the SDK's CONST.GE).
        /// </summary>
        public int Ge(int n)
        {
            switch (n)
            {
                case 0: return Serial;
                case 1: return Present ? 1 : 0;
                case 2: return Major;
                case 3: return Minor;
                case 4: return ApertureMin;
                case 5: return Aperture;
                case 6: return ApertureMax;
                case 7: return 0;
                case 8: return Focus;
                case 9: return FocusFar;
                case 10: return ZoomMin;
                case 11: return Zoom;
                case 12: return ZoomMax;
                case 13: return ManualFocus ? 1 : 0;
                case 15: return Present ? Id : 0;
                case 16: return FNumber10(ApertureMin);
                case 17: return FNumber10(Aperture);
                case 18: return FNumber10(ApertureMax);
                default: return 0;
            }
        }
    }
}
