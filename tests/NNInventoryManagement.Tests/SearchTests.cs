/*
 * Checks the static filter CompareProduct, which ignores spaces and letter case in both the item
 * text and the typed text.
 */
using NNInventoryManagement.Views.Controls;
using Xunit;

namespace NNInventoryManagement.Tests
{
    public class SearchTests
    {
        [Fact]
        public void FilterIgnoresSpacesAndCaseOfBothTexts()
        {
            Assert.True(SearchSelectionCtrlModel.CompareProduct(false, "AB12X", "ab 1"));
            Assert.True(SearchSelectionCtrlModel.CompareProduct(false, "AB 12", "ab1"));
            // "b1" occurs inside AB12X but does not match, so the typed text must match the start.
            Assert.False(SearchSelectionCtrlModel.CompareProduct(false, "AB12X", "b1"));
            // With the flag true, a null filter matches.
            Assert.True(SearchSelectionCtrlModel.CompareProduct(true, "AB12X", null));
        }
    }
}
