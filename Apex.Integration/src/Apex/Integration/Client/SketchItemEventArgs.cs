using System;

namespace Apex.Integration.Client
{
  /// <summary>
  /// Names the page, and the item on it, that a sketch event concerns; -1 means none.
  /// </summary>
  [Serializable]
  public class SketchItemEventArgs : EventArgs
  {
    public SketchItemEventArgs( int pageIndex, int itemIndex = -1 )
    {
      PageIndex = pageIndex;
      ItemIndex = itemIndex;
    }

    public int PageIndex { get; private set; }

    public int ItemIndex { get; private set; }
  }
}
