// Types of part 003's rule trees (App/Model/Nodes.cs, TargetNode.cs, SchemaField.cs, the flags of
// App/Flags and the options of App/Items, App/Definitions, App/Parameters2), as the rule builder
// (Builders/ComparisonExtensions.cs) reads them.
using System.Collections.Generic;

namespace App.Model
{
    /// <summary>A node of a rule tree (a group, a link, a binding or a leaf).</summary>
    public interface INode { }

    /// <summary>A node that holds other nodes.</summary>
    public interface IContainer { }

    /// <summary>The element a binding reads its value from (a member path such as <see cref="Label2"/>).</summary>
    public interface Element2 { }

    /// <summary>An option of a rule list, keyed by its node (App/Options/EntryGroup.cs).</summary>
    public interface IOption { }

    /// <summary>
    /// How a value is compared with its reference: equal, not equal, greater, greater or equal,
    /// less, less or equal (the numeric ones, in this order), then contains, starts with, ends with
    /// (text only).
    /// </summary>
    public enum Trigger
    {
        aDj,
        aDK,
        aDM,
        aDl,
        aDk,
        aDL,
        aDm,
        aDN,
        aDn,
    }
}

namespace App.Flags
{
    /// <summary>The outcome of a rule: true, false or undecided (null).</summary>
    public interface FlagBase
    {
        bool? Enabled { get; }
    }
}

namespace App.Items
{
    /// <summary>A checked item of a rule definition (see <see cref="ItemRecord"/>).</summary>
    public interface IOptionItem { }
}

namespace App.Definitions
{
    /// <summary>A definition that groups a list of items under its options.</summary>
    public interface IDefinitionSpec { }
}

namespace App.Parameters2
{
    /// <summary>How a definition's items are filtered before they are checked.</summary>
    public interface IParameterOption { }

    /// <summary>Base of the parameter options.</summary>
    public abstract class ParameterOptionBase { }
}

namespace App.States
{
    public enum ItemStatus
    {
        Default,
    }
}

namespace App.Portfolio
{
    /// <summary>The category an item is listed under.</summary>
    public class Candidate { }
}

namespace App.Core
{
    /// <summary>A component that names the model type of its owner.</summary>
    public interface IModelType : AttributeInfo
    {
        object Value { get; }
    }

    /// <summary>A component that names its owner's kind (read where no <see cref="IModelType"/> is attached).</summary>
    public interface IKindComponent : AttributeInfo
    {
        object Kind { get; }
    }
}

// Namespaces that files of part 003 import and that hold nothing these files use.
namespace Links2 { }
namespace BsonCodec { }
namespace x929aa2a1886c318a { }

namespace RuleScripting
{
    /// <summary>
    /// The globals of a rule's C# script (Builders/ComparisonExtensions.cs): ten values, one per
    /// name the expression uses, unused slots object: the ten-value record
    /// <c>App.Contracts3.DecaHolder</c> under this name.
    /// </summary>
    public class ScriptGlobals<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> : App.Contracts3.DecaHolder<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> { }
}
