using System;

using System.Xml;                   // to allow for xml persistence
using System.ComponentModel;        // to enhance interface of Enumeration objects
using System.Resources;
using System.Runtime.InteropServices;

using System.Drawing;
using System.Windows.Forms;

namespace SyreDex
{
    /// <summary>
    /// Static string and drawing helpers shared by the editor forms. Nothing here keeps state, so
    /// every member is called through the class.
    /// </summary>
    public class Utils
    {
        public Utils()
        {
        }

        /// <summary>
        /// Win32 message number that turns a window's repainting off or on, depending on the bool
        /// sent as wParam.
        /// </summary>
        private const int WM_SETREDRAW = 11;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd,  // handle to destination window
             int wMsg, // message
             bool wParam,  // first message parameter
             int lParam   // second message parameter
            );

        /// <summary>
        /// True only when every character is in 0-9. Null and empty give false, and so do a sign, a
        /// decimal point or a space, so "-3" and "1.5" are rejected.
        /// </summary>
        public static bool IsNumeric(string s)
        {
            if (string.IsNullOrEmpty(s) == false)
            {
                for (int i = 0; i < s.Length; i++)
                {
                    if (s[i] < '0' || s[i] > '9')
                        return false;
                }
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Makes the combined hable name for a device that supports switcher/router routing inputs
        /// </summary>
        /// <param name="deviceName">the OutputGpiIn CFG that provides the selected router output config name or device name (and phys num)</param>
        /// <param name="level">the optional level in the router (may be null or empty)</param>
        /// <param name="IOString">the INPUT name:[level] typically, but can be either a single input, or the output side self-IO IN:OUT name</param>
        /// <param name="dragDropFormat">if true, the levels follows the IO strings, and if false the level follows the deviceName</param>
        /// <returns>string which represents the device (or device/port or device/port/level) and input that has one of a bunch of formats.  Standard dropdown format:
        /// dev->[a] or dev/port->[bb] or dev/port/[lev]->[idx]
        /// Drag/drop swap format:  dev[lev] or dev/port[cc] or dev/port/[l]</returns>
        public static string MakeSwitcherRouterName(string deviceName, string level, string IOString, bool dragDropFormat)
        {
            // Standard format puts the level right after the device, as "dev[2]::IN1". Drag-drop
            // format puts it after the IO name, as "dev::IN1[2]". With no level and no IO string,
            // both formats give back deviceName unchanged.
            string name = deviceName;

            string lvlStr = "";
            if (string.IsNullOrEmpty(level) == false)
            {
                lvlStr = "[" + level + "]";
            }

            if (dragDropFormat == false)    // Standard Format
            {
                name += lvlStr;
                if (string.IsNullOrEmpty(IOString) == false)
                {
                    name = name + "::" + IOString;
                }
            }
            else                        // Drag Drop Swapping Format
            {
                if (string.IsNullOrEmpty(IOString) == false)
                {
                    name = name + "::" + IOString;
                }
                name += lvlStr;
            }
                

            return name;
        }

        /// <summary>
        /// Helper to StatusTxtToBinary that reads the IO name of a switcher to see what input it is referencing
        /// </summary>
        /// <param name="name">the name of the switcher/router routing:INPUT: (dev/portLevel->INPUT)</param>
        /// <returns>the Input portion of the file</returns>
        public static bool ReadSwitcherRouterDeviceName(string name, ref string deviceName)
        {
            string parsedDeviceName = "";
            string level = "";          // discard
            string IOString = "";       // discard
            // Parses the whole name but keeps only the device part. deviceName is left untouched
            // when the parse fails.
            if (name != null)
                if (ReadSwitcherRouterName(name, ref parsedDeviceName, ref level, ref IOString) == true)
                {
                    deviceName = parsedDeviceName;
                    return true;
                }
            return false;
        }


        public static bool ReadSwitcherRouterIOName(string name, ref string ioName, bool includeLevel)
        {
            string deviceName = "";      // discard
            string level = "";          // discard
            string IOString = "";       // discard
            // With includeLevel the level goes back onto the IO name, so "dev::IN1[2]" gives
            // "IN1[2]". Without it, or when there is no level, the result is just "IN1".
            if (name != null)
                if (ReadSwitcherRouterName(name, ref deviceName, ref level, ref IOString) == true)
                {
                    if (includeLevel == true && level != null && level != "")
                    {
                        ioName = IOString + "[" + level + "]";
                        return true;
                    }
                    else
                    {
                        ioName = IOString;
                        return true;
                    }
                }
            return false;
        }



        /// <summary>
        /// Reads the combined name that is used in the Router Select Input field in TxInterfaceGPIInputCfgForm
        /// </summary>
        /// <param name="name">deviceNaem/input:[lvl] is the name we need to parse</param>
        /// <param name="deviceName">the name of the device we'll set in the view</param>
        /// <param name="level">the level of the router</param>
        /// <param name="IOString">the IO input name or self-IO name</param>
        /// <returns></returns>
        public static bool ReadSwitcherRouterName(string name, 
            ref string deviceName, ref string level, ref string IOString)
        {
            // idx stays -1 for names of two characters or fewer, and those are then parsed by the
            // no-level branch below. It is only reset by IndexOf when the name is longer.
            int idx = -1;
            if (name != null)
            {
                if (name.Length > 2)
                {
                    // A level needs '[' past the first character and a closing ']' as the last
                    // character. The level is taken from the first '[' in the name.
                    if ((idx = name.IndexOf('[')) > 0 && name[name.Length - 1] == ']')
                    {
                        // we've got a level in this 
                        // Srouter::lev1
                        int cIdx = name.IndexOf("::");
                        // This expects the drag-drop order "dev::IN[lev]"; the standard order
                        // "dev[lev]::IN" is read below.
                        if (cIdx > 0)
                        {
                            // there's a level and an input
                            IOString = name.Substring(cIdx + 2, idx - (cIdx + 2));
                            level = name.Substring(idx + 1, (name.Length - 1) - (idx + 1));
                            deviceName = name.Substring(0, cIdx);
                            return true;
                        }
                        else if(cIdx < 0)
                        {
                            // only the level
                            IOString = "";  
                            // "dev[3]" splits into device "dev" and level "3", with an empty IO
                            // string.
                            level = name.Substring(idx + 1, (name.Length - 1) - (idx + 1));
                            deviceName = name.Substring(0, idx);
                            return true;
                        } // else omit it
                    }
                    // Standard order "dev[lev]::IN": the level closes just before "::".
                    else if (idx > 0 && name.IndexOf("]::") > idx)
                    {
                        int cIdx = name.IndexOf("]::");
                        IOString = name.Substring(cIdx + 3);
                        level = name.Substring(idx + 1, cIdx - (idx + 1));
                        deviceName = name.Substring(0, idx);
                        return true;
                    }
               }

                // Reached when no '[' is found, and also when a '[' is at index 0. A name with a
                // '[' but no closing ']' falls through here and returns false.
                if (idx < 0)
                {
                    // no level
                    int cIdx = name.IndexOf("::");
                    // A name that starts with "::" has cIdx 0 and is rejected.
                    if(cIdx > 0)
                    {
                        // there's an input
                        IOString = name.Substring(cIdx + 2);
                        deviceName = name.Substring(0, cIdx);
                        level = "";
                        return true;
                    }
                    else if(cIdx < 0)
                    {
                        // just plain old gpi input
                        IOString = "";
                        deviceName = name;
                        level = "";
                        return true;
                    } // else omit it
                }
            }
            return false;   // no good, omit it

 
        }


        /// <summary>
        /// The name of a device, past the column ID tells us what index it is
        /// </summary>
        /// <param name="name">a variable column name with format "colIDbaseIndex-index:NAME</param>
        /// <param name="columnID">a variable column ID "iteColumnID" for instance</param>
        /// <param name="deviceNum">will return the device number this column is assigned to (based on the orignal table)</param>
        /// <param name="devBaseIndex">will return the base index of the column that is used to lookup actual index</param>
        /// <param name="IOString">will return the IO or description of the column child (see name)</param>
        /// <returns>true if parsing string is successful</returns>
        public static bool ReadDynamicColumnName(string name, string columnID,
                ref int deviceNum, ref int devBaseIndex, ref string IOString)
        {
            // Expects columnID + deviceNum + "-" + baseIndex + ":" + IO, which is the layout
            // MakeDynamicColumnName writes. For example, "ite3-7:Cam1" with columnID "ite" gives
            // deviceNum 3, devBaseIndex 7 and IO "Cam1".
            if (name != null)
            {
                // Uses the first ':' and the first '-'. If there is no '-' before the ':', or the
                // number parts are not digits, the Substring or Convert calls throw instead of
                // returning false.
                int endIndex = name.IndexOf(":");
                if (endIndex > 0)
                {
                    // format is as we expect it
                    int colIndexEnd = name.IndexOf("-");
                    deviceNum = Convert.ToInt32(name.Substring(columnID.Length,colIndexEnd - columnID.Length));
                    devBaseIndex = Convert.ToInt32(name.Substring(colIndexEnd + 1, endIndex - colIndexEnd - 1));
                    IOString = name.Substring(endIndex + 1);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The name of a device, past the column ID tells us what index it is
        /// </summary>
        /// <param name="name">a variable column name with format "colIDbaseIndex-index:NAME</param>
        /// <param name="IOString">will return the IO or description of the column child (see name)</param>
        /// <returns>true if parsing string is successful</returns>
        public static bool ReadDynamicColumnName(string name,
                ref string IOString)
        {
            if (name != null)
            {
                // Returns everything after the first ':', which may be empty. The part before it
                // is not checked.
                int endIndex = name.IndexOf(":");
                if (endIndex > 0)
                {
                    // format is as we expect it
                    IOString = name.Substring(endIndex + 1);
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// The name of a device, past the column ID tells us what index it is
        /// </summary>
        /// <param name="name">a variable column name with format "colIDbaseIndex-index:NAME</param>
        /// <param name="columnID">a variable column ID "iteColumnID" for instance</param>
        /// <param name="baseIndex">will return the base index of the column that is used to lookup actual index</param>
        /// <returns></returns>
        public static bool ReadDynamicColumnBaseIndex(string name, string columnID, 
            ref int baseIndex)
        {
            // Thin wrapper over the parse above. baseIndex is only written when the parse
            // succeeds.
            int deviceNum = 0;
            int buf_base_index = 0;
            string IOString = "";
            if (name != null)
                if (ReadDynamicColumnName(name, columnID, ref deviceNum, 
                    ref buf_base_index, ref IOString))
                {
                    baseIndex = buf_base_index;
                    return true;
                }

            return false;
        }


        /// <summary>
        /// Takes a base column Id and creates a variable column name
        /// </summary>
        /// <param name="columnID"></param>
        /// <param name="baseIndex"></param>
        /// <param name="childIndex"></param>
        /// <param name="IOString"></param>
        /// <returns>String to be used as a column name</returns>
        public static string MakeDynamicColumnName(string columnID,
                                        int baseIndex, int childIndex, string IOString)
        {
            // The inverse of ReadDynamicColumnName. ("ite", 3, 7, "Cam1") gives "ite3-7:Cam1". An
            // IO string that contains ':' still parses back, because only the first ':' is used.
            return columnID + baseIndex.ToString() + "-" + 
                                  childIndex.ToString() + ":" + IOString;
        }


        public static string MakeGPIInputFormat(string devicePortName, 
                    int physicalNum, int logicalNum)
        {
                    // Builds "port::physicalNum", so ("dev/p1", 12, 5) gives "dev/p1::12".
                    // logicalNum has no effect on the result.
                    return devicePortName + "::" + physicalNum.ToString() + "";
        }

        /// <summary>
        /// Takes a name like a03b32.2 or a/b23c2332.423423 or Name::40 or anything that begins with alpha and contains
        /// a structured decimal sequence and increments it.  If the decimal does not exist, the addition of 1 is appended
        /// to the string.  If there is no alpha before the standard then nothing is returned
        /// </summary>
        /// <param name="originalString">a string which should have a structured numerical sequence somewhere in it</param>
        /// <returns>the incremented sequence</returns>
        public static string TextSequenceIncrement(string originalString)
        {
            // Null or empty gives an empty string, not "1".
            if (string.IsNullOrEmpty(originalString))
                return "";

            string alpha = null;
            string num = null;

            int zeroCount = 0;
            // Scans back to the last non-digit. zeroCount counts the zeros at the start of the
            // trailing run of digits, and a nonzero count means the width should be kept as zero
            // padding.
            for (int pos = originalString.Length - 1; pos >= 0; pos--)
            {
                if(originalString[pos] <'0' || originalString[pos] >'9')
                {
                    // alpha keeps everything up to and including the last non-digit, and num is
                    // the run of digits after it.
                    alpha = originalString.Substring(0, pos+1);
                    num = originalString.Substring(pos+1);
                    break;
                }
                else if (originalString[pos] == '0')
                    zeroCount++;
                else
                    zeroCount = 0;
            }

            // find the last numeric sequence
            if (string.IsNullOrEmpty(num))
            {
                // Both alpha and num are empty only when every character is a digit, because the
                // loop never breaks in that case.
                if (string.IsNullOrEmpty(alpha))
                {
                    // if it's empty they gave us something like "".  We can't append anything
                    // to it, so increment probably wont't mean anything
                    if (string.IsNullOrEmpty(originalString))
                    {
                        return alpha + "1";
                    }

                    // "007" gives "008" and "42" gives "43". Convert.ToInt32 throws once the run
                    // of digits goes past the int range.
                    num = originalString;
                    int renum = Convert.ToInt32(num);
                    return string.Format("{0}{1:D" + (zeroCount > 0 ? num.Length.ToString() : "") + "}", alpha, renum + 1);
                }
                else
                {
                    // With no trailing digits, a letter below Z or z is stepped to the next one,
                    // so "CamA" gives "CamB". A final Z, z or any other character gets "1"
                    // appended, so "CamZ" gives "CamZ1".
                    char lastChar = alpha[alpha.Length - 1];
                    string lessLastCharString = alpha.Substring(0, alpha.Length - 1);
                    if ((lastChar >='A' && lastChar < 'Z') || (lastChar >= 'a' && lastChar < 'z'))
                        return lessLastCharString + (char) (lastChar + 1);
                    else
                        return alpha + "1";

                }
            }
            else
            {
                // we have something like "a.0002"
                int renum = Convert.ToInt32(num);
                // "a.0002" gives "a.0003". The D format sets a minimum width, so "a.99" gives
                // "a.100".
                return string.Format("{0}{1:D" + (zeroCount > 0 ? num.Length.ToString() : "") + "}", alpha, renum + 1);
            }
        }

        /// <summary>
        /// "000" gives "", not "0". Callers that need a number have to handle the empty result.
        /// </summary>
        public static string RemoveLeadingZeros(string s)
        {
            if (string.IsNullOrEmpty(s))
                return "";

            int i = 0;
            while (i < s.Length && s[i] == '0')
                i++;

            if (i < s.Length)
                return s.Substring(i);
            else
                return "";

        }

        /// <summary>
        /// Measures a string using the looking glass method because we need to see how the text will be rendered in the
        /// VB statement box.  That is, using the DrawText method on an offscreen graphics memory context, drawing the string
        /// near a black border on the right hand side (using trailing edge allignment) measuring the number of edge pixels
        /// that are background white.  Because the string will be longer than the render region, it will necissarily wrap to
        /// the next line, which is why we print it near the edge.  As we "step" the string "to the left" by printing it, 
        /// we count the number of background pixels reveled by going from right to left.  When the pixel isn't white
        /// we're done measuring.  This algorithm assumes that there are no characters that stick to the left of the draw
        /// area.  This could be a problem for technical fonts that have exponents or something, in which case, it might be
        /// best to simply measure the string to see how long it is.
        /// </summary>
        /// <param name="graphics">the windows graphics device context</param>
        /// <param name="text">the text we want to measure</param>
        /// <param name="font">the font we want to measure the text in</param>
        /// <returns>the width in pixels that the text would display as, roughly</returns>
        public static int MeasureDisplayStringWidth(Graphics graphics, string text, Font font)
        {
            // Measuring string can be expensive; using this method is especially useful for large strings
            // The Size of this bitmap should be bigger than the TextBox on which we're going to display the measured string
            
            const int bmpWidth = 32;            // our scratch view area
            // A one-pixel-high scratch strip. The string is drawn so that it ends at the strip's
            // right edge, and the blank pixels left over at the right end are counted off the
            // measured width.
            const int bmpTestLengthPix = 32;    // the distance we're going to test for blank pixels
            Bitmap flagBmp = new Bitmap(bmpWidth, 1, graphics);

            // MeasureString includes padding around the text, which is why the pixel scan below
            // trims the width.
            SizeF stringSize = graphics.MeasureString(text, font);

            Graphics flagGraphics = Graphics.FromImage(flagBmp);
            int maxStringLength = (int)stringSize.Width;
          
            if (flagGraphics != null)
            {
                // The scan tests for pure white, so the strip has to start white.
                flagGraphics.Clear(Color.White);            // ensure it clean
         
                // write the string to the scratch bitmap at the end
                flagGraphics.DrawString(text + "|", font, Brushes.Black,
                       bmpWidth - maxStringLength,
                       -(font.Height/2));

                // this first measurement is potentially wrong, because it includes the width of the image
                // we want to so measure only the width of the text, which we can compute by stepping
                // back to the first px that is non-white and recording that position in the image

                for (int i = bmpTestLengthPix - 1; i >= 0; i--)
                {
                    // Decrements once for every column scanned, including the first dark one. A
                    // strip that is all white takes off 32 pixels.
                    maxStringLength--;      // we know it's not this length because we're on the
                    // pixel before the pixel that is non-blank
                    
                    if (flagBmp.GetPixel(i, 0).R != 255)        // not white
                        break;
                }
                flagGraphics.Dispose();
            }
            flagBmp.Dispose();
            return maxStringLength;   // better be assignable to int
        }


        public static string GetFileName(string fullPathToFile)
        {
                    // Only a backslash counts as a separator, so a path with forward slashes comes
                    // back whole. A null path throws.
                    int i=fullPathToFile.LastIndexOf('\\');

                    // if the slash is in the string, return the right half, otherwise return the full string
                    return (i >= 0)? fullPathToFile.Substring(i+1): fullPathToFile;
        }

        public static string GetDirectory(string fullPathToFile)
        {
                    // Gives the path without a trailing backslash, and "" when there is no
                    // backslash.
                    int i=fullPathToFile.LastIndexOf('\\');

                    // if the slash is in the string, return the left half, otherwise return an empty string
                    return (i >= 0)? fullPathToFile.Substring(0, i): "";
        }

        /// <summary>
        /// Does a linear modification to the list of numbers adding the offset
        /// </summary>
        /// <param name="list">csv delimited string of integers</param>
        /// <param name="offset">signed value to add to each integer in the string.  Negative results are clamped to 0</param>
        /// <returns>the offset list as a string</returns>
        public static string OffsetGPIInputStringValues(string list, int offset)
        {
            char[] delim = {','};

            // Empty entries are dropped, so ",3,,4" is treated as "3,4".
            string[] s = list.Split(delim, StringSplitOptions.RemoveEmptyEntries);

            string ret = "";
            // One numeric entry is shifted with negatives clamped to 0. One non-numeric entry, or
            // an empty list, gives "" rather than the input.
            if (s.Length == 1)
            {
                if (string.IsNullOrEmpty(s[0]) == false && IsNumeric(s[0]))
                {
                    int n = Convert.ToInt32(s[0]);
                    if (n + offset < 0)
                        ret = "0";
                    else
                        ret = (n + offset).ToString();
                }
            }
            else   // could be multiple values with at least one entry place holder
            {
                // All-or-nothing. If any entry is non-numeric the original list comes back
                // unchanged, and is not normalised either.
                bool hasOnlyNumbers = true;
                foreach (string ss in s)
                {
                    if (string.IsNullOrEmpty(ss) == false
                        && IsNumeric(ss) == false)
                    {
                        hasOnlyNumbers = false;
                        break;
                    }
                }

                if (hasOnlyNumbers == true)
                {
                    foreach (string ss in s)
                    {
                        if (string.IsNullOrEmpty(ss) == false)
                        {
                            if (string.IsNullOrEmpty(ret) == false)
                                ret += ",";

                            // "3,5" with offset -4 gives "0,1". Entries longer than the int range
                            // make Convert throw.
                            int n = Convert.ToInt32(ss);
                            if (n + offset < 0)
                                ret += "0";
                            else
                                ret += (n + offset).ToString();
                        }
                        
                    }
                }
                else
                {
                    // some of the numbers aren't valid, we err on leaving them alone
                    ret = list;
                }
            }
            return ret;
        }

        /// <summary>
        /// Calls that turn drawing off and back on must come in pairs. Otherwise the control stays
        /// unpainted.
        /// </summary>
        public static void SuspendDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }

        public static void ResumeDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            // Refresh is needed because WM_SETREDRAW true does not repaint what changed while
            // drawing was off.
            parent.Refresh();
        }


        /// <summary>
        /// First splits on delim, then decodes \HH escapes in each piece. This is how a delimiter
        /// character can sit inside a field: it is written as its hex escape. "a\2Cb" gives "a,b".
        /// </summary>
        public static string[] SplitStringByDelimiter(string s, char delim)
        {
            // allows this function to separate escaped delimiters from regular delimiters
            // to remove + used as quotes from UiConfig import

            string[] s1 = s.Split(delim);          // split it

            string hx = "";
            string bufstr = "";

            int state = 0;

            // now some awesome munging for each element
            for (int i = 0; i < s1.Length; i++)
            {
                int k = 0;      // string index
                string s2 = s1[i];

                // The state is per piece. An escape cannot span a delimiter, and an escape cut off
                // at the end of a piece is kept as literal text.
                state = 0;
                bufstr = "";
                hx = "";

                while (k < s2.Length)
                {
                    switch (state)
                    {
                        case 0:
                            if (s2[k] == '\\')
                            {                // Expecting pattern \HH
                                hx += s2[k];
                                state = 1;
                            }
                            else
                            {
                                bufstr += s2[k];
                            }
                            break;
                        case 1:
                            if ((s2[k] >= '0' && s2[k] <= '9') ||
                                    (s2[k] >= 'a' && s2[k] <= 'f') ||
                                    (s2[k] >= 'A' && s2[k] <= 'F'))
                            {
                                hx += s2[k];
                                state = 2;
                            }
                            else
                            {
                                // Steps back so that the character that broke the pattern is read
                                // again in state 0. That way a "\" right after a "\" can begin a
                                // new escape.
                                k--;
                                // mind the s[i] out there (don't we all)
                                // pattern was incorrect, state machine resets and adds
                                // hex string as is back into the buffer
                                bufstr += hx;
                                hx = "";
                                state = 0;
                            }
                            break;
                        case 2:
                            if ((s2[k] >= '0' && s2[k] <= '9') ||
                                    (s2[k] >= 'a' && s2[k] <= 'f') ||
                                    (s2[k] >= 'A' && s2[k] <= 'F'))
                            {
                                hx += s2[k];
                                // set character
                                // this particular gnu-style bit exists in PELVANIXNode UiConfig 
                                int ch = Int32.Parse(hx.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
                                bufstr += (char)ch;
                                hx = "";
                                state = 0;
                            }
                            else
                            {
                                k--;
                                bufstr += hx;
                                hx = "";
                                state = 0;
                            }
                            break;
                    }
                    k++;
                }

                if (state != 0)
                {
                    bufstr += hx;
                }

                s1[i] = bufstr;
            }

            return s1;


        }


    }
}
