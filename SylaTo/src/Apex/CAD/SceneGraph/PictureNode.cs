/*
 * Scene node holding an image with its centre position, its size in drawing units, an extra scale
 * and a rotation, all fixed at construction and read through getters. Accept hands it to the
 * visitor's VisitImage.
 */
using System.Collections;
using System.Drawing;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// An image centred on a position, with its size in drawing units, scale and rotation.
    /// </summary>
    [System.Serializable]
    public class PictureNode : RenderContext
    {
        private readonly Image image;
        private readonly Point2D position;
        /// <summary>
        /// Size gives the extent in drawing units, while scale is a separate factor; ImageBlock
        /// fixes the scale at one.
        /// </summary>
        private readonly CoordinateTransform size;
        private readonly CoordinateTransform scale;
        private readonly Angle rotation;

        public PictureNode(Image image, Point2D position, CoordinateTransform size, CoordinateTransform scale, Angle rotation)
        {
            this.image = image;
            this.position = position;
            this.size = size;
            this.scale = scale;
            this.rotation = rotation;
        }

        public Image GetImage() { return image; }

        public Point2D GetPosition() { return position; }

        public CoordinateTransform GetSize() { return size; }

        public CoordinateTransform GetScale() { return scale; }

        public Angle GetRotation() { return rotation; }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitImage(this);
        }

        /// <summary>
        /// An empty enumerator, so a picture has no child items when the scene is walked.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            return new object[0].GetEnumerator();
        }
    }
}
