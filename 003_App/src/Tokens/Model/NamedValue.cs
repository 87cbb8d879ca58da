/*
 * Immutable key/value string pair, whose value is null when no second argument is given.
 */
using Contouring.Text;
using App.Core;

namespace Tokens.Model
{
    public class NamedValue: INamed, AttributeInfo, IValued, IAmount
    {
        private readonly string key;

        private readonly string value;

        public virtual string Key => key;

        public virtual string Value => value;


        public NamedValue(string pRefUUID, string pConfirm = null)
        {
            key = pRefUUID;
            value = pConfirm;
        }
    }
}
