using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SyreDex
{
    public class ControlText
    {
        #region Constructors

        public ControlText()
        {
            controlTextList = new List<ControlTextStruct>();
        }

        #endregion

        #region Constants

        public const int NO_JUSTIFY = -1;
        public const int LEFT_JUSTIFY = 0;
        public const int CENTER_JUSTIFY = 1;
        public const int RIGHT_JUSTIFY = 2;
        public const int FULL_JUSTIFY = 3;
        public const int CONTINUE_FULL_JUSTIFY = 4;
        #endregion

        #region Classes

        /// <summary>
        /// Text is the raw source of a segment, including its leading command. DisplayText has the
        /// commands stripped. Start and Width are pixels set by CalculateWidth.
        /// </summary>
        public struct ControlTextStruct
        {
            public string Text;
            public string DisplayText;
            public int DisplayLength;
            public int Justification;
            public int Start;
            public int Width;
            public int WidthPerCharacter;
        }

        #endregion

        #region Fields

        private string cellText;
        public List<ControlTextStruct> controlTextList;
        private Graphics graphics;           //used to determine length of inner text (telnet string)

        #endregion

        #region Methods

        /// <summary>
        /// NoPadding lets single-character widths add up to a string width without TextRenderer's
        /// default side padding. The unbounded proposed size keeps wrapping from limiting the
        /// measurement.
        /// </summary>
        public static int GetCharacterWidth(Graphics graphics, Font fnt, string singleChar)
        {
            Size proposedSize = new Size(Int32.MaxValue, Int32.MaxValue);
            Size calcSize = TextRenderer.MeasureText(graphics, singleChar, fnt, proposedSize, TextFormatFlags.NoPadding);

            return calcSize.Width;
        }

        //parse makes the job of breaking up a string into an array easier
        //the return array will be all text divisions that we expect,
        //    split at each justification command.
        //    the command(s), such as "aj(1)", "ac(2)" or "af(...)", are omitted from the display since 
        //    they specify additional information about the text such as justification
        //
        //availableSpace is used for generating multiline cells (FULL_JUSTIFY mode)
        //fnt is the font of the text in the cell, and is used for returning the proper lengths.
        public void Parse(string text, int availableSpace, Graphics g, Font fnt)
        {
            // "abcaj(2)xyz" yields two segments: Text "abc", display "abc", NO_JUSTIFY; then Text
            // "aj(2)xyz", display "xyz", justification 2.
            graphics = g;
            Size proposedSize = new Size(Int32.MaxValue, Int32.MaxValue);
            int counter = 0;
            int index = 0;
            int justification = NO_JUSTIFY;
            string tempDisplayText = "";
            cellText = text;
            bool JLAcommand = false;
            bool ACommand = false;                // flag to mark that this is an AC command
            bool AFCommand = false;                // flag to mark that this is an AF command

            // A two-character lag window. A character reaches the display text only after two more
            // have arrived, so when '(' follows "aj", "ac" or "af", those letters can still be
            // dropped.
            string[] previousCharArray = new string[2]; //0 is the previous character, 1 is the current
            string numberString = "";

            controlTextList.Clear();

            // Null text leaves the list empty and skips width calculation.
            if (text == null) return;
            for (int i = 0; i < cellText.Length; i++)
            {
                //end of command found, append the last item
                if (cellText[i] == ')')
                {
                    //check to see if we're ending a justification command
                    if (JLAcommand)
                    {
                        JLAcommand = false; //turn off this flag since it's over now
                        previousCharArray[0] = "";//clear the previous character array
                        previousCharArray[1] = "";//so that it doesn't add the next bit of text, either.
                        try
                        {

                            //add the left justify item to the list, followed by this justification cell text
                            string substring = cellText.Substring(index, counter - index);
                            // The text before the first command carries justification -1, which is
                            // NO_JUSTIFY.
                            if (substring != "")
                            {
                                ControlTextStruct controlTextStruct = new ControlTextStruct();
                                controlTextStruct.Text = substring;
                                controlTextStruct.DisplayText = tempDisplayText;
                                controlTextStruct.DisplayLength = tempDisplayText.Length;
                                controlTextStruct.Justification = justification;
                                Size calcSize = TextRenderer.MeasureText(graphics, tempDisplayText, fnt, proposedSize, TextFormatFlags.NoPadding);
                                controlTextStruct.Width = calcSize.Width;
                                controlTextList.Add(controlTextStruct);
                                tempDisplayText = "";
                            }

                            //set up for the next item
                            justification = Convert.ToInt32(numberString);
                            // aj accepts 0 to 3 only. A non-number or out-of-range value is traced
                            // and parsing continues.
                            if ((justification < LEFT_JUSTIFY) || (justification > FULL_JUSTIFY))
                            {
                                throw new Exception("Justification value out of range.");
                            }
                            // The next segment's Text starts at the "aj" itself, not after ')'.
                            index = counter;
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteException(ex);
                        }
                        numberString = "";
                    }
                    else if (ACommand)
                    {
                        ACommand = false;
                        previousCharArray[0] = "";//clear the previous character array
                        previousCharArray[1] = "";//so that it doesn't add the next bit of text, either.
                        try
                        {
                            // ac content that is not a number is kept as display text. A number is
                            // consumed and not shown.
                            int cycleCount = (Convert.ToInt32(numberString) % 4);
                        }
                        catch (Exception e)
                        {
                            //if this isn't a number, just interpret it as text
                            tempDisplayText += numberString;
                            Trace.WriteException(e);
                        }
                        numberString = "";
                    }
                    else if (AFCommand)
                    {
                        AFCommand = false;
                        previousCharArray[0] = "";//clear the previous character array
                        previousCharArray[1] = "";//so that it doesn't add the next bit of text, either.
                        // af content is always discarded.
                        numberString = "";
                    }
                    else
                    {
                        //check to see if this is the first character
                        if (previousCharArray[0] != null)
                        {
                            // A ')' outside a command is ordinary text and passes through the same
                            // window.
                            tempDisplayText += previousCharArray[0];
                        }
                        previousCharArray[0] = previousCharArray[1];
                        previousCharArray[1] = cellText[i].ToString();
                    }
                }
                //the first parenthesis has come up, check to see if we're having a command
                else if (cellText[i] == '(')
                {
                    //check to see if this is the first character
                    if (previousCharArray[0] != null)
                    {
                        //check to be sure it's after an 'a' symbol ex: aj(, ac(
                        if (previousCharArray[0].ToLower() == "a")
                        {
                            //if it's a 'j' symbol, it's the (aj) command
                            if (previousCharArray[1].ToLower() == "j")
                            {
                                // Points back to the 'a' of "aj", so the previous segment's Text
                                // ends just before the command.
                                counter = i - 2;
                                JLAcommand = true;
                            }
                            //if it's a 'c' symbol, it's the (ac) command
                            else if (previousCharArray[1].ToLower() == "c")
                            {
                                ACommand = true;
                            }
                            //if it's a 'f' symbol, it's the (af) command
                            else if (previousCharArray[1].ToLower() == "f")
                            {
                                AFCommand = true;
                            }
                        }
                    }
                    // A '(' that starts no command is ordinary text and passes through the window.
                    if (!JLAcommand && !ACommand && !AFCommand)
                    {
                        tempDisplayText += previousCharArray[0];
                        previousCharArray[0] = previousCharArray[1];
                        previousCharArray[1] = cellText[i].ToString();
                    }
                }
                //otherwise, if we're in the middle of a command, just get the next character
                else if (JLAcommand || ACommand || AFCommand)
                {
                    numberString += cellText[i];
                }
                //finally, if no other condition is met, append the character and move to the next
                else
                {
                    tempDisplayText += previousCharArray[0];
                    previousCharArray[0] = previousCharArray[1];
                    previousCharArray[1] = cellText[i].ToString();
                }
            }
            // Flushes the two characters still held in the window.
            tempDisplayText += previousCharArray[0];
            tempDisplayText += previousCharArray[1];
            string substring2 = cellText.Substring(index);

            if (substring2 != "")
            {
                ControlTextStruct controlTextStruct = new ControlTextStruct();
                controlTextStruct.Text = substring2;
                controlTextStruct.DisplayText = tempDisplayText;
                controlTextStruct.DisplayLength = tempDisplayText.Length;
                controlTextStruct.Justification = justification;
                Size calcSize = TextRenderer.MeasureText(graphics, tempDisplayText, fnt, proposedSize, TextFormatFlags.NoPadding);
                controlTextStruct.Width = calcSize.Width;
                controlTextList.Add(controlTextStruct);
                tempDisplayText = "";
            }

            CalculateWidth(graphics, fnt, availableSpace);

        }

        //iterate through the controlTextList and determine what the total width is.
        //also determines the WidthPerCharacter value if there is a FULL_JUSTIFY value set.
        private void CalculateWidth(Graphics graphics, Font fnt, int availableSpace)
        {
            // totalWidth keeps the full width for right alignment, while availableSpace shrinks as
            // items are placed. The passes run in a fixed order: left, none and right, then
            // center, then full. Center and full items read their neighbours' Start, so those
            // neighbours must be placed first.
            int totalWidth = availableSpace;
            //first we figure out no justify, left-justified and right-justified items, since they are the easiest to figure out.
            for (int i = 0; i < controlTextList.Count; i++)
            {
                ControlTextStruct controlTextStruct = controlTextList[i];
                if (controlTextList[i].Justification == ControlText.NO_JUSTIFY)
                {
                    // Text before the first aj command starts at the left edge.
                    controlTextStruct.Start = 0;
                    controlTextList[i] = controlTextStruct;
                    availableSpace -= controlTextList[i].Width;
                }

                if (controlTextList[i].Justification == ControlText.LEFT_JUSTIFY)
                {
                    if (i - 1 >= 0)
                    {
                        controlTextStruct.Start = controlTextList[i - 1].Start + controlTextList[i - 1].Width;
                    }
                    else
                    {
                        controlTextStruct.Start = 0;
                    }
                    availableSpace -= controlTextList[i].Width;
                    controlTextList[i] = controlTextStruct;
                }
                //right-justified items are placed against the right edge of the total width.
                else if (controlTextList[i].Justification == ControlText.RIGHT_JUSTIFY)
                {
                    // Width 100 with a 30-pixel item gives Start 70.
                    controlTextStruct.Start = totalWidth - controlTextList[i].Width;
                    availableSpace -= controlTextList[i].Width;
                    controlTextList[i] = controlTextStruct;
                }
            }
            //now all the right-justified items are set. do the same for the center-justified
            for (int i = 0; i < controlTextList.Count; i++)
            {
                ControlTextStruct controlTextStruct = controlTextList[i];
                if (controlTextList[i].Justification == ControlText.CENTER_JUSTIFY)
                {
                    //find center justified text position by finding how much space is between
                    //the previous and next item, subtracting the current text's width, and
                    //dividing the rest by 2.
                    if (i - 1 >= 0)
                    {
                        //more text to the right needs calculated
                        if (i + 1 < controlTextList.Count)
                        {
                            // Previous item at 0 width 30, next at 170, this one width 40: Start =
                            // 30 + (170 - 30 - 40) / 2 = 80.
                            controlTextStruct.Start = (controlTextList[i - 1].Start + controlTextList[i - 1].Width) +
                            ((controlTextList[i + 1].Start - controlTextList[i - 1].Start - controlTextList[i - 1].Width - controlTextList[i].Width) / 2);
                        }
                        //the next item in the controlText list is full length text (no more text to calc)
                        else
                        {
                            controlTextStruct.Start = (controlTextList[i - 1].Start + controlTextList[i - 1].Width) +
                                ((availableSpace - controlTextList[i].Width) / 2);
                        }
                    }
                    //...or, this is a center justified cell with no other text in it
                    else
                    {
                        //more text to the right needs calculation but no other text on this cell
                        if (i + 1 < controlTextList.Count)
                        {
                            controlTextStruct.Start = (controlTextList[i + 1].Start - controlTextList[i].Width) / 2;
                        }
                        //no other text at all in this cell
                        else
                        {
                            controlTextStruct.Start = (availableSpace - controlTextList[i].Width) / 2;
                        }
                    }
                    availableSpace -= controlTextList[i].Width;
                    controlTextList[i] = controlTextStruct;
                }
            }
            //now calculate the full justify items.
            //traveling left to right, find the space between the end of the previous item
            //and the start of the next item (if there is one), for full justification.
            for (int i = 0; i < controlTextList.Count; i++)
            {
                ControlTextStruct controlTextStruct = controlTextList[i];
                if (controlTextList[i].Justification == ControlText.FULL_JUSTIFY)
                {
                    if (i - 1 >= 0)
                    {
                        //more text to the right that need calc
                        if (i + 1 < controlTextList.Count)
                        {
                            controlTextStruct.Start = controlTextList[i - 1].Start + controlTextList[i - 1].Width;
                            // Fills the gap up to the next item's Start.
                            controlTextStruct.Width = controlTextList[i + 1].Start - controlTextStruct.Start;
                        }
                        //the next item in the controlText list is full length text (no more text to calc)
                        else
                        {
                            controlTextStruct.Start = controlTextList[i - 1].Start + controlTextList[i - 1].Width;
                            controlTextStruct.Width = availableSpace;
                        }
                    }
                    //...or, this is a full justified cell with no other text in it
                    else
                    {
                        //more text to the right needs calculation but no other text on this cell
                        if (i + 1 < controlTextList.Count)
                        {
                            controlTextStruct.Start = 0;
                            controlTextStruct.Width = controlTextList[i + 1].Start;
                        }
                        //no other text at all in this cell
                        else
                        {
                            controlTextStruct.Start = 0;
                            controlTextStruct.Width = availableSpace;
                        }
                    }
                    availableSpace -= controlTextStruct.Width;
                    if (controlTextStruct.DisplayLength > 1)
                    {
                        int totalAdditionalChars = 0;
                        for (int j = 1; j < controlTextStruct.DisplayLength; j++)
                        {
                            totalAdditionalChars += GetCharacterWidth(graphics, fnt, controlTextStruct.DisplayText[j].ToString());
                        }
                        // The leftover space after all character widths is shared among the gaps.
                        // Width 100, five 8-pixel characters: (100 - 40) / 4 = 15. Integer
                        // division drops any remainder. One-character text keeps 0.
                        controlTextStruct.WidthPerCharacter = (controlTextStruct.Width - totalAdditionalChars - GetCharacterWidth(graphics, fnt, controlTextStruct.DisplayText[0].ToString())) / (controlTextStruct.DisplayLength - 1);
                    }
                    controlTextList[i] = controlTextStruct;
                }
            }
        }
        #endregion
    }
}
