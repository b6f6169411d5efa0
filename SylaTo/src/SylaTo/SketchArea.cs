using System;
using System.Collections.Generic;
using System.Linq;

namespace SylaTo
{
	/// <summary>
	/// An area of a page with its figures. The base area is the area of the polygon that the
	/// boundary polyline draws and the perimeter its length; the net area is the base area less
	/// the base areas of the areas subtracted from it, times the multiplier, whose sign is the
	/// area's sign. The wall area is the perimeter times the wall height.
	/// </summary>
	public sealed class SketchArea
	{
		private readonly SketchPage page;

		private readonly Area area;

		private readonly int index;

		public SketchArea(SketchPage page, Area area, int index)
		{
			this.page = page;
			this.area = area;
			this.index = index;
		}

		public int GetIndex() { return index; }

		public Area ToArea() { return area; }

		public string Code { get { return area.Code; } }

		public string Name { get { return area.Name; } }

		public string Description { get { return area.Description; } }

		public double Multiplier { get { return area.Multiplier; } }

		public int Sign { get { return Math.Sign(area.Multiplier); } }

		public bool IsUserDefined() { return area.UserDefined; }

		public IEnumerable<AreaTag> GetTags() { return area.Tags; }

		private List<AxfVertex> Boundary
		{
			get { return ((AxfPolyline)page.Source.Entities[area.boundaryPolylineIndex]).Vertices; }
		}

		public double BaseArea
		{
			get
			{
				List<AxfVertex> v = Boundary;
				double sum = 0d;
				for (int i = 0; i < v.Count; i++)
				{
					AxfVertex next = v[(i + 1) % v.Count];
					sum += v[i].X * next.Y - next.X * v[i].Y;
				}
				return Math.Abs(sum) / 2d;
			}
		}

		public double Perimeter
		{
			get
			{
				List<AxfVertex> v = Boundary;
				double sum = 0d;
				for (int i = 0; i < v.Count && v.Count > 1; i++)
				{
					AxfVertex next = v[(i + 1) % v.Count];
					sum += Math.Sqrt((next.X - v[i].X) * (next.X - v[i].X) + (next.Y - v[i].Y) * (next.Y - v[i].Y));
				}
				return sum;
			}
		}

		public SketchArea SubtractedFrom
		{
			get { return area.SubtractedFromId == 0 ? null : page.Areas.FirstOrDefault(a => a.area.Id == area.SubtractedFromId); }
		}

		public IEnumerable<SketchArea> SubtractedAreas
		{
			get { return page.Areas.Where(a => a.area.SubtractedFromId != 0 && a.area.SubtractedFromId == area.Id); }
		}

		public bool HasSubtractedAreas
		{
			get { return SubtractedAreas.Any(); }
		}

		public double NetArea
		{
			get { return area.Multiplier * (BaseArea - SubtractedAreas.Sum(a => a.BaseArea)); }
		}

		public double WallArea
		{
			get { return Perimeter * area.WallHeight; }
		}

		public double AverageWallHeight
		{
			get { return area.WallHeight; }
		}
	}
}
