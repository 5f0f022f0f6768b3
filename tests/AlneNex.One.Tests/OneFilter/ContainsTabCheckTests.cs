using AlneNex.One.OneFilter;
using Autodesk.Revit.DB;
using Xunit;

namespace AlneNex.One.Tests.OneFilter;

// The filter window builds its Contains tab only when the document holds no electrical or plumbing element.
public class ContainsTabCheckTests
{
    [Fact]
    public void Electrical_or_plumbing_elements_are_found_and_other_elements_are_not()
    {
        var doc = new Document("Project1");
        doc.Add(new Element { Name = "W1", Category = Category.GetCategory(doc, BuiltInCategory.OST_Walls) });
        Assert.False(doc.ContainsElectricalOrPlumbingElements());

        doc.Add(new Element { Name = "Sink", Category = Category.GetCategory(doc, BuiltInCategory.OST_PlumbingFixtures) });
        Assert.True(doc.ContainsElectricalOrPlumbingElements());
    }
}
