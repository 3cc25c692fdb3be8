/*
 * Tests the country picker against the runtime's own culture data, so they check relations and
 * well-known codes rather than exact counts. Each test builds a fresh view model and picks
 * countries through the helper before any search narrows the available side.
 */
using System;
using System.Linq;
using Google.Play.Games.PcDeveloper.Tool.ViewModels;
using Xunit;

namespace Google.Play.Games.PcDeveloper.Tool.Tests
{
    public class DeveloperSettingsViewModelTests
    {
        /// <summary>
        /// Single throws unless exactly one shown available country has the code, so call it before
        /// that country is moved or hidden by a search.
        /// </summary>
        private static CountryItem Country(DeveloperSettingsViewModel viewModel, string code)
        {
            return viewModel.AvailableCountries.Single(country => country.Code == code);
        }

        [Fact]
        public void NewViewModelHasEveryCountryAvailableAndNoneSelected()
        {
            var viewModel = new DeveloperSettingsViewModel();

            var codes = viewModel.AvailableCountries.Select(country => country.Code).ToList();
            // A loose floor, since the number of regions depends on the runtime's culture data.
            Assert.True(codes.Count > 100);
            // No code twice, which the grouping by region code in the constructor brings about.
            Assert.Equal(codes.Count, codes.Distinct().Count());
            Assert.All(codes, code => Assert.Matches("^[A-Z]{2}$", code));
            // OrderBy on strings uses the current culture, the same as the view model's sort.
            Assert.Equal(viewModel.AvailableCountries.Select(country => country.Name).OrderBy(name => name),
                viewModel.AvailableCountries.Select(country => country.Name));
            Assert.Empty(viewModel.SelectedCountries);
            Assert.Equal(string.Empty, viewModel.SelectedCountriesString);
            Assert.Equal(string.Empty, viewModel.Uuid);
        }

        [Fact]
        public void GenerateNewGuidSetsAndAnnouncesUuid()
        {
            var viewModel = new DeveloperSettingsViewModel();
            string? changed = null;
            // Keeps only the last announced name, which must be Uuid.
            viewModel.PropertyChanged += (_, e) => changed = e.PropertyName;

            viewModel.GenerateNewGuid();

            Assert.True(Guid.TryParse(viewModel.Uuid, out _));
            Assert.Equal(nameof(DeveloperSettingsViewModel.Uuid), changed);
        }

        [Fact]
        public void MoveToSelectedListsCodesInNameOrder()
        {
            var viewModel = new DeveloperSettingsViewModel();
            var count = viewModel.AvailableCountries.Count;

            // US is passed before FR, but the selection is sorted by name, France before United
            // States, so the string reads FR,US.
            viewModel.MoveToSelected(new[] { Country(viewModel, "US"), Country(viewModel, "FR") });

            Assert.Equal("FR,US", viewModel.SelectedCountriesString);
            Assert.Equal(new[] { "FR", "US" }, viewModel.SelectedCountries.Select(country => country.Code));
            Assert.Equal(count - 2, viewModel.AvailableCountries.Count);
            Assert.DoesNotContain(viewModel.AvailableCountries, country => country.Code == "FR");
        }

        [Fact]
        public void SearchNarrowsOnlyItsOwnListAndMoveAllTakesWhatItShows()
        {
            var viewModel = new DeveloperSettingsViewModel();
            // JP moves first so the selected side holds one country that searches on the available
            // side must leave alone.
            viewModel.MoveToSelected(new[] { Country(viewModel, "JP") });
            var count = viewModel.AvailableCountries.Count;

            viewModel.AvailableSearchText = "GERM";
            Assert.Contains(viewModel.AvailableCountries, country => country.Code == "DE");
            Assert.All(viewModel.AvailableCountries, country =>
                Assert.True(country.Name.Contains("germ", StringComparison.OrdinalIgnoreCase) ||
                            country.Code.Contains("germ", StringComparison.OrdinalIgnoreCase)));
            Assert.Single(viewModel.SelectedCountries);

            viewModel.AvailableSearchText = "de";
            Assert.Contains(viewModel.AvailableCountries, country => country.Code == "DE");
            var shown = viewModel.AvailableCountries.Count;

            // Moves only what the "de" search shows, so the available side is left empty under
            // that search and the selection grows by the shown count.
            viewModel.MoveAllToSelected();
            Assert.Empty(viewModel.AvailableCountries);
            Assert.Equal(shown + 1, viewModel.SelectedCountries.Count);

            viewModel.AvailableSearchText = string.Empty;
            // Clearing the search brings back only the countries that did not match.
            Assert.Equal(count - shown, viewModel.AvailableCountries.Count);

            // The selected search narrows only its own side, down to JP among the moved countries.
            viewModel.SelectedSearchText = "JAPAN";
            Assert.Equal(new[] { "JP" }, viewModel.SelectedCountries.Select(country => country.Code));
            viewModel.SelectedSearchText = string.Empty;
            Assert.Equal(shown + 1, viewModel.SelectedCountries.Count);
        }

        [Fact]
        public void MoveAllToAvailableEmptiesTheSelection()
        {
            var viewModel = new DeveloperSettingsViewModel();
            var count = viewModel.AvailableCountries.Count;
            viewModel.MoveToSelected(new[] { Country(viewModel, "US"), Country(viewModel, "FR") });

            viewModel.MoveAllToAvailable();

            Assert.Empty(viewModel.SelectedCountries);
            Assert.Equal(string.Empty, viewModel.SelectedCountriesString);
            Assert.Equal(count, viewModel.AvailableCountries.Count);
        }
    }
}
