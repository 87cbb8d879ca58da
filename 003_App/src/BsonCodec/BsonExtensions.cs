using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using App.Core;
using BsonTypeResolution;
using Contouring.Text;
using Diagnostics2;
namespace BsonCodec
{
    /// <summary>
    /// Conversions between objects, BSON, JSON text, gzip+Base64 text and password-encrypted text;
    /// each pair of methods here shares one byte layout.
    /// </summary>
    public static class BsonExtensions
    {
        private const int blockSize = 128;
        private const int nIterations = 100;

        /// <summary>
        /// Expects the layout written by CompressToBase64: a 4-byte little-endian uncompressed
        /// length, then the gzip stream. Input shorter than 4 bytes makes BitConverter throw.
        /// </summary>
        public static string DecompressFromBase64(string base64Compressed)
        {
            byte[] array = Convert.FromBase64String(base64Compressed);
            using (MemoryStream memoryStream = new MemoryStream())
            {
                int num = BitConverter.ToInt32(array, 0);
                if (num < 0)
                {
                    throw new InvalidDataException("The length header of the compressed data is negative.");
                }
                // The header is not part of the gzip stream, so only the bytes after it go to the
                // decompressor.
                memoryStream.Write(array, 4, array.Length - 4);

                memoryStream.Position = 0L;
                using (GZipStream gzipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                using (MemoryStream output = new MemoryStream())
                {
                    byte[] buffer = new byte[81920];
                    // The header bounds how much is read: a header of 0 returns an empty string
                    // without touching the gzip data, and decompressed bytes beyond the header's
                    // count are dropped.
                    int remaining = num;
                    int read;
                    while (remaining > 0 && (read = gzipStream.Read(buffer, 0, Math.Min(buffer.Length, remaining))) > 0)
                    {
                        output.Write(buffer, 0, read);
                        remaining -= read;
                    }
                    // GetBuffer can be longer than the data written, so decoding stops at
                    // output.Length.
                    return Encoding.UTF8.GetString(output.GetBuffer(), 0, (int)output.Length);
                }
            }
        }

        /// <summary>
        /// Output layout: 4-byte uncompressed length, then gzip bytes, all Base64. For "abc" the
        /// header holds 3, not the gzip size.
        /// </summary>
        public static string CompressToBase64(this string stringToCompress)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(stringToCompress);

            byte[] array;
            byte[] array2;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // leaveOpen is true so the gzip footer is flushed by disposing this stream while
                // memoryStream stays readable afterwards.
                using (GZipStream gzipStream = new GZipStream(memoryStream, CompressionMode.Compress, true))
                {
                    gzipStream.Write(bytes, 0, bytes.Length);
                }
                memoryStream.Position = 0L;
                array = new byte[memoryStream.Length];
                memoryStream.Read(array, 0, array.Length);

                array2 = new byte[array.Length + 4];
                Buffer.BlockCopy(array, 0, array2, 4, array.Length);
                // The length header goes in first four bytes, in the machine's byte order, which
                // DecompressFromBase64 reads back the same way.
                Buffer.BlockCopy(BitConverter.GetBytes(bytes.Length), 0, array2, 0, 4);
            }
            return Convert.ToBase64String(array2);
        }

        /// <summary>
        /// Returns null for blank text, for text that is neither an object nor an array, and for
        /// object text that fails to parse.
        /// </summary>
        public static object ParseTaggedText(string _valueAsString)
        {
            if (string.IsNullOrWhiteSpace(_valueAsString)) return null;
            _valueAsString = _valueAsString.Trim();
            if (_valueAsString.StartsWith(StringTable.GetString170()))
            {
                BsonDocument document;
                if (BsonDocument.TryParse(_valueAsString, out document))
                {
                    return document.ToPlainObject();
                }
                Logger.LogError("Deserializing object as BsonDocument failed.");
                return null;
            }

            if (_valueAsString.StartsWith("["))  // default = []
            {
                Logger.LogInfo("Deserializing object as List<object>");
                return _valueAsString.ParseJsonArray();
            }
            Logger.LogError("Attempting to deserialize a v.ToString() value that doesn't look like a file/BsonDocument ({ ... }) or a collection/List<BsonDocument> ([ ... ]).");
            return null;
        }

        /// <summary>
        /// Strings are quoted, enumerables that are neither IValued nor dictionaries become JSON
        /// arrays, and everything else goes through a BSON document in Strict mode.
        /// </summary>
        public static string ToJsonText(this object _value)
        {
            if (_value == null) return StringTable.GetString1();
            if (_value is string) return (_value as string).ToJson();

            if ((_value is IEnumerable) && !(_value is IValued) && !(_value is IDictionary))
            {
                return (_value as IEnumerable).OfType<object>().JoinJsonArray();
            }
            return _value.ToBsonDocument().ToJson(new JsonWriterSettings { OutputMode = JsonOutputMode.Strict });
        }
        public static byte[] ToBsonBytes(this object _value)
        {
            BsonDocument _BsonDocument = _value.ToBsonDocument();
            return _BsonDocument.ToBson();
        }
        /// <summary>
        /// A string is taken as JSON for a document and yields null when it does not parse; any
        /// other object is serialized and then validated.
        /// </summary>
        public static BsonDocument ToBsonDocument(this object _value)
        {
            if (_value == null) return null;
            if (_value is string)
            {
                BsonDocument.TryParse(_value as string, out BsonDocument result);
                return result;
            }

            BsonDocument document = new BsonDocument();
            BsonConverter.SerializeToBsonDocument(_value, new BsonDocumentWriter(document));
            if (document != null)
            {
                BsonDocumentExtensions.Validate(document);
            }
            return document;
        }
        public static object FromBsonBytes(this byte[] _bytes) => (BsonSerializer.Deserialize(_bytes, typeof(BsonDocument)) as BsonDocument).ToPlainObject();
        public static object ToPlainObject(this BsonDocument _BsonDocument) => BsonConverter.ConvertValue((BsonValue)_BsonDocument);

        /// <summary>
        /// Null elements are skipped, so a list of three with one null yields a two-element array.
        /// </summary>
        public static string JoinJsonArray(this IEnumerable<object> _value)
        {
            string str = "";

            str = string.Join(",", (from e in _value
                                    where e != default
                                    select e.ToJsonText()));
            str = "[" + str + "]";
            return str;
        }

        public static IEnumerable<object> ParseJsonArray(this string _str)
        {
            if (!(_str.StartsWith(StringTable.GetString307()) && _str.EndsWith(StringTable.GetString308())))
            {
                Logger.LogError("Array deserialization error => not starting with [ and ending with ]");
                return null;
            }
            // Documents convert directly, nested arrays are parsed again from their text form, and
            // scalars map to their .NET values.
            return BsonSerializer.Deserialize<BsonArray>(_str).Select((BsonValue _var) => _var.IsBsonDocument ? _var.AsBsonDocument.ToPlainObject() : _var.IsBsonArray ? ParseTaggedText(_var.ToString()) : BsonTypeMapper.MapToDotNetValue(_var)).ToList();
        }

        /// <summary>
        /// Output layout in Base64: 16-byte salt, 16-byte IV, then the AES-CBC ciphertext.
        /// DecryptString splits at exactly these offsets.
        /// </summary>
        public static string EncryptString(this string _string, string _Password)
        {
            byte[] _salt = GenerateRandomBytes(); // Salt & IV
            byte[] iV = GenerateRandomBytes();
            byte[] bytes = Encoding.UTF8.GetBytes(_string);
            using (Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(_Password, _salt, nIterations))
            {
                // 16 derived bytes give a 128-bit key; the salt is fresh per call, so one text and
                // password encrypt differently each time.
                byte[] bytes2 = rfc2898DeriveBytes.GetBytes(16);
                using (RijndaelManaged rijndaelManaged = new RijndaelManaged()) // setup encryption
                {
                    rijndaelManaged.BlockSize = blockSize;
                    rijndaelManaged.Mode = CipherMode.CBC;
                    rijndaelManaged.Padding = PaddingMode.PKCS7;
                    using (ICryptoTransform cryptoTransform = rijndaelManaged.CreateEncryptor(bytes2, iV))
                    {
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(bytes, 0, bytes.Length); // Write all data

                                cryptoStream.FlushFinalBlock(); // Finish encryption
                                // Read only after FlushFinalBlock, so the final padded block is
                                // included.
                                byte[] inArray = _salt.Concat(iV).ToArray().Concat(memoryStream.ToArray()).ToArray(); // Get encrypted data and add it to everything
                                memoryStream.Close();
                                cryptoStream.Close();
                                return Convert.ToBase64String(inArray); // return Base64
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expects the output of EncryptString with the same password; with a different password,
        /// PKCS7 padding checks usually throw.
        /// </summary>
        public static string DecryptString(string _text, string _Password)
        {
            byte[] array = Convert.FromBase64String(_text);
            byte[] salt = array.Take(16).ToArray(); // Get all data back from the _text
            byte[] iV = array.Skip(16).Take(16).ToArray();
            byte[] rawData = array.Skip(32).Take(array.Length - 32).ToArray();
            using (Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(_Password, salt, nIterations))
            {
                byte[] bytes = rfc2898DeriveBytes.GetBytes(16);
                using (RijndaelManaged rijndaelManaged = new RijndaelManaged())
                {
                    rijndaelManaged.BlockSize = blockSize;
                    rijndaelManaged.Mode = CipherMode.CBC;
                    rijndaelManaged.Padding = PaddingMode.PKCS7;
                    using (ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor(bytes, iV))
                    {
                        using (MemoryStream memoryStream = new MemoryStream(rawData))
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Read))
                            {
                                // Plaintext is never longer than the ciphertext, so a buffer of
                                // rawData length is enough.
                                byte[] array2 = new byte[rawData.Length];
                                int count = cryptoStream.Read(array2, 0, array2.Length); // decrypt the data
                                memoryStream.Close();
                                cryptoStream.Close();
                                return Encoding.UTF8.GetString(array2, 0, count); // no error check UTF8 decode
                            }
                        }
                    }
                }
            }
        }
        private static byte[] GenerateRandomBytes(int _length = 16)
        {
            byte[] array = new byte[_length];
            using (RNGCryptoServiceProvider rNGCryptoServiceProvider = new RNGCryptoServiceProvider())
            {
                rNGCryptoServiceProvider.GetBytes(array);
            }
            return array;
        }
    }

    /// <summary>
    /// Reads text in the form FormatTags writes: a name, optionally followed by a separator and a
    /// list of tags.
    /// </summary>
    public static class TagSetParser
    {
        public static void ParseTags<T>(this T _obj, string _str) where T : IResettable
        {
            if (string.IsNullOrWhiteSpace(_str)) return;
            // Only the first two parts are used; anything after a second list separator is
            // ignored.
            string[] array = _str.Split(new string[] { StringTable.TagListSeparator() }, StringSplitOptions.None);
            _obj.Name = array[0].TrimEnd(new char[] { ' ' });
            // ToHashSet drops duplicate tags, and an empty tag part gives a set with one empty
            // string.
            if (array.Length >= 2) _obj.Tags = array[1].Split(new string[] { StringTable.TagSeparator() }, StringSplitOptions.None).ToHashSet();
        }
    }
}
