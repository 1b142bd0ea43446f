namespace _680xAssembler.Properties
{
    /// <summary>
    /// User settings: the main window's state, place and size, kept between runs.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool HasDefaults
        {
            get { return ((bool)(this["HasDefaults"])); }
            set { this["HasDefaults"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState WindowState
        {
            get { return ((global::System.Windows.Forms.FormWindowState)(this["WindowState"])); }
            set { this["WindowState"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point Location
        {
            get { return ((global::System.Drawing.Point)(this["Location"])); }
            set { this["Location"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1110, 930")]
        public global::System.Drawing.Size Size
        {
            get { return ((global::System.Drawing.Size)(this["Size"])); }
            set { this["Size"] = value; }
        }
    }
}
