using Apex.Integration.Client;

namespace Apex.Integration.Server
{
	/// <summary>
	/// The reference points of a page's georeference, changed in place.
	/// </summary>
	sealed class GeoReferencePointCollection : IGeoReferencePointCollection
	{
		private sealed class Point : IGeoReferencePoint
		{
			private readonly GeoReferencePoint point;

			public Point(GeoReferencePoint point)
			{
				this.point = point;
			}

			public double SketchX { get { return point.SketchX; } }

			public double SketchY { get { return point.SketchY; } }

			public string GeoCoordinates
			{
				get { return point.GeoCoordinates; }
				set { point.GeoCoordinates = value; }
			}
		}

		private readonly Georeference georeference;

		public GeoReferencePointCollection(Georeference georeference)
		{
			this.georeference = georeference;
		}

		public IGeoReferencePoint this[int index]
		{
			get { return new Point(georeference.Points[index]); }
		}

		public int Count
		{
			get { return georeference.Points.Count; }
		}

		public string CoordinateSystem
		{
			get { return georeference.CoordinateSystem; }
			set { georeference.CoordinateSystem = value; }
		}
	}
}
