/*
 * Phone-number input validator that rejects non-digits and inserts the bracket, space and hyphen
 * itself, so typed digits build up a formatted number. The switch acts only on the case equal to
 * the current text length: that case appends the digit plus any separator due at that position.
 * Every case visited also sets pos, so pos ends at the value of the last case, the one matching
 * the length.
 */
using System;
using UnityEngine;


namespace TMPro
{
    /// <summary>
    /// Another basic validator example that demonstrates data validation based on the position of each entry.
    /// </summary>
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            // Non-digits return the null character and leave text and pos untouched.
            if ((ch < '0') || (ch > '9')) return (char)0;

            int length = text.Length;
            // Example: for text "(12" (length 3) and ch '3', cases 0 to 3 run. Only case 3
            // matches, giving "(123) " and pos 6.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == length)
                            text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:
                        if (i == length)
                            text += ch;
                        pos = 2;
                        break;
                    case 2:
                        if (i == length)
                            text += ch;
                        pos = 3;
                        break;
                    case 3:
                        if (i == length)
                            text += ch + ") ";
                        pos = 6;
                        break;
                    // Cases 4, 5 and 9 add the separator before the digit, which covers text whose
                    // separator was removed. For example, "(123" becomes "(123) 4", and "(123)"
                    // becomes "(123) 4" through case 5.
                    case 4:
                        if (i == length)
                            text += ") " + ch;
                        pos = 7;
                        break;
                    case 5:
                        if (i == length)
                            text += " " + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (i == length)
                            text += ch;
                        pos = 7;
                        break;
                    case 7:
                        if (i == length)
                            text += ch;
                        pos = 8;
                        break;
                    case 8:
                        if (i == length)
                            text = text + ch + '-';
                        pos = 10;
                        break;
                    case 9:
                        if (i == length)
                            text += "-" + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (i == length)
                            text += ch;
                        pos = 11;
                        break;
                    case 11:
                        if (i == length)
                            text += ch;
                        pos = 12;
                        break;
                    case 12:
                        if (i == length)
                            text += ch;
                        pos = 13;
                        break;
                    // Beyond length 13 no case matches, so text is unchanged while pos is left at
                    // 14 and the digit is still returned.
                    case 13:
                        if (i == length)
                            text += ch;
                        pos = 14;
                        break;
                }
            }

            return ch;
        }
    }
}
