/*
 * Formats digit input as a phone number of the form (555) 555-5555 while it is typed. Validate
 * rejects anything but a digit, then walks positions 0 to the current text length and acts only at
 * the position equal to that length, appending the digit with any bracket, space or dash that
 * belongs there. Each visited position also overwrites pos, so the caret ends at the value set for
 * the last position reached.
 */
using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// This is a validator for a Phone number type format.
    /// </summary>
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            // Check for valid character input
            Debug.Log("Trying to validate...");

            // 48 to 57 are the codes of '0' to '9', and returning char 0 marks the character as
            // rejected.
            if ((ch < 48 || ch > 57))
                return (char)0; // Invalid character was detected, return 0

            // Format input for phone number
            int length = text.Length;
            // Typing 5 repeatedly from empty text gives (5 with pos 2, then (55 with pos 3, then
            // (555) with pos 6, then (555) 5 with pos 7. At length 8 it gives (555) 555- with pos
            // 10, and it ends at (555) 555-5555 with pos 14.
            for (int i = 0; i <= length; i++)
            {
                if (i == 0)
                {
                    // For empty text, the opening bracket is written together with the digit.
                    if (i == length)
                        text = "(" + ch;

                    pos = 2; // Caret position            
                    continue;
                }
                else if (i == 1)
                {
                    if (i == length)
                        text += ch;

                    pos = 2; // Caret position            
                    continue;
                }
                else if (i == 2)
                {
                    if (i == length)
                        text += ch;

                    pos = 3; // Caret position            
                    continue;
                }
                else if (i == 3)
                {
                    if (i == length)
                        text += ch + ") ";

                    pos = 6; // Caret position
                    continue;
                }
                else if (i == 4)
                {
                    // Length 4, as in (555, means the text lacks the closing bracket, so the
                    // bracket and space are added before the digit.
                    if (i == length)
                        text += ") " + ch;

                    pos = 7; // Caret position            
                    continue;
                }
                else if (i == 5)
                {
                    // Length 5 holds the bracket but not the space, as in (555), so the space is
                    // added before the digit.
                    if (i == length)
                        text += " " + ch;

                    pos = 7; // Caret position            
                    continue;
                }
                else if (i == 6)
                {
                    if (i == length)
                        text += ch;

                    pos = 7; // Caret position            
                    continue;
                }
                else if (i == 7)
                {
                    if (i == length)
                        text += ch;

                    pos = 8; // Caret position            
                    continue;
                }
                else if (i == 8)
                {
                    if (i == length)
                        text += ch + "-";

                    pos = 10; // Caret position            
                    continue;
                }
                else if (i == 9)
                {
                    // Length 9, as in (555) 555, lacks the dash, so it goes in before the digit.
                    if (i == length)
                        text += "-" + ch;

                    pos = 11; // Caret position            
                    continue;
                }
                else if (i == 10)
                {
                    if (i == length)
                        text += ch;

                    pos = 11; // Caret position            
                    continue;
                }
                else if (i == 11)
                {
                    if (i == length)
                        text += ch;

                    pos = 12; // Caret position            
                    continue;
                }
                else if (i == 12)
                {
                    if (i == length)
                        text += ch;

                    pos = 13; // Caret position            
                    continue;
                }
                else if (i == 13)
                {
                    if (i == length)
                        text += ch;

                    pos = 14; // Caret position            
                    continue;
                }
            }

            // Text of 14 or more characters matches no branch, so it is left as is, pos stays 14,
            // and the digit is still returned.
            return ch;
        }
    }
}
