/*
 * Prepares text that contains Hebrew for display on a left-to-right surface by rewriting it into
 * visual order, but only when the system's ANSI code page is 1255; otherwise the conversion
 * methods return their input unchanged. Characters fall into three classes: Hebrew letters, a
 * fixed set of ASCII neutrals (space and punctuation), and everything else, which the code treats
 * as English, digits included. ConvertHebString handles each line separately. It cuts a line into
 * alternating Hebrew and English segments, moves some neutrals between them, mirrors and reverses
 * the Hebrew segments, and then emits the segments from last to first. RearrangeHebrewInString is
 * a simpler route that reverses each Hebrew run where it stands, and GetStringHebrewProps
 * classifies a string and serves as an early exit.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace SelneNex
{
    static class Bidi
    {
        const char ALEF = 'א';
        const char TAF = 'ת';
        const int GCP_REORDER = 0x00000002;
        const int KLF_REORDER = 8;

        public enum enHebrewProps
        {
            eHP_OnlyHebrew,
            eHP_MixedHebrew,
            eHP_NoHebrew
        }
        private enum enKeyboardLanguage
        {
            eKL_Hebrew = 0x40D040D,
            eKL_English = 0x4090409
        }
        enum enLanguage
        {
            eL_English,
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
        }

        struct tySegment
        {
            public string Txt;
            public enLanguage Lang;
        }


        /// <summary>
        /// True when the process's default ANSI encoding uses code page 1255; both conversion
        /// methods below return their input untouched otherwise.
        /// </summary>
        public static bool IsHebrewWindows()
        {
            return (System.Text.Encoding.Default.WindowsCodePage == 1255);
        }
        /// <summary>
        /// Reverses each run of Hebrew letters and the spaces inside it, and leaves every other
        /// character at its index. Unlike ConvertHebString, it neither splits lines nor moves
        /// neutrals or mirrors brackets.
        /// </summary>
        public static string RearrangeHebrewInString(string pString)
        {
            if (!Bidi.IsHebrewWindows())
            {
                return pString;
            }

            int i;
            int j = 0, k = 0, l = 0, m = 0;

            if (pString.Length == 0)
            {
                return "";
            }
            if (GetStringHebrewProps(pString) == enHebrewProps.eHP_NoHebrew)
            {
                return pString; 
            }
            char[] srcChars = pString.ToCharArray();

            char[] dstChars = new char[srcChars .Length];

            // reverse words that are in Hebrew
            for (i = 0; i < srcChars .Length; i++)
            {
                // Non-Hebrew characters are copied to the same index. A Hebrew letter at the final
                // index is copied as well, since reversing one character changes nothing.
                if ( !prvIsHebChar(srcChars[i]) ||
                     ( i == srcChars .Length - 1))
                {
                    dstChars[i] = srcChars[i];
                    continue;
                }
                j = i;
                // Extends the run over Hebrew letters and spaces. m counts the spaces since the
                // last Hebrew letter, so trailing spaces stay outside the run, and any other
                // character, punctuation included, ends it.
                while (j < srcChars .Length)
                {
                    if (' ' == srcChars[j])
                    {
                        m++;
                    }
                    else if (prvIsHebChar(srcChars[j]))
                    {
                        m = 0;
                    }
                    else
                    {
                        break;
                    }
                    j++;
                }
                // j now points at the run's last Hebrew letter. Example: h1 h2, space, h3 h4,
                // space, x gives j = 6 - 1 - 1 = 4, so indexes 0 to 4 are written as h4 h3 space
                // h2 h1, and the outer loop resumes at the space after them.
                j = j - 1 - m;
                k = i;
                l = j;
                while (l >= i)
                {
                    dstChars[k] = srcChars[l];
                    k++;
                    l--;
                }

                // continue with the other characters
                i = j;
            }

            return new string(dstChars);
        }

       /// <summary>
        /// Returns the hebrew properties of a strings
        /// </summary>
        /// <param name="pSrc">The string</param>
        /// <returns>enHebrewProps</returns>
        public static enHebrewProps GetStringHebrewProps(string pSrc)
        {
            enHebrewProps Ret = enHebrewProps.eHP_NoHebrew;

            int HebCount = 0, EngCount = 0;
            // Empty input, and input made only of neutrals, give eHP_NoHebrew. Digits, letters of
            // other scripts and characters outside the neutral list all count as English.
            foreach (Char C in pSrc.ToCharArray())
            {
                if (prvIsHebChar(C))
                {
                    HebCount++;
                }
                else if(!prvIsNeutralChar(C))
                {
                    EngCount++;
                } 
            }

            if (HebCount > 0)
            {
                if (EngCount > 0)
                {
                    Ret = enHebrewProps.eHP_MixedHebrew;
                }
                else
                {
                    Ret = enHebrewProps.eHP_OnlyHebrew;
                }
            }
            return Ret;
        }
        public static string ConvertHebString(string pSrc)
        {
            if (Bidi.IsHebrewWindows())
            {
                char lNewLine = '\n';
                // Each line is converted on its own, so segments never span a line break. A '\r'
                // before a '\n' stays in its line and, not being in the neutral list, counts as
                // English.
                string[] sa = pSrc.Split(lNewLine);
                for (int i = 0; i < sa.Length; i++)
                {
                    sa[i] = prvConvertString(sa[i]);
                }
                return String.Join(lNewLine.ToString(), sa);
            }
            else
            {
                return pSrc;
            }
        }

        /// <summary>
        /// Rewrites one line into visual order. Segments are collected left to right, adjusted in
        /// the segments array, then appended from last to first, with the trailing neutrals of a
        /// final English segment placed in front. Example: Hebrew "h1h2 " then English "abc."
        /// becomes "." + "abc" + " h2h1".
        /// </summary>
        private static string prvConvertString(string pSrcStr)
        {
            if (pSrcStr.Length == 0)
                return pSrcStr;

            int srcIdx = 0, dstIdx = 0;
            tySegment segment;
            var lSegments = new List<tySegment>();
            // Step 1: collect segments
            while (srcIdx < pSrcStr.Length)
            {
                segment = prvGetNextSegment(pSrcStr, srcIdx);
                lSegments.Add(segment);
                dstIdx++;

                // Every segment holds at least the character at its start, so srcIdx always
                // advances and the loop ends.
                srcIdx += segment.Txt.Length;
            }
            // segments receives copies of the structs, so the edits below change only the array;
            // lSegments keeps the original texts, and Step 2 tests those originals.
            tySegment[] segments = new tySegment[lSegments.Count];

            dstIdx = 0;
            foreach (tySegment l in lSegments)
            {
                segments[dstIdx++] = l;
            }

            // Example: English "abc (" followed by Hebrew "h1h2) " becomes "abc " and "(h1h2) ".
            for (int i = 0; i<lSegments.Count; i++)
            {
                if (i > 0 && lSegments[i - 1].Txt .Length > 0)
                {
                    char l = lSegments[i - 1].Txt[lSegments[i - 1].Txt .Length - 1];
                    // Only a neutral closing an English segment moves, to the front of the Hebrew
                    // segment after it; a Hebrew segment keeps its own neutrals.
                    if (lSegments[i - 1].Lang == enLanguage.eL_English &&
                        prvIsNeutralChar(l) && 
                        l != ' ')
                    {
                        segments[i].Txt = segments[i].Txt.Insert(0, l.ToString());
                        segments[i - 1].Txt = segments[i - 1].Txt.Remove(segments[i - 1].Txt .Length - 1);
                    }
                }
            }
            // Step3: swap brackets if the language is hebrew and they are english bracket
            for (int i = 0; i < lSegments.Count; i++)
            {
                // Mirroring before Step 4's reversal keeps brackets facing the right way: "(h1h2)
                // " becomes ")h1h2( " here and " (h2h1)" once reversed.
                if (lSegments[i].Lang == enLanguage.eL_Hebrew &&
                    segments[i].Txt .Length > 0)
                {
                    segments[i].Txt = prvSwapBrackets(segments[i].Txt);
                }
            }
            // Step 4:  Invert every string and the array
            for (int i = segments.Length - 1; i >= 0; i--)
            {
                // Hebrew segments are reversed character by character, while English ones keep
                // their character order.
                if (segments[i].Lang == enLanguage.eL_Hebrew)
                {
                    segments[i].Txt = prvInvertString(segments[i].Txt);
                }
                else
                {
                    // Index 0 is the line's first segment and is appended last.
                    if (i == 0)
                    {
                        segments[i].Txt = prvHandleLastEngSegment(segments[i].Txt);
                    }
                    // Only English segments before the final two get their trailing whitespace
                    // moved to the front; with three segments this applies to index 0 alone.
                    if (i + 1 < lSegments.Count - 1)
                    {
                        segments[i].Txt = prvInvertEngString(segments[i].Txt);
                    }
                }
            }
            StringBuilder sbTmp = new StringBuilder();
            // Runs before the loop because it trims the last segment in the array, and the
            // neutrals it returns must come before that segment in the output.
            sbTmp.Append(prvHandleLeftEngControls(ref segments));
            for (int i = segments.Length - 1; i >= 0; i--)
            {
                sbTmp.Append(segments[i].Txt);
            }
            return sbTmp.ToString();
        }

        /// <summary>
        /// Returns an empty string for a one-segment line or when the last segment is Hebrew.
        /// Otherwise it strips the neutrals, spaces included, that end the last segment and returns
        /// them in reverse order: "abc. " yields " ." and leaves "abc".
        /// </summary>
        private static string prvHandleLeftEngControls(ref tySegment[] pSegments)
        {
            if (pSegments.Length == 1)
            {
                return "";
            }

            if (pSegments[pSegments.Length - 1].Lang != enLanguage.eL_English)
            {
                return "";
            }
            string Txt = pSegments[pSegments.Length - 1].Txt;
            char[] chars = Txt.ToCharArray();
            int pos = Txt.Length;
            StringBuilder sb = new StringBuilder();

            for (int i = chars.Length - 1; i >= 0; i--)
            {
                if (!prvIsNeutralChar(chars[i]))
                {
                    break;
                }
                pos--;
                sb.Append(chars[i]);
            }
            if (pos < Txt.Length)
                pSegments[pSegments.Length - 1].Txt = Txt.Remove(pos);
            return sb.ToString();
        }

        /// <summary>
        /// Empty or all-whitespace text is returned unchanged.
        /// </summary>
        private static string prvHandleLastEngSegment(string pStr)
        {
            string RightTrimStr = pStr.TrimEnd();
            if (RightTrimStr.Length  == 0)
            {
                return pStr;
            }

            int RightSpcNums = pStr.Length - RightTrimStr.Length;
            RightTrimStr = pStr.Trim();
            char[] strChars = RightTrimStr.ToCharArray();
            if (prvIsNeutralChar(strChars[0]) &&
                prvIsNumeric(RightTrimStr))
            {
                pStr = new String(' ', RightSpcNums) + strChars[0].ToString() + RightTrimStr;
            }
            return pStr;
        }

        /// <summary>
        /// Builds the segment that starts at pStart. The first loop takes the language of the first
        /// non-neutral character from there, and defaults to English when only neutrals remain, so
        /// leading neutrals join the segment of the strong character after them.
        /// </summary>
        private static tySegment prvGetNextSegment(string pStr, int pStart)
        {
            tySegment Ret;
            Ret = new tySegment();
            
            if (pStr.Length == 0 || pStart >= pStr.Length)
            {
                Ret.Txt = ""; Ret.Lang = enLanguage.eL_English;
                return Ret;
            }
            bool lEndOfStringReached, lEndOfSegment ;
            char[] chars;
            chars = pStr.ToCharArray();
            lEndOfStringReached = false;
            for (var i = pStart; i < chars.Length && !lEndOfStringReached; i++)
            {
                if (prvIsNeutralChar(chars[i]))
                {
                    if (i >= chars.Length - 1)
                    {
                        Ret.Lang = enLanguage.eL_English;
                        lEndOfStringReached = true;
                    }
                    continue;
                }
                if (prvIsHebChar(chars[i]))
                {
                    Ret.Lang = enLanguage.eL_Hebrew;
                }
                else
                {
                    Ret.Lang = enLanguage.eL_English;
                }
                lEndOfStringReached = true;
                break;
            }
            StringBuilder lTmpStr = new StringBuilder();

            //find end of sentence
            lEndOfSegment = false;
            // A Hebrew segment takes Hebrew letters and neutrals up to the first other character.
            // An English segment takes everything up to the next Hebrew letter, so digits, other
            // scripts and neutrals all stay in it.
            if (Ret.Lang == enLanguage.eL_Hebrew)
            {
                for (var i = pStart; i < chars.Length && !lEndOfSegment; i++)
                {
                    lEndOfSegment = !prvIsHebChar(chars[i]) && !prvIsNeutralChar(chars[i]);
                    if (!lEndOfSegment)
                    {
                        lTmpStr.Append(chars[i]);
                    }
                }
            }
            else
            {
                for (var i = pStart; i < chars.Length && !lEndOfSegment; i++)
                {
                    lEndOfSegment = prvIsHebChar(chars[i]);
                    if (!lEndOfSegment)
                    {
                        lTmpStr.Append(chars[i]);
                    }
                }
            }
            Ret.Txt = lTmpStr.ToString();
            return Ret;
        }

        /// <summary>
        /// Swaps each of &lt;&gt;, (), {} and [] for its partner; other characters stay as they
        /// are.
        /// </summary>
        private static string prvSwapBrackets(string pSrc)
        {
            char[] lChars = pSrc.ToCharArray();
            for (int i = 0;i < lChars.Length; i++)
            {
                switch (lChars[i])
                {
                    case '<':
                        lChars[i] = '>'; break;
                    case '>':
                        lChars[i] = '<'; break;
                    case ')':
                        lChars[i] = '('; break;
                    case '(':
                        lChars[i] = ')'; break;
                    case '{':
                        lChars[i] = '}'; break;
                    case '}':
                        lChars[i] = '{'; break;
                    case '[':
                        lChars[i] = ']'; break;
                    case ']':
                        lChars[i] = '['; break;
                    default:
                        continue;
                }

            }
            return new string(lChars);
        }
        /// <summary>
        /// Hebrew letters alef through tav, final forms included; vowel points, cantillation marks
        /// and Hebrew punctuation fall outside this range and count as English.
        /// </summary>
        private static bool prvIsHebChar(char pChar)
        {
            return (pChar  >= '\u05D0' && pChar  <= '\u05EA');
        }
        /// <summary>
        /// Space and a fixed set of ASCII punctuation only; tab, underscore, digits and non-ASCII
        /// punctuation are not neutral.
        /// </summary>
        private static bool prvIsNeutralChar(char pChar)
        {
            return (pChar == '!' || pChar == ' ' || pChar == '@' || pChar == '#' || pChar == '$' || pChar == '%' || pChar == '^' ||
                pChar == '&' || pChar == '*' || pChar == '(' || pChar == ')' || pChar == '+' || pChar == '-' || pChar == '=' || pChar == '\\' ||
                pChar == '/' || pChar == '.' || pChar == ',' || pChar == ';' || pChar == ':' || pChar == '"' || pChar == '\'' ||
                pChar == '{' || pChar == '}' || pChar == '[' || pChar == ']' || pChar == '<' || pChar == '`' || pChar == '?' ||
                pChar == '>' || pChar == '~' || pChar == '|');
        }
        private static string prvInvertString(string pStr)
        {
            char[] lArray = pStr.ToCharArray();
            Array.Reverse(lArray);
            return new string(lArray);
        }

        /// <summary>
        /// Moves trailing whitespace to the front as the same number of spaces, so "ab  " becomes "
        /// ab"; text without trailing whitespace is returned as it is.
        /// </summary>
        private static string prvInvertEngString(string pStr)
        {
            string lTrimStr = pStr.TrimEnd();
            if (lTrimStr.Length < pStr.Length)
            {
                pStr = new String(' ', pStr.Length - lTrimStr.Length) + lTrimStr;
            }
            return pStr;
        }
        /// <summary>
        /// True when each character parses on its own as an Int16, so an empty string gives true.
        /// </summary>
        private static bool prvIsNumeric(string pStr)
        {
            char[] chars = pStr.ToCharArray();
            Int16 Dummy = 0;
            foreach (char c in chars)
            {
                if (!Int16.TryParse(c.ToString(), out Dummy))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
