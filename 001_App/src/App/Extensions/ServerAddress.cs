// The licence code's one setting: the base address that its licence, update and connectivity
// requests go to. Unset (the default), each request goes to the address the code names; set (the
// environment variable APP_LICENSE_SERVER, or BaseAddress), each goes to the same path at this
// base, and an address the string table hides goes to the base itself.
using System;

namespace App.Extensions
{
    public static class ServerAddress
    {
        public const string VariableName = "APP_LICENSE_SERVER";

        public static string BaseAddress { get; set; } = Environment.GetEnvironmentVariable(VariableName);

        public static string Apply(string address)
        {
            if (string.IsNullOrEmpty(BaseAddress)) return address;
            var target = new Uri(BaseAddress);
            return Uri.TryCreate(address, UriKind.Absolute, out Uri uri) ? new Uri(target, uri.PathAndQuery).ToString() : target.ToString();
        }
    }
}
