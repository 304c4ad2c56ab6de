using System;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace HtmlVarFixer
{
    class HtmlVarFixer
    {
        #region Internal Members

        /// <summary>
        /// Copies the source to the destination in blocks of AllignTo characters, padding so no
        /// placeholder crosses a block boundary. Filler first gets temporary markers, which become
        /// HTML or script comments once the whole text is known.
        /// </summary>
        internal static void Fix(VarFixerParams pParams, VarFixerSettings pSettings)
        {
            // Latin-1 reads and writes one character per byte and keeps every byte, so character
            // counts match block sizes and non-ASCII text comes out as it went in.
            using (StreamReader sr = new StreamReader(pParams.SourceFilePath, Encoding.GetEncoding(28591)))
            using (FileStream fs = new FileStream(pParams.DestFilePath, FileMode.Create, FileAccess.Write))
            using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(28591)))
            {
                try
                {
                    string toAdd = string.Empty;
                    string theLine = string.Empty;
                    char[] buff = new char[pSettings.AllignTo];
                    StringBuilder sb = new StringBuilder();
                    int rd = 0;
                    StringBuilder previous = new StringBuilder();
                    bool isInsideScript = false;
                    // Each read is shortened by the carried text so carry plus input fills one
                    // block; the loop continues after end of input until the carry is flushed.
                    while ((rd = sr.Read(buff, 0, buff.Length - toAdd.Length)) > 0 || !string.IsNullOrEmpty(toAdd))
                    {
                        previous.Append(buff, 0, rd);
                        theLine = previous.ToString();
                        theLine = prvFixTheLine(pSettings, toAdd + theLine, ref toAdd, ref isInsideScript);
                        sb.Append(theLine);
                        previous.Remove(0, previous.Length);
                    }
                    string theText = sb.ToString();
                    string pattern = "<script.*?</script>";
                    if (Regex.IsMatch(theText, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline))
                    {
                        foreach (Match m in Regex.Matches(theText, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline))
                        {
                            // The replacements keep the marker lengths of 4 and 3, so alignment
                            // survives. This must run before the global replacement below, which
                            // would turn markers inside scripts into HTML comments.
                            string buf2 = m.Value.Replace("$~^@", "/*  ");
                            buf2 = buf2.Replace("#%~", " */");
                            theText = theText.Replace(m.Value, buf2);
                        }
                    }
                    theText = theText.Replace("$~^@", "<!--");
                    theText = theText.Replace("#%~", "-->");
                    sw.Write(theText);

                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    sw.Close();
                    fs.Close();
                    sr.Close();
                }
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Returns one block. If a placeholder starts but does not end in it, filler is inserted
        /// before the placeholder to push it into the next block, and the overflow past AllignTo
        /// comes back through pToAdd. Shorter input is the last block and is returned unchanged.
        /// </summary>
        private static string prvFixTheLine(VarFixerSettings pSettings, string pLine, ref string pToAdd, ref bool isInsideScript)
        {
            string retLine = pLine;
            pToAdd = string.Empty;
            if (retLine.Length < pSettings.AllignTo) return retLine;
            int foundBegin = 0;
            int foundEnd = -1;
            bool moreToFind = true;
            do
            {
                // Find the Var Start Sign
                foundBegin = retLine.IndexOf(pSettings.VarStartSign, foundBegin);
                moreToFind = (foundBegin >= 0);
                if (moreToFind) // if the VarStartedSing is found
                {
                    int searchStartIndex = (foundBegin + pSettings.VarStartSign.Length + 1);
                    // Beyond this point the placeholder is handled as unterminated and pushed on.
                    if (searchStartIndex <= 512)
                    {
                        foundEnd = retLine.IndexOf(pSettings.VarEndSign, searchStartIndex);        // Find the Var End Sign
                    }
                    else
                    {
                        foundEnd = -1;
                    }
                    moreToFind = (foundEnd > foundBegin);
                    // One overlong placeholder aborts the whole run. One with no end sign in the
                    // block runs at least to the block's end, so it is overlong when that is
                    // farther than VarMaxLen; pushing it on would never end it.
                    if ((moreToFind ? foundEnd : retLine.Length) - foundBegin > pSettings.VarMaxLen)
                    {
                        throw new Exception("File Error: found Variable with length greater than " + pSettings.VarMaxLen);
                    }


                    if (moreToFind) // If VarEnd was found
                    {
                        foundBegin = foundEnd + pSettings.VarEndSign.Length; // set next search start after this var
                        moreToFind = foundBegin < retLine.Length; // make sure there is at least 1 more character to search
                    }
                    else // if VarEnd was NOT Found
                    {
                        string toAdd;
                        if (isInsideScript)
                        {
                            toAdd = pSettings.ScriptCommentEndSign + new string(' ', retLine.Length - foundBegin) + pSettings.ScriptCommentEndSign;
                        }
                        else
                        {
                            // Example, AllignTo 512, start sign at 500: filler is 4 + 12 + 3 = 19.
                            // The block keeps the marker and 8 spaces; the carry is the other 19,
                            // so the next read takes 493.
                            toAdd = "$~^@" + new string(' ', retLine.Length - foundBegin) + "#%~";

                        }
                        pToAdd = retLine.Insert(foundBegin, toAdd).Substring(pSettings.AllignTo);
                        retLine = retLine.Insert(foundBegin, toAdd).Substring(0, pSettings.AllignTo);
                    }
                }
            }
            while (moreToFind);
            return retLine;
        }
        #endregion
    }
}
