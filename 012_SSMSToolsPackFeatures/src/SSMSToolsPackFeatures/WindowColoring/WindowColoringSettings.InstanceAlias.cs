namespace SSMSToolsPackFeatures.WindowColoring {
    
    /// <summary>
    /// The settings instance under the name part 012's window colouring reads it.
    /// </summary>
    internal sealed partial class WindowColoringSettings {
        
        public static WindowColoringSettings a() => Get();
    }
}
