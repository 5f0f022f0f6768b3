using System.Collections.Generic;
using System.Linq;
using AlneNex.One.OneFilter;
using AlneNex.One.OneFilter.Enums;
using Xunit;

namespace AlneNex.One.Tests.OneFilter;

// The Filter tab's value box: the values of the chosen parameter are offered as the user types.
public class ParamValueProviderTests
{
    private static List<string> Suggest(ParamValueProvider provider, string typed) =>
        provider.GetSuggestions(typed).Cast<ParamFilterValue>().Select(v => v.ParamValue).ToList();

    [Fact]
    public void TextValues_MatchTypedTextInAnyCase_InTextOrder()
    {
        var provider = new ParamValueProvider();
        provider.SetValues(new List<string> { "Wall", "Door", "Drywall" }, FilterTypes.StringFilter);

        Assert.Equal(new[] { "Drywall", "Wall" }, Suggest(provider, "WA"));
        Assert.Equal(new[] { "Door", "Drywall", "Wall" }, Suggest(provider, ""));
    }

    [Fact]
    public void NumberValues_AreOfferedByValue_NotByText()
    {
        var provider = new ParamValueProvider();
        provider.SetValues(new List<string> { "10", "2", "1" }, FilterTypes.NumberFilter);

        Assert.Equal(new[] { "1", "2", "10" }, Suggest(provider, null));
    }
}
