/*
 * Bundles a document, a view, the wrapped tags and a WarningCollector, and reports through the
 * collector how many tags each filtering step drops. TryCreate is the only way to build one.
 * FilterLeaderTags then returns the subset of tags that have leaders and leaves Tags unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Autodesk.Revit.DB;
using LeaderTagging;
using LengthTools;
using TagExtensions;

namespace TagAlignment.Operations;

internal sealed class TagPlacementSession
{
    private readonly View mView;
    private readonly Document mDocument;
    private readonly WarningCollector mReporter;
    private readonly List<TagLeader> mTags;

    public View View =>
        mView;

    public Document Document =>
        mDocument;

    public WarningCollector Reporter =>
        mReporter;

    public List<TagLeader> Tags =>
        mTags;

    private TagPlacementSession(
        Document document,
        View view,
        List<TagLeader> tags,
        WarningCollector reporter)
    {
        mDocument = document;
        mView = view;
        mReporter = reporter;
        mTags = tags;
    }

    /// <summary>
    /// Returns a new list, and the number of tags without a leader is passed to AddCount; an extra
    /// message is added when no tag has a leader.
    /// </summary>
    public List<TagLeader> FilterLeaderTags()
    {
        var leaderTags =
            Tags
                .Where(
                    tag =>
                        tag.Tag.HasLeader
                )
                .ToList();

        Reporter
            .AddCount(
                StringTable.LazyString461(),
                Tags.Count - leaderTags.Count
            );

        if (leaderTags.Count == 0)
            Reporter.AddMessage(StringTable.LazyString479());

        return leaderTags;
    }

    /// <summary>
    /// Returns false with a message if the list is null or empty, if TagLeaderFactory throws an
    /// AlignmentException, or if no leader has both a head position and a leader end.
    /// </summary>
    public static bool
        TryCreate(
            List<IndependentTag> tags,
            WarningCollector reporter,
            out TagPlacementSession? session
        )
    {
        session = default;

        if (tags == null
            || tags.Count == 0)
        {
            reporter.AddMessage(StringTable.LazyString480());

            return false;
        }

        // The document is read from the first tag only.
        var document = tags[0].Document;

        List<TagLeader> leaders;
        int allTagCount;
        try
        {
            leaders = TagLeaderFactory.BuildLeaders(document, tags);
            allTagCount = leaders.Count;
        }
        catch (AlignmentException ex)
        {
            reporter.AddMessage(ex.Message);
            return false;
        }

        // Leaders missing a head position or a leader end are dropped, and the number dropped is
        // passed to AddCount even when it is zero.
        leaders = leaders.Where(i => i.HeadPosition != null && i.LeaderEnd != null).ToList();

        reporter
            .AddCount(
                StringTable.LazyString481(),
                allTagCount - leaders.Count
            );

        if (leaders.Count == 0)
        {
            reporter.AddMessage(StringTable.LazyString482());
            return false;
        }

        // The session's view is the owner view of the first remaining leader's tag.
        session = new(document, IndependentTagExtensions.GetOwnerView(leaders[0].Tag), leaders, reporter);
        return true;
    }
}
