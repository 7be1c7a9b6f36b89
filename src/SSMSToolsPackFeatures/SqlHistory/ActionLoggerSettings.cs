namespace SSMSToolsPackFeatures.SqlHistory {

    internal sealed partial class ActionLoggerSettings {

        /// <summary>The settings under the name part 016's pages read them by.</summary>
        public static ActionLoggerSettings GetInstance() {
            return GetDefault();
        }

        /// <summary>Whether a tab session also keeps the Object Explorer's servers (016's options page; no copy of the settings holds it).</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SaveOeServersInTabSession {
            get {
                return ((bool)(this["SaveOeServersInTabSession"]));
            }
            set {
                this["SaveOeServersInTabSession"] = value;
            }
        }
    }
}
