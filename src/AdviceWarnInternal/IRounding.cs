/*
 * Declares rounding a double to a digit count: half-adjust, up, or down.
 */
namespace AdviceWarnInternal
{
  internal interface IRounding
  {
    double ToHalfAdjust(double dValue, int iDigits);

    double ToRoundUp(double dValue, int iDigits);

    double ToRoundDown(double dValue, int iDigits);
  }
}
