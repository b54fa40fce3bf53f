/*
 * Holds the page layout settings for N-up, booklet and poster printing and derives layout figures
 * from them. Type picks the layout and OrderType the placement of pages on a sheet, while the
 * other fields control borders, poster margin and booklet binding. Enabled gates the page count,
 * canvas count, page index and layout-kind queries, which report 0, false or an empty list when it
 * is off. Validate corrects OrderType for the Type and orientation. The canvas counts give the
 * grid that GetNin1PageIndexVector walks to number pages. NUpPTHandler does all print ticket
 * reading and writing.
 */
using System;
using PrintTicketHandlers;
using System.Collections.ObjectModel;
using System.Xml;
using PrintTicketLib.KMGraphicsTypes;
using PrintTicketLib.TalbeDex.PrintTicketHandler;

namespace PrintTicketLib.TalbeDex
{
    public class NIn1Data : IPrintTicketData
    {
        #region メンバ変数

        /// <summary>
        /// When false, the page count, grid, page index and layout-kind queries report no layout,
        /// but Type and the other fields keep their values.
        /// </summary>
        private bool m_Enabled;
        /// <summary>
        /// ENIn1TypeOptionMin is the two-pages-per-sheet layout, as GetNIn1PageCount gives 2 for
        /// it.
        /// </summary>
        private Schema.NIn1DataSchema.ENIn1TypeOption m_Type;
        private Schema.NIn1DataSchema.ENIn1OrderTypeOption m_OrderType;
        private bool m_NupBorderEnabled;
        private Schema.NIn1DataSchema.ENIn1BorderTypeOption m_NupBorderType;
        private bool m_PosterMarginEnabled;
        private Schema.NIn1DataSchema.ENIn1BookletBindingTypeOption m_BookletBindingType;
        private bool m_BookletBorderEnabled;

        #endregion

        #region プロパティ.

        public bool Enabled
        {
            set
            {
                this.m_Enabled = value;
            }
            get
            {
                return this.m_Enabled;
            }
        }

        public Schema.NIn1DataSchema.ENIn1TypeOption Type
        {
            set
            {
                this.m_Type = value;
            }
            get
            {
                return this.m_Type;
            }
        }

        public Schema.NIn1DataSchema.ENIn1OrderTypeOption OrderType
        {
            set
            {
                this.m_OrderType = value;
            }
            get
            {
                return this.m_OrderType;
            }
        }

        public bool NupBorderEnabled
        {
            set
            {
                this.m_NupBorderEnabled = value;
            }
            get
            {
                return this.m_NupBorderEnabled;
            }
        }

        public Schema.NIn1DataSchema.ENIn1BorderTypeOption NupBorderType
        {
            set
            {
                this.m_NupBorderType = value;
            }
            get
            {
                return this.m_NupBorderType;
            }
        }

        public bool PosterMarginEnabled
        {
            set
            {
                this.m_PosterMarginEnabled = value;
            }
            get
            {
                return this.m_PosterMarginEnabled;
            }
        }

        public Schema.NIn1DataSchema.ENIn1BookletBindingTypeOption BookletBindingType
        {
            set
            {
                this.m_BookletBindingType = value;
            }
            get
            {
                return this.m_BookletBindingType;
            }
        }

        public bool BookletBorderEnabled
        {
            set
            {
                this.m_BookletBorderEnabled = value;
            }
            get
            {
                return this.m_BookletBorderEnabled;
            }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Starts disabled with every enum at its Min value. The Min order type differs from
        /// NUpUpperLeftRows, the order that SetDefaultNIn1OrderType chooses.
        /// </summary>
        public NIn1Data()
        {
            this.Enabled = false;
            this.Type = Schema.NIn1DataSchema.ENIn1TypeOption.ENIn1TypeOptionMin;
            this.OrderType = Schema.NIn1DataSchema.ENIn1OrderTypeOption.ENIn1OrderTypeOptionMin;
            this.NupBorderEnabled = false;
            this.NupBorderType = Schema.NIn1DataSchema.ENIn1BorderTypeOption.ENIn1BorderTypeOptionMin;
            this.PosterMarginEnabled = false;
            this.BookletBindingType = Schema.NIn1DataSchema.ENIn1BookletBindingTypeOption.ENIn1BookletBindingTypeOptionMin;
            this.BookletBorderEnabled = false;
        }

        #endregion

        #region メソッド

        public bool IsPosterMarginEnabled()
        {
            // Unlike the layout-kind checks, this and IsXIn1BorderEnabled return their flag even
            // when Enabled is false.
            return this.PosterMarginEnabled;
        }

        public bool IsXIn1BorderEnabled()
        {
            return this.NupBorderEnabled;
        }

        public bool IsXIn1BorderIsFrame()
        {
            // A Min border type counts as the frame case. With borders off, this method and
            // IsXIn1BorderIsLine both return false whatever the type.
            return this.NupBorderEnabled && (this.NupBorderType == Schema.NIn1DataSchema.ENIn1BorderTypeOption.ENIn1BorderTypeOptionMin);
        }

        public bool IsXIn1BorderIsLine()
        {
            return this.NupBorderEnabled && (this.NupBorderType == Schema.NIn1DataSchema.ENIn1BorderTypeOption.NUpBorderTypeLine);
        }

        /// <summary>
        /// デフォルト値設定のメソッド
        /// </summary>
        public void SetDefault()
        {
            // Only Enabled is cleared, and type, order, border and other settings stay as they
            // are; Disable has the same effect.
            this.Enabled = false;
        }

        public void SetDefaultNIn1OrderType()
        {
            // For a 2-in-1 layout this order is outside the allowed set, so Validate later turns
            // it into Min in portrait or NUpTopToBottom in landscape.
            this.OrderType = Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpUpperLeftRows;
        }

        public void SetDefaultNIn1Border()
        {
            this.NupBorderEnabled = false;
        }

        public void SetDefaultNIn1BorderType()
        {
            // Min is the frame style, as IsXIn1BorderIsFrame reads it.
            this.NupBorderType = Schema.NIn1DataSchema.ENIn1BorderTypeOption.ENIn1BorderTypeOptionMin;
        }

        public void SetDefaultBookletBindingType()
        {
            this.BookletBindingType = Schema.NIn1DataSchema.ENIn1BookletBindingTypeOption.ENIn1BookletBindingTypeOptionMin;
        }

        public void SetDefaultBookletBorder()
        {
            this.BookletBorderEnabled = false;
        }

        public void SetDefaultPosterMargin()
        {
            this.PosterMarginEnabled = false;
        }
    

        /// <summary>
        /// N-in1設定OFFのメソッド
        /// </summary>
        public void Disable()
        {
            this.Enabled = false;
        }

        /// <summary>
        /// N-in1の設定条件を満たしているかチェックして、満たしていない場合は修正をかける処理
        /// </summary>
        public void Validate(Schema.PageOrientationDataSchema.EOrientationOption orientation)
        {
            // Enabled is not checked, so a disabled instance is corrected too. Booklet and poster
            // types reach the default case and are left unchanged.
            switch (this.Type)
            {
                case Schema.NIn1DataSchema.ENIn1TypeOption.ENIn1TypeOptionMin:
                    // In portrait, 2-in-1 allows Min and NUpRightToLeft; in landscape it allows
                    // NUpTopToBottom and NUpBottomToTop. Each landscape order maps to its portrait
                    // partner and back.
                    if (orientation == Schema.PageOrientationDataSchema.EOrientationOption.Portrait)
                    {
                        if (this.OrderType == Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpTopToBottom)
                        {
                            this.OrderType = Schema.NIn1DataSchema.ENIn1OrderTypeOption.ENIn1OrderTypeOptionMin;
                        }
                        else if (this.OrderType == Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpBottomToTop)
                        {
                            this.OrderType = Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpRightToLeft;
                        }
                        else if (this.OrderType == Schema.NIn1DataSchema.ENIn1OrderTypeOption.ENIn1OrderTypeOptionMin
                            || this.OrderType == Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpRightToLeft)
                        {
                            //正常範囲内.
                        }
                        else
                        {
                            // Any other order, such as NUpUpperLeftRows, falls back to Min.
                            this.OrderType = Schema.NIn1DataSchema.ENIn1OrderTypeOption.ENIn1OrderTypeOptionMin;
                        }
                    }
                    else
                    {
                        if (this.OrderType == Schema.NIn1DataSchema.ENIn1OrderTypeOption.ENIn1OrderTypeOptionMin)
                        {
                            this.OrderType = Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpTopToBottom;
                        }
                        else if (this.OrderType == Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpRightToLeft)
                        {
                            this.OrderType = Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpBottomToTop;
                        }
                        else if (this.OrderType != Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpTopToBottom
                            && this.OrderType != Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpBottomToTop)
                        {
                            // Orders outside the landscape pair, for example NUpUpperLeftColumns,
                            // become NUpTopToBottom.
                            this.OrderType = Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpTopToBottom;
                        }
                    }
                    break;
                case Schema.NIn1DataSchema.ENIn1TypeOption.NUp4In1:
                case Schema.NIn1DataSchema.ENIn1TypeOption.NUp6In1:
                case Schema.NIn1DataSchema.ENIn1TypeOption.NUp9In1:
                case Schema.NIn1DataSchema.ENIn1TypeOption.NUp16In1:
                    // The four 2-in-1 orders are not grid orders, so here they become
                    // NUpUpperLeftRows. Other orders, such as the column or right-hand orders, are
                    // kept.
                    if (this.OrderType == Schema.NIn1DataSchema.ENIn1OrderTypeOption.ENIn1OrderTypeOptionMin
                        || this.OrderType == Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpRightToLeft
                        || this.OrderType == Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpBottomToTop
                        || this.OrderType == Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpTopToBottom)
                    {
                        this.OrderType = Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpUpperLeftRows;
                    }
                    break;
                    
                default:
                    break;
            }
        }

        /// <summary>
        /// N-in1の1枚あたりのページ数を返すメソッド
        /// </summary>
        public UInt32 GetNIn1PageCount()
        {
            UInt32 nCount = 0;
            // Zero means no N-up: either the feature is off or Type is not one of the five N-up
            // kinds. The count equals the product of the two canvas counts, so 6-in-1 portrait
            // gives 3 × 2 = 6.
            if (this.Enabled)
            {
                switch (this.Type)
                {
                    case Schema.NIn1DataSchema.ENIn1TypeOption.ENIn1TypeOptionMin:
                        nCount = 2;
                        break;
                    case Schema.NIn1DataSchema.ENIn1TypeOption.NUp4In1:
                        nCount = 4;
                        break;
                    case Schema.NIn1DataSchema.ENIn1TypeOption.NUp6In1:
                        nCount = 6;
                        break;
                    case Schema.NIn1DataSchema.ENIn1TypeOption.NUp9In1:
                        nCount = 9;
                        break;
                    case Schema.NIn1DataSchema.ENIn1TypeOption.NUp16In1:
                        nCount = 16;
                        break;
                    default:
                        nCount = 0;
                        break;
                }
            }
            return nCount;
        }

        /// <summary>
        /// Maps the landscape 2-in-1 orders onto their portrait partners without needing the
        /// orientation, as Validate's portrait branch does. NUpTopToBottom gives Min and
        /// NUpBottomToTop gives NUpRightToLeft. Any other type or order passes through unchanged,
        /// and Enabled is not checked.
        /// </summary>
        public Schema.NIn1DataSchema.ENIn1OrderTypeOption GetNormalizedOrderType()
        {
            if (this.Type == Schema.NIn1DataSchema.ENIn1TypeOption.ENIn1TypeOptionMin)
            {
                if (this.OrderType == Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpTopToBottom)
                {
                    return Schema.NIn1DataSchema.ENIn1OrderTypeOption.ENIn1OrderTypeOptionMin;
                }
                else if (this.OrderType == Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpBottomToTop)
                {
                    return Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpRightToLeft;
                }
                else
                {
                    return this.OrderType;
                }
            }
            else
            {
                return this.OrderType;
            }
        }

        public int GetCanvasCountX(Schema.PageOrientationDataSchema.EOrientationOption orientation)
        {
            int canvasCountX = 0;

            if (this.Enabled)
            {
                switch (this.Type)
                {
                    case Schema.NIn1DataSchema.ENIn1TypeOption.ENIn1TypeOptionMin:
                        // 2-in-1 puts pages side by side in portrait (2 × 1) and stacks them in
                        // landscape (1 × 2); GetCanvasCountY swaps the same way.
                        canvasCountX = orientation == Schema.PageOrientationDataSchema.EOrientationOption.Portrait ? 2 : 1;
                        break;
                    case Schema.NIn1DataSchema.ENIn1TypeOption.NUp4In1:
                        canvasCountX = 2;
                        break;
                    case Schema.NIn1DataSchema.ENIn1TypeOption.NUp6In1:
                        // 6-in-1 is 3 columns by 2 rows in portrait and 2 by 3 in landscape;
                        // 4-in-1, 9-in-1 and 16-in-1 use square grids that ignore orientation.
                        canvasCountX = orientation == Schema.PageOrientationDataSchema.EOrientationOption.Portrait ? 3 : 2;
                        break;
                    case Schema.NIn1DataSchema.ENIn1TypeOption.NUp9In1:
                        canvasCountX = 3;
                        break;
                    case Schema.NIn1DataSchema.ENIn1TypeOption.NUp16In1:
                        canvasCountX = 4;
                        break;
                    default:
                        canvasCountX = 0;
                        break;
                }
            }
            return canvasCountX;
        }

        /// <summary>
        /// These values must stay paired with GetCanvasCountX, because GetNin1PageIndexVector walks
        /// the grid that both counts define.
        /// </summary>
        public int GetCanvasCountY(Schema.PageOrientationDataSchema.EOrientationOption orientation)
        {
            int canvasCountY = 0;

            if (this.Enabled)
            {
                switch (this.Type)
                {
                    case Schema.NIn1DataSchema.ENIn1TypeOption.ENIn1TypeOptionMin:
                        canvasCountY = orientation == Schema.PageOrientationDataSchema.EOrientationOption.Portrait ? 1 : 2;
                        break;
                    case Schema.NIn1DataSchema.ENIn1TypeOption.NUp4In1:
                        canvasCountY = 2;
                        break;
                    case Schema.NIn1DataSchema.ENIn1TypeOption.NUp6In1:
                        canvasCountY = orientation == Schema.PageOrientationDataSchema.EOrientationOption.Portrait ? 2 : 3;
                        break;
                    case Schema.NIn1DataSchema.ENIn1TypeOption.NUp9In1:
                        canvasCountY = 3;
                        break;
                    case Schema.NIn1DataSchema.ENIn1TypeOption.NUp16In1:
                        canvasCountY = 4;
                        break;
                    default:
                        canvasCountY = 0;
                        break;
                }
            }
            return canvasCountY;
        }



        public void GetNin1PageIndexVector(Schema.PageOrientationDataSchema.EOrientationOption orientation,
            ref System.Collections.ObjectModel.Collection<int> pageIndexVector)
        {
            // A null collection is ignored. Otherwise it is cleared first, so a disabled layout
            // leaves it empty because both counts are 0.
            if (pageIndexVector != null)
            {
                pageIndexVector.Clear();

                int sizeX = GetCanvasCountX(orientation);
                int sizeY = GetCanvasCountY(orientation);

                // Cells are visited row by row from the top left, and each entry is the 1-based
                // source page number for that cell.
                for (int y = 0; y < sizeY; ++y)
                {
                    for (int x = 0; x < sizeX; ++x)
                    {
                        int pageIndex = 0;
                        switch (this.OrderType)
                        {
                            case Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpBottomToTop: 
                                if (this.Type == Schema.NIn1DataSchema.ENIn1TypeOption.ENIn1TypeOptionMin)
                                {
                                    // Only 2-in-1 handles this order: in landscape the grid is 1 ×
                                    // 2, so row 0 gets page 2 and row 1 gets page 1. Other types
                                    // leave 0 and add nothing.
                                    pageIndex = sizeY - y;
                                }
                                break;

                            case Schema.NIn1DataSchema.ENIn1OrderTypeOption.ENIn1OrderTypeOptionMin:
                            case Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpTopToBottom:
                            case Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpUpperLeftRows:
                                // Row-major numbering: a 2 × 2 grid gives 1, 2, 3, 4.
                                pageIndex = y * sizeX + x + 1;
                                break;

                            case Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpUpperLeftColumns:
                                // Column-major numbering: a 2 × 2 grid gives 1, 3, 2, 4 in
                                // visiting order.
                                pageIndex = x * sizeY + y + 1;
                                break;

                            case Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpRightToLeft:
                            case Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpUpperRightRows:
                                // Rows are numbered right to left: a 2 × 2 grid gives 2, 1, 4, 3,
                                // and 2-in-1 portrait (2 × 1) gives 2, 1.
                                pageIndex = sizeX - x + (y * (sizeX + 0));
                                break;

                            case Schema.NIn1DataSchema.ENIn1OrderTypeOption.NUpUpperRightColumns:
                                // Columns are numbered from the right: a 2 × 2 grid gives 3, 1, 4,
                                // 2.
                                pageIndex = (sizeX - x - 1) * sizeY + y + 1;
                                break;

                            default:
                                pageIndex = 0;
                                break;
                        }
                        // Cells left at 0 are skipped, so the vector can be shorter than the grid.
                        if (pageIndex != 0)
                        {
                            pageIndexVector.Add(pageIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Poster types map to their tiles per side (2, 3 or 4), and every other type, N-up and
        /// booklet included, gives 1. Enabled is not consulted.
        /// </summary>
        private int getBookletPosterCount()
        {
            int bookletPosterCount = 0;
            switch (this.Type)
            {
                case Schema.NIn1DataSchema.ENIn1TypeOption.Poster22:
                    bookletPosterCount = 2;
                    break;
                case Schema.NIn1DataSchema.ENIn1TypeOption.Poster33:
                    bookletPosterCount = 3;
                    break;
                case Schema.NIn1DataSchema.ENIn1TypeOption.Poster44:
                    bookletPosterCount = 4;
                    break;
                default:
                    bookletPosterCount = 1;
                    break;
            }
            return bookletPosterCount;
        }

        /// <summary>
        /// N in 1かどうか
        /// </summary>
        public bool IsXIn1()
        {
            // Min counts as the 2-in-1 layout, so this is true for the same five types that give a
            // nonzero page count.
            return this.Enabled
                && (this.Type == Schema.NIn1DataSchema.ENIn1TypeOption.ENIn1TypeOptionMin
                    || this.Type == Schema.NIn1DataSchema.ENIn1TypeOption.NUp4In1
                    || this.Type == Schema.NIn1DataSchema.ENIn1TypeOption.NUp6In1
                    || this.Type == Schema.NIn1DataSchema.ENIn1TypeOption.NUp9In1
                    || this.Type == Schema.NIn1DataSchema.ENIn1TypeOption.NUp16In1);
        }

        public bool IsBooklet()
        {
            // Like IsXIn1, this and IsPoster require Enabled, and since the types differ, at most
            // one of the three is true at a time.
            return this.Enabled && this.Type == Schema.NIn1DataSchema.ENIn1TypeOption.Booklet;
        }

        public bool IsPoster()
        {
            return this.Enabled
                && (this.Type == Schema.NIn1DataSchema.ENIn1TypeOption.Poster22
                    || this.Type == Schema.NIn1DataSchema.ENIn1TypeOption.Poster33
                    || this.Type == Schema.NIn1DataSchema.ENIn1TypeOption.Poster44);
        }

        public bool IsDisabled()
        {
            return !this.Enabled;
        }

        public KMPageOrientationData GetFirstPageOrientationFromOutputOrientation(ref KMPageOrientationData pageOrientationData)
        {
            // When a switch is needed, it is applied to the newly constructed instance that is
            // returned.
            KMPageOrientationData result = new KMPageOrientationData(pageOrientationData);
            if (this.IsReversesOrientation())
            {
                result.SwitchOrientation();
            }
            return result;
        }

        /// <summary>
        /// True only for the layouts whose grid dimensions swap with orientation, 2-in-1 and
        /// 6-in-1; the square 4, 9 and 16 grids do not reverse it.
        /// </summary>
        public bool IsReversesOrientation()
        {
            bool reverseOrientation = false;
            if (this.Enabled)
            {
                switch (this.Type)
                {
                    case Schema.NIn1DataSchema.ENIn1TypeOption.ENIn1TypeOptionMin:
                    case Schema.NIn1DataSchema.ENIn1TypeOption.NUp6In1:
                        reverseOrientation = true;
                        break;

                    default:
                        reverseOrientation = false;
                        break;
                }
            }
            return reverseOrientation;
        }

        /// <summary>
        /// Finds the largest scale at which countX by countY canvases fit inside the rendering area
        /// less the margin. The larger of marginArea.X and marginArea.Y is taken off both ends of
        /// each axis, and the smaller axis scale wins. Example: a 1000 × 1400 area, margins 10 and
        /// 20, a 300 × 400 canvas and a 2 × 2 grid give (1000 − 40) / 600 = 1.6 and (1400 − 40) /
        /// 800 = 1.7, so the result is 1.6.
        /// </summary>
        private static double calcAutoPosterScale(SizeD canvasSize, SizeD renderingDataSize, RectD marginArea, uint countX, uint countY)
        {
            double margin = (marginArea.X > marginArea.Y) ? (marginArea.X) : (marginArea.Y);
            // A zero count or canvas size divides by zero in double arithmetic, which yields
            // infinity or NaN rather than an exception.
            double scaleX = (renderingDataSize.Width - margin * 2) / (countX * canvasSize.Width);

            double scaleY = (renderingDataSize.Height - margin * 2) / (countY * canvasSize.Height);

            double newScale = (scaleX > scaleY) ? scaleY : scaleX;

            return newScale;
        }

        #endregion

        #region IPrintTicketDataの実装

        public bool ApplyTo(XmlDocument printTicket)
        {
            // Existing N-up data is removed first, so SetData writes onto a ticket without the old
            // settings.
            this.RemoveFrom(printTicket);
            NUpPTHandler handler = new NUpPTHandler(printTicket);
            handler.SetData(this);
            return true;
        }

        public bool ApplyTo(XmlDocument printTicket, out EPrintTicketResult result)
        {
            this.RemoveFrom(printTicket);
            NUpPTHandler handler = new NUpPTHandler(printTicket);
            handler.SetData(this);
            result = EPrintTicketResult.Success;
            return true;
        }

        public bool RetrieveFrom(XmlDocument printTicket)
        {
            // A fresh instance holds the constructor defaults, so any field GetData leaves unset
            // arrives as that default rather than this instance's previous value. If GetData
            // throws, this instance is left unchanged.
            NIn1Data receive = new NIn1Data();
            NUpPTHandler handler = new NUpPTHandler(printTicket);
	        handler.GetData(receive);

            this.BookletBindingType = receive.BookletBindingType;
            this.BookletBorderEnabled = receive.BookletBorderEnabled;
            this.Enabled = receive.Enabled;
            this.NupBorderEnabled = receive.NupBorderEnabled;
            this.NupBorderType = receive.NupBorderType;
            this.OrderType = receive.OrderType;
            this.PosterMarginEnabled = receive.PosterMarginEnabled;
            this.Type = receive.Type;
            return true;
        }

        public bool RetrieveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            NIn1Data receive = new NIn1Data();
            NUpPTHandler handler = new NUpPTHandler(printTicket);
            handler.GetData(receive);

            this.BookletBindingType = receive.BookletBindingType;
            this.BookletBorderEnabled = receive.BookletBorderEnabled;
            this.Enabled = receive.Enabled;
            this.NupBorderEnabled = receive.NupBorderEnabled;
            this.NupBorderType = receive.NupBorderType;
            this.OrderType = receive.OrderType;
            this.PosterMarginEnabled = receive.PosterMarginEnabled;
            this.Type = receive.Type;
            result = EPrintTicketResult.Success;
            return true;
        }

        public bool RemoveFrom(XmlDocument printTicket)
        {
            // The N-up data is removed regardless of Enabled or Type.
            NUpPTHandler handler = new NUpPTHandler(printTicket);
            handler.DeleteData();
            return true;
        }

        public bool RemoveFrom(XmlDocument printTicket, out EPrintTicketResult result)
        {
            NUpPTHandler handler = new NUpPTHandler(printTicket);
            handler.DeleteData();

            result = EPrintTicketResult.Success;
            return true;
        }

        #endregion
    }
}
