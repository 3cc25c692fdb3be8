namespace Google.Play.Games.PcDeveloper.Tool.ViewModels
{
    /// <summary>
    /// A country of the picker. The lists show its name.
    /// </summary>
    public class CountryItem
    {
        public string Code { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;

        public override string ToString()
        {
            return Name;
        }
    }
}
