/*
 * Builds three pulldown buttons on a Revit ribbon panel and fills each with push buttons that
 * start command classes from the given assembly. AddAlignButtons sets the layout, while
 * CreatePushButtonData and AddPulldownButton build each button's data. Both take their 16- and
 * 32-pixel icons from LoadIcon and attach the same help link. A push button's internal name, icons
 * and command class all come from its command type, so a new command needs only its type plus
 * label and tooltip strings.
 */
using System;
using System.Windows.Media.Imaging;
using Autodesk.Revit.UI;

namespace RibbonSetup
{
    internal static class RibbonBuilder
    {
        /// <summary>
        /// Adds the pulldowns in a fixed order: tag snapping, leader commands, then stacking and
        /// distribution. Within each pulldown, items show in the order they are added, and a
        /// separator splits the list at the point where it is added.
        /// </summary>
        public static void AddAlignButtons(RibbonPanel panel, string assemblyPath)
        {
            // Each pulldown passes its name, label, icon name and tooltip from the string table in
            // that order, matching AddPulldownButton's parameters.
            PulldownButton aligntagsButton = AddPulldownButton(
                panel,
                App.Strings.StringTable.LazyString406(),
                App.Strings.StringTable.LazyString407(),
                App.Strings.StringTable.LazyString408(),
                App.Strings.StringTable.LazyString409()
            );
            aligntagsButton.AddPushButton(CreatePushButtonData(
                assemblyPath,
                typeof(Fentetor.AlignTags.Commands.SnapTagsToRow),
                App.Strings.StringTable.LazyString410(),
                App.Strings.StringTable.LazyString411()
            ));
            aligntagsButton.AddPushButton(CreatePushButtonData(
                assemblyPath,
                typeof(Fentetor.AlignTags.Commands.SnapTagsToColumn),
                App.Strings.StringTable.LazyString412(),
                App.Strings.StringTable.LazyString413()
            ));
            // The separator falls after the two snap commands, so LeaderEndsToCenter stands apart
            // at the bottom of the list.
            aligntagsButton.AddSeparator();
            aligntagsButton.AddPushButton(CreatePushButtonData(
                assemblyPath,
                typeof(Fentetor.AlignTags.Commands.LeaderEndsToCenter),
                App.Strings.StringTable.LazyString414(),
                App.Strings.StringTable.LazyString415()
            ));

            PulldownButton leadersButton = AddPulldownButton(
                panel,
                App.Strings.StringTable.LazyString416(),
                App.Strings.StringTable.LazyString417(),
                App.Strings.StringTable.LazyString418(),
                App.Strings.StringTable.LazyString419()
            );
            leadersButton.AddPushButton(CreatePushButtonData(
                assemblyPath,
                typeof(Fentetor.AlignTags.Commands.StraightLeaders),
                App.Strings.StringTable.LazyString420(),
                App.Strings.StringTable.LazyString421()
            ));
            leadersButton.AddPushButton(CreatePushButtonData(
                assemblyPath,
                typeof(Fentetor.AlignTags.Commands.RightAngleLeaders),
                App.Strings.StringTable.LazyString422(),
                App.Strings.StringTable.LazyString423()
            ));
            leadersButton.AddPushButton(CreatePushButtonData(
                assemblyPath,
                typeof(Fentetor.AlignTags.Commands.MirrorLeaderElbows),
                App.Strings.StringTable.LazyString424(),
                App.Strings.StringTable.LazyString425()
            ));
            // Splits the three leader-shape commands from the two that copy style and set angles.
            leadersButton.AddSeparator();
            leadersButton.AddPushButton(CreatePushButtonData(
                assemblyPath,
                typeof(Fentetor.AlignTags.Commands.CopyLeaderStyle),
                App.Strings.StringTable.LazyString426(),
                App.Strings.StringTable.LazyString427()
            ));
            leadersButton.AddPushButton(CreatePushButtonData(
                assemblyPath,
                typeof(Fentetor.AlignTags.Commands.SetLeaderAngles),
                App.Strings.StringTable.LazyString428(),
                App.Strings.StringTable.LazyString429()
            ));

            PulldownButton stackButton = AddPulldownButton(
                panel,
                App.Strings.StringTable.LazyString430(),
                App.Strings.StringTable.LazyString431(),
                App.Strings.StringTable.LazyString432(),
                App.Strings.StringTable.LazyString433()
            );
            stackButton.AddPushButton(CreatePushButtonData(
                assemblyPath,
                typeof(Fentetor.AlignTags.Commands.StackTagsVertically),
                App.Strings.StringTable.LazyString434(),
                App.Strings.StringTable.LazyString435()
            ));
            stackButton.AddPushButton(CreatePushButtonData(
                assemblyPath,
                typeof(Fentetor.AlignTags.Commands.StackTagsHorizontally),
                App.Strings.StringTable.LazyString436(),
                App.Strings.StringTable.LazyString437()
            ));
            stackButton.AddSeparator();
            stackButton.AddPushButton(CreatePushButtonData(
                assemblyPath,
                typeof(Fentetor.AlignTags.Commands.DistributeTagsAlongLine),
                App.Strings.StringTable.LazyString438(),
                App.Strings.StringTable.LazyString439()
            ));
        }

        /// <summary>
        /// Builds the data for one push button; Revit uses the assembly path and the type's full
        /// name to find and run the command class when the button is clicked.
        /// </summary>
        private static PushButtonData CreatePushButtonData(string assemblyPath, Type commandType, string text, string toolTip)
        {
            // The internal name joins a fixed string-table prefix with the short type name, so
            // names stay distinct as long as each command type is added only once.
            PushButtonData buttonData = new PushButtonData(
                App.Strings.StringTable.LazyString440() + commandType.Name,
                text,
                assemblyPath,
                commandType.FullName
            );
            buttonData.ToolTip = toolTip;
            // Icons are looked up by the command type's short name, e.g. SnapTagsToRow at sizes 16
            // and 32.
            buttonData.Image = LoadIcon(commandType.Name, 16);
            buttonData.LargeImage = LoadIcon(commandType.Name, 32);
            // Every button shares one help link from the string table.
            buttonData.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, App.Strings.StringTable.LazyString72()));
            return buttonData;
        }

        private static PulldownButton AddPulldownButton(RibbonPanel panel, string name, string text, string iconName, string toolTip)
        {
            PulldownButtonData buttonData = new PulldownButtonData(name, text);
            buttonData.ToolTip = toolTip;
            buttonData.Image = LoadIcon(iconName, 16);
            buttonData.LargeImage = LoadIcon(iconName, 32);
            buttonData.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, App.Strings.StringTable.LazyString72()));
            // AddItem returns a general RibbonItem; the cast holds because the data passed in is
            // pulldown data.
            return (PulldownButton)panel.AddItem(buttonData);
        }

        /// <summary>
        /// Fills a string-table format with a fixed base string, the icon name and the size to
        /// build the icon address; new Uri throws UriFormatException if the result is not an
        /// absolute URI.
        /// </summary>
        private static BitmapImage LoadIcon(string iconName, int size)
        {
            return new BitmapImage(new Uri(string.Format(
                App.Strings.StringTable.LazyString441(),
                App.Strings.StringTable.LazyString442(),
                iconName,
                size
            )));
        }
    }
}
