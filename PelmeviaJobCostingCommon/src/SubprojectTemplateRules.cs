/*
 * Checks and looks up subproject template numbers. The format check accepts only a non-negative
 * whole number written with exactly four characters. The lookup parses the number as an integer,
 * retrieves matching templates, and returns an empty array if anything throws.
 */
using System;
using System.Data.SqlClient;
using Pelmevia.Generated;
using Pelmevia.DataAccess;

namespace Pelmevia.JobCostingCommon
{
    public class SubprojectTemplateRules
    {
        public static bool Is4DigitNumberFormat(string sTaskTemplateNumber)
        {
            try
            {
                // Leading zeros are lost when parsing, so "0042" becomes 42, whose text "42" fails
                // the length check.
                decimal dNumber = System.Convert.ToDecimal(sTaskTemplateNumber);

                if (dNumber.ToString().Trim().Length != 4)
                    return false;

                // Needed because "-123" is also four characters long.
                if (dNumber < 0)
                    return false;

                // Rejects fractions, for example "12.5", which is four characters long but
                // truncates to "12".
                if (dNumber.ToString() != decimal.Truncate(dNumber).ToString())
                    return false;
            }
            catch(OverflowException)
            {
                return false;
            }
            catch(FormatException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }

            // Good format
            return true;
        }

        public static WtSubprojectTemplates[] FindSubprojectTemplate(string sSubprojectTemplateNumber)
        {
            // Starting with an empty array means any exception still returns a non-null array, so
            // a bad number looks the same as no match.
            WtSubprojectTemplates[] templates = new WtSubprojectTemplates[] { };

            try
            {
                WtSubprojectTemplates subproj = new WtSubprojectTemplates();
                subproj.AddKeyField("subproject_template_number");
                subproj.SubprojectTemplateNumber = System.Convert.ToInt32(sSubprojectTemplateNumber);

                templates = subproj.RetrieveArray();
            }
            catch(OverflowException)
            {
            }
            catch(FormatException)
            {
            }
            catch (Exception)
            {
            }

            return templates;
        }
    }
}
