/*
 * Static helpers that build model objects from their arguments: named parameters bounded by a
 * range, two-node conjunction and disjunction groups, property comparison conditions, item
 * definitions that wrap one or more nodes, and a mapping that pairs nodes with options by
 * position. Each method creates new objects and keeps no shared state. Only ZipToMapping checks
 * its input, and it logs and returns null rather than throwing.
 */
using System.Collections.Generic;
using System.Linq;
using Contouring.Text;
using Diagnostics2;
using App.Model;
using App.Items;
using App.Conditions;
using Factories;
using App.Parameters2;
using App.Definitions;
using App.Options;

namespace Builders
{
    public static class ModelFactory2
    {
        /// <summary>
        /// The name becomes the Source label, and min and max go unchanged to
        /// Builders2.CreateRange. Weight is 1E-06 unless the caller passes one.
        /// </summary>
        public static WeightedNode CreateBoundedParameter(string name, double min, double max, double weight = 1E-06) {
            return new WeightedNode {
                Source = new Label2 {
                    Text = name
                },
                Mode = Builders2.CreateRange(min, max),
                Weight = weight
            };
        }

        /// <summary>
        /// Conjunction and disjunction differ only in container type, ChildList versus EntryList.
        /// Each holds exactly the two given nodes, in argument order.
        /// </summary>
        public static ChildList CreateConjunction(INode first, INode second) {
            return new ChildList {
                Children = new List<INode> {
                    first,
                    second
                }
            };
        }

        public static EntryList CreateDisjunction(INode first, INode second) {
            return new EntryList {
                Entries = new List<INode> {
                    first,
                    second
                }
            };
        }

        /// <summary>
        /// Null entries in options are dropped, so [a, null, b] gives [a, b]. Name, label and code
        /// are empty strings unless given.
        /// </summary>
        public static ItemDefinition CreateFilteredResult(List<INode> nodes, List<IOptionItem> options, string name = "", string label = "", string code = "") {
            INode root;
            // Exactly one node becomes the root itself. Zero or several nodes are wrapped in a
            // ChildList, so an empty list yields an empty group.
            if (nodes.Count != 1) {
                // The group holds the caller's list object rather than a copy.
                INode group = new ChildList {
                    Children = nodes
                };
                root = group;
            } else root = nodes[0];

            return new ItemDefinition {
                Kind = new ParameterOption {
                    Definition = root
                },
                Options = options.Where(item => item != null).ToList(),
                Name = name,
                Label = label,
                Code = code
            };
        }

        /// <summary>
        /// The five comparison helpers differ only in their Trigger value. The property name
        /// becomes the Owner label, value is stored as given, and source stays null unless
        /// supplied.
        /// </summary>
        public static PropertyBinding CreateEqualCondition(string property, object value, object source = null) {
            return new PropertyBinding {
                Owner = new Label2 {
                    Text = property
                },
                Value = value,
                Target = Trigger.Equal,
                Source = source
            };
        }

        public static PropertyBinding CreateNotEqualCondition(string property, object value, object source = null) {
            return new PropertyBinding {
                Owner = new Label2 {
                    Text = property
                },
                Value = value,
                Target = Trigger.NotEqual,
                Source = source
            };
        }

        public static PropertyBinding CreateGreaterCondition(string property, object value, object source = null) {
            return new PropertyBinding {
                Owner = new Label2 {
                    Text = property
                },
                Value = value,
                Target = Trigger.Greater,
                Source = source
            };
        }

        public static PropertyBinding CreateLessCondition(string property, object value, object source = null) {
            return new PropertyBinding {
                Owner = new Label2 {
                    Text = property
                },
                Value = value,
                Target = Trigger.Less,
                Source = source
            };
        }

        public static PropertyBinding CreateContainsCondition(string property, object value, object source = null) {
            return new PropertyBinding {
                Owner = new Label2 {
                    Text = property
                },
                Value = value,
                Target = Trigger.Contains,
                Source = source
            };
        }

        /// <summary>
        /// Items are paired by position, so nodes [n1, n2] and options [o1, o2] give n1→o1 and
        /// n2→o2. Both sequences are enumerated twice: once to count and once to walk.
        /// </summary>
        public static KeyedGroup ZipToMapping(IEnumerable<INode> nodes, IEnumerable<IOption> options) {
            if (nodes == null || options == null) {
                Logger.LogError(StringTable.MissingInputMessage());
                return null;
            }

            if (nodes.Count() != options.Count()) {
                Logger.LogError(StringTable.CountMismatchMessage());
                return null;
            }

            KeyedGroup mapping = new();
            IEnumerator<IOption> optionEnumerator = options.GetEnumerator();

            foreach (INode node in nodes) {
                // The return value of MoveNext is ignored because the counts were already checked
                // as equal, so every node has an option.
                optionEnumerator.MoveNext();
                mapping.ByKey.Add(node, optionEnumerator.Current);
            }

            return mapping;
        }
    }
}
