/*
 * A named entity context that stores where and how a block is inserted: anchor, per-axis scale and
 * rotation, all fixed at construction and read through getters.
 */
namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// An inserted block: its children drawn scaled, rotated and moved to the anchor.
    /// </summary>
    [System.Serializable]
    public class BlockReference : EntityContext
    {
        private readonly Vertex2D anchor;
        private readonly CoordinateTransform scale;
        private readonly Angle rotation;

        public BlockReference(string name, Vertex2D anchor, CoordinateTransform scale, Angle rotation)
            : base(name)
        {
            this.anchor = anchor;
            this.scale = scale;
            this.rotation = rotation;
        }

        public Vertex2D GetAnchor() { return anchor; }

        public CoordinateTransform GetScale() { return scale; }

        public Angle GetRotation() { return rotation; }

        public override void Accept(SceneVisitor visitor)
        {
            // Dispatches to VisitBlockReference, where the visitor reads the placement through the
            // getters.
            visitor.VisitBlockReference(this);
        }
    }
}
