/*
 * Gives typed access to four user-scoped settings held by ApplicationSettingsBase. Each property
 * reads or writes the stored value through its key string and casts it. Default returns one shared
 * instance, and changes persist only when Save is called on it.
 */
using System.Configuration;

namespace CanonController.Properties
{
    /// <summary>
    /// User settings of the lens controller window, saved between runs.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so it can be used from more than one thread;
        /// callers reach it only through Default.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("False")]
        public bool CalibrateFocus
        {
            // The key string must match the property name exactly, or the indexer throws
            // SettingsPropertyNotFoundException.
            get { return ((bool)(this["CalibrateFocus"])); }
            set { this["CalibrateFocus"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("True")]
        public bool LensHeartbeat
        {
            get { return ((bool)(this["LensHeartbeat"])); }
            set { this["LensHeartbeat"] = value; }
        }

        // Name of the checked controller type radio button
        [UserScopedSetting()]
        [DefaultSettingValue("rbCLC")]
        public string LCtype
        {
            // Stored as plain text, so rbCLC is returned until some other string has been saved.
            get { return ((string)(this["LCtype"])); }
            set { this["LCtype"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("False")]
        public bool StepIris
        {
            get { return ((bool)(this["StepIris"])); }
            set { this["StepIris"] = value; }
        }
    }
}
