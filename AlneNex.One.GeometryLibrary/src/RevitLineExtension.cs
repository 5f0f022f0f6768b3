/*
 * Puts unordered line segments into one open, connected chain. Endpoints are first counted with a
 * 0.0001 tolerance to find the chain's two free ends; the walk then starts from a free end that is
 * exactly some segment's start or end and repeatedly takes a remaining segment touching the
 * current point within 0.0001, at its start or, reversed, at its end. Segments come back in walk
 * order and direction (one taken at its end comes back as a reversed copy), and ToVertices lists
 * each one's start point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlneNex.One.GeometryLibrary.Point;

namespace AlneNex.One.GeometryLibrary
{
    public static class RevitLineExtension
    {
        //order lines
        public static IEnumerable<Line> GetOrderedOpenConnectedLines(this IEnumerable<Line> lines)
        {
            // Working copy that shrinks as the walk uses lines; the input sequence stays
            // untouched.
            List<Line> remainingLines = new List<Line>(lines);

            IEnumerable<Point3D> end = lines.Select(l => l.EndPoint);
            IEnumerable<Point3D> start = lines.Select(l => l.StartPoint);

            var pointComparer = new BasePointComparer(0.0001);

            // Points occurring once among all endpoints are the free ends; the query is lazy and
            // reruns on every Count, Any and Select below.
            var freeEnds = start
                .Concat(end)
                .GroupBy(v => v, pointComparer)
                .Where(gr => gr.Count() == 1);

            // Only exactly two free ends pass these checks: more means branches or separate
            // pieces, none means every endpoint is shared as in a loop.
            if (freeEnds.Count() > 2)
                throw new UnconnectedShapeException("Lines have multiple start and end");

            if (!freeEnds.Any())
                throw new ClosedShapeException("Lines are forming closed shape");

            if (freeEnds.Count() == 1)
                throw new UnconnectedShapeException("Lines have one start and no end");

            // Contains uses exact equality, so if neither free end is exactly some segment's start
            // or end point the result is null.
            BasePoint startPoint = freeEnds.Select(gr => gr.First()).FirstOrDefault(p => start.Contains(p) || end.Contains(p));
            if (startPoint == null)
                throw new NullStartPointException("Lines have no start point");

            // Example: A (0,0)->(1,0) and B (2,0)->(1,0) give free ends (0,0) and (2,0); (0,0)
            // starts A, so the walk begins at A with currentPoint (1,0). A free end that only ends
            // a segment starts the walk on that segment reversed.
            var currentLine = lines.FirstOrDefault(l => l.StartPoint.Equals(startPoint));
            Point3D currentPoint;
            if (currentLine == null)
            {
                currentLine = lines.FirstOrDefault(l => l.EndPoint.Equals(startPoint));
                if (currentLine == null)
                    throw new ClosedShapeException("Lines are not connected");
                else
                {
                    currentPoint = currentLine.StartPoint;
                    currentLine = new Line(currentLine.EndPoint, currentPoint);
                }
            }
            else
            {
                currentPoint = currentLine.EndPoint;
            }

            List<Line> output = new List<Line>();

            while (true)
            {
                output.Add(currentLine);

                // Equals ignores direction, so duplicate and reversed copies of the current
                // segment are dropped too and appear once in output.
                int removedItems = remainingLines.RemoveAll(line => line.Equals(currentLine));
                if (remainingLines.Count == 0)
                    break;

                // Continuing the example, nothing starts at (1,0) but B ends there, so B is taken
                // reversed as (1,0)->(2,0) and currentPoint becomes (2,0).
                currentLine = remainingLines.FirstOrDefault(l => pointComparer.Equals(l.StartPoint, currentPoint));
                if (currentLine == null)
                {
                    currentLine = remainingLines.FirstOrDefault(l => pointComparer.Equals(l.EndPoint, currentPoint));

                    if (currentLine == null)
                        throw new ClosedShapeException("Lines are not connected");
                    else
                    {
                        currentPoint = currentLine.StartPoint;
                        currentLine = new Line(currentLine.EndPoint, currentPoint);
                    }
                }
                else
                {
                    currentPoint = currentLine.EndPoint;
                }
            }
            return output;
        }

        /// <summary>
        /// Given orderedLines extract their vertices in correct order
        /// </summary>
        /// <param name="lines"></param>
        /// <returns></returns>
        public static IEnumerable<Point3D> ToVertices(this IEnumerable<Line> lines) => lines.Select(l => l.StartPoint);
    }

}
