using System;

namespace Apex.Integration.Client
{
  /// <summary>
  /// One shape of an area's breakdown, as the area stores it; read-only, and sent by value.
  /// </summary>
  [Serializable]
  public sealed class BreakdownShape : IBreakdownShape
  {
    public BreakdownShape( string name, double area, double length, double height, double centralAngle )
    {
      Name = name;
      Area = area;
      Length = length;
      Height = height;
      CentralAngle = centralAngle;
    }

    public string Name { get; private set; }
    public double Area { get; private set; }
    public double Length { get; private set; }
    public double Height { get; private set; }
    public double CentralAngle { get; private set; }
  }
}
