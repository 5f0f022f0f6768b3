// Replacement for netDxf (outside library, not served): a named block of entities, placed in a drawing by inserts.
using System.Collections.Generic;
using netDxf.Entities;

namespace netDxf.Blocks
{
    public class Block
    {
        public Block(string name) => Name = name;

        public string Name { get; }
        public List<EntityObject> Entities { get; } = new List<EntityObject>();
    }
}
