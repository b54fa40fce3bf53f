/*
 * Writes into an XPS package through IXpsPackage, from a constructor that takes a reference and
 * opens a write session to CloseWriter, which ends the session and drops the reference. The public
 * methods either copy content from an IXpsPackageReader (one fixed document, one page, or all
 * pages) or edit the target's page order, deletion state and tickets. The page copies share one
 * flow: each page's ticket goes through DelNewPlintTicket, then its thumbnail, ticket, non-font
 * resources and font resources are copied, and each one is recorded in an old-to-new URI map so a
 * part is copied once per call. The page itself is written last, so its markup can point at any
 * parts that were renamed. A URI that clashes with an existing part is replaced by one from
 * GetNewUri, with the same directory and extension.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using WELTAREL.XpsDocument;

namespace XpsInternal
{
	internal partial class XpsPackageWriter : IXpsPackageWriter
	{
		#region Constructor
		/// <summary>
		/// Holds a reference and the package's write session until CloseWriter.
		/// </summary>
		public XpsPackageWriter(IXpsPackage xpspackage)
		{
			// The package is shared with every helper in the Copy partial, and AddRef and
			// OpenWriter are undone in reverse order by CloseWriter.
			this.package = xpspackage;
			this.package.AddRef();
			this.package.OpenWriter();
		}

		#endregion

		#region IXpsPackageWriter Members

		/// <summary>
		/// Copies one fixed document along with its ticket. If the target is empty, the sequence
		/// and its ticket are copied first. A clashing URI is renamed, and the URI actually used is
		/// returned.
		/// </summary>
		public System.Uri AddXpsPackageFixedDocument(IXpsPackageReader xpspackagereader, System.Uri fixeddocuri)
		{
			// Only an empty target receives the source's sequence and sequence ticket; otherwise
			// the document joins the sequence already there.
			if (this.package.IsEmpty)
			{
				//FixedDocumentSequence部をコピーする
				System.Uri fixeddocumentsequenceuri = xpspackagereader.GetFixedDocumentSequenceUri();

				//FixedDocumentSequenceのプリントチケット
				System.Uri fdprintticketuri = xpspackagereader.GetPrintTicketUri(fixeddocumentsequenceuri);

				string contenttype;
				if (fdprintticketuri != null)
				{
					using (Stream pt = xpspackagereader.GetStream(fdprintticketuri, out contenttype))
					{
						// Stored under its source URI with no clash check, because the package
						// held nothing before this.
						this.package.AddResource(pt, fdprintticketuri, contenttype, CompressionOption.Fast);
					}
				}
				this.package.AddFixedDocumentSequence(fixeddocumentsequenceuri, fdprintticketuri);
			}

			//FixedDocumentのコピー
			System.Uri fixeddocumenturi = fixeddocuri;

			//プリントチケットのコピー
			System.Uri printticketuri = xpspackagereader.GetPrintTicketUri(fixeddocumenturi);

			// 既存のURIなら変更する
			if (this.package.IsPartExists(fixeddocumenturi))
			{
				// Example: if /Documents/1/FixedDocument.fdoc already exists, GetNewUri is asked
				// for a name in directory "/Documents/1/" with extension ".fdoc".
				fixeddocumenturi = this.package.GetNewUri(DeleteFixedDocumentUriRule(fixeddocumenturi), DeleteFixedPageUriExtenstion(fixeddocumenturi));
			}
			if (printticketuri != null)
			{
				// The old name is kept because the reader must be read under the source URI while
				// the copy is stored under the possibly renamed one.
				System.Uri srcprintticketuri = printticketuri;
				// 既存のURIなら変更する
				if (this.package.IsPartExists(printticketuri))
				{
					printticketuri = this.package.GetNewUri(DeleteFixedDocumentUriRule(printticketuri), DeleteFixedPageUriExtenstion(printticketuri));
				}

				string contenttype;
				using (Stream printticket = xpspackagereader.GetStream(srcprintticketuri, out contenttype))
				{
					this.package.AddResource(printticket, printticketuri, contenttype, CompressionOption.Fast);
				}
			}

			// Receives null when the source document has no ticket, so the document is added
			// without one.
			this.package.AddFixedDocument(fixeddocumenturi, printticketuri);

			// This can differ from fixeddocuri, so callers must use the returned URI for later
			// calls.
			return fixeddocumenturi;
		}

		/// <summary>
		/// 指定パートのプリントチケットをセットする
		/// 引数はパートのURIとプリントチケットのXMLオブジェクト
		/// </summary>
		/// <param name="parturi">プリントチケットをセットするパートのURI</param>
		/// <param name="printticket">プリントチケットのXMLドキュメントオブジェクト</param>
		/// <returns>プリントチケットをセットできたかどうか</returns>
		public bool SetPrintTicket(System.Uri parturi, XmlDocument printticket)
		{
			bool isSetComplete;
			// The ticket goes to a temporary stream before the stream overload stores it under a
			// new URI.
			using (Stream stream = TempFileStream.Create())
			{
				printticket.Save(stream);
				// The temporary stream is disposed only after the stream overload returns, so it
				// is still open while the resource is stored.
				isSetComplete = SetPrintTicket(parturi, stream);
			}

			return isSetComplete;
		}

		/// <summary>
		/// 指定パートのプリントチケットをセットする
		/// 引数はパートのURIとプリントチケットのStreamオブジェクト
		/// </summary>
		/// <param name="parturi">プリントチケットをセットするパートのURI</param>
		/// <param name="printticket">プリントチケットのXMLドキュメントのInputStream</param>
		/// <returns>プリントチケットをセットできたかどうか</returns>
		public bool SetPrintTicket(System.Uri parturi, System.IO.Stream printticket)
		{
			// Attaches the ticket to the part only if storing the resource succeeds.
			bool isSetComplete = false;

			// The part's existing ticket name is not reused; a name is requested from GetNewUri
			// with StringTable values as directory and extension, the same call used elsewhere to
			// avoid clashes.
			System.Uri printticketuri = this.package.GetNewUri(StringTable.DecodedText05(), StringTable.DecodedText24());
			if (this.package.AddResource(printticket, printticketuri, StringTable.DecodedText04(), CompressionOption.Fast))
			{
				// When AddResource returns false this is skipped, so the part keeps its previous
				// ticket and false is returned.
				this.package.SetPrintTicket(parturi, printticketuri);
				isSetComplete = true;
			}

			return isSetComplete;
		}

		/// <summary>
		/// 指定のページの並び順を入れ替える
		/// </summary>
		/// <param name="pageuri">入れ替えるページ名</param>
		/// <param name="newpagenumber">移動先の番号</param>
		/// <returns>移動に成功すればtrue</returns>
		public bool MovePage(Uri pageuri, int newpagenumber)
		{
			// Returns the package's result unchanged; the package decides how newpagenumber is
			// counted and what counts as out of range.
			return this.package.MoveFixedPage(pageuri, newpagenumber);
		}

		/// <summary>
		/// 指定のページを削除する
		/// </summary>
		/// <param name="pageuri">削除するページ名</param>
		/// <returns>削除に成功すればtrue</returns>
		public bool DeletePage(Uri pageuri)
		{
			return this.package.DeleteFixedPage(pageuri);
		}

		/// <summary>
		/// 削除したページを元に戻す
		/// </summary>
		/// <param name="pageuri">元に戻すページ名</param>
		/// <returns>成功すればtrue</returns>
		public bool UnDeletePage(Uri pageuri)
		{
			return this.package.UndeleteFixedPage(pageuri);
		}

		/// <summary>
		/// 指定の１ページを新規ページとして追加し
		/// 追加したページを指すuriを返す
		/// </summary>
		/// <param name="xpspackagereader">追加するxpsのデータ</param>
		/// <param name="fixedpageuri">追加するページ</param>
		/// <param name="ptmergemode">プリントチケットのマージ方法</param>
		/// <returns>追加したページのuri。ページが見つからなければnull</returns>
		public System.Uri AddXpsPackageSingleFixedPage(IXpsPackageReader xpspackagereader, Uri fixedpageuri, EPTMergeMode ptmergemode)
		{
			//追加元のドキュメントシーケンスPTを得る
			XmlDocument destDsPt = xpspackagereader.GetFixedDocumentSequencePrintTicket();

			XmlDocument currFdPt, currFpPt;
			// The map lives only for this call, so a part copied by an earlier call is copied
			// again, possibly under a new name.
			Dictionary<Uri, Uri> oldToNewPartUri = new Dictionary<Uri, Uri>();
			Uri[] destFdUriList = xpspackagereader.GetFixedDocumentUriList();
			Uri[] currFpUriList, currFpResourceUriList;
			List<Uri> extensionList = new List<Uri>();
			Uri currSrcThumbUri, currSrcPtUri, newDestUri;

			// Stays null when no document lists fixedpageuri, and that null is what the caller
			// receives.
			Uri newDestFixedPageUri = null;
			foreach (Uri currFdUri in destFdUriList)
			{
				//fdレベルのPTを用意
				currFdPt = xpspackagereader.GetFixedDocumentPrintTicket(currFdUri);
				currFpUriList = xpspackagereader.GetFixedPageUriList(currFdUri);
				foreach (Uri currFpUri in currFpUriList)
				{
					// Every other page of every document is skipped without reading its parts.
					if (currFpUri == fixedpageuri)
					{
						//現在処理しているページのプリントチケット
						currFpPt = xpspackagereader.GetFixedPagePrintTicket(currFpUri);
						//現在処理しているfpのPTURI
						currSrcPtUri = xpspackagereader.GetPrintTicketUri(fixedpageuri);
						//現在処理しているfpのサムネイルURI
						currSrcThumbUri = xpspackagereader.GetThumbnailUri(currFpUri);
						//ページリソースの取得
						currFpResourceUriList = xpspackagereader.GetFixedPageResourceUriList(currFpUri);

						//extensionListのクリア
						extensionList.Clear();

						//PTのマージ、FPのPTを更新
						currFpPt = DelNewPlintTicket(destDsPt, currFdPt, currFpPt, ptmergemode);

						//ページサムネイルが存在すれば新しいパッケージに格納し、URIを登録する
						if (currSrcThumbUri != null)
						{
							// The map starts empty, so these checks only skip a part listed more
							// than once for this one page.
							if (!oldToNewPartUri.ContainsKey(currSrcThumbUri))
							{
								newDestUri = DelNewResource(xpspackagereader, currSrcThumbUri);
								oldToNewPartUri.Add(currSrcThumbUri, newDestUri);
							}
						}

						//printticketが存在すれば新しいパッケージに格納し、URIを登録する
						if (currSrcPtUri != null)
						{
							if (!oldToNewPartUri.ContainsKey(currSrcPtUri))
							{
								// The stored ticket is the one returned by DelNewPlintTicket,
								// saved under the source ticket's URI unless that name clashes.
								newDestUri = DelNewResource(currFpPt, currSrcPtUri);
								oldToNewPartUri.Add(currSrcPtUri, newDestUri);
							}
						}

						//ページリソースを追加する。
						//フォント以外のものは先にコピーし、
						//フォントはあとでコピーするようにListに整理しておく。
						foreach (Uri uri in currFpResourceUriList)
						{
							if (!oldToNewPartUri.ContainsKey(uri))
							{
								string mime = xpspackagereader.GetContentType(uri);
								// Parts with this content type wait for a second pass, which runs
								// after every other resource of the page is already in the map.
								if (mime == StringTable.DecodedText03())
								{
									extensionList.Add(uri);
								}
								else
								{
									newDestUri = DelNewResource(xpspackagereader, uri);
									oldToNewPartUri.Add(uri, newDestUri);
								}
							}
						}

						//extensionList内の対象フォントファイルを１つ１つコピーする
						foreach (Uri uri in extensionList)
						{
							if (!oldToNewPartUri.ContainsKey(uri))
							{
								// The three-argument overload copies the part as stored when it
								// keeps its name, and writes it through a different package call
								// when it is renamed.
								newDestUri = DelNewResource(xpspackagereader, uri, oldToNewPartUri);
								oldToNewPartUri.Add(uri, newDestUri);
							}
						}

						//page本文の挿入
						if (!oldToNewPartUri.ContainsKey(fixedpageuri))
						{
							// The page comes last so DelNewFixedPage can find the new names of its
							// ticket, thumbnail and resources in the map and rewrite its markup.
							newDestUri = DelNewFixedPage(xpspackagereader, fixedpageuri, oldToNewPartUri);
							oldToNewPartUri.Add(fixedpageuri, newDestUri);
							// Both breaks end only the page loop; the document loop goes on, and a
							// later listing of the same page is not copied again because it is
							// then in the map.
							newDestFixedPageUri = newDestUri;

							//pageのコレクションを抜ける
							break;
						}
						//判別できたのでコレクションを抜ける
						break;
					}
				}
			}
			//コピーしたページのuriを返却する
			return newDestFixedPageUri;
		}

		/// <summary>
		/// Copies every page, including deleted ones, in full order. It returns the new page URIs
		/// in that order, and a repeated page gives the same URI again.
		/// </summary>
		public System.Uri[] AddXpsPackageAllFixedPages(IXpsPackageReader xpspackagereader, EPTMergeMode ptmergemode)
		{
			// oldToNewPartUri spans the whole call, so a part shared by several pages is copied
			// once; oldToNewOriginalPartUri is rebuilt for each page and holds only that page's
			// parts.
			Dictionary<Uri, Uri> oldToNewPartUri = new Dictionary<Uri, Uri>();
			Dictionary<Uri, Uri> oldToNewOriginalPartUri = new Dictionary<Uri, Uri>();
			//コピー元のドキュメントシーケンスPTを得る
			XmlDocument destDsPt = xpspackagereader.GetFixedDocumentSequencePrintTicket();

			XmlDocument currFdPt, currFpPt;
			Uri[] destFdUriList = xpspackagereader.GetFixedDocumentUriList();
			Uri[] currFpUriList, currFpResourceUriList;
			List<Uri> extensionList = new List<Uri>();
			Uri currSrcThumbUri, currSrcPtUri, newDestUri;
			Uri newFixedPageUri;
			List<Uri> newFixedPageUriList = new List<Uri>();
			foreach (Uri currFdUri in destFdUriList)
			{
				//fdレベルのPTを用意
				currFdPt = xpspackagereader.GetFixedDocumentPrintTicket(currFdUri);
				// Passing true includes deleted pages, so they are copied too and keep their place
				// in the order.
				currFpUriList = xpspackagereader.GetFixedPageUriList(currFdUri, true); // 削除を含んだ完全並び順で情報を取得する。
				foreach (Uri currFpUri in currFpUriList)
				{
					//現在処理しているページのプリントチケット
					currFpPt = xpspackagereader.GetFixedPagePrintTicket(currFpUri);
					// 現FDのFPのPTのパスをだす。
					currSrcPtUri = xpspackagereader.GetPrintTicketUri(currFpUri);
					//現在処理しているfpのサムネイルURI
					currSrcThumbUri = xpspackagereader.GetThumbnailUri(currFpUri);
					//ページリソースの取得
					currFpResourceUriList = xpspackagereader.GetFixedPageResourceUriList(currFpUri);

					//フォントリソースのリストのクリア
					extensionList.Clear();
					//現ページ分の対応表の初期化
					oldToNewOriginalPartUri.Clear();

					//PTのマージ、FPのPTを更新
					currFpPt = DelNewPlintTicket(destDsPt, currFdPt, currFpPt, ptmergemode);
					//ページサムネイルが存在すれば新しいパッケージに格納し、URIを登録する
					if (currSrcThumbUri != null)
					{
						//既存リソースと重複していたら、存在するものを指す。
						if (!oldToNewPartUri.ContainsKey(currSrcThumbUri))
						{
							newDestUri = DelNewResource(xpspackagereader, currSrcThumbUri);
							oldToNewPartUri.Add(currSrcThumbUri, newDestUri);
						}

						if (!oldToNewOriginalPartUri.ContainsKey(currSrcThumbUri))
						{
							// A thumbnail copied for an earlier page is still entered in this
							// page's map, under the URI it got then.
							oldToNewOriginalPartUri.Add(currSrcThumbUri, oldToNewPartUri[currSrcThumbUri]);
						}
					}

					//printticketが存在すれば新しいパッケージに格納し、URIを登録する
					if (currSrcPtUri != null)
					{
						//保存先に該当PTがなければ
						if (!oldToNewPartUri.ContainsKey(currSrcPtUri))
						{
							// A ticket shared with an earlier page is stored once, and its content
							// is the ticket DelNewPlintTicket produced for the first page that
							// used it.
							newDestUri = DelNewResource(currFpPt, currSrcPtUri);
							oldToNewPartUri.Add(currSrcPtUri, newDestUri);
						}

						if (!oldToNewOriginalPartUri.ContainsKey(currSrcPtUri))
						{
							oldToNewOriginalPartUri.Add(currSrcPtUri, oldToNewPartUri[currSrcPtUri]);
						}
					}

					//ページリソースを追加する。
					//フォント以外のものは先にコピーし、
					//フォントはあとでコピーするようにListに整理しておく。
					foreach (Uri uri in currFpResourceUriList)
					{
						if (!oldToNewPartUri.ContainsKey(uri))
						{
							string mime = xpspackagereader.GetContentType(uri);
							if (mime == StringTable.DecodedText03())
							{
								extensionList.Add(uri);
							}
							else
							{
								newDestUri = DelNewResource(xpspackagereader, uri);
								oldToNewPartUri.Add(uri, newDestUri);
							}
						}

						//現ページの対応表に登録する
						if (!oldToNewOriginalPartUri.ContainsKey(uri) && oldToNewPartUri.ContainsKey(uri))
						{
							// Fonts deferred above are not in oldToNewPartUri yet, so this test
							// skips them; they are added after their copy below.
							oldToNewOriginalPartUri.Add(uri, oldToNewPartUri[uri]);
						}
					}

					//extensionList内の対象フォントファイルを１つ１つコピーする
					foreach (Uri uri in extensionList)
					{
						if (!oldToNewPartUri.ContainsKey(uri))
						{
							newDestUri = DelNewResource(xpspackagereader, uri, oldToNewPartUri);
							oldToNewPartUri.Add(uri, newDestUri);
						}

						//現ページの対応表に登録する
						if (!oldToNewOriginalPartUri.ContainsKey(uri) && oldToNewPartUri.ContainsKey(uri))
						{
							oldToNewOriginalPartUri.Add(uri, oldToNewPartUri[uri]);
						}
					}

					//page本文の挿入
					if (!oldToNewPartUri.ContainsKey(currFpUri))
					{
						// Example: if page 2 uses a font already copied for page 1, the font is
						// not copied again, but it is in page 2's map, so page 2's markup points
						// at the same new name.
						newDestUri = DelNewFixedPage(xpspackagereader, currFpUri, oldToNewOriginalPartUri);
						oldToNewPartUri.Add(currFpUri, newDestUri);
					}

					// The lookup works for pages copied earlier too, so the result list lines up
					// one to one with the source pages.
					newFixedPageUri = oldToNewPartUri[currFpUri];
					newFixedPageUriList.Add(newFixedPageUri);
				}
			}
			// An empty source gives an empty array, and a page listed twice appears twice with the
			// same URI.
			return newFixedPageUriList.ToArray();
		}

		/// <summary>
		/// 書き込みセッションを終了します
		/// </summary>
		public void CloseWriter()
		{
			// The reference is given up after the session closes, so the writer cannot be used
			// afterwards.
			this.package.CloseWriter();
			this.package.Release();
			// After this, any further call on the writer, Purge included, finds package null.
			this.package = null;
		}

		public void Purge()
		{
			// Purge goes straight to the package and needs the writer to still be open.
			this.package.Purge();
		}

		#endregion

		#region Private Variable
		/// <summary>
		/// Set by the constructor and cleared by CloseWriter; the Copy partial writes through this
		/// same field.
		/// </summary>
		private IXpsPackage package;
		private static readonly string[] sPrintickeyExtensionList = { StringTable.DecodedText15(), StringTable.DecodedText16(), StringTable.DecodedText17(), StringTable.DecodedText18() };
		private static readonly string[] sResourcesExtensionList = { StringTable.DecodedText19(), StringTable.DecodedText20() };
		#endregion
	}
}
