using App.Serialization;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibPersistenceTests
    {
        public class Setting
        {
            public string Name { get; set; }
            public double Value { get; set; }
        }

        [Fact]
        public void ObjectsStringsAndDocumentsRoundTrip()
        {
            // Password encryption: salt, IV and ciphertext in base64.
            var secret = "duct insulation 25 mm".Encrypt("pass phrase");
            Assert.NotEqual("duct insulation 25 mm", secret);
            Assert.Equal("duct insulation 25 mm", BsonExtensions.Decrypt(secret, "pass phrase"));

            // Gzip compression keeps the text.
            var text = new string('a', 500) + "end";
            var packed = text.Compress();
            Assert.True(packed.Length < text.Length);
            Assert.Equal(text, BsonExtensions.Decompress(packed));

            // An object becomes a BSON document and comes back as the same type.
            var document = BsonExtensions.ToBsonDocument(new Setting { Name = "offset", Value = 0.25 });
            Assert.Equal("offset", document["Name"].AsString);
            var back = Assert.IsType<Setting>(document.ToObject());
            Assert.Equal(0.25, back.Value);
        }
    }
}
