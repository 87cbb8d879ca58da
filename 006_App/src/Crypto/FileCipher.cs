namespace Crypto
{
    /// <summary>
    /// The cipher of the settings file (written from its caller, <c>SettingsModels.SettingsFile</c>):
    /// the AES of part 001's licence code (<see cref="App.Extensions.LicenseManager"/>), with the file's
    /// key and its salt as the initialisation vector, both base64 as that code reads them.
    /// </summary>
    public static class FileCipher
    {
        public static byte[] Encrypt(byte[] data, string key, string salt) => App.Extensions.LicenseManager.EncryptAes(data, key, salt);

        public static byte[] Decrypt(byte[] data, string key, string salt) => App.Extensions.LicenseManager.DecryptAes(data, key, salt);
    }
}
