/*
 * Validates project numbers and looks up project records by number. IsNumberFormat accepts only
 * strings that convert to a non-negative decimal. Both FindProject overloads key on project_number
 * and return an empty array when the lookup fails or finds nothing.
 */
using System;

using Pelmevia.DataAccess;

using Pelmevia.Generated;

namespace Pelmevia.JobCostingCommon {
    public class ProjectRules {
        public static bool IsNumberFormat(string sProjectNumber) {
            bool bRetVal = true;
            try {
                Decimal number = Convert.ToDecimal(sProjectNumber);
                // A negative number is sent into the FormatException handler, so it returns false
                // just like an unparsable string; for example, "-12" gives false and "120" gives
                // true.
                if (number < 0) {         //No negative project numbers
                    bRetVal = false;
                    throw new FormatException();
                }
            }
            catch (OverflowException) {
                bRetVal = false;
            }

            catch (FormatException) {
                bRetVal = false;
            }

            catch (Exception) {
                bRetVal = false;
            }

            return bRetVal;
        }

        public static WtProjects[] FindProject(decimal dProjectNumber) {
            WtProjects[] retArray = new WtProjects[0];
            try {
                WtProjects wtproject = new WtProjects();
                wtproject.AddKeyField("project_number");
                wtproject.ProjectNumber = dProjectNumber;

                retArray = wtproject.RetrieveArray();
            }
            catch (Exception) {
            }
            return retArray;
        }

        /// <summary>
        /// The string is converted before any query is made, so one that cannot become a decimal is
        /// caught and gives an empty array without touching the database.
        /// </summary>
        public static WtProjects[] FindProject(string sProjectNumber) {
            WtProjects[] retArray = new WtProjects[0];
            try {
                WtProjects wtproject = new WtProjects();
                wtproject.AddKeyField("project_number");
                wtproject.ProjectNumber = Convert.ToDecimal(sProjectNumber);

                retArray = wtproject.RetrieveArray();
            }
            catch (OverflowException) {
                // handled, invalid decimal conversion
            }
            catch (FormatException) {
                // handled, invalid decimal conversion
            }
            catch (Exception) {
            }

            return retArray;
        }
    }
}
