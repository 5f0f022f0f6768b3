using AlneNex.One.GeometryLibrary;
using AlneNex.One.GeometryLibrary.Point;
using AlneNex.One.GeometryLibrary.Polygon;
using GeometryHelpers;
using Xunit;

namespace AlneNex.One.Tests.Libraries;

public class GeometryTests
{
    private static Line L(double x1, double y1, double x2, double y2) => new(new Point3D(x1, y1, 0), new Point3D(x2, y2, 0));
    private static (double, double, double, double) Ends(Line l) => (l.StartPoint.X, l.StartPoint.Y, l.EndPoint.X, l.EndPoint.Y);

    [Fact]
    public void Unordered_segments_come_back_as_one_chain_from_a_free_start()
    {
        var a = L(0, 0, 1, 0);
        var b = L(2, 0, 1, 0);
        var c = L(2, 0, 2, 1);

        var ordered = new[] { c, b, a }.GetOrderedOpenConnectedLines().ToList();

        Assert.Equal(new[] { (0d, 0d, 1d, 0d), (1d, 0d, 2d, 0d), (2d, 0d, 2d, 1d) }, ordered.Select(Ends));
        var polygon = new Polygon2D { BoundingLines = ordered };
        Assert.Equal(new[] { (0d, 0d), (1d, 0d), (2d, 0d) }, polygon.GetVertices().Select(p => (p.X, p.Y)));
    }

    [Fact]
    public void A_closed_loop_is_refused()
    {
        var triangle = new[] { L(0, 0, 1, 0), L(1, 0, 0, 1), L(0, 1, 0, 0) };

        var e = Assert.Throws<ClosedShapeException>(() => triangle.GetOrderedOpenConnectedLines());
        Assert.Equal("Lines are forming closed shape", e.ErrorMessage);
    }

    [Fact]
    public void Separate_pieces_and_a_single_free_end_are_unconnected()
    {
        var twoPieces = new[] { L(0, 0, 1, 0), L(5, 5, 6, 5) };
        var loopWithTail = new[] { L(0, 0, 1, 0), L(1, 0, 1, 1), L(1, 1, 0, 0), L(0, 0, 2, 2) };

        Assert.Equal("Lines have multiple start and end", Assert.Throws<UnconnectedShapeException>(() => twoPieces.GetOrderedOpenConnectedLines()).ErrorMessage);
        Assert.Equal("Lines have one start and no end", Assert.Throws<UnconnectedShapeException>(() => loopWithTail.GetOrderedOpenConnectedLines()).ErrorMessage);
    }

    [Fact]
    public void Free_ends_that_start_no_segment_still_give_the_chain()
    {
        var lines = new[] { L(1, 0, 0, 0), L(1, 0, 2, 0) };

        Assert.Equal(new[] { (0d, 0d, 1d, 0d), (1d, 0d, 2d, 0d) }, lines.GetOrderedOpenConnectedLines().Select(Ends));
    }

    [Fact]
    public void Segments_meeting_within_the_tolerance_are_walked_as_one_chain()
    {
        var lines = new[] { L(0, 0, 1, 0), L(1.00001, 0, 2, 0) };

        Assert.Equal(lines, lines.GetOrderedOpenConnectedLines());
    }

    [Fact]
    public void Line_measures_and_tests_points_along_itself()
    {
        var line = L(0, 0, 4, 0);

        Assert.Equal(4, line.Length());
        Assert.Equal((4d, 0d, 0d), (line.Vector.X, line.Vector.Y, line.Vector.Z));
        Assert.True(line.IsPointOnLine(new Point3D(2, 0, 0)));
        Assert.True(line.IsPointOnLine(new Point3D(4, 0, 0)));
        Assert.False(line.IsPointOnLine(new Point3D(5, 0, 0)));
        Assert.False(line.IsPointOnLine(new Point3D(-2, 0, 0)));
        var moved = line.MoveLine(2, new Point3D(0, 1, 0));
        Assert.Equal((0d, 2d, 4d, 2d), (moved.StartPoint.X, moved.StartPoint.Y, moved.EndPoint.X, moved.EndPoint.Y));
        Assert.True(line.Equals(L(4, 0, 0, 0)));
    }

    [Fact]
    public void Arc_matches_by_endpoints_in_either_order_and_has_no_length()
    {
        var arc = new ArcCurve(new Point3D(1, 0, 0), new Point3D(0, 1, 0), new Point3D(0, 0, 0));

        Assert.True(arc.Equals(new ArcCurve(new Point3D(0, 1, 0), new Point3D(1, 0, 0), new Point3D(5, 5, 0))));
        Assert.False(arc.Equals(L(1, 0, 0, 2)));
        Assert.Throws<NotSupportedException>(() => arc.Length());
    }

    [Fact]
    public void Points_are_tested_against_a_polygon_by_ray_crossings()
    {
        var square = new BasePolygon { BoundingLines = new[] { L(0, 0, 2, 0), L(2, 0, 2, 2), L(2, 2, 0, 2), L(0, 2, 0, 0) }.ToList() };

        Assert.True(new Point3D(1, 1, 0).IsInPolygon(square));
        Assert.False(new Point3D(3, 1, 0).IsInPolygon(square));
        Assert.Equal(3, new Point3D(3, 0, 0).DistanceToLine(L(0, 3, 4, 3)));
    }
}
