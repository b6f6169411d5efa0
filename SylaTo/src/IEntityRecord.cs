/// <summary>
/// The geometry record that a CAD entity of the scene edits.
/// </summary>
public interface IEntityRecord
{
}
