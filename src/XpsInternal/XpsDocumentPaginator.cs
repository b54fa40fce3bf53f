/*
 * Lets WPF print or display an array of IXpsFixedPage objects as one paginated document.
 * DocumentPaginatorSource builds a FixedPaginator over the array. Each GetPage call loads that
 * page's FixedPage and lays out every child of its top-level Canvas elements, removing any child
 * whose layout throws. It then returns the page wrapped in a transparent Canvas sized to the page.
 * The page count is the array length and is always reported as valid.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using WELTAREL.XpsDocument;

namespace XpsInternal
{
    /// <summary>
    /// IDocumentPaginatorSource のインターフェースを実装します。
    /// </summary>
    internal class DocumentPaginatorSource : IDocumentPaginatorSource
    {
        private DocumentPaginator _documentPaginator;

        public DocumentPaginatorSource(IXpsFixedPage[] xpsfixedpages)
        {
            // Passes itself so that FixedPaginator.Source points back to this object.
            _documentPaginator = new FixedPaginator(this, xpsfixedpages);
        }

        public DocumentPaginator DocumentPaginator
        {
            get 
            {
                return _documentPaginator; 
            }
        }
    }

    /// <summary>
    /// ドキュメントのページ分割を行うメソッドを定義します。
    /// </summary>
    internal class FixedPaginator : DocumentPaginator
    {
        IDocumentPaginatorSource _documentpaginatorsource;
        IXpsFixedPage[] _xpsfixedpage;
        /// <summary>
        /// Starts as an empty size and is overwritten by each GetPage call, so PageSize reports the
        /// size of the last page fetched.
        /// </summary>
        Size _pageSize;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public FixedPaginator(
            IDocumentPaginatorSource documentpaginatorsource,
            IXpsFixedPage[] xpsfixedpages)
        {
            _documentpaginatorsource = documentpaginatorsource;
            _xpsfixedpage = xpsfixedpages;
            _pageSize = new System.Windows.Size();
        }

        public override bool IsPageCountValid
        {
            get { return true; }
        }

        public override Size PageSize
        {
            set
            {
                _pageSize = value;
            }
            get
            {
                return _pageSize;
            }
        }

        public override IDocumentPaginatorSource Source
        {
            get
            {
                return _documentpaginatorsource;
            }
        }

        public override int PageCount
        {
            get { return _xpsfixedpage.Length; }
        }

        /// <summary>キャンバスオブジェクトのページを取得する</summary>
        /// <param name="pageNumber">取得したいページのインデックス番号</param>
        /// <returns>ドキュメントのページ</returns>
        public override DocumentPage GetPage(int pageNumber)
        {
            // Loaded afresh on every call; pageNumber is used directly as an array index, so a
            // value outside 0 to PageCount-1 throws.
            FixedPage fixedpage = _xpsfixedpage[pageNumber].GetFixedPage();

            // Only direct Canvas children of the page are checked; each element inside them is
            // measured and arranged at the full page size.
            foreach (UIElement child in fixedpage.Children)
            {
                Canvas canvas = child as Canvas;
                if (canvas == null)
                {
                    continue;
                }
                bool flag;
                // Removing an element during enumeration would invalidate the enumerator, so after
                // each removal the inner foreach stops and the whole Canvas is walked again. The
                // loop ends after a pass with no exception: if the second of five elements throws,
                // it is removed and the remaining four are laid out again.
                do
                {
                    flag = false;
                    foreach(UIElement uielement in canvas.Children)
                    {
                        flag = false;
                        try
                        {
                            Size size = new Size(fixedpage.Width, fixedpage.Height);
                            uielement.Measure(size);
                            uielement.Arrange(new Rect(size));
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(StringTable.DecodedText01(), e.Message);
                            Console.WriteLine(e.StackTrace);
                        
                            //実際の文書から要素を削除
                            canvas.Children.Remove(uielement);
                            //さらに削除要素を除いたドキュメント要素の再ループを行う
                            flag = true;                               
                            break;
                        }
                    }
                }
                while (flag);
            }
            {

                Canvas pVisualCanvas = new Canvas();

                // The size comes from the FixedPage's declared width and height, so 816 by 1056
                // gives a DocumentPage of that size; it is also stored for PageSize.
                _pageSize = new Size(fixedpage.Width, fixedpage.Height);
                fixedpage.Background = new SolidColorBrush(Colors.Transparent);

                pVisualCanvas.Background = new SolidColorBrush(Colors.Transparent);
                // The wrapping Canvas takes the page's size and is measured, arranged and updated
                // before it is returned, so the visual is already laid out.
                pVisualCanvas.Children.Add(fixedpage);
                pVisualCanvas.Width = fixedpage.Width;
                pVisualCanvas.Height = fixedpage.Height;
                pVisualCanvas.Measure(_pageSize);
                pVisualCanvas.Arrange(new Rect(_pageSize));
                pVisualCanvas.UpdateLayout();

                // BleedBox and ContentBox are passed straight from the FixedPage, so the
                // DocumentPage keeps the page's own bleed and content rectangles.
                return new DocumentPage(
                    pVisualCanvas,
                    _pageSize,
                    fixedpage.BleedBox,
                    fixedpage.ContentBox);
            }

        }
    }
}
