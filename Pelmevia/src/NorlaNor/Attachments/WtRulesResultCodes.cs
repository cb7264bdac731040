/*
 * Maps integer result codes returned by rule operations to localized message strings from
 * WtLanguageStrings. The constants group codes by area (general, inventory, customer, item,
 * location, manufacturer, site, supplier, item deletion, attachment, custom fields, transaction,
 * check in and out), and every one is zero or negative. GetMessage first treats a numeric range of
 * codes as resource keys built from the code itself. Anything outside that range goes to an
 * explicit switch over the named constants, and an empty string comes back when nothing matches.
 */
using NorlaNor.Attachments;
using Pelmevia.Resources;

namespace NorlaNor.Attachments
{
    /// <summary>
    /// WtRulesResultCodes class
    /// </summary>
    /// 
    public class WtRulesResultCodes
    {
        /// <summary>
        /// GetMessage has no case for zero, so the message for success is an empty string.
        /// </summary>
        public const int Success = 0;
        /// <summary>
        /// GetMessage returns an empty string for this code, so callers get no text to show for a
        /// generic failure.
        /// </summary>
        public const int Failed = -1;
        /// <summary>
        /// Also the exclusive boundary of the keyed range in GetMessage: codes strictly between
        /// -1000 and this value are looked up by a built key instead of going through the switch.
        /// </summary>
        public const int ExceptionError = -50000;
        public const int ExceptionErrorWithMsg = -50001;
        public const int ExceptionTranError = -50010;
        public const int ExceptionLockError = -50020;
        /// <summary>
        /// No case in GetMessage handles this code, so its message is an empty string.
        /// </summary>
        public const int AddNoteFailedError = -50050;

        /// <summary>
        /// Every named code from here down is below -50000, so it skips the keyed range in
        /// GetMessage and reaches the switch.
        /// </summary>
        public const int NotEnoughInventoryError = -50100;

        public const int LoadCustomerError = -50110;
        public const int CustomerNoAddressError = -50111;
        public const int CustomerNumberExistError = -50112;

        public const int LoadItemError = -50200;
        public const int ItemSupplierUOMDeleteError = -50201;
        public const int ItemSupplierDeleteError = -50202;
        public const int ItemInventoryDeleteError = -50203;
        public const int NullItemNumberError = -50204;
        public const int ItemNumberExistError = -50205;
        

        public const int LoadLocationError = -50300;
        public const int LocationDelActiveInvError = -50301;

        public const int LoadManufacturerError = -50400;

        public const int LoadSiteError = -50500;

        public const int LoadSupplierError = -50600;
        public const int DelItemSupplierUOMError = -50601;
        public const int DelItemSupplierError = -50602;
        public const int SupplierInUseError = -50603;
        public const int SupplierNumberExistError = -50604;
        public const int DeleteItemErrorActiveInventory = -50700;
        public const int DeleteItemErrorActivePendingTransaction = -50701;
        public const int DeleteItemErrorActivePO = -50702;
        public const int DeleteItemErrorActivePickOrder = -50703;

        public const int AttachmentFailToRetrieveError = -51020;
        public const int AttachmentFailToOpenFileError = -51021;
        public const int AttachmentFailToReadFileError = -51022;

        /// <summary>
        /// CustomFieldsRetrieveError, InvalidTransactionType and InvalidCost have no case in
        /// GetMessage, so each maps to an empty string.
        /// </summary>
        public const int CustomFieldsRetrieveError = -51070;

        public const int InvalidTransactionType = -51080;
        public const int InvalidCost = -51090;

        public const int UableToProcessCheckInMustCheckOutFirst = -51100;
        public const int UnablToProcessCheckOutNotEnoughtQty = -51110;
       


        
        /// <summary>
        /// Return the proper message based on the result code
        /// </summary>
        /// <param name="nResultCode">result code</param>
        /// <returns>message sting</returns>
        public static string GetMessage( int nResultCode )
        {
            // Stays empty for any code that neither falls in the keyed range nor matches a case,
            // including Success, Failed, ExceptionError and -1000 itself.
            string sMsg = "";

            // Codes strictly between -50000 and -1000 are treated as resource-key codes. For
            // example, -2011 passes both checks, is negated to 2011, and is looked up under the
            // key WTERROR2011.
            if ((nResultCode < -1000) &&
                (nResultCode > WtRulesResultCodes.ExceptionError))
            {
                int nErrorCode = nResultCode * (-1);
                sMsg = WtLanguageStrings.GetString( "WTERROR" + nErrorCode);
                // Returned at once without reaching the switch, so a keyed code can never be
                // overridden by a named case.
                return sMsg;
            }

            // Each handled constant maps to one fixed WtLanguageStrings member, and a code with no
            // case leaves sMsg empty.
            switch( nResultCode )
            {
                // Failed and ExceptionError both leave the message empty, whereas
                // ExceptionErrorWithMsg below supplies the generic exception text.
                case Failed:					// -1
                    break;

                case ExceptionError:			// -50000
                    break;

                case ExceptionErrorWithMsg:		// -50001
                    sMsg = WtLanguageStrings.EXCEPTION_ERROR;
                    break;

                case ExceptionTranError:		// -50010
                    sMsg = WtLanguageStrings.DIALOG_ERROR_TRANSACTION_ERROR_CONTINUE;
                    break;

                case ExceptionLockError:		// -50020
                    sMsg = WtLanguageStrings.DB_RECORDS_LOCKED;
                    break;

                // -50100 lies outside the keyed range, so its WTERROR string is named explicitly
                // here instead of being built from the code.
                case NotEnoughInventoryError:	// -50100
                    sMsg = WtLanguageStrings.WTERROR2011;
                    break;

                case CustomerNoAddressError:	    // -50111
                    sMsg = WtLanguageStrings.WTERROR3005;
                    break;

                case LoadCustomerError:	        // -50110
                    sMsg = WtLanguageStrings.DIALOG_EDIT_FORM_CUSTOMER_ERROR_FAIL_TO_RETRIEVE;
                    break;

                case CustomerNumberExistError:  //-50112
                    sMsg = WtLanguageStrings.DIALOG_EDIT_FORM_CUSTOMER_ERROR_DUPLICATE_CUSTOMER_NUMBER;
                    break;

                case LoadItemError:	            // -50200
                    sMsg = WtLanguageStrings.DIALOG_EDIT_FORM_ITEM_ERROR_FAIL_TO_RETRIEVE;
                    break;

                // These two item-supplier codes share their strings with DelItemSupplierUOMError
                // and DelItemSupplierError further down.
                case ItemSupplierUOMDeleteError:// -50201
                    sMsg = WtLanguageStrings.DIALOG_SUPPLIER_DELETE_UOM_FAIL;
                    break;

                case ItemSupplierDeleteError:   // -50202
                    sMsg = WtLanguageStrings.DIALOG_SUPPLIER_DELETE_ITEM_FAIL;
                    break;
                case ItemInventoryDeleteError:   // -50203
                    sMsg = WtLanguageStrings.DIALOG_ITEM_DELETE_INVENTORY;
                    break;
                case NullItemNumberError:   // -50204
                    sMsg = WtLanguageStrings.DIALOG_EDIT_FORM_ITEM_ERROR_INVALID_ITEM_NUMBER;
                    break;
                case ItemNumberExistError:   // -50205
                    sMsg = WtLanguageStrings.DIALOG_EDIT_FORM_ITEM_ERROR_DUPLICATE_ITEM_NUMBER;
                    break;
                case LoadLocationError:	        // -50300
                    sMsg = WtLanguageStrings.LOCATION_ERROR_FAIL_TO_RETRIEVE;
                    break;

                case LocationDelActiveInvError: // -50301
                    sMsg = WtLanguageStrings.DIALOG_LOCATION_DELETE_WARNING_1;
                    break;

                case LoadManufacturerError:	    // -50400
                    sMsg = WtLanguageStrings.DIALOG_EDIT_FORM_MANUFACTURER_ERROR_FAIL_TO_RETRIEVE;
                    break;

                case LoadSiteError:	            // -50500
                    sMsg = WtLanguageStrings.DIALOG_EDIT_FORM_ITEM_ERROR_FAIL_TO_RETRIEVE_CAPTION ;
                    break;

                case LoadSupplierError:	        // -50600
                    sMsg = WtLanguageStrings.DIALOG_EDIT_FORM_SUPPLIER_ERROR_FAIL_TO_RETRIEVE;
                    break;

                case DelItemSupplierUOMError:   // -50601
                    sMsg = WtLanguageStrings.DIALOG_SUPPLIER_DELETE_UOM_FAIL;
                    break;

                case DelItemSupplierError:      // -50602
                    sMsg = WtLanguageStrings.DIALOG_SUPPLIER_DELETE_ITEM_FAIL;
                    break;
                case SupplierInUseError:        //-50603
                    sMsg = WtLanguageStrings.DIALOG_SUPPLIER_DELETE;                    
                    break;
                case SupplierNumberExistError:  // -50604
                     sMsg = WtLanguageStrings.DIALOG_EDIT_FORM_SUPPLIER_ERROR_DUPLICATE_SUPPLIER_NUMBER;
                    break;
                // Each item-deletion code from -50700 to -50703 names the kind of dependent record
                // that blocks the delete.
                case DeleteItemErrorActiveInventory: //-50700
                    sMsg = WtLanguageStrings.DIALOG_ITEM_DELETE_ACTIVE_INVENTORY;
                    break;
                case DeleteItemErrorActivePendingTransaction: // -50701
                    sMsg = WtLanguageStrings.DIALOG_ITEM_DELETE_ACTIVE_TRANX;
                    break;
                case DeleteItemErrorActivePO:// -50702
                    sMsg = WtLanguageStrings.DIALOG_ITEM_DELETE_ACTIVE_PO;
                    break;
                case DeleteItemErrorActivePickOrder:// -50703
                    sMsg = WtLanguageStrings.DIALOG_ITEM_DELETE_ACTIVE_PICK_ORDER;
                    break;

                // Attachment codes distinguish a failed record lookup from failures to open or
                // read the attached file.
                case AttachmentFailToRetrieveError: //-51020
                    sMsg = WtLanguageStrings.ATTACH_ERROR_FAIL_TO_RETRIEVE;
                    break;
                case AttachmentFailToOpenFileError: //-51021
                    sMsg = WtLanguageStrings.ERROR_ATTACHMENT_ERROR_OPEN_FILE;
                    break;
                case AttachmentFailToReadFileError: //-51022
                    sMsg = WtLanguageStrings.ERROR_ATTACHMENT_ERROR_READ_FILE;
                    break;
                // Check-in and check-out codes report an ordering problem (check-in before any
                // check-out) and an insufficient quantity.
                case UableToProcessCheckInMustCheckOutFirst: //-51100
                    sMsg = WtLanguageStrings.UNABLE_TO_PROCESSCHKIN_MUST_DO_CHKOUT_FIRST;
                    break;
                case UnablToProcessCheckOutNotEnoughtQty: //-51110
                    sMsg = WtLanguageStrings.UNABLE_TO_PROCESSCHKOUT_NOT_ENOUGH_QTY;
                    break;

            }

            // Reached for every code outside the keyed range, whether or not a case matched.
            return sMsg;
        }
    }
}
