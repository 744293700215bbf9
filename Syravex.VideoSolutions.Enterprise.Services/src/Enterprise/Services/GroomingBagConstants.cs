#region Using Directives

using Syravex.VideoSolutions;

#endregion

namespace Syravex.VideoSolutions.Enterprise.Services
{
    /// <summary>
    /// Constants of the grooming interface.
    /// </summary>
    /// <remarks>
    /// The constants here mainly reflect the keys used in the service bag.
    /// Within it, values are stored as hashtables.
    /// Here is the typical structure of the bag:
    /// AvailableGroomers
    ///     Groomer1 =  (Hasthable)
    ///                     GroomerName = Name,
    ///                     GroomerIdentification = AssemblyPath + ClassName,
    ///                     GroomerAssemblyPath = Path,
    ///     Groomer2
    ///     .....
    /// ConfiguredGroomers (hashtable)
    ///     Groomer1 = (hashtable) Identification + possible specific configuration + PlugInAtt fields
    ///     Groomer2
    ///     .....
    /// GroomingEnabled
    /// GroomingInterval.
    /// </remarks>
    public sealed class GroomingBagConstants
    {
        #region Base configuration

        /// <summary>
        /// AvailableGroomers hashtable name. Holds all the groomers available on the system.
        /// </summary>
        public const string AvailableGroomers = "AvailableGroomers";

        /// <summary>
        /// AvailableGroomers item key. Holds a hashtable for each available groomer.
        /// </summary>
        public const string AvailableGroomer = "AvailableGroomer";

        /// <summary>
        /// Configured groomers list. They are a subset of AvailableGroomers.
        /// </summary>
        public const string ConfiguredGroomers = "ConfiguredGroomers";

        /// <summary>
        /// Key for a configured groomer.
        /// </summary>
        public const string ConfiguredGroomer = "ConfiguredGroomer";

        /// <summary>
        /// Indicate if grooming feature is enabled on the system.
        /// </summary>
        public const string GroomingEnabled = "GroomingEnabled";

        /// <summary>
        /// Number of minutes between executions of the grooming process.
        /// </summary>
        public const string GroomingInterval = "GroomingInterval";

        #endregion 

        #region AvailableGroomers

        /// <summary>
        /// Name (fiendly name) for a groomer, it is a sub-key of <seealso cref="AvailableGroomer"/>
        /// </summary>
        public const string GroomerName = "GroomerName";

        /// <summary>
        /// Unique identification for a groomer, it is a sub-key of <seealso cref="AvailableGroomer"/>
        /// </summary>
        public const string GroomerIdentification = "GroomerIdentification";

        /// <summary>
        /// Assembly file path where the groomer object is located, it is a sub-key of <seealso cref="AvailableGroomer"/>
        /// </summary>
        public const string GroomerAssemblyPath = "GroomerAssemblyPath";

        /// <summary>
        /// Specific grooming configuration, sub-key of <seealso cref="AvailableGroomer"/>
        /// </summary>
        public const string GroomerSpecificConfiguration = "GroomerSpecificConfiguration";

        #endregion

        /// <summary>
        /// The private constructor keeps this constants-only class from being instantiated. The
        /// keys are plain strings, so values written into the service bag under the same names must
        /// match them exactly, including case. Hashtable key comparison is case-sensitive by
        /// default.
        /// </summary>
        private GroomingBagConstants()
        {
        }
    }
}
