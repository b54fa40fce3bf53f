using System;

namespace WELTAREL.PrintPreviewApp.Menu_Dialogs
{
    /// <summary>
    /// Formats numeric edit box text to a set number of decimal places, either rounding or cutting
    /// off extra digits.
    /// </summary>
    public class NumberStringFormatter:IStringFormatter
    {
        /// <summary>
        /// Property for the number of decimal places required for the formatter
        /// </summary>
        private int m_NoOfDecimalPlace;

        /// <summary>
        /// Property that determines whether the EditBox digit need to round up in the format function
        /// </summary>
        private bool m_IfRoundUp;

        // Default Constructor for the NumberStringFormatter class
        public NumberStringFormatter()
        {
            //Set the default number of decimal place to be zero
            m_NoOfDecimalPlace = 0;
            
            //Set the default digit round up behavior to be true;
            m_IfRoundUp = true;
        }

        /// <summary>
        /// Setter for the Boolean value m_IfRoundUp
        /// </summary>
        public bool ShouldRoundUp
        {
            set{m_IfRoundUp = value;}
        }

        /// <summary>
        /// Setter for the number of decimal places
        /// </summary>
        public int NumberOfDecimalPlaces
        {
            set { m_NoOfDecimalPlace = value; }

        }

        /// <summary>
        /// Interger formatter function. Round up or round off the intput edit box digit to integer
        /// </summary>
        /// <param name="Input"></param>
        /// <param name="iNoOfDecimalPlace"></param>
        /// <returns></returns>
        private String NoDecimalPlaceFormatter(String Input, int iNoOfDecimalPlace)
        {

            // This result is overwritten below; only the rounded value is returned.
            string s = System.Convert.ToString(Input);
            decimal decNumber = decimal.Parse(Input);
            // Math.Round on decimal uses banker's rounding, so 2.5 with 0 places gives 2, not 3.
            s = System.Convert.ToString(System.Math.Round(decNumber, iNoOfDecimalPlace));
            return s;
        }
        
        /// <summary>
        /// Non-round function. Always rounds off the input EditBox Digit
        /// </summary>
        /// <param name="Input"></param>
        /// <param name="iNoOfDecimalPlace"></param>
        /// <returns></returns>
        private String NumericStringFormatter(String Input, int iNoOfDecimalPlace)
        {
            string s = Input;
            string sep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // If the number is a floating number
            if (Input.Contains(sep))
            {
                // if the number of decimal place is zero then the digit is trancated
                if (iNoOfDecimalPlace == 0)
                {
                    // Truncate drops the fraction toward zero: -3.7 becomes -3.
                    s = System.Convert.ToString(System.Math.Truncate(decimal.Parse(Input)));
                }
                else// else the digit is left at the number of decimal places
                {
                    // Cuts the text after the given number of decimals, without rounding: 1.239
                    // with 2 places gives 1.23; shorter fractions are kept as they are.
                    if (s.Length > (s.IndexOf(sep) + iNoOfDecimalPlace + sep.Length))
                        s = s.Remove(s.IndexOf(sep) + iNoOfDecimalPlace + sep.Length);
                }
               
            }// if the number does not contain a floating point, no operation is required.
            

            return s;
        }

        /// <summary>
        /// StringToNumber.Convert - Converts Number strings to a single digit string. 
        /// ShouldRoundUp Property determines whether the conversion is about rounding.
        /// Number of places is gathered from the NoOfDecimalPlaces property.
        /// </summary>
        /// <param name="numberString"></param>
        /// <returns>Formatted String</returns>
        public String Convert(String numberString) 
        {
            decimal value4=new decimal(0);
            string strNumberString="";
            // Text that does not parse as a decimal returns an empty string instead of throwing.
            if (System.Decimal.TryParse(numberString, out value4))
            {
                // Round up or round off depends on the boolean flag m_IfRoundUp
                if (m_IfRoundUp)
                {
                    // Formatting works on value4.ToString(), so it follows the current culture
                    // both ways, like the TryParse above.
                    strNumberString = NoDecimalPlaceFormatter(value4.ToString(), m_NoOfDecimalPlace);
                }
                else
                {
                    strNumberString = NumericStringFormatter(value4.ToString(), m_NoOfDecimalPlace);

                }
            }
            return strNumberString;
            
        }
    }
}
