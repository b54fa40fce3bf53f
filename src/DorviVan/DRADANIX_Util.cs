/*
 * Provides the decimal rounding helpers that the analysis classes inherit. ToHalfAdjust rounds
 * halves away from zero, ToRoundUp rounds away from zero and ToRoundDown rounds toward zero, each
 * at iDigits places by scaling through 10^iDigits.
 */
using System;

namespace DorviVan
{
    public class DRADANIX_Util
    {
        #region 四捨五入する
        /// <summary>
        /// 四捨五入する
        /// </summary>
        /// <param name="dValue">元の数値</param>
        /// <param name="iDigits">小数点以下の桁数</param>
        public double ToHalfAdjust(double dValue, int iDigits)
        {
            double dCoef = System.Math.Pow(10, iDigits);
            if (0 < dValue)
            {
                // With 1 digit, 1.25 gives 1.3, and -1.25 takes the other branch and gives -1.3.
                return System.Math.Floor((dValue * dCoef) + 0.5) / dCoef;
            }
            else
            {
                return System.Math.Ceiling((dValue * dCoef) - 0.5) / dCoef;
            }
        }
        #endregion

        #region 切り上げる
        /// <summary>
        /// 切り上げる
        /// </summary>
        /// <param name="dValue">元の数値</param>
        /// <param name="iDigits">小数点以下の桁数</param>
        public double ToRoundUp(double dValue, int iDigits)
        {
            double dCoef = System.Math.Pow(10, iDigits);
            if (0 < dValue)
            {
                // Away from zero: 31.25 at 0 digits gives 32, and -31.25 gives -32.
                return Math.Ceiling(dValue * dCoef) / dCoef;
            }
            else
            {
                return Math.Floor(dValue * dCoef) / dCoef;
            }
        }
        #endregion

        #region 切り捨てる
        /// <summary>
        /// 切り捨てる
        /// </summary>
        /// <param name="dValue">元の数値</param>
        /// <param name="iDigits">小数点以下の桁数</param>
        public double ToRoundDown(double dValue, int iDigits)
        {
            double dCoef = System.Math.Pow(10, iDigits);
            if (0 < dValue)
            {
                // Toward zero: 99.5 at 0 digits gives 99, and -2.7 gives -2.
                return Math.Floor(dValue * dCoef) / dCoef;
            }
            else
            {
                return Math.Ceiling(dValue * dCoef) / dCoef;
            }
        }
        #endregion
    }
}
