/*
 * Looks up the text for a rules result code and shows it in a message box whose caption and icon
 * depend on the code. The lookup comes first, and an empty text means no box at all. Codes
 * strictly between -50000 and -1000 are handled as a range, and the rest go through a switch of
 * exact codes. Any code the switch does not list shows nothing, even when a message exists for it.
 * The class keeps no state, and callers use only the static Show.
 */
using System.Windows.Forms;

namespace NorlaNor.Attachments
{
    /// <summary>
    /// Shows the message that belongs to a rules result code
    /// </summary>
    public class WtRulesMessages
    {
        /// <summary>
        /// Displays the message for the given result code with a matching caption and icon
        /// </summary>
        /// <param name="nResultCode"></param>
        public static void Show(int nResultCode)
        {
            string strMessage = WtRulesResultCodes.GetMessage(nResultCode);
            // Nothing to show for this code, so return before any dialog is built.
            if (strMessage == string.Empty)
            {
                return;
            }

            // Both bounds are exclusive. For example, -1500 lands here, while -1000 and -50000
            // skip this block and match no case in the switch below.
            if (nResultCode < -1000 && nResultCode > -50000)
            {
                // -2000 is the one code in the range shown as information, with the general
                // message title and an asterisk icon instead of the error caption.
                if (nResultCode == -2000)
                {
                    MessageBox.Show(strMessage, Pelmevia.Resources.WtLanguageStrings.MESSAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }
                MessageBox.Show(strMessage, Pelmevia.Resources.WtLanguageStrings.WTERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Only codes outside the range above reach this switch. Codes such as -5 or -50050
            // fall through with no matching case, so no box appears.
            switch (nResultCode)
            {
                case -50001:
                    MessageBox.Show(strMessage, Pelmevia.Resources.WtLanguageStrings.WTERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;

                case -50010:
                case -50020:
                case -50100:
                case -50110:
                case -50111:
                case -50400:
                case -50500:
                case -50601:
                case -50602:
                case -50603:
                    MessageBox.Show(strMessage, Pelmevia.Resources.WtLanguageStrings.DIALOG_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;

                case -50112:
                    MessageBox.Show(strMessage, Pelmevia.Resources.WtLanguageStrings.DIALOG_EDIT_FORM_CUSTOMER_ERROR_DUPLICATE_CUSTOMER_NUMBER_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;

                case -50200:
                    MessageBox.Show(strMessage, Pelmevia.Resources.WtLanguageStrings.DIALOG_EDIT_FORM_ITEM_ERROR_FAIL_TO_RETRIEVE_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;

                case -50201:
                case -50202:
                case -50203:
                case -50301:
                    MessageBox.Show(strMessage, Pelmevia.Resources.WtLanguageStrings.DIALOG_DELETE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;

                case -50204:
                    MessageBox.Show(strMessage, Pelmevia.Resources.WtLanguageStrings.DIALOG_EDIT_FORM_ITEM_ERROR_INVALID_ITEM_NUMBER_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;

                case -50205:
                    MessageBox.Show(strMessage, Pelmevia.Resources.WtLanguageStrings.DIALOG_EDIT_FORM_ITEM_ERROR_DUPLICATE_ITEM_NUMBER_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;

                case -50300:
                    MessageBox.Show(strMessage, Pelmevia.Resources.WtLanguageStrings.LOCATION_ERROR_FAIL_TO_RETRIEVE_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;

                case -50600:
                    MessageBox.Show(strMessage, Pelmevia.Resources.WtLanguageStrings.DIALOG_EDIT_FORM_SUPPLIER_ERROR_FAIL_TO_RETRIEVE_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;

                case -50604:
                    MessageBox.Show(strMessage, Pelmevia.Resources.WtLanguageStrings.DIALOG_EDIT_FORM_SUPPLIER_ERROR_DUPLICATE_SUPPLIER_NUMBER_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;

                case -50700:
                case -50701:
                case -50702:
                case -50703:
                    MessageBox.Show(strMessage, Pelmevia.Resources.WtLanguageStrings.DIALOG_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;
            }
        }

        /// <summary>
        /// Has no body; all of the class's behaviour is in the static Show.
        /// </summary>
        public WtRulesMessages()
        {
        }
    }
}
