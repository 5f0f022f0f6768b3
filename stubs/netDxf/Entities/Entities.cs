// Replacement for netDxf (outside library, not served): the drawing entities PointKit writes: points, triangular or quadrilateral 3D faces and block inserts.
using netDxf.Blocks;
using netDxf.Tables;

namespace netDxf.Entities
{
    public abstract class EntityObject
    {
        public Layer Layer { get; set; } = Layer.Default;

        /// <summary>The entity's colour; by default the layer's.</summary>
        public AciColor Color { get; set; } = AciColor.ByLayer;
    }

    public class Point : EntityObject
    {
        public Point(Vector3 position) => Position = position;

        public Vector3 Position { get; set; }
    }

    public class Face3D : EntityObject
    {
        public Face3D(Vector3 firstVertex, Vector3 secondVertex, Vector3 thirdVertex)
            : this(firstVertex, secondVertex, thirdVertex, thirdVertex) { }

        public Face3D(Vector3 firstVertex, Vector3 secondVertex, Vector3 thirdVertex, Vector3 fourthVertex)
        {
            FirstVertex = firstVertex;
            SecondVertex = secondVertex;
            ThirdVertex = thirdVertex;
            FourthVertex = fourthVertex;
        }

        public Vector3 FirstVertex { get; set; }
        public Vector3 SecondVertex { get; set; }
        public Vector3 ThirdVertex { get; set; }

        /// <summary>Equal to the third vertex for a triangle.</summary>
        public Vector3 FourthVertex { get; set; }
    }

    public class Insert : EntityObject
    {
        public Insert(Block block, Vector3 position)
        {
            Block = block;
            Position = position;
        }

        public Block Block { get; internal set; }
        public Vector3 Position { get; set; }
    }
}
