// Members of ElementExtensions.16.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {

        private sealed partial class DelegateCache
        {
            internal bool IsKeyFlagged(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsFlagged;
            }
            internal bool IsDetailKey(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsFlagged;
            }
            internal int KeyCategoryCode(App.Settings.SettingsBase ay)
            {
                // Returns the code computed by GetCategoryCode for the settings, used as a sort or
                // group key.
                return ElementExtensions.GetCategoryCode(ay);
            }
            internal bool IsKeyFlaggedB(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsFlagged;
            }
            internal bool IsSpecialDetailKey(App.Settings.SettingsBase ay)
            {
                // Both conditions must hold: the detail must be flagged and the settings must be
                // TypedSettings.
                if (ay.Detail.IsFlagged)
                {
                    return ay is App.Settings.TypedSettings;
                }

                return false;
            }
            internal bool IsKeyFlaggedC(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsFlagged;
            }
            internal bool IsKeyFlaggedD(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsFlagged;
            }
            internal bool IsKeyFlaggedE(App.Settings.SettingsBase ay)
            {
                return ay.Detail.IsFlagged;
            }
        }
    }
}
