/*
 * Defines the exception for group operations: numeric codes 1000 to 1006 map to fixed user-facing
 * texts, and any other code falls back to the exception's own message. The three-argument
 * constructor records a code through SetErrorNumber, and GetErrorMessage reads it back through
 * GetErrorNumber.
 */
using System;
using Pelmevia.Utility;

namespace Pelmevia.NorlaNor.Rules
{
    public class WtGroupException : WtException
    {
        /// <summary>
        /// Codes run consecutively from 1000, and GetErrorMessage matches each one exactly, so a
        /// new code needs its own branch there.
        /// </summary>
        public const int WT_GROUPERROR_INVALID_GROUP = 1000;
        public const int WT_GROUPERROR_DUPLICATE_NAME = 1001;
        public const int WT_GROUPERROR_UNABLE_TO_LOCK_RECORDS = 1002;
        public const int WT_GROUPERROR_DATA_INVALID = 1003;
        public const int WT_GROUPERROR_NAME_BLANK = 1004;
        public const int WT_GROUPERROR_ONE_TEMPLATE_REQUIRED = 1005; // At least one break or meal must be selected.
        public const int WT_GROUPERROR_UNKNOWN = 1006; // Unknown database error.


        /// <summary>
        /// No error number is set here, so GetErrorMessage matches whatever GetErrorNumber reports
        /// by default.
        /// </summary>
        public WtGroupException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public WtGroupException(int nErrorNumber, string message, Exception innerException)
            : base(message, innerException)
        {
            // The code is stored after base construction so GetErrorMessage can map it: 1004
            // yields the blank-name text, while 2000 yields the given message.
            SetErrorNumber(nErrorNumber);
        }

        public WtGroupException(int nWaspErrorNumber)
            : base(nWaspErrorNumber)
        {
        }

        /// <summary>
        /// Compares the code with each constant in turn; an unmatched value such as 999 returns
        /// Message.
        /// </summary>
        public override string GetErrorMessage()
        {

            if (GetErrorNumber() == WT_GROUPERROR_INVALID_GROUP)
            {
                return "Invalid Group ID specified.";
            }
            else if (GetErrorNumber() == WT_GROUPERROR_DUPLICATE_NAME)
            {
                return "Duplicate Group Name. Group names must be unique.";
            }
            else if (GetErrorNumber() == WT_GROUPERROR_UNABLE_TO_LOCK_RECORDS)
            {
                return "Someone else is updating this group. You can try again in a few minutes.";
            }
            else if (GetErrorNumber() == WT_GROUPERROR_DATA_INVALID)
            {
                return "One or more of the fields in the group are invalid.";
            }
            else if (GetErrorNumber() == WT_GROUPERROR_NAME_BLANK)
            {
                return "Group Name can not be blank.";
            }
            else if (GetErrorNumber() == WT_GROUPERROR_ONE_TEMPLATE_REQUIRED)
            {
                return "At least one break or meal must be selected.";
            }
            else if (GetErrorNumber() == WT_GROUPERROR_UNKNOWN)
            {
                return "Database Error. See Log For Details.";
            }
            else
            {
                return this.Message;
            }
        }

    }
}
