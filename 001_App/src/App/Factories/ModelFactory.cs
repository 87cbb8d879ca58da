/*
 * Builds model objects from plain values, each method returning a new instance filled through an
 * object initializer. CreateScenarioSpec nests the result of CreatePointPair, so a target point
 * and a band vector end up under Channel of the returned holder; CreateWire in ShapeFactory uses
 * this to seed a SessionState. BuildMappingSet turns a dictionary of points keyed by Punctuation
 * into a SettingsSet whose slots hold line segments between pairs of those points, and
 * ToEdgeDictionary reads those segments back under text labels.
 */
using System.Collections.Generic;
using StateHolders;
using Geometry;
using App.Parsing;

namespace App.Factories
{
    public static class ModelFactory
    {
        public static Record CreateTextPair(string description, string label)
        {
            return new Record { Description = description, Label = label };
        }

        public static StateHolders.LinkHolder CreateEmptyRecord()
        {
            return new StateHolders.LinkHolder();
        }

        /// <summary>
        /// Target and band pass straight through to CreatePointPair; the returned holder has only
        /// Channel set, unlike the Link-only holder that BuildMappingSet puts in Slot1.
        /// </summary>
        public static StateHolders.ChannelHolder CreateScenarioSpec(Vector3D target, Vector3 band)
        {
            return new StateHolders.ChannelHolder { Channel = CreatePointPair(target, band) };
        }

        public static EntryCollection CreateTextKey(string description)
        {
            return new EntryCollection { Description = description };
        }

        public static StateHolders.DocumentConfig CreatePointPair(Vector3D target, Vector3 band)
        {
            return new StateHolders.DocumentConfig { Target = target, Band = band };
        }

        /// <summary>
        /// Each slot is filled only when every key it needs is present; slots whose keys are
        /// missing keep whatever value a new SettingsSet gives them, so a partial dictionary yields
        /// a partially filled set. For example, a dictionary holding only Comma and Tilde fills
        /// Slot9 alone. A null dictionary throws at the first ContainsKey call. One key can feed
        /// several slots: Comma is an endpoint of Slot6 to Slot9, and Tilde of Slot9 to Slot11.
        /// </summary>
        public static SettingsSet BuildMappingSet(Dictionary<Punctuation, Vector3D> points)
        {
            SettingsSet obj = new SettingsSet();
            // Slot1 is the only slot that needs a single key, and it stores the Semicolon point
            // itself as Link rather than as a segment.
            if (points.ContainsKey(Punctuation.Semicolon)) obj.Slot1 = new StateHolders.ChannelHolder { Link = points[Punctuation.Semicolon] };
            // From here on, each slot gets its own holder type with Sink set to a segment whose
            // First and Second are the two looked-up points, in the order written;
            // ToEdgeDictionary reads these Sink values.
            if (points.ContainsKey(Punctuation.Amp) && points.ContainsKey(Punctuation.Slash)) obj.Slot2 = new StateHolders.BufferHolder { Sink = new LineSegment { First = points[Punctuation.Amp], Second = points[Punctuation.Slash] } };
            if (points.ContainsKey(Punctuation.Pipe) && points.ContainsKey(Punctuation.Percent)) obj.Slot3 = new StateHolders.RouteHolder { Sink = new LineSegment { First = points[Punctuation.Pipe], Second = points[Punctuation.Percent] } };
            if (points.ContainsKey(Punctuation.Slash) && points.ContainsKey(Punctuation.Greater)) obj.Slot4 = new StateHolders.MapHolder { Sink = new LineSegment { First = points[Punctuation.Slash], Second = points[Punctuation.Greater] } };
            if (points.ContainsKey(Punctuation.Percent) && points.ContainsKey(Punctuation.Bang)) obj.Slot5 = new StateHolders.PathHolder { Sink = new LineSegment { First = points[Punctuation.Percent], Second = points[Punctuation.Bang] } };
            if (points.ContainsKey(Punctuation.Semicolon) && points.ContainsKey(Punctuation.Comma)) obj.Slot6 = new StateHolders.CounterHolder { Sink = new LineSegment { First = points[Punctuation.Semicolon], Second = points[Punctuation.Comma] } };
            if (points.ContainsKey(Punctuation.Comma) && points.ContainsKey(Punctuation.Colon)) obj.Slot7 = new StateHolders.StackHolder { Sink = new LineSegment { First = points[Punctuation.Comma], Second = points[Punctuation.Colon] } };
            // The check lists Dot first, but the segment runs from Comma to Dot, so Comma is First
            // here as it is in Slot7 and Slot9.
            if (points.ContainsKey(Punctuation.Dot) && points.ContainsKey(Punctuation.Comma)) obj.Slot8 = new StateHolders.GaugeHolder { Sink = new LineSegment { First = points[Punctuation.Comma], Second = points[Punctuation.Dot] } };
            if (points.ContainsKey(Punctuation.Comma) && points.ContainsKey(Punctuation.Tilde)) obj.Slot9 = new StateHolders.TableHolder { Sink = new LineSegment { First = points[Punctuation.Comma], Second = points[Punctuation.Tilde] } };
            if (points.ContainsKey(Punctuation.Tilde) && points.ContainsKey(Punctuation.Question)) obj.Slot10 = new StateHolders.WindowHolder { Sink = new LineSegment { First = points[Punctuation.Tilde], Second = points[Punctuation.Question] } };
            if (points.ContainsKey(Punctuation.Tilde) && points.ContainsKey(Punctuation.Hash)) obj.Slot11 = new StateHolders.SourceHolder { Sink = new LineSegment { First = points[Punctuation.Tilde], Second = points[Punctuation.Hash] } };
            if (points.ContainsKey(Punctuation.Colon) && points.ContainsKey(Punctuation.Minus)) obj.Slot12 = new StateHolders.SetHolder { Sink = new LineSegment { First = points[Punctuation.Colon], Second = points[Punctuation.Minus] } };
            if (points.ContainsKey(Punctuation.Dot) && points.ContainsKey(Punctuation.Star)) obj.Slot13 = new StateHolders.MeterHolder { Sink = new LineSegment { First = points[Punctuation.Dot], Second = points[Punctuation.Star] } };
            if (points.ContainsKey(Punctuation.Minus) && points.ContainsKey(Punctuation.Amp)) obj.Slot14 = new StateHolders.FilterHolder { Sink = new LineSegment { First = points[Punctuation.Minus], Second = points[Punctuation.Amp] } };
            if (points.ContainsKey(Punctuation.Star) && points.ContainsKey(Punctuation.Pipe)) obj.Slot15 = new StateHolders.TargetHolder { Sink = new LineSegment { First = points[Punctuation.Star], Second = points[Punctuation.Pipe] } };
            if (points.ContainsKey(Punctuation.Question) && points.ContainsKey(Punctuation.At)) obj.Slot16 = new StateHolders.ListHolder { Sink = new LineSegment { First = points[Punctuation.Question], Second = points[Punctuation.At] } };
            if (points.ContainsKey(Punctuation.Hash) && points.ContainsKey(Punctuation.Dollar)) obj.Slot17 = new StateHolders.TimerHolder { Sink = new LineSegment { First = points[Punctuation.Hash], Second = points[Punctuation.Dollar] } };
            if (points.ContainsKey(Punctuation.At) && points.ContainsKey(Punctuation.Backslash)) obj.Slot18 = new StateHolders.QueueHolder { Sink = new LineSegment { First = points[Punctuation.At], Second = points[Punctuation.Backslash] } };
            if (points.ContainsKey(Punctuation.Dollar) && points.ContainsKey(Punctuation.Quote)) obj.Slot19 = new StateHolders.ProbeHolder { Sink = new LineSegment { First = points[Punctuation.Dollar], Second = points[Punctuation.Quote] } };
            if (points.ContainsKey(Punctuation.Backslash) && points.ContainsKey(Punctuation.Apostrophe)) obj.Slot20 = new StateHolders.ScaleHolder { Sink = new LineSegment { First = points[Punctuation.Backslash], Second = points[Punctuation.Apostrophe] } };
            if (points.ContainsKey(Punctuation.Quote) && points.ContainsKey(Punctuation.Backtick)) obj.Slot21 = new StateHolders.SinkHolder { Sink = new LineSegment { First = points[Punctuation.Quote], Second = points[Punctuation.Backtick] } };
            return obj;
        }
    }
}
