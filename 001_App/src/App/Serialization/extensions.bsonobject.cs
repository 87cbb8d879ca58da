using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.IO.Compression;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;
using App.Contracts3;
using BsonTools;
using Diagnostics;

namespace App.Serialization
{
    /// <summary>
    /// Extension helpers that turn objects into BSON documents, bytes or JSON text and back, plus
    /// password encryption and gzip compression of strings.
    /// </summary>
    public static class BsonExtensions
    {
        // The add-in's serializers (BsonConverter's static constructor) are registered before the
        // first document is read or written here: a read that comes first fixes the default object
        // serializer, and documents whose members hold the add-in's types no longer serialize.
        static BsonExtensions() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BsonConverter).TypeHandle);

        static int BlockSizeBits = 128; //block size in bits
        static int KeyDerivationIterations = 100; // passed to password-based key derivation function 2


        /// <summary>
        /// A string argument is parsed as JSON rather than serialized; if it does not parse, the
        /// result is null instead of an exception.
        /// </summary>
        public static BsonDocument ToBsonDocument(this object a)
        {
            if (a == null) { return null; }
            if (a is string) //wanted a string => try to parse it
            {
                BsonDocument bson_from_json;
                BsonDocument.TryParse(a as string, out bson_from_json);
                return bson_from_json;
            }

            BsonDocument document = new BsonDocument();

            var document_writer = new BsonDocumentWriter(document);
            BsonConverter.WriteObject(a, document_writer);

            // The type marker is written after the object fields so that ToObject can later
            // rebuild the same type from the document.
            if (document != null)
                BsonDocumentExtensions.WriteTypeMarker(document);

            return document;
        }

        public static object ToObject(this BsonDocument a)
        {
            //convert from bson here
            return BsonConverter.ReadObject(a) as object;
        }

        public static byte[] ToBsonBytes(this object a)
        {
            BsonDocument bson = a.ToBsonDocument();
            // A null object or an unparsable string gives a null document here, which then throws
            // on ToBson.
            return bson.ToBson();
        }

        public static object FromBsonBytes(this byte[] a)
        {
            BsonDocument bson = MongoDB.Bson.Serialization.BsonSerializer.Deserialize(a, typeof(BsonDocument)) as BsonDocument;
            return bson.ToObject();
        }

        /// <summary>
        /// The output is base64 of salt (16 bytes), then IV (16 bytes), then ciphertext. Decrypt
        /// depends on this exact order and these sizes.
        /// </summary>
        public static string Encrypt(this string a, string b)
        {
            //a is to be encrypted
            byte[] pass_salt = GenerateRandomBytes(); //generate a random salt
            byte[] initializationVector = GenerateRandomBytes();
            byte[] plainText = Encoding.UTF8.GetBytes(a);
            //PBKDF2 is a password based key derivation function, which is used for key generation. 
            using (Rfc2898DeriveBytes passwordObj = new Rfc2898DeriveBytes(b, pass_salt, KeyDerivationIterations))
            {
                // 16 bytes gives an AES-128 key; Decrypt must derive the same length with the same
                // iteration count, or the keys will differ.
                byte[] symmetricKey = passwordObj.GetBytes(16); //key generated
                using (RijndaelManaged algo = new RijndaelManaged()) //use the Rijndael symmetric encryption
                {
                    algo.BlockSize = BlockSizeBits; //128 bits
                    algo.Mode = CipherMode.CBC;
                    algo.Padding = PaddingMode.PKCS7;
                    using (ICryptoTransform encryptor = algo.CreateEncryptor(symmetricKey, initializationVector)) //this is the object that encrypts the data
                    {
                        using (MemoryStream memStream = new MemoryStream()) //underlying memory stream that will contian the data
                        {
                            using (CryptoStream encryptionStream = new CryptoStream(memStream, encryptor, CryptoStreamMode.Write)) //wrap the underlying memory stream in the encryption stream
                            {
                                encryptionStream.Write(plainText, 0, plainText.Length);
                                // FlushFinalBlock writes the PKCS7 padding block. Reading
                                // memStream before this call would leave out the last block.
                                encryptionStream.FlushFinalBlock();
                                byte[] result = pass_salt;
                                result = result.Concat(initializationVector).ToArray();
                                result = result.Concat(memStream.ToArray()).ToArray();
                                memStream.Close();
                                encryptionStream.Close();
                                return Convert.ToBase64String(result);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This expects the layout written by Encrypt. A wrong password or altered data usually
        /// throws a CryptographicException during the padding check.
        /// </summary>
        public static string Decrypt(string a, string b)
        {
            byte[] salt_salt_encrypted = Convert.FromBase64String(a);
            byte[] salt = salt_salt_encrypted.Take(16).ToArray();
            byte[] init = salt_salt_encrypted.Skip(16).Take(16).ToArray();
            byte[] encrypted = salt_salt_encrypted.Skip(32).Take(salt_salt_encrypted.Length - 32).ToArray(); //what is left is the encrypted password
                                                                                                              //PBKDF2 is a password based key derivation function, which is used for key generation. 

            using (Rfc2898DeriveBytes passwordObj = new Rfc2898DeriveBytes(b, salt, KeyDerivationIterations))
            {
                byte[] symmetricKey = passwordObj.GetBytes(16); //key generated
                using (RijndaelManaged algo = new RijndaelManaged()) //use the Rijndael symmetric encryption
                {
                    algo.BlockSize = BlockSizeBits; //128 bits
                    algo.Mode = CipherMode.CBC;
                    algo.Padding = PaddingMode.PKCS7;
                    using (ICryptoTransform decryptor = algo.CreateDecryptor(symmetricKey, init)) //this is the object that decrypts the data
                    {
                        using (MemoryStream memStream = new MemoryStream(encrypted)) //the memory stream that containds data already read
                        {
                            using (CryptoStream encryptionStream = new CryptoStream(memStream, decryptor, CryptoStreamMode.Read))
                            {
                                // The plaintext is never longer than the ciphertext, so this
                                // buffer is large enough. Only bytesRead bytes are decoded, which
                                // drops the slack left by padding.
                                byte[] decrypted_bytes = new byte[encrypted.Length];
                                var bytesRead = encryptionStream.Read(decrypted_bytes, 0, decrypted_bytes.Length);
                                memStream.Close();
                                encryptionStream.Close();
                                return Encoding.UTF8.GetString(decrypted_bytes, 0, bytesRead); //decrypted text.
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Salt and IV both use this fixed 16 bytes, which matches the 128-bit block size the IV
        /// has to fill.
        /// </summary>
        static byte[] GenerateRandomBytes()
        {
            byte[] data = new byte[16];
            using (RNGCryptoServiceProvider rngCsp = new RNGCryptoServiceProvider()) {
                rngCsp.GetBytes(data);
            }
            return data;
        }
        public static string ToJsonString(this object o)
        {

            if (o == null) return Resources.StringTable.Text010();

            // Strings are written as quoted JSON strings so that ParseJsonArray can see them as
            // non-document elements.
            if (o is string) return (o as string).ToJson();

            // Records and dictionaries count as IEnumerable but must be written as documents, so
            // they are left out of the array path.
            if (o is IEnumerable && !(o is IRecord) && !(o is IDictionary))
                return (o as IEnumerable).OfType<object>().ToJsonArray();

            var settings = new JsonWriterSettings { OutputMode = JsonOutputMode.Strict };
            return o.ToBsonDocument().ToJson(settings);
        }

        /// <summary>
        /// Only text that starts with "{" or "[" is accepted. Any other text, and blank input,
        /// returns null.
        /// </summary>
        public static object ParseJson(string a)
        {

            if (string.IsNullOrWhiteSpace(a)) return null;
            a = a.Trim(); //get rid of the surrounding spaces in the string.
                          //it is a bson => desrialize bson
            if (a.StartsWith("{"))
            {
                BsonDocument d;
                if (BsonDocument.TryParse(a, out d))
                {
                    return d.ToObject();
                }
                Logger.LogErrorToFileWithStackTrace("Bson conversion failed");
                return null;
            }

            //its a list

            if (a.StartsWith("["))
            {
                Logger.LogToFileWithStackTrace("Bson array deserialized");
                return a.ParseJsonArray();
            }

            Logger.LogErrorToFileWithStackTrace("Bson could not be constructed due to failed array conversion");
            return null;
        }

        public static string ToJsonArray(this IEnumerable<object> a)
        {

            string r = "";
            // Null elements are left out, so the parsed array can be shorter than the source
            // sequence.
            r = string.Join(",", a.Where(o => o != null).Select(o => o.ToJsonString()));
            r = "[" + r + "]";
            return r;

        }



        public static IEnumerable<object> ParseJsonArray(this string a)
        {
            if (!a.StartsWith("[") || !a.EndsWith("]"))
            {
                Logger.LogErrorToFileWithStackTrace("Array is not surrounded by square brackets");
                return null;
            }

            BsonArray serialized_array = BsonSerializer.Deserialize<BsonArray>(a);
            //elements are bson objects and wrappende omes.
            //wrapped ones are strings so need no special deserilize.

            var r = serialized_array.Select(e => e.IsBsonDocument ? (e.AsBsonDocument.ToObject()) : e.IsBsonArray ? ParseJson(((object)e).ToString()) : BsonTypeMapper.MapToDotNetValue(e)).ToList();
            return r;
        }

        /// <summary>
        /// The output is base64 of a 4-byte little-endian length of the UTF-8 bytes, followed by
        /// the gzip stream. For example, "abc" stores the length 3.
        /// </summary>
        public static string Compress(this string text)
        {
            byte[] textasbytes = Encoding.UTF8.GetBytes(text);
            var memoryStream = new MemoryStream();
            // leaveOpen is true so that disposing the gzip stream flushes its footer without
            // closing memoryStream before it is read back.
            using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Compress, true))
                gZipStream.Write(textasbytes, 0, textasbytes.Length); //the gzipped data is now in the memory stream
            memoryStream.Position = 0;
            var compressedBytes = new byte[memoryStream.Length];
            memoryStream.Read(compressedBytes, 0, compressedBytes.Length); //what was written to the memory stream is read to a byte array
            var gZipBuffer = new byte[compressedBytes.Length + 4]; //the byte array that contains the whole compressed memory stream
            Buffer.BlockCopy(compressedBytes, 0, gZipBuffer, 4, compressedBytes.Length); //after 4 bytes the compressed memory stream is written
            Buffer.BlockCopy(BitConverter.GetBytes(textasbytes.Length), 0, gZipBuffer, 0, 4); //the size of the uncompressed text is written in the first 4 bytes
            // now the full memory is written to base 64
            return Convert.ToBase64String(gZipBuffer);
        }

        public static string Decompress(string text)
        {
            byte[] bytes_compress = Convert.FromBase64String(text);
            using (var memoryStream = new MemoryStream())
            {
                // The stored length caps how much is read. This stops a bad stream from expanding
                // past the size that was declared.
                int dataLength = BitConverter.ToInt32(bytes_compress, 0);
                if (dataLength < 0)
                    throw new InvalidDataException("The length prefix of the compressed text is negative.");
                memoryStream.Write(bytes_compress, 4, bytes_compress.Length - 4);
                memoryStream.Position = 0;
                using (var output = new MemoryStream())
                {
                    using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                    {
                        var chunk = new byte[81920];
                        int remaining = dataLength, read;
                        // The loop stops when the declared length is reached or the stream ends,
                        // whichever comes first. A short stream gives a shorter string without any
                        // error.
                        while (remaining > 0 && (read = gZipStream.Read(chunk, 0, Math.Min(chunk.Length, remaining))) > 0)
                        {
                            output.Write(chunk, 0, read);
                            remaining -= read;
                        }
                    }
                    // GetBuffer can hold unused capacity, so only Length bytes are decoded.
                    return Encoding.UTF8.GetString(output.GetBuffer(), 0, (int)output.Length);
                }
            }
        }
    }
}
