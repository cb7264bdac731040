/*
 * Wraps the list inherited from CollectionWithEvents so that adding, removing, inserting,
 * membership tests and indexed reads all take or return WtAttachmentRules.
 */
using System;
using Pelmevia.Utility;
using Pelmevia.DataAccess;

namespace NorlaNor.Attachments
{
    public class WtAttachmentRulesCollection : CollectionWithEvents
    {
        public int Add(WtAttachmentRules value)
        {
            return List.Add(value);
        }

        public void Remove(WtAttachmentRules value)
        {
            List.Remove(value);
        }

        public void Insert(int index, WtAttachmentRules value)
        {
            List.Insert(index, value);
        }

        public Boolean Contains(WtAttachmentRules value)
        {
            return List.Contains(value);
        }

        public WtAttachmentRules this[int index]
        {
            // Read-only indexer; the as cast gives null instead of throwing when the stored
            // element is not a WtAttachmentRules.
            get { return (List[index] as WtAttachmentRules); }
        }
    }
}
