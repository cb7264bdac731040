/*
 * Looks up client records by client number and returns all matching rows as an array.
 */
using System;

using Pelmevia.DataAccess;

using Pelmevia.Generated;

namespace Pelmevia.JobCostingCommon
{
    public class ClientRules
    {
        public static WtClients[] FindClient(string sClientNumber) {
            WtClients[] retArray = new WtClients[0];
            try {
                WtClients wtclient = new WtClients();
                wtclient.AddKeyField("client_number");
                wtclient.ClientNumber = sClientNumber;

                // Any exception leaves the empty array in place, so a failed query looks the same
                // as finding no client.
                retArray = wtclient.RetrieveArray();
            }
            catch (Exception) {
            }
            return retArray;
        }
    }
}
