/*
 * Turns a text value into a 20-character code of digits and capital letters, and turns such a code
 * back into text. Hash maps each of the last 15 characters of its padded input to a two-digit
 * number. That number depends on the character, its position and the previous number. Hash then
 * reads the 30 digits as ten base-36 pairs. UnHash undoes these steps in reverse order, and no
 * state is kept between calls.
 */
using System;
using System.Windows.Forms;
using System.Text;
using Microsoft.WindowsCE.Forms;
using EvveRix.Registry;
using EvveRix.Registration;

namespace EvveRix.Registration
{
    public class Registration
    {
        public Registration()
        {
        }

		/// <summary>
		/// Returns 20 characters. A null input throws at PadRight, and indexing runs from the end,
		/// so only the last 15 characters of a longer input are used.
		/// </summary>
		public string Hash(string stHash)
        {

            // The stHash string brokedown into characters. Each character is
            // worked on one at a time (in reverse order based on [i]) 
            stHash = stHash.PadRight(15,' ');  
          
            System.String stHashChar = ""; System.String stByteChar = "";
            System.Char chr; int Num = 0; int LastNum = 0; int hcscnt;
            string stReturn = "";
            
            // Brokedown Hash String
            for(hcscnt = 1; hcscnt <= 15; hcscnt++) 
            {
                // When hcscnt is 1 this reads the last character, so the digits are built from the
                // end of the string backwards.
                chr = Convert.ToChar(stHash.Substring(stHash.Length - hcscnt, 1));
                byte[] chrbytes = Encoding.ASCII.GetBytes(new Char[] {chr});
                // Adds the position and the last digit of the previous value to the character code
                // less 32. For two trailing spaces this gives 1, and then 32+2-32+1 = 3.
                Num = Convert.ToInt16(chrbytes[0]) + hcscnt - 32 + (LastNum  - (Convert.ToInt16(LastNum / 10) * 10));

                LastNum  = Num;
                // Keeps the last two digits of Num*7, so 1 becomes 07 and 3 becomes 21. LastNum
                // keeps the value from before this step.
                Num = (Num * 7) - (Convert.ToInt16( (Num * 7) / 100) * 100);
                stByteChar = Convert.ToString(Num);
                // Padding keeps every step at exactly two digits, giving 30 digits, which the next
                // loop splits into ten groups of three.
                stByteChar = stByteChar.PadLeft(2,'0');
                stHashChar = stHashChar + stByteChar;
            }

            // A barrel roll for unique hash reproduction
            String stHashCode = "";
            String stTempCode = "";
            int ascNum1 = 0;
            int ascNum2 = 0;
            String stBuild1 = "";
            String stBuild2 = "";
            Char[] chrarray;

            for(hcscnt = 0; hcscnt <= 9; hcscnt++)
            {
                // Each group, from 000 to 999, is written as two base-36 digits. For example, 072
                // gives 72/36 = 2 with remainder 0, so "20".
                stTempCode = stHashChar.Substring(hcscnt*3,3);
				ascNum1 = Convert.ToInt16(stTempCode) / 36;
				ascNum2 = Convert.ToInt16(stTempCode) - (ascNum1 * 36);

                // ascNum1 is at most 999/36 = 27, so one character always suffices. Values above 9
                // become 'A' onward by adding 55.
                if( ascNum1 > 9 )
                {
                    byte[] byteArray = new byte[1];
                    byteArray[0] = Convert.ToByte(ascNum1 + 55);
                    chrarray = Encoding.ASCII.GetChars(byteArray);
                    stBuild1 = chrarray[0].ToString();
                }
                else
                {
                    stBuild1 = ascNum1.ToString();
                }

                if( ascNum2 > 9 )
                {
                    byte[] byteArray = new byte[1];
                    byteArray[0] = Convert.ToByte(ascNum2 + 55);
                    chrarray = Encoding.ASCII.GetChars(byteArray);
                    stBuild2 = chrarray[0].ToString();
                }
                else
                {
                    stBuild2 = ascNum2.ToString();
                }

                stHashCode = stHashCode + stBuild1 + stBuild2;
            }
            return stHashCode;
        }

		/// <summary>
		/// Expects the 20-character form made by Hash. Any exception, such as from a shorter string
		/// or from a value outside 0 to 255 at Convert.ToByte, makes it return an empty string.
		/// </summary>
		public string UnHash(string stUnhash)
        {
            String stHash = "";
            
            try
            {
                char chr = '\0'; char chr2 = '\0'; int asc = 0; int asc2 = 0; 
                String stAscTot = ""; 
                int hcscnt;
                
                // Unroll the barrel to retrieve familiar Hash
                for(hcscnt = 0; hcscnt <= 9; hcscnt++)
                {
                    chr = stUnhash[hcscnt * 2];
                    chr2 = stUnhash[(hcscnt * 2) + 1];
                    byte[] chrbytes = Encoding.ASCII.GetBytes(new Char[] {chr});
                    // Codes from 65 ('A') upward count as 10 and more, and lower codes count as
                    // digits. The first character weighs 36, which restores a number from 0 to
                    // 999.
                    if( Convert.ToInt16(chrbytes[0]) >= 65 )
                    {
                        asc = (Convert.ToInt16(chrbytes[0]) - 55) * 36;
                    }
                    else
                    {
                        asc = (Convert.ToInt16(chrbytes[0]) - 48) * 36;
                    }
                    chrbytes = Encoding.ASCII.GetBytes(new Char[] {chr2});
                    if( Convert.ToInt16(chrbytes[0]) >= 65 )
                    {
                        asc2 = Convert.ToInt16(chrbytes[0]) - 55;
                    }
                    else
                    {
                        asc2 = Convert.ToInt16(chrbytes[0]) - 48;
                    }
                    string pass = Convert.ToString(asc + asc2);
                    pass = pass.PadLeft(3, '0');
                    stAscTot = stAscTot + pass;
                }
                
                // Get familiar Hash
                String stCode = "";
                int num;
                int num2;
                int Num = 0;
                int LastNum = 0;

                for(hcscnt = 1; hcscnt <= 15; hcscnt++)
                {
                    stCode = stAscTot.Substring((hcscnt - 1) * 2,2);
                    num = Convert.ToInt16(stCode);
                    // Since 7 * 43 = 301, multiplying by 43 modulo 100 reverses the *7 step of
                    // Hash. For example, 07 * 43 = 301 gives back 1.
                    Num = (num * 43) - (Convert.ToInt16( (num * 43) / 100) * 100);
                    // Subtracts the position and the last digit of the previous restored value,
                    // mirroring Hash. With Num 1 at position 1 this gives 32, a space.
                    num2 = Num - hcscnt + 32 - (LastNum - (Convert.ToInt16(LastNum / 10) * 10));


                    byte[] byteArray = new byte[1];
					byteArray[0] = Convert.ToByte(num2);
                    char[] charArray = Encoding.ASCII.GetChars(byteArray);

                    // Prepending undoes the end-first order of Hash, and the Trim below then
                    // removes the padding spaces.
                    stHash = charArray[0].ToString() + stHash;
                    LastNum = Num;
                }
                stHash = stHash.Trim(" ".ToCharArray());
            }
            catch
            {
                stHash = "";
            }
            return stHash;
        }


    }
}
