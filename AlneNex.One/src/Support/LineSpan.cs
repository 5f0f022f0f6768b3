/*
 * Wraps a Revit Line as a span whose start is always the endpoint with the lower Z, and stores its
 * unit direction plus three Boundary2 values: one at each end, built from a point and the
 * direction, and one running from start to end. Everything is worked out once in the constructor.
 * The properties are plain stored fields, so setting Line or a point later does not recompute the
 * others.
 */
using Autodesk.Revit.DB;

namespace Support
{
    class LineSpan
    {
        private Line line;
        private Boundary2 startBoundary;
        private Boundary2 endBoundary;
        private Boundary2 longBoundary;
        private XYZ direction;
        private XYZ startPoint;
        private XYZ endPoint;
        public LineSpan(Line line)
        {
            Line = line;
            // Direction is taken from the line as given and is not reversed when the endpoints are
            // swapped below, so after a swap it points from EndPoint back to StartPoint.
            Direction = line.Direction.Normalize();
            StartBoundary = new Boundary2((line.GetEndPoint(0)), Direction, true);
            EndBoundary = new Boundary2((line.GetEndPoint(1)), Direction, true);

            StartPoint = line.GetEndPoint(0);
            EndPoint = line.GetEndPoint(1);

            // Only a strictly higher start Z triggers the swap, so equal Z keeps the line's own
            // order. For example, endpoints (0,0,5) and (0,0,1) give StartPoint (0,0,1) and
            // EndPoint (0,0,5).
            if (StartPoint.Z > EndPoint.Z)
            {
                StartBoundary = new Boundary2((line.GetEndPoint(1)), Direction, true);
                EndBoundary = new Boundary2((line.GetEndPoint(0)), Direction, true);

                StartPoint = line.GetEndPoint(1);
                EndPoint = line.GetEndPoint(0);
            }
            // Built after the swap, so it always runs from the lower point to the higher one, with
            // false instead of true as the last argument.
            LongBoundary = new Boundary2(StartPoint, EndPoint, false);
        }

        /// <summary>
        /// The setter only replaces the stored line; direction, points and boundaries keep the
        /// constructor's values.
        /// </summary>
        public Line Line
        {
            get
            {
                return line;
            }

            set
            {
                line = value;
            }
        }
        public Boundary2 StartBoundary
        {
            get
            {
                return startBoundary;
            }

            set
            {
                startBoundary = value;
            }
        }
        public Boundary2 EndBoundary
        {
            get
            {
                return endBoundary;
            }

            set
            {
                endBoundary = value;
            }
        }
        public Boundary2 LongBoundary
        {
            get
            {
                return longBoundary;
            }

            set
            {
                longBoundary = value;
            }
        }
        public XYZ Direction
        {
            get
            {
                return direction;
            }

            set
            {
                direction = value;
            }
        }
        public XYZ StartPoint
        {
            get
            {
                return startPoint;
            }

            set
            {
                startPoint = value;
            }
        }
        public XYZ EndPoint
        {
            get
            {
                return endPoint;
            }

            set
            {
                endPoint = value;
            }
        }
    }
}
