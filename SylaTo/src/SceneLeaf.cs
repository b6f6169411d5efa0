/// <summary>
/// Holds one replaceable graphic item as a scene leaf; enumerating it yields just that item, and
/// accepting a visitor calls the visitor's leaf handler.
/// </summary>
[global::System.Serializable]
[global::System.Runtime.InteropServices.ComVisible(true)]
public sealed class SceneLeaf: RenderContext {
private GraphicItem item;
internal SceneLeaf(GraphicItem graphicItem) {
item = graphicItem;
}
public GraphicItem GetItem() {
return item;
}
public void SetItem(GraphicItem value) {
item = value;
}
public override global::System.Collections.IEnumerator GetEnumerator() {
// A one-element array gives exactly one element, even when the item is null.
return new object[] { item }.GetEnumerator();
}
public override void Accept(SceneVisitor visitor) {
visitor.VisitLeaf(this);
}
}
