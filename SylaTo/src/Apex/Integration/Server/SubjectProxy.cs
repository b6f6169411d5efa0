/*
 * Exposes the sketch document's subject list of name and value pairs to remoting clients, reading
 * and writing that list directly so that every change lands in the document. The fixed property
 * names get typed properties through Get and Set. SubjectTags shows the remaining pairs as a tag
 * collection and filters the shared list again on every access. Both wrappers derive from
 * MarshalByRefObject, so clients call them by reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Apex.Integration.Client;
using SylaTo;

namespace Apex.Integration.Server
{
	/// <summary>
	/// The subject details of a sketch, kept in its name and value pairs: the named properties
	/// under their own names, and every other pair as a tag.
	/// </summary>
	sealed class SubjectProxy : MarshalByRefObject, ISubject
	{
		/// <summary>
		/// These names belong to typed properties: the tag view hides them, and adding a tag under
		/// one of them throws.
		/// </summary>
		private static readonly string[] Properties = { "Appraiser", "AppraiserAddress", "Borrower", "CaseNumber", "City", "County", "FileNumber", "LenderClient", "LenderClientAddress", "PropertyAddress", "State", "ZipCode" };

		private sealed class SubjectTags : MarshalByRefObject, ITagCollection
		{
			private readonly List<string[]> details;

			public SubjectTags(List<string[]> details)
			{
				this.details = details;
			}

			private List<string[]> Tags
			{
				// Built anew on each read, so a tag's index shifts when pairs are added or
				// removed, and the int indexer builds it twice per call.
				get { return details.Where(d => !Properties.Contains(d[0])).ToList(); }
			}

			public ITag this[int index]
			{
				get { return new TagProxy(Tags[index][0], Tags[index][1]); }
			}

			public string this[string name]
			{
				get { return Tags.Where(d => d[0] == name).Select(d => d[1]).FirstOrDefault(); }
				// Goes through Add, so using a property name here throws ArgumentException.
				set { Add(name, value); }
			}

			public int Count
			{
				get { return Tags.Count; }
			}

			/// <summary>
			/// Adds a tag, or changes the value of the tag of that name.
			/// </summary>
			public void Add(string name, string value)
			{
				if (Properties.Contains(name))
				{
					throw new ArgumentException(name + " is a subject property, not a tag.");
				}
				Set(details, name, value);
			}

			public bool Remove(string name)
			{
				// Removes every pair of that name, duplicates included, but never a property pair.
				return details.RemoveAll(d => d[0] == name && !Properties.Contains(name)) != 0;
			}

			public bool Contains(string name)
			{
				return IndexOf(name) >= 0;
			}

			public int IndexOf(string name)
			{
				return Tags.FindIndex(d => d[0] == name);
			}

			public void Clear()
			{
				// Leaves the property pairs in place.
				details.RemoveAll(d => !Properties.Contains(d[0]));
			}

			public object SyncRoot
			{
				// Returns the shared document list, which the typed properties also read and
				// write.
				get { return details; }
			}

			public bool IsSynchronized
			{
				get { return false; }
			}

			public void CopyTo(Array array, int index)
			{
				Tags.Select(d => (ITag)new TagProxy(d[0], d[1])).ToArray().CopyTo(array, index);
			}

			/// <summary>
			/// Runs over a list of the tags, which remoting sends to a client by value.
			/// </summary>
			public IEnumerator GetEnumerator()
			{
				return Tags.Select(d => new TagProxy(d[0], d[1])).ToList().GetEnumerator();
			}
		}

		private readonly List<string[]> details;

		public SubjectProxy(SketchDocument document)
		{
			// Keeps the document's own list rather than a copy, so this proxy and the document
			// share every change.
			details = document.Subject;
		}

		private static void Set(List<string[]> details, string name, string value)
		{
			// Only the first pair with a name is read or updated, and a missing name is appended
			// at the end. Example: with ("City", "A") present, setting City to "B" rewrites that
			// same pair.
			string[] detail = details.FirstOrDefault(d => d[0] == name);
			if (detail == null)
			{
				details.Add(new[] { name, value });
			}
			else
			{
				detail[1] = value;
			}
		}

		private string Get(string name)
		{
			// Returns null when no pair has the name.
			return details.Where(d => d[0] == name).Select(d => d[1]).FirstOrDefault();
		}

		public string Appraiser { get { return Get("Appraiser"); } set { Set(details, "Appraiser", value); } }
		public string AppraiserAddress { get { return Get("AppraiserAddress"); } set { Set(details, "AppraiserAddress", value); } }
		public string Borrower { get { return Get("Borrower"); } set { Set(details, "Borrower", value); } }
		public string CaseNumber { get { return Get("CaseNumber"); } set { Set(details, "CaseNumber", value); } }
		public string City { get { return Get("City"); } set { Set(details, "City", value); } }
		public string County { get { return Get("County"); } set { Set(details, "County", value); } }
		public string FileNumber { get { return Get("FileNumber"); } set { Set(details, "FileNumber", value); } }
		public string LenderClient { get { return Get("LenderClient"); } set { Set(details, "LenderClient", value); } }
		public string LenderClientAddress { get { return Get("LenderClientAddress"); } set { Set(details, "LenderClientAddress", value); } }
		public string PropertyAddress { get { return Get("PropertyAddress"); } set { Set(details, "PropertyAddress", value); } }
		public string State { get { return Get("State"); } set { Set(details, "State", value); } }
		public string ZipCode { get { return Get("ZipCode"); } set { Set(details, "ZipCode", value); } }

		public ITagCollection Tags
		{
			// Each read wraps the same list in a new collection.
			get { return new SubjectTags(details); }
		}
	}
}
