/*
 * Holds the markers and sizes that HtmlVarFixer.Fix works with: placeholder start and end signs,
 * HTML and script comment signs, the block size AllignTo that Fix reads and cuts its output to,
 * and VarMaxLen, the longest placeholder it accepts. Every setter checks its value and throws a
 * plain Exception on a bad one, leaving the old value in place. IsValid checks that the sizes fit
 * together; the presenter checks it before each run.
 */
using System;

namespace HtmlVarFixer
{
    class VarFixerSettings
    {
        #region Constructors

        /// <summary>
        /// Defaults are written straight to the fields: "[" and "]" placeholders, HTML comment
        /// signs, 512-character blocks and 35-character placeholders; the script comment signs come
        /// from the field initializers.
        /// </summary>
        internal VarFixerSettings()
        {
            m_varStartSign = VAR_START_SIGN;
            m_varEndSign = VAR_END_SIGN;
            m_commentEndSign =  COMMENT_END_SIGN;
            m_commentStartSign =  COMMENT_START_SIGN;
            m_allignTo = 512;
            m_maxVarLen = 35;

        }

        /// <summary>
        /// Unlike the default constructor, AllignTo goes through its setter here, so a value
        /// outside 256 to 1024 throws before the object exists.
        /// </summary>
        internal VarFixerSettings(int pAllignTo)
        {
            m_varStartSign = VAR_START_SIGN;
            m_varEndSign = VAR_END_SIGN;
            m_commentEndSign = COMMENT_END_SIGN;
            m_commentStartSign = COMMENT_START_SIGN;
            AllignTo = pAllignTo;
            m_maxVarLen = 35;
        }

        #endregion

        #region Internal Properties

        internal string VarStartSign { get { return m_varStartSign; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("Var Start sign must not be null or empty");
                }
                else
                {
                    // Each sign is compared only with its current partner, so exchanging the two
                    // signs needs a third value in between: setting the start to "]" while the end
                    // is still "]" throws.
                    if (value.Equals(m_varEndSign))
                    {
                        throw new Exception("Var End sign must differ from Var Start sign");
                    }
                    else
                    {
                        m_varStartSign = value;
                    }
                }
            }
        }

        internal string VarEndSign { get { return m_varEndSign; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("Var End sign must not be null or empty");
                }
                else
                {
                    if (value.Equals(m_varStartSign))
                    {
                        throw new Exception("Var End sign must differ from Var Start sign");
                    }
                    else
                    {
                        m_varEndSign = value;
                    }
                }
            }
        }
        internal string CommentStartSign { get { return m_commentStartSign; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("Comment Start sign must not be null or empty");
                }
                else
                {
                    if (value.Equals(m_commentEndSign))
                    {
                        throw new Exception("Comment End sign must differ from Comment Start sign");
                    }
                    else
                    {
                        m_commentStartSign = value;
                    }
                }
            }
        }

        internal string CommentEndSign
        {
            get { return m_commentEndSign; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("Comment End sign must not be null or empty");
                }
                else
                {
                    if (value.Equals(m_commentStartSign))
                    {
                        throw new Exception("Comment End sign must differ from Comment Start sign");
                    }
                    else
                    {
                        m_commentEndSign = value;
                    }
                }
            }
        }
        /// <summary>
        /// Same checks as the HTML comment signs, applied to the pair used inside script elements.
        /// </summary>
        internal string ScriptCommentStartSign { 
            get { return m_scriptCommentStartSign; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("Comment Start sign must not be null or empty");
                }
                else
                {
                    if (value.Equals(m_scriptCommentEndSign))
                    {
                        throw new Exception("Comment End sign must differ from Comment Start sign");
                    }
                    else
                    {
                        m_scriptCommentStartSign = value;
                    }
                }
            }
        }

        internal string ScriptCommentEndSign
        {
            get { return m_scriptCommentEndSign; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new Exception("Comment End sign must not be null or empty");
                }
                else
                {
                    if (value.Equals(m_scriptCommentStartSign))
                    {
                        throw new Exception("Comment End sign must differ from Comment Start sign");
                    }
                    else
                    {
                        m_scriptCommentEndSign = value;
                    }
                }
            }
        }
        internal int AllignTo { get { return m_allignTo; }
            set
            {
                // Valid range is 256 to 1024 inclusive; for example 200 or 2000 throws, 512 is
                // accepted.
                if (value > ALLIGN_TO_MAX || value < ALLIGN_TO_MIN)
                {
                    throw new Exception("Allign To value must not be less than " + ALLIGN_TO_MIN + " and greater than " + ALLIGN_TO_MAX);
                }
                else
                {
                    m_allignTo = value;
                }
            }
        }

        internal int VarMaxLen
        {
            get { return m_maxVarLen; }
            set
            {
                // Accepted range is 1 up to ALLIGN_TO_MAX, 1024; Fix throws when the distance from
                // a start sign's position to its end sign's position is greater than this.
                if (value > ALLIGN_TO_MAX || value < 1)
                {
                    throw new Exception("Max Var length must not be greater than 0");
                }
                else
                {
                    m_maxVarLen = value;
                }
            }
        }

        internal bool IsValid
        {
            get
            {
                // The block must be longer than what can be pushed across a block boundary; with
                // the defaults 512 > 35 + 3 + 4 + 1 + 1 = 44, so IsValid is true. The script
                // comment signs are not part of the sum.
                return m_allignTo > (m_maxVarLen + m_commentEndSign.Length + m_commentStartSign.Length + m_varEndSign.Length + m_varStartSign.Length);
            }
        }
        #endregion

        #region Private & Protected Members
        /// <summary>
        /// "[" and "]" delimit placeholders; the comment pairs match the text Fix wraps around its
        /// space padding in HTML and inside script elements.
        /// </summary>
        private const string VAR_START_SIGN = "[";
        private const string VAR_END_SIGN = "]";
        private const string COMMENT_START_SIGN = "<!--";
        private const string COMMENT_END_SIGN = "-->";
        private const string SCRIPT_COMMENT_START_SIGN = "/*  ";
        private const string SCRIPT_COMMENT_END_SIGN = " */";
        /// <summary>
        /// Bounds for AllignTo; VarMaxLen shares the upper one.
        /// </summary>
        private const int ALLIGN_TO_MIN = 256;
        private const int ALLIGN_TO_MAX = 1024;


        private string m_varStartSign;
        private string m_varEndSign;
        private string m_commentStartSign;
        private string m_commentEndSign;
        /// <summary>
        /// Set here rather than in the constructors, so both constructors get them.
        /// </summary>
        private string m_scriptCommentStartSign = SCRIPT_COMMENT_START_SIGN;
        private string m_scriptCommentEndSign = SCRIPT_COMMENT_END_SIGN;
        private int m_allignTo;
        private int m_maxVarLen;

        /// <summary>
        /// Shown by the presenter when IsValid is false.
        /// </summary>
        internal static string HowTo = "AllignTo value must be greater then sum of the following parameters:\nMaxVarLen, CommentStartSign.Length, CommentEndSign.Length, VarStartSign.Length and VarStartSign.Length" ;
        #endregion
    }
}
