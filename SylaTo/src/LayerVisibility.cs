/*
 * Groups the document's layer names by the section and floor numbers parsed from each name, and
 * keeps one visibility bit per section and per floor. Changing a section or floor flips its bit
 * and sets the hidden flag on every layer grouped under it, all inside one document edit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SylaTo;

[ComVisible(false)]
public class LayerVisibility
{
	private int floorCount;

	private int sectionCount;

	private readonly SketchDocument document;

	/// <summary>
	/// Indexed by floor number from 1, so bit 0 is unused by the setters; every bit starts true.
	/// </summary>
	private BitArray floorVisible;

	/// <summary>
	/// A layer whose name parses to floors 3 and 4 is listed under both keys, so hiding either
	/// floor hides it.
	/// </summary>
	private readonly Dictionary<int, NameList<string>> layersByFloor;

	private readonly Dictionary<int, NameList<string>> layersBySection;

	private BitArray sectionVisible;

	public int FloorCount
	{
		get { return floorCount; }
		set { floorCount = value; }
	}

	public int SectionCount
	{
		get { return sectionCount; }
		set { sectionCount = value; }
	}

	/// <summary>
	/// Returns a copy, so callers cannot change the stored bits through it.
	/// </summary>
	public BitArray SectionVisibility()
	{
		return new BitArray(sectionVisible);
	}

	public BitArray FloorVisibility()
	{
		return new BitArray(floorVisible);
	}

	/// <summary>
	/// The constructor reads the layer list once, so layers added to the document later are not in
	/// any group.
	/// </summary>
	public LayerVisibility(SketchDocument document)
	{
		this.document = document;
		sectionVisible = new BitArray(20, defaultValue: true);
		floorVisible = new BitArray(100, defaultValue: true);
		layersByFloor = new Dictionary<int, NameList<string>>();
		layersBySection = new Dictionary<int, NameList<string>>();
		foreach (LayerProperties layer in this.document.Layers())
		{
			LayerKeyParser key = LayerKeyParser.Parse(layer.Name);
			NameList<string> sectionLayers;
			if (layersBySection.TryGetValue(key.Section(), out sectionLayers))
			{
				sectionLayers.Add(layer.Name);
			}
			else
			{
				layersBySection.Add(key.Section(), new NameList<string>(new string[1] { layer.Name }));
			}
			foreach (int floor in key.Floors())
			{
				NameList<string> floorLayers;
				if (layersByFloor.TryGetValue(floor, out floorLayers))
				{
					floorLayers.Add(layer.Name);
					continue;
				}
				layersByFloor.Add(floor, new NameList<string>(new string[1] { layer.Name }));
			}
		}
	}

	public void SetSectionVisible(int section, bool visible)
	{
		// FloorCount and SectionCount start at 0, so every call throws until they are set.
		if (section < 1 || section > SectionCount)
		{
			throw new ArgumentOutOfRangeException("section");
		}
		// An unchanged state returns early, so no edit is opened.
		if (visible != sectionVisible[section])
		{
			bool hidden = !visible;
			// The bit change and the layer updates sit inside one BeginEdit/EndEdit pair.
			document.BeginEdit();
			document.Run(new ValueCommand<bool>(visible, value =>
			{
				sectionVisible[section] = value;
				return !value;
			}));
			// A section that no layer name parsed to changes no layers.
			NameList<string> names;
			layersBySection.TryGetValue(section, out names);
			document.Layers().SetHidden(from s in names ?? Enumerable.Empty<string>()
				select new LayerProperties(s, hidden));
			document.EndEdit();
		}
	}

	public void SetFloorVisible(int floor, bool visible)
	{
		if (floor < 1 || floor > FloorCount)
		{
			throw new ArgumentOutOfRangeException("floor");
		}
		if (visible != floorVisible[floor])
		{
			bool hidden = !visible;
			document.BeginEdit();
			document.Run(new ValueCommand<bool>(visible, value =>
			{
				floorVisible[floor] = value;
				return !value;
			}));
			NameList<string> names;
			// Floor 7 with no parsed layers leaves names null, and the update then covers no
			// layers.
			layersByFloor.TryGetValue(floor, out names);
			document.Layers().SetHidden(from s in names ?? Enumerable.Empty<string>()
				select new LayerProperties(s, hidden));
			document.EndEdit();
		}
	}
}
