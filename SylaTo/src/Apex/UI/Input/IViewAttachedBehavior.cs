namespace Apex.UI.Input
{
    /// <summary>
    /// A behaviour that attaches to a view's input processing.
    /// </summary>
    public interface IViewAttachedBehavior
    {
        void OnAttach(InputProcessing processing);

        void OnDetach(InputProcessing processing);
    }
}
