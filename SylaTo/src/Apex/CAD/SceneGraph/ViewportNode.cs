namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A window of a given size onto another part of the scene, placed like a block.
    /// </summary>
    [System.Serializable]
    public sealed class ViewportNode : BlockReference
    {
        private readonly EntityContext target;
        private readonly CoordinateTransform size;

        public ViewportNode(EntityContext target, CoordinateTransform size, Vertex2D anchor, CoordinateTransform scale, Angle rotation)
            : base("viewport", anchor, scale, rotation)
        {
            this.target = target;
            this.size = size;
            if (target != null)
            {
                AddChild(target);
            }
        }

        public EntityContext GetTarget() { return target; }

        public CoordinateTransform GetSize() { return size; }

        /// <summary>
        /// Places the viewport's rectangle in the drawing.
        /// </summary>
        public Matrix2D GetMatrix()
        {
            Transform2D transform = new Transform2D();
            transform.Set(GetScale(), GetRotation(), CoordinateTransform.FromPoint(GetAnchor().Position));
            return new Matrix2D(transform, size);
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitViewport(this);
        }
    }
}
