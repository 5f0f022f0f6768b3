// Replacement for netDxf (outside library, not served): a drawing of layers, blocks and entities, saved to and loaded from ASCII DXF.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using netDxf.Blocks;
using netDxf.Entities;
using netDxf.Header;
using netDxf.Tables;

namespace netDxf
{
    /// <summary>The drawing's entities; adding one also records its layer and, for an insert, its block.</summary>
    public class DrawingEntities
    {
        private readonly DxfDocument document;
        private readonly List<EntityObject> all = new List<EntityObject>();

        internal DrawingEntities(DxfDocument document) => this.document = document;

        public IEnumerable<EntityObject> All => all;
        public IEnumerable<Point> Points => all.OfType<Point>();
        public IEnumerable<Face3D> Faces3D => all.OfType<Face3D>();
        public IEnumerable<Insert> Inserts => all.OfType<Insert>();

        public void Add(EntityObject entity)
        {
            all.Add(entity);
            document.Register(entity);
        }
    }

    public class DxfDocument
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        private static readonly Dictionary<string, DxfVersion> Versions = new Dictionary<string, DxfVersion>
        {
            ["AC1009"] = DxfVersion.AutoCad12, ["AC1015"] = DxfVersion.AutoCad2000, ["AC1018"] = DxfVersion.AutoCad2004,
            ["AC1021"] = DxfVersion.AutoCad2007, ["AC1024"] = DxfVersion.AutoCad2010, ["AC1027"] = DxfVersion.AutoCad2013,
            ["AC1032"] = DxfVersion.AutoCad2018
        };

        public DxfDocument() => Entities = new DrawingEntities(this);

        public HeaderVariables DrawingVariables { get; } = new HeaderVariables();
        public DrawingEntities Entities { get; }
        public List<Layer> Layers { get; } = new List<Layer> { Layer.Default };
        public List<Block> Blocks { get; } = new List<Block>();

        internal void Register(EntityObject entity)
        {
            var layer = Layers.FirstOrDefault(l => l.Name == entity.Layer.Name);
            if (layer == null) Layers.Add(entity.Layer);
            else entity.Layer = layer;
            if (entity is Insert insert && insert.Block != null && !Blocks.Contains(insert.Block))
            {
                Blocks.Add(insert.Block);
                foreach (var inner in insert.Block.Entities)
                    Register(inner);
            }
        }

        /// <summary>
        /// Writes the drawing in the R12 layout (header, layer table, blocks, entities), the simplest
        /// that DXF readers take; so $ACADVER says AC1009 whatever AcadVer asks. True colours are
        /// written as group 420 beside the nearest palette index.
        /// </summary>
        public bool Save(string file)
        {
            // Entities added to a block after its insert still bring their layers into the table.
            foreach (var entity in Entities.All.Concat(Blocks.SelectMany(b => b.Entities)).ToList())
                Register(entity);
            using var writer = new StreamWriter(file);
            void Pair(int code, object value) => writer.Write($"{code}\r\n{Convert.ToString(value, Invariant)}\r\n");
            void Point3(int code, Vector3 v)
            {
                Pair(code, v.X);
                Pair(code + 10, v.Y);
                Pair(code + 20, v.Z);
            }
            void Entity(EntityObject entity)
            {
                Pair(0, entity switch { Point _ => "POINT", Face3D _ => "3DFACE", Insert _ => "INSERT", _ => throw new NotSupportedException(entity.GetType().Name) });
                Pair(8, entity.Layer.Name);
                if (!entity.Color.IsByLayer) Pair(62, entity.Color.Index);
                if (entity.Color.UseTrueColor) Pair(420, entity.Color.ToTrueColor());
                switch (entity)
                {
                    case Point point: Point3(10, point.Position); break;
                    case Face3D face: Point3(10, face.FirstVertex); Point3(11, face.SecondVertex); Point3(12, face.ThirdVertex); Point3(13, face.FourthVertex); break;
                    case Insert insert: Pair(2, insert.Block.Name); Point3(10, insert.Position); break;
                }
            }

            Pair(0, "SECTION"); Pair(2, "HEADER"); Pair(9, "$ACADVER"); Pair(1, "AC1009"); Pair(0, "ENDSEC");
            Pair(0, "SECTION"); Pair(2, "TABLES"); Pair(0, "TABLE"); Pair(2, "LAYER"); Pair(70, Layers.Count);
            foreach (var layer in Layers)
            {
                Pair(0, "LAYER"); Pair(2, layer.Name); Pair(70, 0); Pair(62, layer.Color.Index); Pair(6, "CONTINUOUS");
            }
            Pair(0, "ENDTAB"); Pair(0, "ENDSEC");
            Pair(0, "SECTION"); Pair(2, "BLOCKS");
            foreach (var block in Blocks)
            {
                Pair(0, "BLOCK"); Pair(8, "0"); Pair(2, block.Name); Pair(70, 0); Point3(10, new Vector3()); Pair(3, block.Name);
                foreach (var entity in block.Entities) Entity(entity);
                Pair(0, "ENDBLK"); Pair(8, "0");
            }
            Pair(0, "ENDSEC");
            Pair(0, "SECTION"); Pair(2, "ENTITIES");
            foreach (var entity in Entities.All) Entity(entity);
            Pair(0, "ENDSEC"); Pair(0, "EOF");
            return true;
        }

        /// <summary>Reads an ASCII DXF: its version, layers, blocks and the points, 3D faces and inserts.</summary>
        public static DxfDocument Load(string file)
        {
            var lines = File.ReadAllLines(file);
            var pairs = new List<(int Code, string Value)>();
            for (var i = 0; i + 1 < lines.Length; i += 2)
                pairs.Add((int.Parse(lines[i].Trim(), Invariant), lines[i + 1].Trim()));

            var document = new DxfDocument();
            var blocks = new Dictionary<string, Block>();
            var inserts = new List<(Insert Insert, string BlockName)>();
            string section = null;
            Block currentBlock = null;
            for (var i = 0; i < pairs.Count; i++)
            {
                if (pairs[i].Code == 9 && pairs[i].Value == "$ACADVER" && i + 1 < pairs.Count)
                    document.DrawingVariables.AcadVer = Versions.TryGetValue(pairs[i + 1].Value, out var version) ? version : DxfVersion.Unknown;
                if (pairs[i].Code != 0) continue;

                // The group codes of the object that starts here, up to the next code 0.
                var codes = new List<(int Code, string Value)>();
                for (var j = i + 1; j < pairs.Count && pairs[j].Code != 0; j++) codes.Add(pairs[j]);
                string Text(int code) => codes.FirstOrDefault(c => c.Code == code).Value;
                double Number(int code) => double.Parse(Text(code) ?? "0", Invariant);
                Vector3 Vector(int code) => new Vector3(Number(code), Number(code + 10), Number(code + 20));

                var kind = pairs[i].Value;
                if (kind == "SECTION") section = Text(2);
                else if (section == "TABLES" && kind == "LAYER" && Text(2) != null)
                {
                    var layer = document.Layers.FirstOrDefault(l => l.Name == Text(2));
                    if (layer == null) document.Layers.Add(layer = new Layer(Text(2)));
                    if (Text(62) != null) layer.Color = new AciColor(Math.Abs(short.Parse(Text(62), Invariant)));
                }
                else if (section == "BLOCKS" && kind == "BLOCK") blocks[Text(2)] = currentBlock = new Block(Text(2));
                else if (section == "BLOCKS" && kind == "ENDBLK") currentBlock = null;
                else if (section == "BLOCKS" || section == "ENTITIES")
                {
                    EntityObject entity = kind switch
                    {
                        "POINT" => new Point(Vector(10)),
                        "3DFACE" => new Face3D(Vector(10), Vector(11), Vector(12), Vector(13)),
                        "INSERT" => new Insert(null, Vector(10)),
                        _ => null
                    };
                    if (entity == null) continue;
                    entity.Layer = document.Layers.FirstOrDefault(l => l.Name == Text(8)) ?? new Layer(Text(8) ?? "0");
                    if (Text(420) != null) entity.Color = AciColor.FromTrueColor(int.Parse(Text(420), Invariant));
                    else if (Text(62) != null) entity.Color = new AciColor(short.Parse(Text(62), Invariant));
                    if (entity is Insert insert) inserts.Add((insert, Text(2)));
                    if (currentBlock != null) currentBlock.Entities.Add(entity);
                    else if (section == "ENTITIES") document.Entities.Add(entity);
                }
            }

            // An insert names its block; the blocks section may come after it is read.
            foreach (var (insert, blockName) in inserts)
                insert.Block = blocks.TryGetValue(blockName ?? string.Empty, out var block) ? block : new Block(blockName);
            document.Blocks.AddRange(blocks.Values.Except(document.Blocks));
            return document;
        }
    }
}
