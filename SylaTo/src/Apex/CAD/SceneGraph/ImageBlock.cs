/*
 * A picture node that also carries a clip path. Its scale is fixed at one and its rotation at
 * zero, and Accept dispatches to VisitImageBlock rather than VisitImage.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A picture drawn inside a clip path.
    /// </summary>
    [System.Serializable]
    public sealed class ImageBlock : PictureNode
    {
        private readonly GraphicsPath clip;

        public ImageBlock(Image image, Point2D position, CoordinateTransform size, GraphicsPath clip)
            : base(image, position, size, CoordinateTransform.One, Angle.Zero)
        {
            this.clip = clip;
        }

        public GraphicsPath GetClip() { return clip; }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitImageBlock(this);
        }
    }
}
