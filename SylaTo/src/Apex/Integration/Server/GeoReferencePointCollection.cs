/*
 * Exposes a page's georeference to integrator programs as remotable objects: each indexed read
 * wraps the stored point in a new view that divides its sketch coordinates by the units per inch
 * for the sketch's unit, while geo coordinates and the coordinate system pass straight through to
 * the stored georeference, both for reading and for writing.
 */
using System;
using Apex.Integration.Client;
using SylaTo;

namespace Apex.Integration.Server
{
	/// <summary>
	/// The reference points of a page's georeference, changed in place; the sketch's units give
	/// their location in inches.
	/// </summary>
	sealed class GeoReferencePointCollection : MarshalByRefObject, IGeoReferencePointCollection
	{
		/// <summary>
		/// A reference point, located in inches.
		/// </summary>
		private sealed class Point : MarshalByRefObject, IGeoReferencePoint
		{
			private readonly GeoReferencePoint point;

			private readonly double unitsPerInch;

			public Point(GeoReferencePoint point, double unitsPerInch)
			{
				this.point = point;
				this.unitsPerInch = unitsPerInch;
			}

			/// <summary>
			/// Converts to inches by division, so with 24 units per inch a SketchX of 240 reads as
			/// 10.
			/// </summary>
			public double SketchX { get { return point.SketchX / unitsPerInch; } }

			public double SketchY { get { return point.SketchY / unitsPerInch; } }

			public string GeoCoordinates
			{
				get { return point.GeoCoordinates; }
				set { point.GeoCoordinates = value; }
			}
		}

		private readonly Georeference georeference;

		private readonly SketchUnit units;

		public GeoReferencePointCollection(Georeference georeference, SketchUnit units)
		{
			this.georeference = georeference;
			this.units = units;
		}

		public IGeoReferencePoint this[int index]
		{
			// The factor is looked up on each read, and the wrapper holds the stored point, so
			// setting GeoCoordinates on it changes the georeference itself.
			get { return new Point(georeference.Points[index], SketchLength.PerInch(units)); }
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
