using System.Collections;

namespace Apex.CAD.SceneGraph
{
    /// <summary>
    /// Fills the drawing area in the state its own commands set.
    /// </summary>
    [System.Serializable]
    public sealed class FillRegion : RenderContext
    {
        public readonly ModifierList Modifiers = new ModifierList();

        public EntityAttributes GetAttributes()
        {
            return new EntityAttributes(Modifiers);
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitFillRegion(this);
        }

        public override IEnumerator GetEnumerator()
        {
            return new object[0].GetEnumerator();
        }
    }
}
