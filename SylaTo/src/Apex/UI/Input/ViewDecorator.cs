using Apex.CAD.SceneGraph;

namespace Apex.UI.Input
{
    /// <summary>
    /// Maps client pixels to drawing coordinates, changing what the mapping it decorates gives.
    /// The innermost mapping overrides ToDeviceCoords without decorating anything.
    /// </summary>
    public abstract class ViewDecorator
    {
        protected ViewDecorator(ViewDecorator inner)
        {
            InstanceBeingDecorated = inner;
        }

        public ViewDecorator InstanceBeingDecorated { get; set; }

        public virtual Point2D ToDeviceCoords(Point2D point)
        {
            return InstanceBeingDecorated.ToDeviceCoords(point);
        }
    }
}
