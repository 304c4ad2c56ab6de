using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Evteria.DataTables
{
    internal static class Bidi
    {
        #region Enums

        private enum enKeyboardLanguage
        {
            eKL_Hebrew = 0x040D040D,
            eKL_English = 0x04090409, //0x0409 US
        }

        /// <summary>
        /// enumeration for various language
        /// I strongly recommend not to change the order of the language
        /// </summary>
        private enum enLanguage
        {
            eL_English = 0,
            eL_Hebrew,
            eL_Dutch,
            eL_German,
            eL_French,
            eL_Itanlian,
            eL_Spanish,
            eL_Portuguese,
            eL_Danish,
            eL_Swedish,
            eL_Norwegain,
            eL_Turkish,
            eL_Finnish,
            eL_Polish,
            eL_Greek,
            eL_Hungarian,
            eL_Czech,
            eL_Slovene,
            eL_Russian,
            eL_Chinese,
            eL_Thai,
            eL_ChineseTaiwan,
            eL_Bulgarian,
            eL_Japanese,
            eL_Korean
        };

        /// <summary>
        /// enumeration for the string handeling with Hebrew language
        /// </summary>

        public enum enHebrewProps
        {
            eHP_OnlyHebrew = 0,
            eHP_MixedHebrew,
            eHP_NoHebrew
        };

        #endregion

        #region Members

        /// <summary>
        /// This struct use inside the function ConvertString
        /// each string divide to segment in which all the letter in the segment have the same characteristic
        /// </summary>
        private struct tySegment
        {
            public string Txt;
            public enLanguage Lang;
        };

        private const char ALEF = (char)0x05d0;
        private const char TAF = (char)0x05ea;
        private const int GCP_REORDER = 0x0002;
        private const int KLF_REORDER = 0x00000008;

        #endregion

        #region API C'tor

        public static bool IsHebrewWindows()
        {
            // Code page 1255 is the Windows Hebrew code page, so the Hebrew reordering only runs
            // when the system default ANSI code page is Hebrew.
            return System.Text.Encoding.Default.WindowsCodePage == 1255;
        }

        /// <summary>
        /// "Rearanges" the string so that the graphic representation comes out correct.
        /// </summary>
        /// <param name="pString">the string to rearange</param>
        /// <returns>a string with a graphic representation identical to the one passed in as an argument</returns>
        public static string RearrangeHebrewInString(string pString)
        {
            if (IsHebrewWindows())
            {
                int i;
                int j = 0,
                    k = 0,
                    m = 0,
                    numOfSpaces = 0;

                // Check for empty string
                if (pString.Length == 0)
                {
                    return "";
                }

                if (GetStringHebrewProps(pString) == enHebrewProps.eHP_NoHebrew)
                {
                    return pString;
                }

                char[] chars = pString.ToCharArray();
                char[] newchars = new char[chars.Length];

                //handle mixed
                for (i = 0; i < chars.Length; i++)
                {
                    // A Hebrew character at the very last index is copied as is, because a run of
                    // one character needs no reversing.
                    if (!prvIsHebChar(chars[i]) || i == (chars.Length - 1))
                    {
                        newchars[i] = chars[i];
                        continue;
                    }

                    j = i;

                    /*find how far this hebrew runs. could be "hebrew,space,hebrew,space,hebrew,
                    * space,hebrew,space,hebrew,space,space, hebrew, hebrew" etc. we need to 
                    * calculate those here*/
                    for (; j < chars.Length; j++)
                    {
                        if (' ' == chars[j])
                        {
                            numOfSpaces++;
                        }
                        else if (prvIsHebChar(chars[j]))
                        {
                            numOfSpaces = 0;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // The scan stops one past the run, so stepping back one, plus any trailing
                    // spaces, leaves j on the last Hebrew character. For example, "אב  x" gives j
                    // = 1, and the two spaces stay where they are.
                    j -= (1 + numOfSpaces);

                    //now we got it. time to copy it over in the right order
                    k = i;
                    m = j;
                    // The run from i to j is written back in reverse order, so a run like "אב ג"
                    // becomes "ג בא". Spaces between Hebrew letters move along with them.
                    for (; m >= i; m--)
                    {
                        newchars[k] = chars[m];
                        k++;
                    }

                    //make sure to start this up again
                    i = j;
                }
                return new string(newchars);
            }
            else
            {
                return pString;
            }
        }

        /// <summary>
        /// finds out if the given string indicates no hebrew, hebrew and mixed chars
        /// </summary>
        /// <param name="pSrc">the string to check</param>
        /// <returns>one of three
        /// enHebrewProps.eHP_OnlyHebrew - for hebrew
        /// enHebrewProps.eHP_MixedHebrew - for mixed
        /// enHebrewProps.eHP_NoHebrew - for english</returns>
        public static enHebrewProps GetStringHebrewProps(string pSrc)
        {
            enHebrewProps result = enHebrewProps.eHP_NoHebrew;

            int hebcounter = 0, nonhebcounter = 0;

            // Punctuation and spaces, as listed in prvIsNeutralChar, count toward neither
            // side. So a string of only Hebrew letters and punctuation counts as OnlyHebrew, and a
            // string of only punctuation counts as NoHebrew.
            foreach (char ch in pSrc.ToCharArray())
            {
                if (prvIsHebChar(ch))
                {
                    hebcounter++;
                }
                else if (!prvIsNeutralChar(ch))
                {
                    nonhebcounter++;
                }
            }

            if (hebcounter > 0)
            {
                if (nonhebcounter > 0)
                {
                    result = enHebrewProps.eHP_MixedHebrew;
                }
                else
                {
                    result = enHebrewProps.eHP_OnlyHebrew;
                }
            }

            return result;
        }

        public static string ConvertHebString(string pSrc)
        {
            if (IsHebrewWindows())
            {
                char delimiter = '\n';
                // Each line is reordered on its own, so a segment never spans a line break.
                // Rejoining with the same delimiter keeps the line count unchanged.
                string[] strLines = pSrc.Split(delimiter);
                for (int row = 0; row < strLines.Length; row++)
                {
                    strLines[row] = prvConvertString(strLines[row]);
                }
                return string.Join(delimiter.ToString(), strLines);
            }
            else
            {
                return pSrc;
            }
        }

        #endregion

        #region Inner functions
        
        /// <summary>
        /// This function perforemd the conversion process from logical to visual stream,
        /// The string is divide into segments each segment may be hebrew or english.
        /// The only case which give us hard time is when the string begin with english segment
        /// In such a case we remove the numric character from the left look for it in the 
        /// next segment ( the hebrew segment) and copy it into the left position of that segment,
        /// </summary>
        /// <param name="pSrcStr">the string we want to convert</param>
        /// <returns>string contaiting the visual order of the characters</returns>
        private static string prvConvertString(string pSrcStr)
        {
            // Steps: split the line into runs of one direction, mirror brackets in Hebrew runs,
            // reverse the Hebrew runs, then output the runs from last to first, after any trailing
            // punctuation pulled off the final English run.
            if (pSrcStr.Length == 0) return pSrcStr;

            // Step 1 - Divide the line into segments 
            int i = 0,
                inx = 0;

            List<tySegment> tmpListSegments = new List<tySegment>();
            tySegment curr;
            while (i < pSrcStr.Length)
            {
                curr = prvGetNextSegment(pSrcStr, i);
                tmpListSegments.Add(curr);

                inx++;
                // Every call returns at least one character while i is in range, so the loop
                // always advances and ends.
                i += curr.Txt.Length;
            }
            tySegment[] segments = new tySegment[tmpListSegments.Count];
            inx = 0;
            foreach(tySegment tmp in tmpListSegments)
            {
                segments[inx++] = tmp;
            }


            // check the nemric characters if those characters are spacers, for exaple  '[', ')' , then leave it, else move the left side to the beginning of 
            // the next segment
            char ch;
            for (int iSeg = 0; iSeg < tmpListSegments.Count; iSeg++)
            {
                if (iSeg > 0 && tmpListSegments[iSeg - 1].Txt.Length > 0)
                {
                    ch = tmpListSegments[iSeg - 1].Txt[tmpListSegments[iSeg - 1].Txt.Length - 1];
                    // Only a neutral closing an English segment moves, to the front of the Hebrew
                    // segment after it; a Hebrew segment keeps its own neutrals.
                    if (tmpListSegments[iSeg - 1].Lang == enLanguage.eL_English && prvIsNeutralChar(ch) && ch != ' ')
                    {
                        segments[iSeg].Txt = segments[iSeg].Txt.Insert(0, ch.ToString());
                        segments[iSeg - 1].Txt = segments[iSeg - 1].Txt.Remove(segments[iSeg - 1].Txt.Length - 1);
                    }
                }
            }

            // check the parantisis in the hebrew segments 
            for (int iSeg = 0; iSeg < tmpListSegments.Count; iSeg++)
            {
                // The language is read from the list and the text from the array. Both come from
                // the same segments at the same index.
                if (tmpListSegments[iSeg].Lang == enLanguage.eL_Hebrew && segments[iSeg].Txt.Length > 0)
                {
                    segments[iSeg].Txt = prvSwapBrackets(segments[iSeg].Txt);
                }
            }

            // Only the first segment, which prints rightmost, gets prvHandleLastEngSegment. The
            // English text itself is never reversed, only its trailing spaces are moved.
            for (int iSeg = segments.Length - 1; iSeg >= 0; iSeg--)
            {
                if (segments[iSeg].Lang == enLanguage.eL_Hebrew)
                {
                    segments[iSeg].Txt = prvInvertString(segments[iSeg].Txt);
                }
                else
                {
                    if (iSeg == 0)
                    {
                        segments[iSeg].Txt = prvHandleLastEngSegment(segments[iSeg].Txt);
                    }
                    segments[iSeg].Txt = prvInvertEngString(segments[iSeg].Txt);
                }
            }

            StringBuilder sbResult = new StringBuilder();

            // Trailing punctuation of the logically last English segment is emitted first, on the
            // visual left, and removed from that segment by reference.
            sbResult.Append(prvHandleLeftEngControls(ref segments));

            // Segments are appended last-to-first, because right-to-left display puts the first
            // logical segment on the right.
            for (int iSeg = segments.Length - 1; iSeg >= 0; iSeg--)
            {
                sbResult.Append(segments[iSeg].Txt);
            }

            return sbResult.ToString();
        }

        private static string prvHandleLeftEngControls(ref tySegment[] pSegments)
        {
            // A single-segment line has no neighbour to move punctuation past, so nothing is
            // extracted.
            if (pSegments.Length == 1)
            {
                return "";
            }

            if (pSegments[pSegments.Length - 1].Lang != enLanguage.eL_English)
            {
                return "";
            }

            string segmentTxt = pSegments[pSegments.Length - 1].Txt;

            char[] chars = segmentTxt.ToCharArray();

            int i = segmentTxt.Length;
            StringBuilder sbTmp = new StringBuilder();

            // Walks back from the end while the characters are punctuation or space. They are
            // collected in reverse order. For example, "ab.!" gives "!." and leaves "ab".
            for (int m = chars.Length - 1; m >= 0; m--)
            {
                if (!prvIsNeutralChar(chars[m]))
                {
                    break;
                }

                i--;
                sbTmp.Append(chars[m]);
            }

            if (i < segmentTxt.Length)
            {
                pSegments[pSegments.Length - 1].Txt = segmentTxt.Remove(i);
            }

            return sbTmp.ToString();
        }

        private static string prvHandleLastEngSegment(string pStr)
        {
            // Check how many spaces we have at the end of the string
            string trimedStr = pStr.TrimEnd();

            // Only spaces at the end of the segment
            if (trimedStr.Length == 0)
            {
                return pStr;
            }

            // Cache the number of spaces at the end
            int numOfEndingSpaces = pStr.Length - trimedStr.Length;

            trimedStr = pStr.Trim();
            char[] charArr = trimedStr.ToCharArray();

            // Applies only when the trimmed text starts with punctuation and every character
            // parses as a short digit. A leading sign makes prvIsNumeric false, so in practice
            // this branch never changes the string.
            if (prvIsNeutralChar(charArr[0]) && prvIsNumeric(trimedStr))
            {
                pStr = new string(' ', numOfEndingSpaces) + charArr[0] + trimedStr;
            }

            return pStr;
        }

        /// <summary>
        /// fill the struct tySegment accorfing to the given parametsr
        /// </summary>
        /// <param name="pStr">the string to brake into segments</param>
        /// <param name="pStart">the start point</param>
        /// <returns>return segment for the given string</returns>
        private static tySegment prvGetNextSegment(string pStr, int pStart)
        {

            // An out-of-range start gives an empty English segment. A caller advancing by
            // Txt.Length would then loop forever, and prvConvertString only calls with i in range.
            if (pStr.Length == 0 || pStart >= pStr.Length)
            {
                tySegment retErr;
                retErr.Txt = "";
                retErr.Lang = enLanguage.eL_English;
                return retErr;
            }

            char[] charArr = pStr.ToCharArray();

            tySegment ret = default(tySegment);
            bool pendingEnd;

            // Check the language of the segment
            pendingEnd = false;
            // Leading punctuation and spaces do not decide the language. The first letter-like
            // character does, and a run that is all punctuation up to the end counts as English.
            for (int i = pStart; i < charArr.Length && !pendingEnd; i++)
            {
                if (prvIsNeutralChar(charArr[i]))
                {
                    if (i >= charArr.Length - 1)
                    {
                        ret.Lang = enLanguage.eL_English;
                        pendingEnd = true;
                    }

                }
                else
                {
                    if (prvIsHebChar(charArr[i]))
                    {
                        ret.Lang = enLanguage.eL_Hebrew;
                    }
                    else
                    {
                        ret.Lang = enLanguage.eL_English;
                    }

                    pendingEnd = true;
                }
            }

            // Keep the segment
            StringBuilder sbSegment = new StringBuilder();
            pendingEnd = false;

            if (ret.Lang == enLanguage.eL_Hebrew)
            {
                for (int i = pStart; i < charArr.Length && !pendingEnd; i++)
                {
                    // Ok, this is a mean logic but necessary..
                    pendingEnd = !prvIsHebChar(charArr[i]) && !prvIsNeutralChar(charArr[i]);

                    if (!pendingEnd)
                    {
                        sbSegment.Append(charArr[i]);
                    }
                }
            }
            else
            {
                for (int i = pStart; i < charArr.Length && !pendingEnd; i++)
                {
                    pendingEnd = prvIsHebChar(charArr[i]);

                    if (!pendingEnd)
                    {
                        sbSegment.Append(charArr[i]);
                    }
                }

            }

            ret.Txt = sbSegment.ToString();
            return ret;
        }


        /// <summary>
        /// Hebrew runs are later reversed, so each bracket is mirrored first to keep pairs facing
        /// the right way after the reversal.
        /// </summary>
        private static string prvSwapBrackets(string pSrc)
        {
            char[] cArr = pSrc.ToCharArray();

            for (int i = 0; i < cArr.Length; i++)
            {
                switch (cArr[i])
                {
                    case '<': cArr[i] = '>';
                        break;
                    case '>': cArr[i] = '<';
                        break;
                    case ')': cArr[i] = '(';
                        break;
                    case '(': cArr[i] = ')';
                        break;
                    case '{': cArr[i] = '}';
                        break;
                    case '}': cArr[i] = '{';
                        break;
                    case '[': cArr[i] = ']';
                        break;
                    case ']': cArr[i] = '[';
                        break;
                }
            }

            return new string(cArr);
        }

        private static bool prvIsHebChar(char pChar)
        {
            // U+05D0 to U+05EA covers only the Hebrew letters alef to tav. Points, cantillation
            // marks and Hebrew punctuation are not included.
            return pChar >= 0x05D0 && pChar <= 0x05EA;
        }

        /// <summary>
        /// Direction-neutral characters: ASCII punctuation and space, never digits. Both the
        /// segmenting logic and the Hebrew props logic depend on this set.
        /// </summary>
        private static bool prvIsNeutralChar(char pChar)
        {
            bool ret = (pChar == '!' || pChar == ' ' || pChar == '@' || pChar == '#' ||
                        pChar == '$' || pChar == '%' || pChar == '^' || pChar == '&' ||
                        pChar == '*' || pChar == '(' || pChar == ')' || pChar == '+' ||
                        pChar == '-' || pChar == '=' || pChar == '\\' || pChar == '/' ||
                        pChar == '.' || pChar == ',' || pChar == ';' || pChar == ':' ||
                        pChar == '"' || pChar == '\'' || pChar == '{' || pChar == '}' ||
                        pChar == '[' || pChar == ']' || pChar == '<' || pChar == '`' ||
                        pChar == '?' || pChar == '>' || pChar == '~' || pChar == '|');

            return ret;
        }

        /// <summary>
        /// invert a hebrew string so that it could be shown on the screen
        /// </summary>
        /// <param name="pStr">the string to invert</param>
        /// <returns>inverted string</returns>
        private static string prvInvertString(string pStr)
        {
            char[] trgChars;

            // Prep for swap
            trgChars = pStr.ToCharArray();

            Array.Reverse(trgChars);

            // Swap
            return new string(trgChars);
        }

        /// <summary>
        /// A function to invert english with ending line. Since we use in such a case following option we should change the english stream. 
        /// </summary>
        /// <param name="pStr">String wants us to invert</param>
        /// <returns>inverted string</returns>
        private static string prvInvertEngString(string pStr)
        {
            // Here we check how many spaces we have at the end of the string.
            string trmStr = pStr.TrimEnd(' ');

            // Trailing spaces are moved to the front, so that after the segments are output in
            // reverse they sit on the correct side. For example, "ab  " becomes "  ab".
            if (trmStr.Length < pStr.Length)
            {
                pStr = new string(' ', pStr.Length - trmStr.Length) + trmStr;
            }

            return pStr;
        }

        private static bool prvIsNumeric(string pStr)
        {
            char[] chars = pStr.ToCharArray();

            short res = 0;
            foreach (char ch in chars)
            {
                // Each character is parsed on its own. An empty string returns true.
                if (!short.TryParse(ch.ToString(), out  res))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
