using System.Drawing;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// A raster image shown in place of the scene, at 96 pixels a drawing unit.
    /// </summary>
    public sealed class ImageSource
    {
        public readonly Image Image;

        public ImageSource(Image image)
        {
            Image = image;
        }

        public int GetWidth() { return Image.Width; }

        public int GetHeight() { return Image.Height; }
    }
}
