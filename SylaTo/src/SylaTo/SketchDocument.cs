/*
 * Holds a sketch's units, layers, subject details and pages, and reads and writes them as one
 * binary file. Read and Write walk the same order: header, units, then counted lists of layers,
 * subject pairs and pages. A change to one must therefore be mirrored in the other. Load and Save
 * wrap them with a file and update FileName only when they succeed.
 */
using System.Collections.Generic;
using System.IO;

namespace SylaTo
{
	/// <summary>
	/// A sketch: its units, layers, subject details and pages. The file is a header of type
	/// Sketch, the units, the layers, the subject details, then the pages in the page format.
	/// </summary>
	public sealed class SketchDocument : CommandHost
	{
		/// <summary>
		/// Written into every saved header and passed to the header reader.
		/// </summary>
		public const byte CurrentVersion = 38;

		public const string Creator = "SYLATO";

		/// <summary>
		/// Units default to feet until a file or SetUnits says otherwise.
		/// </summary>
		private SketchUnit units = SketchUnit.Foot;

		private readonly LayerCollection layers;

		private readonly SketchCollection<SketchPage> pages = new SketchCollection<SketchPage>();

		/// <summary>
		/// Subject details as name and value pairs.
		/// </summary>
		public readonly List<string[]> Subject = new List<string[]>();

		public string FileName;

		public SketchDocument()
		{
			layers = new LayerCollection(this);
		}

		/// <summary>
		/// A new sketch with one empty letter-size page on layer "0".
		/// </summary>
		public static SketchDocument New()
		{
			SketchDocument document = new SketchDocument();
			// Layer 0 starts visible.
			document.layers.Add(new LayerProperties("0", false));
			document.AddPage(new SketchPage2 { PrintWidth = 8.5, PrintHeight = 11 });
			return document;
		}

		public SketchCollection<SketchPage> GetPages()
		{
			return pages;
		}

		public SketchUnit GetUnits()
		{
			return units;
		}

		public void SetUnits(SketchUnit value)
		{
			units = value;
		}

		/// <summary>The layers.</summary>
		public LayerCollection Layers()
		{
			return layers;
		}

		public SketchPage AddPage(SketchPage2 source)
		{
			SketchPage page = new SketchPage(source);
			pages.Add(page);
			return page;
		}

		/// <summary>
		/// Tells the document's listeners that its content changed outside an edit.
		/// </summary>
		public void NotifyChanged()
		{
			OnChanged();
		}

		public static SketchDocument Load(string path)
		{
			using (Stream stream = File.OpenRead(path))
			{
				// FileName is set only after Read returns, so a failed load leaves no document
				// behind.
				SketchDocument document = Read(stream);
				document.FileName = path;
				return document;
			}
		}

		public static SketchDocument Read(Stream stream)
		{
			SketchDocument document = new SketchDocument();
			using (BinaryDataReader reader = new BinaryDataReader(stream, true))
			{
				FileHeader header = new FileHeader();
				header.ReadInFrom(reader, CurrentVersion);
				// The type check runs before anything else is read, so another file type fails
				// with InvalidFormatException.
				if (header.TypeID != TypeIdentifier.Sketch)
				{
					throw new InvalidFormatException($"Not a sketch file: type identifier {header.TypeID}.");
				}
				document.units = (SketchUnit)reader.ReadInt32();
				// All three counts use the same list header format that Write produces with
				// ItemList<Area>.WriteHeader.
				int count = ItemList<Area>.ReadHeader(reader);
				for (int index = 0; index < count; index++)
				{
					document.layers.Add(new LayerProperties(reader.ReadString(), reader.ReadBoolean()));
				}
				count = ItemList<Area>.ReadHeader(reader);
				for (int index = 0; index < count; index++)
				{
					document.Subject.Add(new[] { reader.ReadString(), reader.ReadString() });
				}
				count = ItemList<Area>.ReadHeader(reader);
				for (int index = 0; index < count; index++)
				{
					// Pages are read with the file's own version, so a page format that differs by
					// version can still be parsed.
					document.AddPage(SketchPage2.Read(reader, header.Version));
				}
			}
			return document;
		}

		public void Save(string path)
		{
			// File.Create overwrites an existing file, and FileName changes only once the write
			// has completed.
			using (Stream stream = File.Create(path))
			{
				Write(stream);
			}
			FileName = path;
		}

		public void Write(Stream stream)
		{
			using (BinaryDataWriter writer = new BinaryDataWriter(stream, CurrentVersion, true))
			{
				// Files are always written at CurrentVersion, whatever version they were loaded
				// from.
				new FileHeader { TypeID = TypeIdentifier.Sketch, Version = CurrentVersion, Creator = Creator }.WriteTo(writer);
				writer.Write((int)units);
				ItemList<Area>.WriteHeader(writer, layers.Count);
				foreach (LayerProperties layer in layers)
				{
					writer.Write(layer.Name);
					writer.Write(layer.Hidden);
				}
				ItemList<Area>.WriteHeader(writer, Subject.Count);
				foreach (string[] detail in Subject)
				{
					// Each subject entry needs at least two elements, name then value.
					writer.Write(detail[0]);
					writer.Write(detail[1]);
				}
				ItemList<Area>.WriteHeader(writer, pages.Count);
				foreach (SketchPage page in pages)
				{
					page.Write(writer);
				}
			}
		}
	}
}
