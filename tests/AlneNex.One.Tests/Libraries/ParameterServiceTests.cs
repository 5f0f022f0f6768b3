using AlneNex.One.Revit.Services;
using Autodesk.Revit.DB;
using Xunit;

namespace AlneNex.One.Tests.Libraries;

public class ParameterServiceTests
{
    private readonly Document doc = new();
    private readonly Element wall;

    public ParameterServiceTests()
    {
        doc.SetUnits(new Units(UnitSystem.Metric));
        wall = doc.Add(new Element { Name = "Wall" });
    }

    private Parameter Add(Parameter parameter) => wall.AddParameter(parameter);

    private Parameter Length(double feet) => Add(new Parameter(new InternalDefinition("Width", SpecTypeId.Length), StorageType.Double, feet));

    [Fact]
    public void A_length_is_read_in_the_document_units_and_written_back_from_text()
    {
        var width = Length(1.0);

        Assert.Equal(304.8.ToString(), ParameterService.GetValueAsString(width, null));
        using (var t = new Transaction(doc, "set"))
        {
            t.Start();
            width.Set(ParameterService.ParseValue(width, 609.6.ToString(), null));
            t.Commit();
        }

        Assert.Equal(2.0, width.AsDouble(), 9);
        Assert.Equal(609.6.ToString(), ParameterService.GetValueAsString(width, null));
    }

    [Fact]
    public void Each_storage_type_reads_as_its_own_text()
    {
        var level = doc.Add(new Element { Name = "Level 1" });

        Assert.Equal("", ParameterService.GetValueAsString(null, null));
        Assert.Equal("text", ParameterService.GetValueAsString(Add(new Parameter("Comments", StorageType.String, "text")), null));
        Assert.Equal("7", ParameterService.GetValueAsString(Add(new Parameter("Count", StorageType.Integer, 7)), null));
        Assert.Equal("Level 1", ParameterService.GetValueAsString(Add(new Parameter("Level", StorageType.ElementId, level.Id)), null));
        Assert.Equal(2.5.ToString(), ParameterService.GetValueAsString(Add(new Parameter("Factor", StorageType.Double, 2.5)), null));
        Assert.Equal("0", ParameterService.GetValueAsString(Length(0), null));
    }

    [Fact]
    public void Only_lengths_parse_and_failures_give_zero_unless_asked_to_throw()
    {
        var width = Length(1.0);
        var factor = Add(new Parameter("Factor", StorageType.Double, 2.5));
        var detached = new Parameter(new InternalDefinition("Loose", SpecTypeId.Length), StorageType.Double, 1.0);

        Assert.True(ParameterService.IsValidValue(width, "12", null));
        Assert.False(ParameterService.IsValidValue(width, "abc", null));
        Assert.False(ParameterService.IsValidValue(factor, "12", null));
        Assert.Equal(0, ParameterService.ParseValue(width, "abc", null));
        Assert.Equal(0, ParameterService.ParseValue(factor, "12", null));
        Assert.Equal(0, ParameterService.ParseValue(detached, "12", null));
        Assert.Throws<NullReferenceException>(() => ParameterService.ParseValue(detached, "12", null, throwOnError: true));
    }
}
