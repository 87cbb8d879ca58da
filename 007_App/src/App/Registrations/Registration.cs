/*
 * Holds a read-only pairing of a key, its handler and an enabled flag, with equality and hashing
 * based on the key alone.
 */
namespace App.Registrations {
    internal struct Registration {
        public readonly RegistrationKey Key;
        public readonly RegistrationHandler Handler;
        public readonly bool IsEnabled;

        public Registration(RegistrationKey key, RegistrationHandler handler, bool isEnabled = false) {
            this.Key = key;
            this.Handler = handler;
            this.IsEnabled = isEnabled;
        }

        /// <summary>
        /// The object casts make this a reference comparison of the two keys, bypassing any ==
        /// defined on RegistrationKey; Handler and IsEnabled are ignored.
        /// </summary>
        public static bool operator ==(Registration a, Registration b) =>
            (object) a.Key == (object) b.Key;

        public static bool operator !=(Registration a, Registration b) => !(a == b);

        public override bool Equals(object a) => a is Registration && this == (Registration) a;

        public override int GetHashCode() => this.Key.GetHashCode();
    }
}
