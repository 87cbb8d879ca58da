/*
 * Pairs a long Id with a string Code, both fixed at construction.
 */
using App.Strings;
using Core;
namespace App.Tickets;

    public class Ticket : IHasKey, IDescribable, IDescribed2
    {
        /// <summary>
        /// The only constructor overwrites both initial values, so Id always equals recordId and
        /// Code is an empty string when collectionName is omitted.
        /// </summary>
        private readonly long id = -1;
        private readonly string code = StringTable.GetEmptyText();

        public virtual long Id => this.id;

        public virtual string Code => this.code;

        public Ticket(long recordId, string collectionName = "")
        {
            this.id = recordId;
            this.code = collectionName;
        }
    }
