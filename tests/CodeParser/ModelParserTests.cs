/*
 * Feeds C# source to ModelParser.ParseTypes and checks the type descriptions it builds: which
 * types are taken, their namespace, base types and members, and the typed attribute objects read
 * from each attribute's arguments. Most tests parse the shared Model source, which mixes partial
 * classes with a non-partial class, a partial struct, a partial interface, a nested class and
 * several attribute forms, so one source covers both kept and skipped cases. The last test checks
 * failures: a syntax error becomes a GeneratorException with its position, and a source with other
 * than one namespace becomes an ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solribex.CodeParser;
using Xunit;

namespace Tests.CodeParser
{
    public class ModelParserTests
    {
        private const string Model = @"
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;

namespace Shop.Model
{
    [Serializable, DataContract]
    [Table(""Entities"")]
    public abstract partial class Entity
    {
        [Column(""Id"", DbType.Int32, PrimaryKey = true, DbGenerated = true)]
        [DataMember(Name = ""id"", Order = 1, IsRequired = true)]
        public int Id { get; set; }

        [IgnoreDataMember]
        protected internal DateTime? Stamp;
    }

    [TableAttribute(""Customers"")]
    public partial class Customer : Entity, IComparable
    {
        [Column(""Name"", DbType.String, EnforceNotNull = true, Unique = true)]
        [StringerMember(Order = 2, MaxLength = 40, Prefix = ""<"", Suffix = "">"", AppendIfEmpty = false)]
        [SearchableMember(Operator = MatchOperator.Equals)]
        public string Name { get; set; }

        [StringerMember]
        [SearchableMember(Operator = MatchOperator.Like)]
        public List<int> Scores { get; }

        [SearchableMember]
        private static readonly byte[] key, iv;

        public int CompareTo(object other) { return 0; }

        public partial class Address
        {
            [SearchableMember(Operator = (MatchOperator)1)]
            public string City { get; set; }
        }
    }

    public class NotPartial { public int X; }
    public partial struct Point { public int Y; }
    public partial interface IShape { }
}";

        private static Dictionary<string, TypeInfo> Parse(string code)
        {
            // ToDictionary throws on a repeated name, so every test also fails if two parsed types
            // share a name.
            return ModelParser.ParseTypes(code).ToDictionary(t => t.Name);
        }

        private static T Attribute<T>(IEnumerable<AttributeInfo> attributes) where T : AttributeInfo
        {
            // Single fails the test when there is no attribute of type T, or more than one.
            return attributes.OfType<T>().Single();
        }

        [Fact]
        public void ParseTypes_ModelNamespace_GivesTypesWithBasesMembersAndAttributes()
        {
            var types = Parse(Model);

            // Only partial classes are kept, so NotPartial, the partial struct Point and the
            // partial interface IShape are absent. The comparison runs in order, so it also pins
            // the order in which the types come out.
            Assert.Equal(new[] { "Entity", "Customer", "Address" }, types.Keys);
            // Address, which is nested in Customer, takes the namespace Shop.Model as well.
            Assert.All(types.Values, t => Assert.Equal("Shop.Model", t.Namespace));

            var customer = types["Customer"];
            // IComparable is not a type parsed from the source, so Entity is the only base.
            Assert.Equal("Entity", customer.BaseTypes.Single().Name);
            // Entity's members come before Customer's. Within each type the expected order is by
            // name ignoring case (iv, key, Name, Scores), not declaration order.
            Assert.Equal(new[] { "Id", "Stamp", "iv", "key", "Name", "Scores" }, customer.AllMembers.Select(m => m.Name));
            Assert.Equal("Customers", Attribute<TableAttributeInfo>(customer.Attributes).TableName);

            var id = types["Entity"].Properties.Single();
            Assert.Equal(typeof(int), id.ReturnType);
            Assert.Equal(Modifiers.Public, id.Modifiers);
            // DbType keeps the member name after the dot of DbType.Int32, as text.
            Assert.Equal("Int32", Attribute<ColumnAttributeInfo>(id.Attributes).DbType);
        }

        [Fact]
        public void TypeAttributes_TableSerializableAndDataContract()
        {
            var types = Parse(Model);

            var entity = types["Entity"].Attributes.ToList();
            // The expected order puts Table first, although the source lists Serializable and
            // DataContract on the line above it.
            Assert.Equal(new[] { "Table", "Serializable", "DataContract" }, entity.Select(a => a.Name));
            Assert.Equal("Entities", Attribute<TableAttributeInfo>(entity).TableName);
            Assert.Single(entity.OfType<SerializableAttributeInfo>());
            Assert.Single(entity.OfType<DataContractAttributeInfo>());

            // The Attribute suffix is dropped from the name.
            Assert.Equal("Table", types["Customer"].Attributes.Single().Name);
            Assert.Empty(types["Address"].Attributes);
        }

        [Fact]
        public void MemberAttributes_ColumnDataMemberAndIgnoreDataMember()
        {
            var entity = Parse(Model)["Entity"];
            var id = entity.Properties.Single();

            var column = Attribute<ColumnAttributeInfo>(id.Attributes);
            Assert.Equal("Id", column.ColumnName);
            Assert.Equal("Int32", column.DbType);
            // Flags that are not written read as false, not null; Id sets only PrimaryKey and
            // DbGenerated.
            Assert.Equal(new bool?[] { true, false, true, false }, new[] { column.PrimaryKey, column.EnforceNotNull, column.DbGenerated, column.Unique });

            var dataMember = Attribute<DataMemberAttributeInfo>(id.Attributes);
            Assert.Equal("id", dataMember.MemberName);
            Assert.Equal(1, dataMember.Order);
            Assert.True(dataMember.IsRequired);

            var stamp = entity.Fields.Single();
            Assert.Equal("IgnoreDataMember", Attribute<IgnoreDataMemberAttributeInfo>(stamp.Attributes).Name);

            var name = Parse(Model)["Customer"].Properties.First(p => p.Name == "Name");
            var nameColumn = Attribute<ColumnAttributeInfo>(name.Attributes);
            Assert.Equal("String", nameColumn.DbType);
            // Name sets only EnforceNotNull and Unique, which gives the opposite pattern to Id.
            Assert.Equal(new bool?[] { false, true, false, true }, new[] { nameColumn.PrimaryKey, nameColumn.EnforceNotNull, nameColumn.DbGenerated, nameColumn.Unique });
        }

        [Fact]
        public void MemberAttributes_StringerMemberValuesAndDefaults()
        {
            var properties = Parse(Model)["Customer"].Properties.ToDictionary(p => p.Name);

            var given = Attribute<StringerMemberAttributeInfo>(properties["Name"].Attributes);
            Assert.False(given.AppendIfEmpty);
            // AppendIfNotEmpty is not written on Name and defaults to true.
            Assert.True(given.AppendIfNotEmpty);
            Assert.Equal(2, given.Order);
            Assert.Equal(40, given.MaxLength);
            Assert.Equal("<", given.Prefix);
            Assert.Equal(">", given.Suffix);

            // A bare [StringerMember] leaves both Append flags at true, Order at 0, and MaxLength
            // and Prefix at null.
            var empty = Attribute<StringerMemberAttributeInfo>(properties["Scores"].Attributes);
            Assert.True(empty.AppendIfEmpty);
            Assert.True(empty.AppendIfNotEmpty);
            Assert.Equal(0, empty.Order);
            Assert.Null(empty.MaxLength);
            Assert.Null(empty.Prefix);
        }

        [Fact]
        public void MemberAttributes_SearchableMemberOperator()
        {
            var types = Parse(Model);
            var customer = types["Customer"];

            var equals = Attribute<SearchableMemberAttributeInfo>(customer.Properties.First(p => p.Name == "Name").Attributes);
            // GetParameterValue gives the argument's source text as written, and Operator turns
            // that text into the enum value.
            Assert.Equal("MatchOperator.Equals", equals.GetParameterValue("Operator"));
            Assert.Equal(SearchableMemberAttributeInfo.MatchOperator.Equals, equals.Operator);
            Assert.Equal(SearchableMemberAttributeInfo.MatchOperator.Like, Attribute<SearchableMemberAttributeInfo>(customer.Properties.First(p => p.Name == "Scores").Attributes).Operator);

            // Missing, or not written as a member reference: no text, which reads as Like.
            var missing = Attribute<SearchableMemberAttributeInfo>(customer.Fields.First().Attributes);
            Assert.Null(missing.GetParameterValue("Operator"));
            // City writes the operator as a cast of a number, which gives no parameter text, so
            // Operator falls back to Like.
            var cast = Attribute<SearchableMemberAttributeInfo>(types["Address"].Properties.Single().Attributes);
            Assert.Null(cast.GetParameterValue("Operator"));
            Assert.Equal(SearchableMemberAttributeInfo.MatchOperator.Like, cast.Operator);
        }

        [Fact]
        public void Inheritance_OnlyPartialClassesOfTheSourceAreBases_AndComeFirst()
        {
            var types = Parse(@"namespace M {
                public partial class Root { public int A; }
                public partial class Middle<T> : Root { public int B; }
                public partial class Leaf : Middle<int>, System.IDisposable, Outside { public int C { get; set; } }
                public class Outside { public int D; }
            }");

            var leaf = types["Leaf"];
            // Middle<T> is named without its type parameter. System.IDisposable is not in the
            // source and Outside is not partial, so neither counts as a base.
            Assert.Equal(new[] { "Middle" }, leaf.BaseTypes.Select(b => b.Name));
            // RecurseBaseTypes runs from the nearest base outwards.
            Assert.Equal(new[] { "Middle", "Root" }, leaf.RecurseBaseTypes().Select(b => b.Name));
            // C is a property and Leaf declares no fields, so AllFields holds only the inherited A
            // and B.
            Assert.Equal(new[] { "A", "B" }, leaf.AllFields.Select(f => f.Name));
            // Members of the farthest base come first (Root's A, then Middle's B), the reverse of
            // RecurseBaseTypes, followed by Leaf's own C.
            Assert.Equal(new[] { "A", "B", "C" }, leaf.AllMembers.Select(m => m.Name));
            Assert.Empty(types["Root"].BaseTypes);
        }

        [Fact]
        public void NestedTypes_AreOwnTypes_AndKeepTheirMembers()
        {
            var types = Parse(Model);

            Assert.Equal(new[] { "City" }, types["Address"].Members.Select(m => m.Name));
            // City belongs only to Address; nesting adds no members to the enclosing Customer.
            Assert.DoesNotContain("City", types["Customer"].Members.Select(m => m.Name));
            Assert.Equal("Shop.Model", types["Address"].Namespace);
        }

        [Fact]
        public void Members_ModifiersTypesAndReadWrite()
        {
            var types = Parse(Model);
            var customer = types["Customer"];
            var stamp = types["Entity"].Fields.Single();

            Assert.Equal(Modifiers.Protected | Modifiers.Internal, stamp.Modifiers);
            // The nullable declaration maps to typeof(DateTime?), and ReturnIsNullable marks it.
            Assert.Equal(typeof(DateTime?), stamp.ReturnType);
            Assert.True(stamp.ReturnIsNullable);

            // "byte[] key, iv;" gives both fields.
            var fields = customer.Fields.ToList();
            Assert.Equal(new[] { "key", "iv" }, fields.Select(f => f.Name));
            // Both declarators share the modifiers and the type of their one declaration.
            Assert.All(fields, f => Assert.Equal(Modifiers.Private | Modifiers.Static | Modifiers.Readonly, f.Modifiers));
            Assert.All(fields, f => Assert.Equal(typeof(byte[]), f.ReturnType));

            var properties = customer.Properties.ToDictionary(p => p.Name);
            Assert.True(properties["Name"].IsReadWrite);
            Assert.Equal(typeof(string), properties["Name"].ReturnType);
            // Scores has only a getter, so it is not read-write, yet its generic type is still
            // resolved to a runtime type.
            Assert.False(properties["Scores"].IsReadWrite);
            Assert.Equal(typeof(List<int>), properties["Scores"].ReturnType);
        }

        [Fact]
        public void Errors_SyntaxErrorGivesFirstError_AndNamespaceCountOtherThanOneIsRejected()
        {
            var error = Assert.Throws<GeneratorException>(() => ModelParser.ParseTypes(
                "namespace M\n{\n    public partial class A\n    {\n        public int X { get; set }\n        public int Y\n    }\n}"));
            // In X, "set }" lacks its semicolon; counting from 1, column 33 of that row is the
            // closing brace where the semicolon is expected. Y without a body is also wrong, but
            // only the first error is reported.
            Assert.Equal(4u, error.Level);
            Assert.Equal(5u, error.Line);
            Assert.Equal(33u, error.Column);
            Assert.False(string.IsNullOrEmpty(error.Message));

            // Two sibling namespaces put the count into the message; a nested namespace and a
            // source with no namespace are rejected as well.
            var two = Assert.Throws<ArgumentException>(() => ModelParser.ParseTypes("namespace A { } namespace B { }"));
            Assert.Equal("Invalid number of namespaces: 2", two.Message);
            Assert.Throws<ArgumentException>(() => ModelParser.ParseTypes("namespace A { namespace B { } }"));
            Assert.Throws<ArgumentException>(() => ModelParser.ParseTypes("public partial class A { }"));
        }
    }
}
