using System;
using System.Text;

namespace RendererLib.Utils
{
    public class RomanNumberConverter
    {
        private string _num;

        public RomanNumberConverter(uint num)
        {
            _num = num.ToString();
        }

        ~RomanNumberConverter()
        {
            _num = null;
        }

        /// <summary>
        /// Script converting arabic number to roman numbers
        /// </summary>
        public string ToRoman()
        {
            StringBuilder bufTmp = new StringBuilder();

            for (int i = 0; i < _num.Length; i++)
            {
                bufTmp.Append(CalcDigit(int.Parse(_num[i].ToString()), _num.Length - i - 1));
            }

            string numToConvert = bufTmp.ToString();

            return !string.IsNullOrEmpty(numToConvert.Trim()) ? numToConvert : "0";
        }

        /// <summary>
        /// Calculate roman number from number, and power of ten*3
        /// </summary>
        /// <param name="d">number passed from function</param>
        /// <param name="l">level passed for multiply power of ten</param>
        /// <returns>converted string number</returns>
        private string CalcDigit(int d, int l)
        {
            //questo calcolo serve per convertire il numero
            //nella potenza del numero romano inferiore a 1000
            //la moltiplicazione lascia la stringa da convertire vuota nel caso
            //che il parametro sia 1,2 o 3(livello sotto alle migliaia)
            if (l > 2)
            {
                StringBuilder bufTmp = new StringBuilder();
                for (int i = 0; i < d * Math.Pow(10, l - 3); i++)
                {
                    bufTmp.Append('M');
                }

                return bufTmp.ToString();
            }
            string[] symbol = new string[3] { "IVX", "XLC", "CDM" };
            switch (d)
            {
                case 0:
                    return String.Empty;
                case 1:
                    return String.Format("{0}", symbol[l][0]);
                case 2:
                    return String.Format("{0}{1}", symbol[l][0], symbol[l][0]);
                case 3:
                    return String.Format("{0}{1}{2}", symbol[l][0], symbol[l][0], symbol[l][0]);
                case 4:
                    return String.Format("{0}{1}", symbol[l][0], symbol[l][1]);
                case 5:
                    return String.Format("{0}", symbol[l][1]);
                case 6:
                    return String.Format("{0}{1}", symbol[l][1], symbol[l][0]);
                case 7:
                    return String.Format("{0}{1}{2}", symbol[l][1], symbol[l][0], symbol[l][0]);
                case 8:
                    return String.Format("{0}{1}{2}{3}", symbol[l][1], symbol[l][0], symbol[l][0], symbol[l][0]);
                case 9:
                    return String.Format("{0}{1}", symbol[l][0], symbol[l][2]);
                default:
                    return String.Empty;
            }
        }
    }
}
