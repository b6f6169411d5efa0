/*
 * Collects sketch notifications into a locked queue of named event messages, which a consumer
 * drains with TakeAll. Each sink method enqueues one message named after itself. Whole-sketch
 * events carry a snapshot of the current Document, item events carry the page and item indexes,
 * and the rest carry no data. Document must be set before any event whose payload should describe
 * a sketch.
 */
using System.Collections.Generic;
using System.Linq;
using Apex.Integration.Client;
using Apex.Integration.Server;
using SylaTo;

namespace Nexus.IntegrationWeb
{
	/// <summary>
	/// Queues what happens to the open sketch as event messages, named after the sink method
	/// called, for the web integration to hand out.
	/// </summary>
	sealed class SketchEventSink : ISketchSink
	{
		/// <summary>
		/// Guards the queue, so producers calling Add and a consumer calling TakeAll can run on
		/// different threads.
		/// </summary>
		private readonly object gate = new object();

		private readonly Queue<SketchEventMessage> messages = new Queue<SketchEventMessage>();

		private SketchDocument document;

		/// <summary>
		/// The sketch the events are about.
		/// </summary>
		public SketchDocument Document
		{
			get { return document; }
			set { document = value; }
		}

		private void Add(string name, SketchEventMessage.SketchPayload data)
		{
			lock (gate)
			{
				messages.Enqueue(new SketchEventMessage { Event = name, Data = data });
			}
		}

		private SketchEventMessage.SketchPayload Sketch()
		{
			// With no document set, the message is still queued, with null data.
			return document == null ? null : new SketchEventMessage.SketchPayload
			{
				SketchFile = document.FileName,
				SketchInfo = SketchInfo.FromSketch(document),
				SubjectInfo = document.Subject.ToArray(),
				DefinedAreas = DefinedAreaData.FromSketch(document)
			};
		}

		private static SketchEventMessage.SketchPayload Item(SketchItemEventArgs e)
		{
			// A negative item index means no item, and both fields become null; otherwise the
			// unique id is the index plus one, so index 0 gives id 1.
			return new SketchEventMessage.SketchPayload
			{
				PageIndex = e.PageIndex,
				ItemIndex = e.ItemIndex < 0 ? (int?)null : e.ItemIndex,
				ItemUniqueId = e.ItemIndex < 0 ? (int?)null : e.ItemIndex + 1
			};
		}

		/// <summary>
		/// Takes the messages queued since the last call.
		/// </summary>
		public SketchEventMessage[] TakeAll()
		{
			lock (gate)
			{
				// Copying and clearing under one lock means a message added meanwhile lands in the
				// next batch instead of being lost.
				SketchEventMessage[] all = messages.ToArray();
				messages.Clear();
				return all;
			}
		}

		public void Clear()
		{
			TakeAll();
		}

		public void OnClosed() { Add("OnClosed", null); }

		public bool OnClosing()
		{
			Add("OnClosing", Sketch());
			// Always allows the close, so this sink never vetoes it.
			return true;
		}

		public void OnLoaded() { Add("OnLoaded", Sketch()); }

		public void OnModified() { Add("OnModified", Sketch()); }

		public void OnSaved() { Add("OnSaved", Sketch()); }

		public void OnViewPageChanged(SketchItemEventArgs e) { Add("OnViewPageChanged", Item(e)); }

		public void OnSketchPageAdded(SketchItemEventArgs e) { Add("OnSketchPageAdded", Item(e)); }

		public void OnSketchPageRemoved(SketchItemEventArgs e) { Add("OnSketchPageRemoved", Item(e)); }

		public void OnSketchPageChanged(SketchItemEventArgs e) { Add("OnSketchPageChanged", Item(e)); }

		public void OnSymbolAdded(SymbolEventArgs e) { Add("OnSymbolAdded", null); }

		public void OnSymbolRemoved(SymbolEventArgs e) { Add("OnSymbolRemoved", null); }

		public void OnAreaAdded(SketchItemEventArgs e) { Add("OnAreaAdded", Item(e)); }

		public void OnAreaRemoved(SketchItemEventArgs e) { Add("OnAreaRemoved", Item(e)); }

		public void OnAreaChanged(SketchItemEventArgs e) { Add("OnAreaChanged", Item(e)); }

		public void OnGeoReferencePointsPlaced() { Add("OnGeoReferencePointsPlaced", null); }

		public void DoEvents()
		{
			System.Windows.Forms.Application.DoEvents();
		}
	}
}
