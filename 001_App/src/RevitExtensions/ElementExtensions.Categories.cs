// The category table of the model types (CategoriesByType, from ElementExtensions.Worksets.cs), the
// categories of a type (GetCategories(Type), from ElementExtensions.CableTray.cs) and the structural type of
// a category (GetStructuralType, from ElementExtensions.Conversions.cs), which family
// placement and element creation read.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Model;
using Model.Components; // ComponentNode

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Element categories associated with each model type. Several categories appear under more
        /// than one type, so a category does not identify a single type.
        /// </summary>
        public static readonly Dictionary<Type, BuiltInCategory[]> CategoriesByType = new Dictionary<Type, BuiltInCategory[]>()
        {
            {
                typeof(App.Models3.DataRecord),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_StructuralFraming,
                    BuiltInCategory.OST_StructuralColumns,
                    BuiltInCategory.OST_Columns,
                    (BuiltInCategory)(-2001326),
                    (BuiltInCategory)(-2009600),
                    (BuiltInCategory)(-2001336),
                    (BuiltInCategory)(-2001325),
                    (BuiltInCategory)(-2001324),
                    (BuiltInCategory)(-2001323),
                    (BuiltInCategory)(-2001322),
                    (BuiltInCategory)(-2001354),
                    (BuiltInCategory)(-2001321),
                }
            },
            {
                typeof(Model.LedgerEntry),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_StructuralFoundation,
                }
            },
            {
                typeof(Model.ShipmentRecord),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_StructuralColumns,
                    BuiltInCategory.OST_Columns,
                }
            },
            {
                typeof(Model.ReportRecord),
                new BuiltInCategory[]
                {
                    (BuiltInCategory)(-2001326),
                    (BuiltInCategory)(-2001325),
                }
            },
            {
                typeof(Model.DocumentRecord),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_StructuralFraming,
                    (BuiltInCategory)(-2009600),
                    (BuiltInCategory)(-2001336),
                    (BuiltInCategory)(-2001324),
                    (BuiltInCategory)(-2001323),
                    (BuiltInCategory)(-2001322),
                    (BuiltInCategory)(-2001354),
                    (BuiltInCategory)(-2001321),
                }
            },
            {
                typeof(Model.RefundRecord),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_Windows,
                    BuiltInCategory.OST_CurtainWallPanels
                }
            },
            {
                typeof(Model.ContractRecord),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_Doors
                }
            },
            {
                typeof(App.Models4.Order),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_Doors,
                    BuiltInCategory.OST_Windows
                }
            },
            {
                typeof(App.Curves.INodeInfo),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_StructuralFraming,
                    BuiltInCategory.OST_StructuralColumns,
                    BuiltInCategory.OST_Columns,
                    (BuiltInCategory)(-2001326),
                    (BuiltInCategory)(-2009600),
                    (BuiltInCategory)(-2001336),
                    (BuiltInCategory)(-2001325),
                    (BuiltInCategory)(-2001324),
                    (BuiltInCategory)(-2001323),
                    (BuiltInCategory)(-2001322),
                    (BuiltInCategory)(-2001354),
                    (BuiltInCategory)(-2001321),
                }
            },
            {
                typeof(App.Network.Edge),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_Doors,
                    BuiltInCategory.OST_Windows,
                    BuiltInCategory.OST_CurtainWallPanels
                }
            },
            {
                typeof(App.Network.Node),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_CurtainWallMullions
                }
            },
            {
                typeof(Layout.Rules.RuleSet),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_DuctFitting,
                    BuiltInCategory.OST_PipeFitting,
                    BuiltInCategory.OST_CableTrayFitting,
                    BuiltInCategory.OST_DuctAccessory,
                    BuiltInCategory.OST_PipeAccessory,
                }
            },
            {
                typeof(ComponentNode),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_GenericModel,
                }
            },
            {
                typeof(Model.PaymentRecord),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_Walls
                }
            },
            {
                typeof(Model.OrderRecord),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_Floors,
                    BuiltInCategory.OST_StructuralFoundation,
                }
            },
            {
                typeof(Model.ReceiptRecord),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_Roofs,
                }
            },
            {
                typeof(Reporting.Options.ReportOptions),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_LightingFixtures,
                }
            },
            {
                typeof(Reporting.Options.PageLayout),
                new BuiltInCategory[]
                {
                    BuiltInCategory.OST_LightingFixtures,
                }
            },
        };

        public static HashSet<BuiltInCategory> GetCategories(this Type type)
        {
            HashSet<BuiltInCategory> var = new HashSet<BuiltInCategory>();
            foreach (Type supportedType in CategoriesByType.Keys)
            {
                // The test runs in the assignable-from direction, so a base type or interface
                // collects the categories of every registered type that derives from it.
                if (type.IsAssignableFrom(supportedType))
                {
                    foreach (BuiltInCategory bic in CategoriesByType[supportedType])
                        var.Add(bic);
                }
            }
            return var;
        }

		public static StructuralType GetStructuralType(this BuiltInCategory category)
		{
			StructuralType type = StructuralType.NonStructural;
			if(GetCategories(typeof(ShipmentRecord)).Contains(category)) type = StructuralType.Column;
			else if(GetCategories(typeof(ReportRecord)).Contains(category)) type = StructuralType.Brace;
			else if(GetCategories(typeof(IPivotBinding)).Contains(category)) type = StructuralType.Beam;
			return type;
		}
    }
}
