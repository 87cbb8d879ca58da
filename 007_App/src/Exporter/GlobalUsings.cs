// The tagging commands' attributes are the start's command attributes (Annotations5) under the
// names the commands use; jd and its enum are in x9195353df3a9f211/Dh.cs.
global using jA = Annotations5.MarkerAttribute;
global using jC = Annotations5.LabelAttribute;
global using Jy = Annotations5.LabelAttribute2;
global using Jw = Annotations5.NameAttribute;
global using JY = Annotations5.GroupAttribute;
