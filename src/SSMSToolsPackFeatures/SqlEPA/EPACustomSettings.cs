/*
 * Holds user-scoped settings for plan analysis, each one read and written by its string key
 * through the ApplicationSettingsBase indexer. Until a user value exists, each property returns
 * the default given in its attribute. All callers share one synchronized instance, so a change
 * made by one caller is seen by the rest.
 */
namespace SSMSToolsPackFeatures.SqlEPA
{
    using System.Windows.Forms;
    using System.Configuration;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
    internal sealed partial class EPACustomSettings : global::System.Configuration.ApplicationSettingsBase
    {
        
        /// <summary>
        /// Synchronized wraps the instance so indexer access is thread-safe; it is created once,
        /// when the type is initialized.
        /// </summary>
        private static EPACustomSettings defaultInstance = ((EPACustomSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new EPACustomSettings())));

        /// <summary>
        /// Returns the same instance on every call.
        /// </summary>
        public static EPACustomSettings GetInstance()
        {
            return defaultInstance;
        }

        /// <summary>
        /// Stored under its own name, as every setting is; renaming either side breaks access to the saved value.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Enabled
        {
            get
            {
                // The cast unboxes the stored value; the default text "True" is converted to bool
                // by the settings system.
                return ((bool)(this["Enabled"]));
            }
            set
            {
                // Assignment changes only the value in memory; it is persisted only when Save on
                // the base class is called.
                this["Enabled"] = value;
            }
        }

        /// <summary>
        /// The default is 30; no range is enforced here, so values below 0 or above 100 are stored
        /// as given.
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

        /// <summary>
        /// The default is 50, and the setter accepts any int without bounds checks.
        /// </summary>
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

        /// <summary>
        /// The default is 1000.
        /// </summary>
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

        /// <summary>
        /// The default is 5000; like the others, it is neither validated nor clamped.
        /// </summary>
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

        /// <summary>
        /// This default of 10 differs from the sort-operator threshold below, which defaults to 5.
        /// </summary>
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

        /// <summary>
        /// The default is 5, half of the general operator value of 10.
        /// </summary>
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
        /// The default is 1; the setter stores any int, so code that uses it as an index must check
        /// that it is within range.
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

        /// <summary>
        /// The default is 10000.
        /// </summary>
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
