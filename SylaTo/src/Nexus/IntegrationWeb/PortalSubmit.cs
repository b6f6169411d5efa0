/*
 * Builds data-contract records that describe a sketch: area geometry per page, a flat list of
 * every area's measurements and links, summary info, and event records. DefinedAreaData.FromSketch
 * walks the pages in order. EnumerateAreasOnPage yields each area index on a page, and Create
 * reads that one area into a record, so the output lists areas page by page. EventInfo copies an
 * already built payload from a SketchEventMessage. Most optional members are left out of the
 * serialized form when they are null or zero.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Drawing.Imaging;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using Nexus.Portal;
using SylaTo;
using Newtonsoft.Json;


namespace Nexus.IntegrationWeb
{
	/// <summary>
	/// Both members are dropped from the serialized form when null. FromPage converts each page
	/// area through ToArea, keeping the page's own order, and calls GetGeoreference with true.
	/// </summary>
	[DataContract]
	public class SketchPageData
	{
		[DataMember(EmitDefaultValue = false)]
		public List<Area> Areas;

		[DataMember(EmitDefaultValue = false)]
		public Georeference Georef;

		public static SketchPageData FromPage(SketchPage page)
		{
			return new SketchPageData()
			{
				Areas = page.Areas.Select((SketchArea area) => area.ToArea()).ToList<Area>(),
				Georef = page.GetGeoreference(true)
			};
		}
	}

	[DataContract]
	public sealed class DefinedAreaData
	{
		/// <summary>
		/// Page indexes start at 0, so PageIndex is written under both serializers even at its
		/// default value; otherwise areas on the first page would carry no page index.
		/// </summary>
		int pageIndex;

		/// <summary>Index of the page containing the area</summary>
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Include)]
		[DataMember(EmitDefaultValue = true)]
		public int PageIndex
		{
			get { return this.pageIndex; }
			set { this.pageIndex = value; }
		}

		String code;

		[DataMember]
		public String Code
		{
			get { return this.code; }
			set { this.code = value; }
		}

		String name;

		[DataMember]
		public String Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		String description;

		[DataMember]
		public String Description
		{
			get { return this.description; }
			set { this.description = value; }
		}

		/// <summary>
		/// Create sets this to one more than the area's GetIndex, so ids start at 1 and 0 is free
		/// to mean "no area" in SubtractedFromAreaId.
		/// </summary>
		int uniqueId;

		[DataMember]
		public int UniqueId
		{
			get { return this.uniqueId; }
			set { this.uniqueId = value; }
		}

		double multiplier;

		[DataMember]
		public double Multiplier
		{
			get { return this.multiplier; }
			set { this.multiplier = value; }
		}

		/// <summary>
		/// Sign has no DataMember attribute, so a data-contract serializer leaves it out even
		/// though Create fills it.
		/// </summary>
		int sign;

		public int Sign
		{
			get { return this.sign; }
			set { this.sign = value; }
		}

		double netArea;

		[DataMember]
		public double NetArea
		{
			get { return this.netArea; }
			set { this.netArea = value; }
		}

		double baseArea;

		[DataMember]
		public double BaseArea
		{
			get { return this.baseArea; }
			set { this.baseArea = value; }
		}

		double perimeter;

		[DataMember]
		public double Perimeter
		{
			get { return this.perimeter; }
			set { this.perimeter = value; }
		}

		/// <summary>
		/// WallArea and AverageWallHeight are omitted when exactly 0.
		/// </summary>
		double wallArea;

		[DataMember(EmitDefaultValue = false)]
		public double WallArea
		{
			get { return this.wallArea; }
			set { this.wallArea = value; }
		}

		double averageWallHeight;

		[DataMember(EmitDefaultValue = false)]
		public double AverageWallHeight
		{
			get { return this.averageWallHeight; }
			set { this.averageWallHeight = value; }
		}

		/// <summary>
		/// Stored as nullable with 0 meaning none: setting 0 stores null, reading null returns 0,
		/// and EmitDefaultValue false then omits it. An area subtracted from the area whose
		/// GetIndex is 2 gets 3; an area subtracted from nothing gets 0 and no member.
		/// </summary>
		int? subtractedFromAreaId;

		[DataMember(EmitDefaultValue = false)]
		public int SubtractedFromAreaId
		{
			get { return this.subtractedFromAreaId ?? 0; }
			set { this.subtractedFromAreaId = (value == 0 ? null : (int?)value); }
		}

		/// <summary>
		/// Ids of the areas subtracted from this one, in the same 1-based scheme; left null, and so
		/// omitted, unless the area has subtracted areas.
		/// </summary>
		int[] subtractedAreaIds;

		[DataMember(EmitDefaultValue = false)]
		public int[] SubtractedAreaIds
		{
			get { return this.subtractedAreaIds; }
			set { this.subtractedAreaIds = value; }
		}

		/// <summary>
		/// One inner array of two strings per tag, name then value text; set only for user-defined
		/// areas.
		/// </summary>
		String[][] tags;

		[DataMember(EmitDefaultValue = false)]
		public String[][] Tags
		{
			get { return this.tags; }
			set { this.tags = value; }
		}

		/// <summary>
		/// Concatenates the records of all pages in page order, so a sketch with no pages gives an
		/// empty array.
		/// </summary>
		public static DefinedAreaData[] FromSketch(SketchDocument sketch)
		{
			if (sketch == null)
				throw new ArgumentNullException(nameof(sketch));

			var areas = new List<DefinedAreaData>();

			for (int i = 0; i < sketch.GetPages().Count; i++)
				areas.AddRange(DefinedAreaData.EnumerateAreasOnPage(sketch, i));

			return areas.ToArray();
		}

		/// <summary>
		/// Because this is an iterator, the null and range checks run only when enumeration starts,
		/// not at the call. Each record is built lazily by Create, which checks the indexes again.
		/// </summary>
		public static IEnumerable<DefinedAreaData> EnumerateAreasOnPage(SketchDocument sketch, int pageIndex)
		{
			if (sketch == null)
				throw new ArgumentNullException(nameof(sketch));

			if (pageIndex < 0 || pageIndex >= sketch.GetPages().Count)
				throw new ArgumentOutOfRangeException(nameof(pageIndex), pageIndex, "Invalid page index");

			var page = sketch.GetPages().GetAt(pageIndex);
			for (int i = 0; i < page.Areas.Count; i++)
				yield return DefinedAreaData.Create(sketch, pageIndex, i);
		}

		public static DefinedAreaData Create(SketchDocument sketch, int pageIndex, int areaIndex)
		{
			if (sketch == null)
				throw new ArgumentNullException(nameof(sketch));

			if (pageIndex < 0 || pageIndex >= sketch.GetPages().Count)
				throw new ArgumentOutOfRangeException(nameof(pageIndex), pageIndex, "Invalid page index");

			var page = sketch.GetPages().GetAt(pageIndex);

			if (areaIndex < 0 || areaIndex >= page.Areas.Count)
				throw new ArgumentOutOfRangeException(nameof(areaIndex), areaIndex, "Invalid area index");

			var area = page.Areas.GetAt(areaIndex);

			// Base area, net area, perimeter and wall area are rounded to four decimals with ties
			// going away from zero rather than to the even digit; AverageWallHeight passes through
			// unrounded.
			var data = new DefinedAreaData()
			{
				PageIndex = pageIndex,
				UniqueId = area.GetIndex() + 1,
				Code = area.Code,
				Name = area.Name,
				Description = area.Description,
				Multiplier = area.Multiplier,
				Sign = area.Sign,
				BaseArea = Math.Round(area.BaseArea, 4, MidpointRounding.AwayFromZero),
				NetArea = Math.Round(area.NetArea, 4, MidpointRounding.AwayFromZero),
				Perimeter = Math.Round(area.Perimeter, 4, MidpointRounding.AwayFromZero),
				WallArea = Math.Round(area.WallArea, 4, MidpointRounding.AwayFromZero),
				AverageWallHeight = area.AverageWallHeight,
				SubtractedFromAreaId = (area.SubtractedFrom != null ? (area.SubtractedFrom.GetIndex() + 1) : 0),
			};

			// Without subtracted areas the array stays null.
			if (area.HasSubtractedAreas)
				data.SubtractedAreaIds = area.SubtractedAreas.Select((SketchArea subtracted, int index) => subtracted.GetIndex() + 1).ToArray<int>();

			// A tag with a null value gets an empty string as its second element, so each inner
			// array holds exactly two strings.
			if (area.IsUserDefined())
				data.Tags = area.GetTags().Select((AreaTag tag, int index) => new String[]
			{
				tag.Name,
				(tag.Value != null ? tag.Value.ToString() : "")
			}).ToArray<String[]>();

			return data;
		}

		/// <summary>
		/// Serializes the whole flat list from FromSketch; a null sketch raises
		/// ArgumentNullException there.
		/// </summary>
		public static string ToJson(SketchDocument sketch)
		{
			return JsonHelper.Serialize(DefinedAreaData.FromSketch(sketch));
		}
	}

	[DataContract]
	sealed class AppInfo
	{
		[DataMember]
		public String Version;
	}

	[DataContract]
	sealed class SketchInfo
	{
		[DataMember]
		public String Units;

		[DataMember]
		public Int32 PageCount; // Number of pages.

		/// <summary>
		/// Counts pages and names the sketch's units through GetUnitsName; sketch must not be null,
		/// since its members are read directly.
		/// </summary>
		public static SketchInfo FromSketch(SketchDocument sketch)
		{
			return new SketchInfo()
			{
				PageCount = sketch.GetPages().Count,
				Units = SylaTo.SketchLength.GetUnitsName(sketch.GetUnits(), false)
			};
		}
	}

	[DataContract]
	sealed class EventInfo
	{
		[DataMember]
		public String Event; // Event name.

		[DataMember(EmitDefaultValue = false)]
		public string SketchFile;

		[DataMember(EmitDefaultValue = false)]
		public SketchInfo SketchInfo;

		[DataMember(EmitDefaultValue = false)]
		public string[][] SubjectInfo;

		[DataMember(EmitDefaultValue = false)]
		public DefinedAreaData[] DefinedAreas;

		[DataMember(EmitDefaultValue = false)]
		public SketchPageData Page;

		[DataMember(EmitDefaultValue = false)]
		public int? PageIndex;

		[DataMember(EmitDefaultValue = false)]
		public int? ItemIndex;

		[DataMember(EmitDefaultValue = false)]
		public int? ItemUniqueId;

		/// <summary>
		/// Substring(2) drops the first two characters of the event name, so a name shorter than
		/// two characters throws. Payload fields are copied only when Data is present; otherwise
		/// only Event is set, and the null members are omitted.
		/// </summary>
		internal EventInfo(SketchEventMessage message)
		{
			this.Event = message.Event.Substring(2);
			SketchEventMessage.SketchPayload data = message.Data;
			if (data != null)
			{
				this.SketchFile = data.SketchFile;
				this.SketchInfo = data.SketchInfo;
				this.SubjectInfo = data.SubjectInfo;
				this.DefinedAreas = data.DefinedAreas;
				this.Page = data.Page;
				this.PageIndex = data.PageIndex;
				this.ItemUniqueId = data.ItemUniqueId;
				this.ItemIndex = data.ItemIndex;
			}
		}
	}
}
