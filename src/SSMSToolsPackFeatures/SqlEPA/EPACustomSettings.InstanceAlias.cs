namespace SSMSToolsPackFeatures.SqlEPA
{
    internal sealed partial class EPACustomSettings
    {
        /// <summary>The shared instance under the name the plan analyzer's rules (012) use.</summary>
        public static EPACustomSettings Default()
        {
            return GetInstance();
        }
    }
}
