/*
 * Exposes the user-scoped preferences for the SqlEPA feature through the .NET settings framework:
 * one shared, synchronized instance stores a Boolean switch and eight integer values. Each
 * property reads and writes the base class indexer under its own name. Values missing from the
 * stored user settings fall back to the string in the property's DefaultSettingValueAttribute,
 * converted to the property type.
 */
namespace SSMSToolsPackFeatures.SqlEPA
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class EPACustomSettings : global::System.Configuration.ApplicationSettingsBase
    {

        /// <summary>
        /// Synchronized wraps the instance so the indexer can be used from several threads, and the
        /// static initializer runs once when the type is first used, so every caller shares this
        /// one object.
        /// </summary>
        private static EPACustomSettings defaultInstance = ((EPACustomSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new EPACustomSettings())));

        /// <summary>
        /// Returns the shared instance rather than a new one, so a value set by one caller is seen
        /// by all others; assignments stay in memory until the base class Save is called.
        /// </summary>
        public static EPACustomSettings Default()
        {
            return defaultInstance;
        }

        /// <summary>
        /// User scope lets the value be changed at run time and kept per Windows user; the "True"
        /// default is parsed to a bool when nothing is stored.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Enabled
        {
            get
            {
                // The indexer key must match the property name exactly, because the base class
                // finds the setting by that name; a mismatch throws instead of returning a
                // default.
                return ((bool)(this["Enabled"]));
            }
            set
            {
                this["Enabled"] = value;
            }
        }

        /// <summary>
        /// The integer settings from here on follow the same pattern, and no setter checks its
        /// range, so zero or negative values are stored as given.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int SliderStartingPercentage
        {
            get
            {
                return ((int)(this["SliderStartingPercentage"]));
            }
            set
            {
                this["SliderStartingPercentage"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int MaxNumberOfPlanOperators
        {
            get
            {
                return ((int)(this["MaxNumberOfPlanOperators"]));
            }
            set
            {
                this["MaxNumberOfPlanOperators"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int MaxRowsForSort
        {
            get
            {
                return ((int)(this["MaxRowsForSort"]));
            }
            set
            {
                this["MaxRowsForSort"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5000")]
        public int MaxCompileMemory
        {
            get
            {
                return ((int)(this["MaxCompileMemory"]));
            }
            set
            {
                this["MaxCompileMemory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int DiffBetweenActualAndEstimatedForAnyOperator
        {
            get
            {
                return ((int)(this["DiffBetweenActualAndEstimatedForAnyOperator"]));
            }
            set
            {
                this["DiffBetweenActualAndEstimatedForAnyOperator"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int DiffBetweenActualAndEstimatedForSortOperator
        {
            get
            {
                return ((int)(this["DiffBetweenActualAndEstimatedForSortOperator"]));
            }
            set
            {
                this["DiffBetweenActualAndEstimatedForSortOperator"] = value;
            }
        }

        /// <summary>
        /// Default "1" is read as the integer 1, not as a name.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int DefaultOperatorComparisonPropertyIndex
        {
            get
            {
                return ((int)(this["DefaultOperatorComparisonPropertyIndex"]));
            }
            set
            {
                this["DefaultOperatorComparisonPropertyIndex"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10000")]
        public int HighNumberOfRows
        {
            get
            {
                return ((int)(this["HighNumberOfRows"]));
            }
            set
            {
                this["HighNumberOfRows"] = value;
            }
        }
    }
}
