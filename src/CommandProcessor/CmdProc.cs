using System;
using System.Collections.Generic;

namespace SyreDex.CommandProcessor
{
    /// <summary>
    /// Turns a field-name command into the list of field names it stands for: a plain name, a comma
    /// list or an X-Y range with an optional [level]. A double-quoted part is taken as literal
    /// prefix text.
    /// </summary>
    public class CmdProc
    {
        /// <summary>
        /// NONE only until the first unquoted character is read. That character sets ALPHA or
        /// NUMERIC, and a later character can flip it while no '-' has been seen.
        /// </summary>
        enum RangeType { NONE, ALPHA, NUMERIC };
        /// <summary>
        /// RANGE covers plain names and X-Y ranges. After the first comma the parser moves to
        /// SEPARATE and stays there, and every later character, '-' and '[' included, becomes part
        /// of a list entry.
        /// </summary>
        enum ParseState { RANGE, SEPARATE };

        /// <summary>
        /// Only ASCII A-Z counts. Accented or other Unicode letters are not upper case here.
        /// </summary>
        bool IsUpper(char c)
        {
            if(c >= 'A' && c <= 'Z')
            {
                return true;
            }
            return false;
        }

        bool IsLower(char c)
        {
            if(c >= 'a' && c <= 'z')
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true only when both ends are non-empty and, for ALPHA, each end is a single
        /// ASCII letter and the start does not come after the end. For NUMERIC both ends must be
        /// numbers that fit an Int32; GenerateNames has to handle a start greater than the end.
        /// </summary>
        bool ValidateRange(String minRange, String maxRange, RangeType rtype)
        {
            // Attempt to validate the range
            if (String.IsNullOrEmpty(minRange) || String.IsNullOrEmpty(maxRange))
            {
                // Empty value
                return false;
            }

            if (rtype == RangeType.NUMERIC)
            {
                // Quoted text left in the start, or too many digits, is not a valid range
                int number;
                return Int32.TryParse(minRange, out number) && Int32.TryParse(maxRange, out number);
            }
            else if ( rtype == RangeType.ALPHA )
            {
                // Remaining characters are just alpha
                if (minRange.Length == 1 && maxRange.Length == 1)
                {
                    // Mixed case is compared by subtracting 32, the ASCII gap between 'a' and 'A'.
                    // For example, b-C passes because 'b' - 32 is 'B', which is no greater than
                    // 'C'.
                    if (IsLower(minRange[0]) && IsUpper(maxRange[0]))
                    {
                        // a-Z - Interesting that ushort(char - 32) converts the char
                        // to upper case
                        if (Convert.ToUInt16(minRange[0]) - 32 <= maxRange[0])
                        {
                            // It's a valid range
                            return true;
                        }
                    }
                    else if (IsUpper(minRange[0]) && IsLower(maxRange[0]))
                    {
                        // A-z 
                        if (Convert.ToUInt16(maxRange[0] - 32) >= minRange[0])
                        {
                            // It's a valid range
                            return true;
                        }
                    }
                    else if (IsUpper(minRange[0]) || IsLower(minRange[0]))
                    {
                        // A-Z or a-z
                        if (IsUpper(maxRange[0]) || IsLower(maxRange[0]))
                        {
                            // Same-case ends compare by code. A mixed pair that got past the two
                            // branches above, such as a start above the end, also lands here and
                            // usually fails.
                            if (minRange[0] <= maxRange[0])
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true and fills cmdResult on success. Returns false and sets errorMsg on a syntax
        /// or range error, and cmdResult then stays null. A null command succeeds with an empty
        /// array.
        /// </summary>
        public bool ParseCommand(String cmd, ref String[] cmdResult, ref String errorMsg)
        {
            // The loop counter is kept outside the for statement.
            int cmdIdx = 0;
            List<String> separatedFieldNames = new List<String>();
            String buildFieldName = "";
            // Gets the characters after '-'. buildFieldName holds the start of the range.
            String endRange = "";
            // Gets every character that falls before the last possible range start. For example,
            // in "TXV1-4" the prefix is "TXV" and the start is "1".
            String prefixName = "";
            // Holds the text between '[' and ']', copied as it is into every generated name.
            String rangeLevel = "";
            ParseState pstate = ParseState.RANGE;
            RangeType rtype = RangeType.NONE;
            bool bIsRange = false;
            // bHasLevel is set when '[' is seen. bHasLevelOpen stays true until the matching ']'.
            // Both are needed to tell "[1]" apart from "[1" and from text after "]".
            bool bHasLevel = false;
            bool bHasLevelOpen = false;
            bool bIsSeparated = false;
            bool bIsLiteral = false;

            cmdResult = null;
            errorMsg = null;

            // A null command is not an error and gives an empty result array.
            if (cmd == null)
            {
                // Empty command was passed, this could happen if the user enters a vendor field name
                // which is internal but the configuration command does not have it.
                // Example command, TXVx[32]=1[32]  The config page expects TXV16-16, but TXVx-16 works
                cmdResult = new String[0];

                return true;
            }

            // Find out if this is a separated or range command
            int hyIdx = cmd.IndexOf("-");

            // Process to find each X-Y ranges or separated entries
            for (; cmdIdx < cmd.Length; ++cmdIdx)
            {
                char c = cmd[cmdIdx];

                switch (pstate)
                {
                    case ParseState.RANGE:
                        // The first unquoted character sets the range type. Quoted characters
                        // before it are built up as prefix text.
                        if (rtype == RangeType.NONE)
                        {
                            if (c == '"')
                            {
                                // A quote toggles literal mode. Text inside quotes goes into
                                // buildFieldName, and the next unquoted character moves it into
                                // the prefix.
                                bIsLiteral = !bIsLiteral;
                                continue;
                            }

                            if (!bIsLiteral)
                            {
                                // This is our first character
                                if (c >= '0' && c <= '9')
                                {
                                    rtype = RangeType.NUMERIC;
                                }
                                else
                                {
                                    rtype = RangeType.ALPHA;
                                }

                                // Save this as the prefix
                                prefixName += buildFieldName;

                                // Save this character as a possible start range
                                buildFieldName = Convert.ToString(c);
                                continue;
                            }
                        }

                        // Inside of literal strings
                        if (bIsLiteral)
                        {
                            // The closing quote ends literal mode. The literal text stays in
                            // buildFieldName and is moved to the prefix by the next character of
                            // the other type or by the next letter.
                            if (c == '"')
                            {
                                // This literal string is done
                                bIsLiteral = false;
                            }
                            else
                            {
                                // Inside a literal string (which is assume for prefix)
                                buildFieldName += Convert.ToString(c);
                            }
                            continue;
                        }

                        // If we're not specifying a range, we're just assuming spited values separated with a comma
                        if (!bIsRange)
                        {
                            // Consecutive digits build one number, so "TXV12-15" has the start
                            // "12", not "2".
                            if (c >= '0' && c <= '9')
                            {
                                // When the type changes from alpha to numeric, the alpha run so
                                // far becomes prefix. "AB12" gives the prefix "AB" and the start
                                // "12".
                                if (rtype == RangeType.ALPHA)
                                {
                                    // Convert this to a prefix
                                    prefixName += buildFieldName;

                                    buildFieldName = Convert.ToString(c);
                                    // We can switch types (i.e. the user is mixing numeric and alpha)
                                    rtype = RangeType.NUMERIC;
                                }
                                else
                                {
                                    // Add numeric or alpha
                                    buildFieldName += Convert.ToString(c);
                                }
                                continue;
                            }
                            // This is a range if we have a -, else just add the entry
                            if (c == '-')
                            {
                                bIsRange = true;
                                continue;
                            }
                            else if (c == ',')
                            {
                                // Add the entry
                                separatedFieldNames.Add(buildFieldName);
                                buildFieldName = "";
                                bIsSeparated = true;

                                // We are taking separated, go to the separate state
                                pstate = ParseState.SEPARATE;
                                continue;
                            }
                            else if (c == '"')
                            {
                                bIsLiteral = true;
                                continue;
                            }
                            else if (c == '[' || c == ']')
                            {
                                // Sorry must be able to parse the range
                                errorMsg = "Level has been specified without a range";
                                return false;
                            }
                            else
                            {
                                // This is a non-numeric entry, so just prefix it
                                if (rtype == RangeType.NUMERIC)
                                {
                                    // Convert this to a prefix
                                    prefixName += buildFieldName;

                                    buildFieldName = Convert.ToString(c);
                                    // We can switch types (i.e. the user is mixing numeric and alpha)
                                    rtype = RangeType.ALPHA;
                                }
                                else
                                {
                                    // Only the last alpha character is kept as a possible start range
                                    prefixName += buildFieldName;

                                    buildFieldName = Convert.ToString(c);
                                }
                                continue;
                            }
                        }

                        // Processing a range, we're near the end of processing x-y
                        // We can have optional x-y[level] to specify a range where each value has a level applied
                        if (c == '[')
                        {
                            if (!bHasLevel)
                            {
                                bHasLevel = true;
                                bHasLevelOpen = true;
                                continue;
                            }
                            errorMsg = "Level has already been specified";
                            return false;
                        }
                        else if (c == ']')
                        {
                            if (bHasLevel && bHasLevelOpen)
                            {
                                bHasLevelOpen = false;
                                // An empty "[]" is rejected, so a level, if there is one, is never
                                // empty.
                                if (rangeLevel != "")
                                {
                                    continue;
                                }
                                errorMsg = "No level was specified between [ and ]";
                                return false;
                            }
                            // Already found a level specifier, this is an error
                            errorMsg = "Error while parsing closing ']' for level specifier";
                            return false;
                        }
                        // See if we are building a level specifier
                        else if (bHasLevel)
                        {
                            if (bHasLevelOpen)
                            {
                                rangeLevel += Convert.ToString(c);
                                continue;
                            }

                            // Not specified inside of [], this is an error
                            errorMsg = "Invalid characters after closing ']'";
                            return false;
                        }

                        // This is an ending range
                        if (rtype == RangeType.ALPHA)
                        {
                            // Range is alpha, so verify there are no numbers
                            if (c < '0' || c > '9')
                            {
                                endRange += Convert.ToString(c);
                            }
                            else
                            {
                                errorMsg = "Mismatch of alpha/numeric types for starting and ending range";
                                return false;
                            }
                            continue;
                        }

                        // Numeric range, verify all numbers
                        if (c >= '0' && c <= '9')
                        {
                            endRange += Convert.ToString(c);
                            continue;
                        }

                        errorMsg = "Mismatch of alpha/numeric types for starting and ending range";
                        return false;

                    // In list mode every character except a comma is kept, spaces included.
                    // Entries are trimmed later in GenerateNames.
                    case ParseState.SEPARATE:
                        // Just build each string
                        if (c != ',')
                        {
                            buildFieldName += Convert.ToString(c);
                            continue;
                        }

                        // Add the field
                        separatedFieldNames.Add(buildFieldName);
                        buildFieldName = "";
                        break;

                }
            }

            // Validate that no open literal string
            if(bIsLiteral)
            {
                errorMsg = "Literal string \" \" not closed properly";
                return false;
            }

            // Add the last entry if it's separated
            if (bIsSeparated && buildFieldName != "")
            {
                separatedFieldNames.Add(buildFieldName);
            }
            
            // Validate that if the range is specified that it's closed
            if(bHasLevel && bHasLevelOpen)
            {
                errorMsg = "Level specifier not closed with ']'";
                return false;
            }

            // Parse the command
            if (!bIsSeparated)
            {
                if (!bIsRange)
                {
                    // User is doing: TXVx
                    cmdResult = new String[1];
                    // With no range or list, the whole command comes back as a single name.
                    cmdResult[0] = prefixName + buildFieldName;
                    return true;
                }
                else if (ValidateRange(buildFieldName, endRange, rtype))
                {
                    // We need to determine if the start range is contained in the end range
                    // Otherwise just pad each end range with the 0 for numeric values
                    cmdResult = GenerateNames(prefixName, buildFieldName, endRange, rtype, rangeLevel);
                    return true;
                }
                else
                {
                    // Something is wrong with how the range was specified
                    errorMsg = "Range validation failed.  An invalid range was specified";
                    return false;
                }
            }
            else
            {
                // Simply assume the names
                cmdResult = GenerateNames(prefixName, separatedFieldNames);
                return true;
            }
        }

        // Used to generate the prefix plus list of names from a separated list
        String[] GenerateNames( String prefix, List<String> separatedNames )
        {
            // Every entry gets the same prefix, and surrounding spaces are removed from the entry.
            String[] names = new String[separatedNames.Count];
            for( int nameIdx = 0; nameIdx < separatedNames.Count; ++nameIdx)
            {
                names[nameIdx] = prefix + separatedNames[nameIdx].Trim();
            }
            return names;
        }

        // Used to generate the prefix plus a list of name all separated by single commas
        String[] GenerateNames(String prefix, String startRange, String endRange, RangeType rtype, String level)
        {
            int numberPadding = 0;
            String fieldNameFmt;
            String[] fieldNames;
            int endRangeInt;
            int startRangeInt;
            int loopIdx;
            int rtLen;
            String rightStartStr;
            int rightStartInt;

            // Braces in the prefix or level are literal text in the format strings below
            prefix = prefix.Replace("{", "{{").Replace("}", "}}");
            level = level.Replace("{", "{{").Replace("}", "}}");

            if (rtype == RangeType.NUMERIC)
            {
                // ValidateRange has checked that both ends are Int32 numbers.
                startRangeInt = Convert.ToInt32(startRange);
                endRangeInt = Convert.ToInt32(endRange);

                // Determine if we need to add 0 or more padding before the number
                if (startRange[0] == '0')
                {
                    numberPadding = startRange.Length;
                }

                // Determine if the end range is part of the start range
                fieldNameFmt = prefix + "{0:d" + numberPadding.ToString() + "}";
                if (level != "")
                {
                    // Include the level
                    fieldNameFmt = fieldNameFmt + "[" + level + "]";
                }

                // Check for the special case if 00-11 is specified, the other case of 000-123
                if(endRangeInt <= startRangeInt)
                {
                    // Need the right side of the number for compare
                    rtLen = endRangeInt.ToString().Length;
                    // rtLen is the digit count of the end's value. "000-12" gives rtLen 2,
                    // compares "00" with 12 and then generates 000 to 012.
                    rightStartStr = startRange.Substring(startRange.Length - rtLen);
                    rightStartInt = Convert.ToInt32(rightStartStr);

                    // Determine the best path for calculating the number
                    if (rightStartInt <= endRangeInt)
                    {
                        // Compute how many ranges exist
                        int range = (endRangeInt - rightStartInt) + 1;

                        // Compute each field name
                        fieldNames = new String[range];

                        String startComboField = startRange.Substring(0, startRange.Length - rightStartStr.Length);
                        // The tail is padded to rtLen digits so the fixed left part and the
                        // counter make a number of the same width.
                        String numberFmt = "{0}{1:d" + rtLen.ToString() + "}";
                        for (loopIdx = rightStartInt; loopIdx <= endRangeInt; ++loopIdx)
                        {
                            String resultStr = String.Format(numberFmt, startComboField, loopIdx);
                            fieldNames[loopIdx - rightStartInt] = String.Format(fieldNameFmt, resultStr);
                        }
                    }
                    else
                    {
                        // Compute how many ranges exist
                        int range = (endRangeInt) + 1;

                        // Compute each field name
                        fieldNames = new String[range];

                        String startComboField = startRange;
                        // The value is already text here, so the "{0:dN}" padding in fieldNameFmt
                        // has no effect.
                        String numberFmt = "{0}{1}";
                        for (loopIdx = 0; loopIdx <= endRangeInt; ++loopIdx)
                        {
                            String resultStr = String.Format(numberFmt, startComboField, loopIdx);
                            fieldNames[loopIdx] = String.Format(fieldNameFmt, resultStr);
                        }
                        
                    }
                }
                else
                {
                    // Compute how many ranges exist
                    int numrange = (endRangeInt - startRangeInt) + 1;

                    // Compute each field name
                    fieldNames = new String[numrange];

                    for (loopIdx = startRangeInt; loopIdx <= endRangeInt; ++loopIdx)
                    {
                        fieldNames[loopIdx - startRangeInt] = String.Format(fieldNameFmt, loopIdx);
                    }
                }
            }
            else
            {
                // Compute how many ranges exist
                int startAsciiVal = startRange.ToUpper()[0];
                int endAsciiVal = endRange.ToUpper()[0];
                int range = (endAsciiVal - startAsciiVal) + 1;
                int chOffsetStart, chOffsetEnd;

                // Upper or lower case
                if( IsUpper(startRange[0]) )
                {
                    chOffsetStart = startRange.ToUpper()[0];
                    chOffsetEnd = endRange.ToUpper()[0];
                }
                else
                {
                    chOffsetStart = startRange.ToLower()[0];
                    chOffsetEnd = endRange.ToLower()[0];                    
                }

                fieldNames = new String[range];

                fieldNameFmt = prefix + "{0}";
                if (level != "")
                {
                    fieldNameFmt = fieldNameFmt + "[" + level + "]";
                }

                // The loop covers the same span as the count above because both ends use one case.
                for(loopIdx = chOffsetStart; loopIdx <= chOffsetEnd; ++loopIdx)
                {
                    fieldNames[loopIdx - chOffsetStart] = String.Format(fieldNameFmt, Convert.ToChar(loopIdx));
                }
            }
            return fieldNames;
        }
    }
}
