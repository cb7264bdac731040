/*
 * Exception for group edits that carries a numeric error code and turns the six group codes into
 * fixed user-facing messages. For any other code it falls back to the exception's own Message.
 */
using System;
using Pelmevia.Utility;

namespace Pelmevia.NorlaNor.Rules
{
    public class WtEmployeeException : WtException
    {
        #region Class-Specific Messages
        /// <summary>
        /// Codes 1000 to 1005 are the only numbers GetErrorMessage maps to fixed text; pass one to
        /// a numbered constructor.
        /// </summary>
        public const int WT_GROUPERROR_INVALID_GROUP = 1000;
        public const int WT_GROUPERROR_DUPLICATE_NAME = 1001;
        public const int WT_GROUPERROR_UNABLE_TO_LOCK_RECORDS = 1002;
        public const int WT_GROUPERROR_DATA_INVALID = 1003;
        public const int WT_GROUPERROR_NAME_BLANK = 1004;
        public const int WT_GROUPERROR_ONE_TEMPLATE_REQUIRED = 1005;
        #endregion

        /// <summary>
        /// This constructor stores no error number of its own.
        /// </summary>
        public WtEmployeeException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Message and inner exception go to the base before the number is stored, so for a known
        /// code GetErrorMessage returns the fixed text rather than message.
        /// </summary>
        public WtEmployeeException(int nErrorNumber, string message, Exception innerException)
            : base(message, innerException)
        {
            base.SetErrorNumber(nErrorNumber);
        }

        public WtEmployeeException(int nWaspErrorNumber) : base(nWaspErrorNumber) { }

        /// <summary>
        /// Compares the stored number with each code in turn; for example a number of 1001 yields
        /// the duplicate-name text whatever message was passed in.
        /// </summary>
        public override string GetErrorMessage()
        {
            if (base.GetErrorNumber() == WT_GROUPERROR_INVALID_GROUP)
            {
                return "Invalid Group ID specified.";
            }
            else if (base.GetErrorNumber() == WT_GROUPERROR_DUPLICATE_NAME)
            {
                return "Duplicate Group Name. Group names must be unique.";
            }
            else if (base.GetErrorNumber() == WT_GROUPERROR_UNABLE_TO_LOCK_RECORDS)
            {
                return "Someone else is updating this group. You can try again in a few minutes.";
            }
            else if (base.GetErrorNumber() == WT_GROUPERROR_DATA_INVALID)
            {
                return "One or more of the fields in the group are invalid.";
            }
            else if (base.GetErrorNumber() == WT_GROUPERROR_NAME_BLANK)
            {
                return "Group Name can not be blank.";
            }
            else if (base.GetErrorNumber() == WT_GROUPERROR_ONE_TEMPLATE_REQUIRED)
            {
                return "At least one break or meal must be selected.";
            }

            // Any number outside 1000 to 1005 returns the message given at construction.
            return this.Message;
        }
    }
}
