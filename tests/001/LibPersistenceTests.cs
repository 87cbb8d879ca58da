using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using App.Binding;
using App.Contracts3;
using App.Serialization;
using Models5;
using Repositories;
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

        [Fact]
        public void ListsOfStringsAndNumbersRoundTripThroughJson()
        {
            // Strings in a list are written as JSON strings and read back as the same text.
            var text = new List<object> { "duct", "pipe" }.ToJsonString();
            Assert.Equal(new object[] { "duct", "pipe" }, Assert.IsAssignableFrom<IEnumerable<object>>(BsonExtensions.ParseJson(text)));

            // Numbers in an array keep their values.
            Assert.Equal(new object[] { "duct", 25 }, Assert.IsAssignableFrom<IEnumerable<object>>(BsonExtensions.ParseJson("[\"duct\", 25]")));
        }

        public class Key : IValueHolder
        {
            public object Value { get; set; }
        }

        [Fact]
        public void AFieldLabelledWithItsOwnNameKeepsItsValue()
        {
            // Renaming runs in FentetorOp_Unit after CheckConvParameterUnit, whose empty start text
            // is a placeholder here and so always throws; the renaming step is called directly.
            // The key separator is a hidden string, here its placeholder (the accessor's name).
            var store = new Model.Transforms.RecordStore();
            store.Labels["ductText166Length"] = "Duct.Length";
            var document = new MongoDB.Bson.BsonDocument { { "Length", 2.5 } };

            var resolved = (MongoDB.Bson.BsonDocument)typeof(BsonTools.BsonDocumentExtensions)
                .GetMethod("ApplyMatchingGlobalConv", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { document, store, "duct" });

            Assert.Equal(2.5, resolved["Length"].AsDouble);
        }

        [Fact]
        public void ARebuiltArrayKeepsItsPlainValues()
        {
            // The array step of the resolution is called directly: every document resolution
            // stops at CheckConvParameterUnit here (see above).
            var array = new MongoDB.Bson.BsonArray { 1, "duct", new MongoDB.Bson.BsonDocument() };

            var rebuilt = (MongoDB.Bson.BsonArray)typeof(BsonTools.BsonDocumentExtensions)
                .GetMethod("FentetorOp_Arr", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { array, new Model.Transforms.RecordStore(), false });

            Assert.Equal(array, rebuilt);
        }

        // A repository as an add-in hands it in: the store answers queries and deletes, the base does the rest.
        class ListRepository : EntityRepositoryBase
        {
            public List<IEntity> Items = new List<IEntity>();
            public List<object> Deleted = new List<object>();
            protected override IEnumerable<IEntity> QueryEntities(Type type, IList keys, ToggleState state = null) => Items.Where(x => x.GetType() == type).ToList();
            protected override int DeleteEntities(Type type, IEnumerable<object> keys, ToggleState state = null) { Deleted.AddRange(keys); return Deleted.Count; }
        }

        [Fact]
        public void ReleasingATagCountsAndDeletesTheEntitiesThatCarryOnlyThatTag()
        {
            var repository = new ListRepository { IdentityAttribute = typeof(Key) };
            foreach (var (id, tags) in new[] { (1, new[] { "pipes" }), (2, new[] { "pipes", "ducts" }), (3, new[] { "ducts" }) })
            {
                var entity = new EntityBase { Tags = new HashSet<string>(tags) };
                repository.AttachIdentity(entity, id);
                repository.Items.Add(entity);
            }

            // CountAction.CountMatches makes these calls; its node type does not load under Mono (WPF base).
            var count = repository.CountMatches(new TypedValueNode { ValueType = typeof(EntityBase), Name = "pipes" });

            Assert.Equal(1, count);
            Assert.Equal(new object[] { 1 }, repository.Deleted);
            // The entity that also carries another tag keeps only that one.
            Assert.Equal(new[] { "ducts" }, repository.Items[1].Tags);
        }
    }
}
