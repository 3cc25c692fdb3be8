/*
 * Shared string constants: file-dialog filters written as "description|pattern" pairs, and the
 * registry subkey and value name used for a partner identifier.
 */
namespace Google.Play.Games.PcDeveloper.Tool.Configs
{
    public class Constants
    {
        public const string FilterExecutableFiles = "Executable files (*.exe)|*.exe|All files (*.*)|*.*";

        public const string FilterXmlFiles = "XML files (*.xml)|*.xml|All files (*.*)|*.*";

        public const string FilterWabFiles = "WAB files (*.wab)|*.wab|All files (*.*)|*.*";

        /// <summary>
        /// Subkey path relative to a hive; the hive itself is not fixed here.
        /// </summary>
        public const string PartnerGuidRegistryPath = @"SOFTWARE\Google\Play Games Services";
        public const string EarlyAccessPartnerGuidKey = "EarlyAccessPartnerGuid";
    }
}
