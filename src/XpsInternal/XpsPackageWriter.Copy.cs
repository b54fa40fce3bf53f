using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using WELTAREL.XpsDocument;

namespace XpsInternal
{
	/// <summary>
	/// Copying parts of another package into this one. A part keeps its URI unless this package
	/// already has one of that name; then it gets a new name in the same directory.
	/// </summary>
	internal partial class XpsPackageWriter
	{
		#region Private Method

		/// <summary>
		/// The directory of a part URI, with its trailing separator.
		/// </summary>
		private static string DeleteFixedDocumentUriRule(Uri parturi)
		{
			string path = parturi.OriginalString;
			return path.Substring(0, path.LastIndexOf('/') + 1);
		}

		/// <summary>
		/// The extension of a part URI.
		/// </summary>
		private static string DeleteFixedPageUriExtenstion(Uri parturi)
		{
			return Path.GetExtension(parturi.OriginalString);
		}

		private Uri GetNewPartUri(Uri parturi)
		{
			if (this.package.IsPartExists(parturi))
			{
				return this.package.GetNewUri(DeleteFixedDocumentUriRule(parturi), DeleteFixedPageUriExtenstion(parturi));
			}
			return parturi;
		}

		/// <summary>
		/// The ticket a copied page gets. With FixedPagePT it is the page's own ticket. With
		/// MinimumFixedPagePT the page's ticket is completed with the settings of its document and
		/// then of its sequence that it does not have itself, so the page keeps its job's settings
		/// in another job. A page without a ticket gets none.
		/// </summary>
		private static XmlDocument DelNewPlintTicket(XmlDocument dsPt, XmlDocument fdPt, XmlDocument fpPt, EPTMergeMode ptmergemode)
		{
			if ((ptmergemode != EPTMergeMode.MinimumFixedPagePT) || (fpPt == null))
			{
				return fpPt;
			}

			XmlDocument merged = (XmlDocument)fpPt.Clone();
			XmlElement root = merged.DocumentElement;
			List<string> settings = new List<string>();
			foreach (XmlNode node in root.ChildNodes)
			{
				if (node is XmlElement)
				{
					settings.Add(GetSettingKey((XmlElement)node));
				}
			}

			foreach (XmlDocument basePt in new XmlDocument[] { fdPt, dsPt })
			{
				if (basePt == null)
				{
					continue;
				}
				// The copied settings name their values with the base ticket's prefixes.
				foreach (XmlAttribute attribute in basePt.DocumentElement.Attributes)
				{
					if ((attribute.Prefix == "xmlns") && !root.HasAttribute(attribute.Name))
					{
						root.SetAttribute(attribute.Name, attribute.Value);
					}
				}
				foreach (XmlNode node in basePt.DocumentElement.ChildNodes)
				{
					XmlElement setting = node as XmlElement;
					if ((setting != null) && !settings.Contains(GetSettingKey(setting)))
					{
						settings.Add(GetSettingKey(setting));
						root.AppendChild(merged.ImportNode(setting, true));
					}
				}
			}
			return merged;
		}

		/// <summary>
		/// A ticket setting (Feature, ParameterInit, Property) by its element and its qualified
		/// name attribute, with the prefix resolved.
		/// </summary>
		private static string GetSettingKey(XmlElement setting)
		{
			string name = setting.GetAttribute("name");
			int colon = name.IndexOf(':');
			string ns = setting.GetNamespaceOfPrefix((colon < 0) ? string.Empty : name.Substring(0, colon));
			return setting.NamespaceURI + " " + setting.LocalName + " " + ns + " " + name.Substring(colon + 1);
		}

		/// <summary>
		/// Copies a resource or thumbnail part and returns its URI in this package.
		/// </summary>
		private Uri DelNewResource(IXpsPackageReader xpspackagereader, Uri resourceuri)
		{
			Uri newuri = GetNewPartUri(resourceuri);
			string contenttype;
			using (Stream stream = xpspackagereader.GetStream(resourceuri, out contenttype))
			{
				this.package.AddResource(stream, newuri, contenttype, CompressionOption.Fast);
			}
			return newuri;
		}

		/// <summary>
		/// Stores a page's ticket under the source ticket's name and returns its URI in this
		/// package.
		/// </summary>
		private Uri DelNewResource(XmlDocument printticket, Uri printticketuri)
		{
			Uri newuri = GetNewPartUri(printticketuri);
			using (MemoryStream stream = new MemoryStream())
			{
				printticket.Save(stream);
				this.package.AddResource(stream, newuri, XpsContentType.PrintTicket, CompressionOption.Fast);
			}
			return newuri;
		}

		/// <summary>
		/// Copies an obfuscated font. Under its own name it is copied as stored; under a new name
		/// it is scrambled again, because the key is the part name.
		/// </summary>
		private Uri DelNewResource(IXpsPackageReader xpspackagereader, Uri fonturi, Dictionary<Uri, Uri> oldToNewPartUri)
		{
			Uri newuri = GetNewPartUri(fonturi);
			string contenttype;
			if (newuri == fonturi)
			{
				using (MemoryStream stream = new MemoryStream())
				{
					xpspackagereader.WriteToStreamRaw(fonturi, out contenttype, stream);
					this.package.AddResource(stream, newuri, contenttype, CompressionOption.Fast);
				}
			}
			else
			{
				using (Stream stream = xpspackagereader.GetStream(fonturi, out contenttype))
				{
					this.package.AddResourceObfuscated(stream, newuri, contenttype, CompressionOption.Fast);
				}
			}
			return newuri;
		}

		/// <summary>
		/// Copies a page with the copies of its ticket, thumbnail and resources from
		/// oldToNewPartUri, pointing its markup at resources that got new names. A page deleted in
		/// the source is added as deleted.
		/// </summary>
		private Uri DelNewFixedPage(IXpsPackageReader xpspackagereader, Uri fixedpageuri, Dictionary<Uri, Uri> oldToNewPartUri)
		{
			Uri newuri = GetNewPartUri(fixedpageuri);
			Uri printticketuri = GetCopiedUri(oldToNewPartUri, xpspackagereader.GetPrintTicketUri(fixedpageuri));
			Uri thumbnailuri = GetCopiedUri(oldToNewPartUri, xpspackagereader.GetThumbnailUri(fixedpageuri));
			List<Uri> resourceuris = new List<Uri>();
			foreach (Uri uri in xpspackagereader.GetFixedPageResourceUriList(fixedpageuri))
			{
				resourceuris.Add(GetCopiedUri(oldToNewPartUri, uri));
			}

			string contenttype;
			using (Stream page = xpspackagereader.GetStream(fixedpageuri, out contenttype))
			using (Stream markup = ReplaceRenamedParts(page, fixedpageuri, oldToNewPartUri))
			{
				if (xpspackagereader.IsFixedPageDeleted(fixedpageuri))
				{
					this.package.AddDeletedFixedPage(markup, newuri, CompressionOption.Fast, printticketuri, thumbnailuri, resourceuris);
				}
				else
				{
					this.package.AddFixedPage(markup, newuri, CompressionOption.Fast, printticketuri, thumbnailuri, resourceuris);
				}
			}
			return newuri;
		}

		private static Uri GetCopiedUri(Dictionary<Uri, Uri> oldToNewPartUri, Uri uri)
		{
			Uri newuri;
			if ((uri != null) && oldToNewPartUri.TryGetValue(uri, out newuri))
			{
				return newuri;
			}
			return uri;
		}

		/// <summary>
		/// The page markup with its references (FontUri, ImageSource, Source, including the URIs
		/// inside a markup extension) to renamed parts replaced by the new names.
		/// </summary>
		private static Stream ReplaceRenamedParts(Stream page, Uri fixedpageuri, Dictionary<Uri, Uri> oldToNewPartUri)
		{
			MemoryStream ret = new MemoryStream();
			page.CopyTo(ret);
			ret.Seek(0, SeekOrigin.Begin);

			Dictionary<Uri, Uri> renamed = new Dictionary<Uri, Uri>();
			foreach (KeyValuePair<Uri, Uri> pair in oldToNewPartUri)
			{
				if (pair.Key != pair.Value)
				{
					renamed.Add(pair.Key, pair.Value);
				}
			}
			if (renamed.Count == 0)
			{
				return ret;
			}

			XmlDocument markup = new XmlDocument();
			markup.PreserveWhitespace = true;
			markup.Load(ret);
			foreach (XmlAttribute attribute in markup.SelectNodes("//@FontUri | //@ImageSource | //@Source"))
			{
				string[] tokens = attribute.Value.Split(' ');
				for (int i = 0; i < tokens.Length; i++)
				{
					string reference = tokens[i].Trim('{', '}');
					Uri newuri;
					if ((reference.Length > 0) && (reference.IndexOf('/') >= 0)
						&& renamed.TryGetValue(PackUriHelper.ResolvePartUri(fixedpageuri, new Uri(reference, UriKind.Relative)), out newuri))
					{
						tokens[i] = tokens[i].Replace(reference, newuri.OriginalString);
					}
				}
				attribute.Value = string.Join(" ", tokens);
			}
			ret = new MemoryStream();
			markup.Save(ret);
			ret.Seek(0, SeekOrigin.Begin);
			return ret;
		}

		#endregion
	}
}
