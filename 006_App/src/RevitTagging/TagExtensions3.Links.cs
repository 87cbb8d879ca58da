using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Newtonsoft.Json;
using static Fentetor.App;
using Fentetor.Data;
using App.Codes;
using App.ElementExport;
using App.Modes;
using App.Slots;
using App.Strings;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using KeyHelpers;
using LayoutModel;
using RequestModel;
using ScheduleModel;
using Sessions;
using SettingsModels;
using TagCommands;
using FilterElement = LayoutModel.FilterElement;

using VectorConverter = ElementHelpers.VectorConverter;
using VisualHelpers;

namespace RevitTagging
{
    public static partial class TagExtensions3
    {

        public static Element ResolveLinkedElement(this Document doc, ElementKey elementKey)
        {
            var document = doc;

            if (elementKey.GetLinkIdValue() != -1)
            {
                var revitLinkInstance =
                    doc.GetElement(VectorConverter.ToElementId(elementKey.GetLinkIdValue())) as RevitLinkInstance;
                document = revitLinkInstance?.GetLinkDocument(); // 链接文档可能为空
            }
            if (document != null)
                return document.GetElement(VectorConverter.ToElementId(elementKey.GetElementIdValue()));

            return null;
        }
    }
}
