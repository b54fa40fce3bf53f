/*
 * Decodes the first frame of an image stream and reduces it to a grid of areas, each 1 if it holds
 * any non-white pixel and 0 otherwise. FileRead copies the pixels, scales the 1/96-inch margins to
 * pixels with the frame DPI, and counts how many iAreaSize squares fit inside the margins. The
 * first Rotate turns the packed pixel bytes into a width-by-height array of 0 and 1. The second
 * Rotate folds that array into the [height, width] area grid, which FileRead returns along with
 * the frame and the area counts. Exceptions inside FileRead are caught and reported as false.
 */
using System;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Media;

namespace DorviVan
{
    public class DRADANIX_FileRead : DRADANIX_Util
    {
        #region ファイルを読み込む
        /// <summary>
        /// ファイルを読み込む
        /// </summary>
        /// <param name="bmpData">画像ストリーム</param>
        /// <param name="iAreaSize">画像解析エリア</param>
        /// <param name="iMargin">マージン値</param>
        /// <param name="byResult">解析結果配列</param>
        /// <returns>処理結果</returns>
        public bool FileRead(Stream bmpData, int iAreaSize, int[] iMargin,
                              ref byte[,] byResult, ref BitmapFrame frame,
                              ref int iArrayNumW, ref int iArrayNumH)
        {
            Console.Write("FileRead() Start\r\n");

            bool bRet = true;
            try
            {
                // 画像情報を取得する
                BitmapDecoder photoDecoder
                    = BitmapDecoder.Create(bmpData, BitmapCreateOptions.None, 
                                           BitmapCacheOption.Default);
                // Any later frames are ignored.
                frame = photoDecoder.Frames[0];

                int iWidth = frame.PixelWidth;
                int iBinaryImageStride;
                byte[] binaryImagePixelBits; 
                int[] iTemp;
                int iWidthPix;
                int iHeightPix;
                byte[,] byTemp;

                // (a) Ceiling of (w * depth /8)
                PixelFormat pf = frame.Format;
                // The stride is bits per row rounded up to whole bytes: 10 pixels at 1 bpp give
                // (10+7)/8 = 2 bytes, and 10 pixels at 24 bpp give 30.
                iBinaryImageStride = (iWidth * pf.BitsPerPixel + 7) / 8;

                // 画素情報配列
                binaryImagePixelBits = new byte[iBinaryImageStride * frame.PixelHeight];

                // 画素情報を取得する
                frame.CopyPixels(binaryImagePixelBits, iBinaryImageStride, 0);

                // マージン情報、解像度情報による補正
                iTemp = new int[] {Convert.ToInt32(ToRoundUp(iMargin[0] * (frame.DpiX / 96.0), 0)),
                                  Convert.ToInt32(ToRoundUp(iMargin[1] * (frame.DpiY / 96.0), 0)),
                                  Convert.ToInt32(ToRoundUp(iMargin[2] * (frame.DpiX / 96.0), 0)),
                                  Convert.ToInt32(ToRoundUp(iMargin[3] * (frame.DpiY / 96.0), 0))};

                // 左・右のマージン値
                iWidthPix = frame.PixelWidth - (iTemp[0] + iTemp[2]);
                // 上・下のマージン値
                iHeightPix = frame.PixelHeight - (iTemp[1] + iTemp[3]);

                // エリア最大数
                iArrayNumW = TtlNumCtl(iWidthPix, iAreaSize);
                // The margins were scaled by DPI/96 and rounded up, so 10 at 300 dpi is 31.25 and
                // becomes 32 pixels. The area counts round up too, so 100 usable pixels with areas
                // of 11 give 10 areas.
                iArrayNumH = TtlNumCtl(iHeightPix, iAreaSize);

                // 添え字チェック(0以下はエラーとする)
                if ((0 >= iArrayNumW) || (0 >= iArrayNumH))
                {
                    // A zero count means no area fits, for example when the margins cover the full
                    // width; the whole read is then reported as failed.
                    Console.Write("Array Out of Rang\r\n");

                    bRet = false;
                    Console.Write("FileRead() Fin\r\n");
                    return bRet;
                }

                Console.Write("ImageWidth=" + iArrayNumW + "," + 
                              "ImageHeight=" + iArrayNumH +"\r\n");

                // マージン情報を利用して、エリア解析を行う
                byTemp = new byte[frame.PixelWidth, frame.PixelHeight];

                // byTemp is indexed [x, y], width first, and its cells start at 0, so only
                // non-white pixels are written.
                Rotate(frame.Format.BitsPerPixel, binaryImagePixelBits, 
                       frame.PixelWidth, frame.PixelHeight, ref byTemp);

                // The area grid is height first, [row, column], which is how DRADANIX_WhitePaper
                // indexes it.
                byResult = new byte[iArrayNumH,iArrayNumW];
                Rotate(byTemp, frame, iArrayNumW, iArrayNumH, iAreaSize, iTemp, ref byResult);
            }
            catch (Exception e)
            {
                // Any exception lands here and makes the method return false, including a decode
                // error, a null stream, or an area size of 0 dividing in TtlNumCtl.
                Console.WriteLine("FileRead():Exception={0}", e);

                bRet = false;
            }

            Console.Write("FileRead() Fin\r\n");
            return bRet;
        }
        #endregion

        #region ピント情報配列化
        /// <summary>
        /// ピント情報配列化(1ページ全体)
        /// </summary>
        /// <param name="iBpp">一ピクセルあたりのビット数</param>
        /// <param name="bInput">入力配列</param>
        /// <param name="iArrayW">幅方向の画素数</param>
        /// <param name="iArrayH">高さ方向の画素数</param>
        /// <param name="byResult">出力配列</param>
        private void Rotate(int iBpp, byte[] bInput, int iArrayW, int iArrayH, ref byte[,] byResult)
        {
            Console.Write("Rotate() Start\r\n");

            // Packed formats below 8 bpp: a pixel counts as white only when all of its bits are 1.
            // For example, at 1 bpp pixel 3 of a row uses mask 0x10, and at 4 bpp pixel 1 uses
            // mask 0x0F.
            if (iBpp < 8)
            {
                // Rows are addressed with the padded stride, the same formula FileRead used for
                // CopyPixels.
                int iStride = (iArrayW * iBpp + 7) / 8;
                for (int y = 0; y < iArrayH; y++)
                {
                    for (int x = 0; x < iArrayW; x++)
                    {
                        int iBit = x * iBpp;
                        int iMask = ((1 << iBpp) - 1) << (8 - iBpp - (iBit % 8));
                        if ((bInput[y * iStride + iBit / 8] & iMask) != iMask)
                        {
                            byResult[x, y] = 1;
                        }
                    }
                }
                Console.Write("Rotate() Fin\r\n");
                return;
            }

            // For whole-byte formats the pixels are walked byte by byte. iCnt counts the bytes of
            // the current pixel already seen as white, iArray is the column and iLoop the row. At
            // 24 bpp iRest is 2, so three bytes make one pixel; at 8 bpp iRest is 0 and every byte
            // takes the else branch.
            int iRest = iBpp / 8 - 1; // 余りバイト数
            int iCnt = 0;
            int iArray = 0;
            int iLoop = 0; // ループ回数

            for (int i = 0; i < bInput.Length; i++)
            {
                // The row advances when a pixel starts after iArrayW columns. This works because
                // the stride formula adds no padding to rows of whole-byte pixels.
                if (iArray == iArrayW)
                {
                    iArray = 0;
                    iLoop++;
                }

                // 1Pixel+余りバイト数
                if (iCnt != iRest)
                {
                    // ブラックの場合
                    if (bInput[i] != 0xFF)        
                    {
                        byResult[iArray, iLoop] = 1;

                        // A dark byte decides the pixel, so its remaining bytes are skipped. With
                        // bytes 0xFF, 0x00, 0x40 at 24 bpp, the second byte marks the pixel and i
                        // moves past the third.
                        i += (iRest - iCnt);
                        iCnt = 0;
                        iArray++;
                    }
                    else // ホワイトの場合
	                {
                        iCnt++;
	                }
                }
                else
                {
                    // 余りバイト数まで到達
                    // The last byte is a colour at 8 and 24 bits; at 32 bits it is alpha or
                    // padding and is not tested.
                    if (iBpp != 32 && bInput[i] != 0xFF)
                    {
                        byResult[iArray, iLoop] = 1;
                    }
                    iCnt = 0;
                    iArray++;
                }
            }
            Console.Write("Rotate() Fin\r\n");
        }
        #endregion

        #region 歪み移動したPixel配列取得
        /// <summary>
        /// 歪み移動したPixel配列取得
        /// </summary>
        private void Rotate(byte[,] byInput, BitmapFrame frame,
                                int iArrayW, int iArrayH, int iPixSize,
                                int[] iMargin, ref byte[,] byResult)
        {
            Console.Write("Rotate() Start\r\n");

            int iWidthNum = iArrayW;
            int iHeightNum = iArrayH;
            int iCnt1 = 0;
            int iCnt2 = 0;

            try
            {
                for (int i = 0; i < iHeightNum; i++)
                {
                    iCnt1 = 0;

                    // Each area starts iPixSize pixels further on, offset by the top (index 1) and
                    // left (index 0) margins. Here x walks rows and y walks columns, so byInput[y,
                    // x] is column then row. With areas of 11 and a top margin of 32, area row 2
                    // starts at pixel row 54.
                    int iHeightTemp = (i * iPixSize) + iMargin[1];
                    for (int j = 0; j < iWidthNum; j++)
                    {
                        int iWidthTemp = (j * iPixSize) + iMargin[0];
                        for (int x = iHeightTemp; x < (iHeightTemp + iPixSize); x++)
                        {
                            // Rows and columns past the bottom (index 3) or right (index 2) margin
                            // are skipped, so the last area may cover fewer pixels.
                            if (x >= (frame.PixelHeight - iMargin[3]))
                            {
                                // 画像の解析範囲外なので、スルー
                                break;
                            }

                            for (int y = iWidthTemp; y < (iWidthTemp + iPixSize); y++)
                            {
                                if (y >= (frame.PixelWidth - iMargin[2]))
                                {
                                    // 画像の解析範囲外なので、スルー
                                    break;
                                }

                                if (byInput[y, x] == 1)
                                {
                                    byResult[iCnt2, iCnt1] = 1;
                                    // One non-white pixel is enough. The break leaves only the
                                    // column loop; the row loop keeps going but can only set the
                                    // same cell again.
                                    break;
                                }
                            }
                        }
                        iCnt1++;
                    }
                    iCnt2++;
                }
            }
            catch (Exception e)
            {
                // Exceptions here are logged and not rethrown, so FileRead does not see them.
                Console.WriteLine("Rotate():Exception={0}", e);
            }

            Console.Write("Rotate() Fin\r\n");
        }
        #endregion

        #region エリア数の割り出し
        /// <summary>
        /// Ceiling division of iNum1 by iNum2: 100 and 11 give 9 with remainder 1, so 10; 99 and 11
        /// give exactly 9.
        /// </summary>
        private int TtlNumCtl(int iNum1, int iNum2)
        {
            Console.Write("TtlNumCtl() Start\r\n");

            int iAnswer = 0;
            int iRest = 0;

            iAnswer = iNum1 / iNum2;
            iRest = iNum1 % iNum2;
            if (0 != iRest)
            {
                iAnswer++; // 余りが出た場合、エリア数を+1する
            }

            Console.Write("TtlNumCtl() Fin\r\n");
            return iAnswer;
        }
        #endregion
    }
}
