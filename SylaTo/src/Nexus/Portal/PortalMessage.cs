/*
 * Builds the JSON messages sent to the portal. Each factory sets an action string and only the
 * fields that action needs, and every instance takes the next request id from a static counter.
 * Fields marked Ignore are left out of the JSON when null or zero, while requestId and action are
 * always written.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Nexus.Portal
{
	class PortalMessage
	{
		public int requestId;
		public string action;

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string status;

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string sketchId;

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public PortalSketch sketch;

		/// <summary>
		/// Ignore applies to ints too, so a version of 0 is not written at all.
		/// </summary>
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public int currentVersion;

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public int portalVersion;

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string areaCodeTable;

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public string textLibrary;

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
		public PortalClientSize size;

		/// <summary>
		/// Shared by all instances and incremented before use, so the first message gets request id
		/// 1, the next 2, and so on.
		/// </summary>
		static int messageCounter = 0;

		public PortalMessage()
		{
			this.requestId = ++PortalMessage.messageCounter;
		}

		public static PortalMessage NewSketch(PortalSketch sketch)
		{
			// A sketch that already has a portal header is rejected before the constructor runs,
			// so the rejected call takes no request id.
			if (sketch.PortalHeader != null)
				throw new ArgumentException("Sketch already has a portal header; A new sketch being added to the portal must not.");
			
			return new PortalMessage()
			{
				action = "new-sketch",
				sketch = sketch
			};
		}

		public static PortalMessage UpdateSketch(PortalSketch sketch)
			=> new PortalMessage()
				{
					action = "update-sketch",
					sketch = sketch
				};

		public static PortalMessage GetLatestSketch(string sketchId, int currentVersion)
		{
			// Both checks run before construction, so a rejected call uses no request id.
			// Requiring a version of at least 1 also keeps it from being dropped as a default 0.
			if (String.IsNullOrWhiteSpace(sketchId))
				throw new ArgumentNullException(nameof(sketchId));

			if (currentVersion < 1)
				throw new ArgumentOutOfRangeException(nameof(currentVersion), "Must be >= 1");

			return new PortalMessage()
			{
				action = "get-latest-sketch",
				sketchId = sketchId,
				currentVersion = currentVersion
			};
		}

		public static PortalMessage ImportSketch()
			=> new PortalMessage()
				{
					action = "import-sketch",
				};

		public static PortalMessage UploadCodeTable(string codeTable)
			=> new PortalMessage()
			{
				action = "upload-area-code-table",
				areaCodeTable = codeTable
			};

		public static PortalMessage UploadTextLibrary(string textLibrary)
			=> new PortalMessage()
			{
				action = "upload-text-library",
				textLibrary = textLibrary
			};

		public static PortalMessage LogOut()
			=> new PortalMessage()
			{
				action = "log-out"
			};

		/// <summary>
		/// No checks here, unlike GetLatestSketch: a null sketchId or a version of 0 just leaves
		/// that field out of the JSON.
		/// </summary>
		public static PortalMessage SketchSaved(string sketchId, int currentVersion)
			=> new PortalMessage()
			{
				action = "sketch-saved",
				sketchId = sketchId,
				currentVersion = currentVersion
			};

		public static PortalMessage CancelForm()
			=> new PortalMessage()
			{
				action = "cancel-form"
			};
	}

	/// <summary>
	/// Width and height have no Ignore setting, so both are written even when 0. ToString renders
	/// them as "width=W, height=H".
	/// </summary>
	class PortalClientSize
	{
		public int width;
		public int height;

		public override string ToString()
		{
			return String.Format("width={0}, height={1}", this.width, this.height);
		}
	}
}
