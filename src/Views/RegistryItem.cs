/*
 * Holds a registry entry's name and data, both starting as empty strings.
 */
namespace Google.Play.Games.PcDeveloper.Tool.Views
{
    public class RegistryItem
    {
        public string Name { get; set; } = string.Empty;
        public string Data { get; set; } = string.Empty;
    }
}
