/*
 * Keeps a full available list and a full selected list of countries, and fills each bound
 * collection with the part of its list that matches that side's own search text. The constructor
 * puts every country in the available list and loads the registered identifier. Each move takes
 * countries out of one full list, adds them to the other, re-sorts by name, rebuilds both shown
 * collections and announces the new code string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Google.Play.Games.PcDeveloper.Tool.Services;

namespace Google.Play.Games.PcDeveloper.Tool.ViewModels
{
    /// <summary>
    /// Holds the developer identifier and the country picker. Each list shows the countries of its
    /// side that match that side's search text, sorted by name.
    /// </summary>
    public class DeveloperSettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Compares by the current culture, so the order of names, and of the code string built
        /// from them, can change with the culture.
        /// </summary>
        private static readonly Comparison<CountryItem> ByName =
            (a, b) => string.Compare(a.Name, b.Name, StringComparison.CurrentCulture);

        /// <summary>
        /// The full lists behind the bound collections, which may hold only the search matches.
        /// </summary>
        private readonly List<CountryItem> _allAvailable;
        private readonly List<CountryItem> _allSelected = new List<CountryItem>();
        private string _uuid = string.Empty;
        private string _availableSearchText = string.Empty;
        private string _selectedSearchText = string.Empty;

        /// <summary>
        /// Many cultures share one region, as English and Spanish both give US, so regions are
        /// grouped by code and the first English name is kept; each code then appears once.
        /// </summary>
        public DeveloperSettingsViewModel()
        {
            // Specific cultures name every region .NET knows; codes such as "029" are not
            // countries.
            _allAvailable = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(culture => new RegionInfo(culture.Name))
                .Where(region => region.TwoLetterISORegionName.Length == 2 &&
                                 region.TwoLetterISORegionName.All(char.IsLetter))
                .GroupBy(region => region.TwoLetterISORegionName)
                .Select(group => new CountryItem { Code = group.Key, Name = group.First().EnglishName })
                .ToList();
            // Sorted before the first fill, because the bound collection takes the list's order as
            // it is.
            _allAvailable.Sort(ByName);
            AvailableCountries.AddRange(_allAvailable);
            CheckRegistryStatus();
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public BulkObservableCollection<CountryItem> AvailableCountries { get; } = new BulkObservableCollection<CountryItem>();

        public BulkObservableCollection<CountryItem> SelectedCountries { get; } = new BulkObservableCollection<CountryItem>();

        public string Uuid
        {
            get => _uuid;
            set => SetField(ref _uuid, value);
        }

        public string AvailableSearchText
        {
            get => _availableSearchText;
            set
            {
                if (SetField(ref _availableSearchText, value))
                {
                    ShowFiltered(AvailableCountries, _allAvailable, value);
                }
            }
        }

        public string SelectedSearchText
        {
            get => _selectedSearchText;
            set
            {
                if (SetField(ref _selectedSearchText, value))
                {
                    ShowFiltered(SelectedCountries, _allSelected, value);
                }
            }
        }

        /// <summary>
        /// The two-letter codes of every selected country, in list order, joined by commas.
        /// </summary>
        public string SelectedCountriesString => string.Join(",", _allSelected.Select(country => country.Code));

        public void GenerateNewGuid()
        {
            Uuid = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Shows the identifier registered now, or nothing when none is.
        /// </summary>
        public void CheckRegistryStatus()
        {
            // Null from the service, for no value or a system without the Windows registry,
            // becomes an empty string, so the bound text is never null.
            Uuid = new DeveloperGuidRegistrationService().GetRegisteredGuid() ?? string.Empty;
        }

        public void MoveToSelected(IEnumerable<CountryItem> items)
        {
            Move(items, _allAvailable, _allSelected);
        }

        public void MoveToAvailable(IEnumerable<CountryItem> items)
        {
            Move(items, _allSelected, _allAvailable);
        }

        public void MoveAllToSelected()
        {
            // Passes the shown collection, so only countries that match the current available
            // search move and hidden ones stay behind.
            Move(AvailableCountries, _allAvailable, _allSelected);
        }

        public void MoveAllToAvailable()
        {
            Move(SelectedCountries, _allSelected, _allAvailable);
        }

        private void Move(IEnumerable<CountryItem> items, List<CountryItem> from, List<CountryItem> to)
        {
            // Copied first, since the items may be one of the lists that change below.
            var moving = items.Where(from.Contains).ToList();
            // Items that are not in the source list, such as ones already moved, are dropped; when
            // none are left, nothing changes and nothing is raised.
            if (moving.Count == 0)
            {
                return;
            }

            // Removal matches by reference, since CountryItem does not override Equals.
            from.RemoveAll(moving.Contains);
            to.AddRange(moving);
            // Re-sorting keeps the list, and so the code string, in name order whatever order the
            // items came in.
            to.Sort(ByName);

            // Both are rebuilt because both full lists changed, each with its own search text.
            ShowFiltered(AvailableCountries, _allAvailable, AvailableSearchText);
            ShowFiltered(SelectedCountries, _allSelected, SelectedSearchText);
            OnPropertyChanged(nameof(SelectedCountriesString));
        }

        private static void ShowFiltered(BulkObservableCollection<CountryItem> shown, List<CountryItem> all, string searchText)
        {
            // Removes a copy of the shown items so the collection is not read while it changes;
            // with the add below, a rebuild raises at most two notifications.
            shown.RemoveRange(shown.ToList());
            // An empty or null search shows all; otherwise a country shows when its name or code
            // contains the text, ignoring case, so "de" shows Germany by its code DE and Sweden by
            // its name.
            shown.AddRange(all.Where(country => string.IsNullOrEmpty(searchText) ||
                                                country.Name.Contains(searchText, StringComparison.OrdinalIgnoreCase) ||
                                                country.Code.Contains(searchText, StringComparison.OrdinalIgnoreCase)));
        }

        private bool SetField(ref string field, string value, [CallerMemberName] string? propertyName = null)
        {
            // Equal strings raise nothing and return false, which callers use to skip refiltering.
            if (field == value)
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        private void OnPropertyChanged(string? propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
