namespace FenraNo.Diagnostics
{
    /// <summary>
    /// Tells the log what state the product is in.
    /// </summary>
    public interface SiIProductStateInformationProvider
    {
        /// <summary>
        /// The name of the active subsystem.
        /// </summary>
        string ActiveSubSystem { get; }

        /// <summary>
        /// The name of the subsystem of the given number.
        /// </summary>
        string GetStringSubsystem(int x);
    }
}
