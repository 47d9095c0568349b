/*
 * Keeps the user's barcode choices between runs through ApplicationSettingsBase. Each property
 * reads and writes the base class's value store by a string key that must equal the property name,
 * and changes stay in memory until Save is called. Default hands every caller one shared instance.
 * Each DefaultSettingValue gives the value used while no saved one exists.
 */
namespace Barcoder.Properties
{
    /// <summary>
    /// The user's choices, read in fBarcoderMain_Load and saved in fBarcoderMain_FormClosing.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Created once, when the class is first used; Synchronized wraps it so its values can be
        /// read and written from several threads.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// UserScopedSetting keeps a separate value for each Windows user and makes the property
        /// writable at run time.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BarcodeType
        {
            get
            {
                return ((string)(this["BarcodeType"]));
            }
            set
            {
                this["BarcodeType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Readable
        {
            get
            {
                return ((bool)(this["Readable"]));
            }
            set
            {
                this["Readable"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CheckDigit
        {
            get
            {
                return ((bool)(this["CheckDigit"]));
            }
            set
            {
                this["CheckDigit"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MaskBearer
        {
            get
            {
                return ((bool)(this["MaskBearer"]));
            }
            set
            {
                this["MaskBearer"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12")]
        public byte PointSize
        {
            get
            {
                // The stored value is a boxed byte, so the cast unboxes it. The default text "12"
                // is converted to the byte 12, and values above 255 cannot be held.
                return ((byte)(this["PointSize"]));
            }
            set
            {
                this["PointSize"] = value;
            }
        }

        /// <summary>
        /// 0 to 3 for the 1/4", 1/2", 3/4" and 1" radios; 1 is the one the designer checks.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public byte FontHeight
        {
            get
            {
                return ((byte)(this["FontHeight"]));
            }
            set
            {
                this["FontHeight"] = value;
            }
        }
    }
}
