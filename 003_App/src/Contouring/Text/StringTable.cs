/*
 * Serves numbered text entries through a lazily filled cache. Each TextNNN accessor returns
 * CachedStrings[NNN] when it is non-null, and otherwise returns whatever DecodeAndCache yields for
 * that index and two integer constants. Nothing here writes CachedStrings, so a later call skips
 * DecodeAndCache only if that method stored into the slot, and a null result reaches the caller
 * unchanged. Read the constants as spans running from the second argument to the second plus the
 * third. They then follow one another with no gap or overlap, from 11658 (0x2d8a) at Text422 to
 * 29820 at the end of Text843. No call order is needed, but CachedStrings must accept indexes 422
 * through 843.
 */
namespace Contouring.Text
{
    internal partial class StringTable
    {
        /// <summary>
        /// Index 0x1a6 is decimal 422, the number in the method name. The same literal goes to
        /// DecodeAndCache as its first argument, so the slot checked and the slot named to the
        /// decoder are one and the same. Its span opens the run at 0x2d8a (11658) and covers 0x12
        /// (18) values, ending at 11676. That is 0x2d9c, the start Text423 passes.
        /// </summary>
        public static string Text422()
        {
            // The slot is read once. When it holds a non-null string, that string is returned and
            // DecodeAndCache is not called at all. When it is null, the accessor returns
            // DecodeAndCache's own return value rather than reading the slot again, so anything
            // that method stores only matters to later calls.
            return CachedStrings[0x1a6] ?? DecodeAndCache(0x1a6, 0x2d8a, 0x12);
        }

        /// <summary>
        /// Follows directly on Text422: its start 0x2d9c is 0x2d8a + 0x12, and its third argument 4
        /// takes the run to 0x2da0, where Text424 begins.
        /// </summary>
        public static string Text423()
        {
            return CachedStrings[0x1a7] ?? DecodeAndCache(0x1a7, 0x2d9c, 4);
        }

        /// <summary>
        /// From here to Text428 the third argument alternates 15, 4, 15, 4, 15, and the starts
        /// track it exactly: 0x2da0 + 15 = 0x2daf, + 4 = 0x2db3, + 15 = 0x2dc2, + 4 = 0x2dc6, + 15
        /// = 0x2dd5. Changing one of these lengths means shifting the second argument of every
        /// later accessor by the same amount, or spans will overlap or leave gaps.
        /// </summary>
        public static string Text424()
        {
            return CachedStrings[0x1a8] ?? DecodeAndCache(0x1a8, 0x2da0, 15);
        }

        public static string Text425()
        {
            return CachedStrings[0x1a9] ?? DecodeAndCache(0x1a9, 0x2daf, 4);
        }

        public static string Text426()
        {
            return CachedStrings[0x1aa] ?? DecodeAndCache(0x1aa, 0x2db3, 15);
        }

        public static string Text427()
        {
            return CachedStrings[0x1ab] ?? DecodeAndCache(0x1ab, 0x2dc2, 4);
        }

        public static string Text428()
        {
            return CachedStrings[0x1ac] ?? DecodeAndCache(0x1ac, 0x2dc6, 15);
        }

        /// <summary>
        /// The alternating pattern stops here with a third argument of 8, so 0x2dd5 + 8 = 0x2ddd,
        /// exactly the start that Text430 uses.
        /// </summary>
        public static string Text429()
        {
            return CachedStrings[0x1ad] ?? DecodeAndCache(0x1ad, 0x2dd5, 8);
        }

        /// <summary>
        /// The index is written as decimal 430 instead of 0x1ae. Both are the same int, so the
        /// array read and the first argument to DecodeAndCache still name one slot. Several later
        /// accessors mix the two spellings in the same way, and only the values matter.
        /// </summary>
        public static string Text430()
        {
            return CachedStrings[430] ?? DecodeAndCache(430, 0x2ddd, 0x12);
        }

        /// <summary>
        /// The start 0x2def is Text430's 0x2ddd plus 0x12 (18). Its own 6 values end at 0x2df5,
        /// which is Text432's start.
        /// </summary>
        public static string Text431()
        {
            return CachedStrings[0x1af] ?? DecodeAndCache(0x1af, 0x2def, 6);
        }

        public static string Text432()
        {
            return CachedStrings[0x1b0] ?? DecodeAndCache(0x1b0, 0x2df5, 0x10);
        }

        /// <summary>
        /// Equal lengths sit side by side here and in Text434 and Text435: 0x2e05 + 0x11 = 0x2e16,
        /// then 0x2e16 + 0x15 = 0x2e2b and 0x2e2b + 0x15 = 0x2e40. Equal lengths still give
        /// distinct, non-overlapping spans because each start is the previous end.
        /// </summary>
        public static string Text433()
        {
            return CachedStrings[0x1b1] ?? DecodeAndCache(0x1b1, 0x2e05, 0x11);
        }

        public static string Text434()
        {
            return CachedStrings[0x1b2] ?? DecodeAndCache(0x1b2, 0x2e16, 0x15);
        }

        public static string Text435()
        {
            return CachedStrings[0x1b3] ?? DecodeAndCache(0x1b3, 0x2e2b, 0x15);
        }

        public static string Text436()
        {
            return CachedStrings[0x1b4] ?? DecodeAndCache(0x1b4, 0x2e40, 0x11);
        }

        public static string Text437()
        {
            return CachedStrings[0x1b5] ?? DecodeAndCache(0x1b5, 0x2e51, 0x13);
        }

        public static string Text438()
        {
            return CachedStrings[0x1b6] ?? DecodeAndCache(0x1b6, 0x2e64, 0x12);
        }

        public static string Text439()
        {
            return CachedStrings[0x1b7] ?? DecodeAndCache(0x1b7, 0x2e76, 0x10);
        }

        /// <summary>
        /// Decimal index 440 is 0x1b8. The span runs 0x2e86 + 0x16 (22) = 0x2e9c, which Text441
        /// picks up.
        /// </summary>
        public static string Text440()
        {
            return CachedStrings[440] ?? DecodeAndCache(440, 0x2e86, 0x16);
        }

        public static string Text441()
        {
            return CachedStrings[0x1b9] ?? DecodeAndCache(0x1b9, 0x2e9c, 0x13);
        }

        /// <summary>
        /// Spans grow longer here. 0x27 (39) values from 0x2eaf end at 0x2ed6, and Text443 then
        /// adds 0x2a (42) to reach 0x2f00.
        /// </summary>
        public static string Text442()
        {
            return CachedStrings[0x1ba] ?? DecodeAndCache(0x1ba, 0x2eaf, 0x27);
        }

        public static string Text443()
        {
            return CachedStrings[0x1bb] ?? DecodeAndCache(0x1bb, 0x2ed6, 0x2a);
        }

        public static string Text444()
        {
            return CachedStrings[0x1bc] ?? DecodeAndCache(0x1bc, 0x2f00, 8);
        }

        public static string Text445()
        {
            return CachedStrings[0x1bd] ?? DecodeAndCache(0x1bd, 0x2f08, 0x4d);
        }

        /// <summary>
        /// A span of 0x83 (131) values runs from 0x2f55 to 0x2fd8. Text447 starts at 0x2fd8, so
        /// nothing between them is left uncovered.
        /// </summary>
        public static string Text446()
        {
            return CachedStrings[0x1be] ?? DecodeAndCache(0x1be, 0x2f55, 0x83);
        }

        public static string Text447()
        {
            return CachedStrings[0x1bf] ?? DecodeAndCache(0x1bf, 0x2fd8, 0x3a);
        }

        /// <summary>
        /// A short span of 5 follows the 0x3a (58) of Text447: 0x2fd8 + 0x3a = 0x3012, then 0x3012
        /// + 5 = 0x3017 for Text449.
        /// </summary>
        public static string Text448()
        {
            return CachedStrings[0x1c0] ?? DecodeAndCache(0x1c0, 0x3012, 5);
        }

        public static string Text449()
        {
            return CachedStrings[0x1c1] ?? DecodeAndCache(0x1c1, 0x3017, 9);
        }

        /// <summary>
        /// Decimal 450 equals 0x1c2. The span 0x3020 + 0x53 (83) ends at 0x3073, Text451's start.
        /// </summary>
        public static string Text450()
        {
            return CachedStrings[450] ?? DecodeAndCache(450, 0x3020, 0x53);
        }

        public static string Text451()
        {
            return CachedStrings[0x1c3] ?? DecodeAndCache(0x1c3, 0x3073, 0x26);
        }

        public static string Text452()
        {
            return CachedStrings[0x1c4] ?? DecodeAndCache(0x1c4, 0x3099, 0x2f);
        }

        public static string Text453()
        {
            return CachedStrings[0x1c5] ?? DecodeAndCache(0x1c5, 0x30c8, 0x2b);
        }

        public static string Text454()
        {
            return CachedStrings[0x1c6] ?? DecodeAndCache(0x1c6, 0x30f3, 0x2e);
        }

        public static string Text455()
        {
            return CachedStrings[0x1c7] ?? DecodeAndCache(0x1c7, 0x3121, 0x29);
        }

        /// <summary>
        /// 0x3121 + 0x29 (41) = 0x314a here, and Text456 then adds 0x6c (108) to reach 0x31b6.
        /// </summary>
        public static string Text456()
        {
            return CachedStrings[0x1c8] ?? DecodeAndCache(0x1c8, 0x314a, 0x6c);
        }

        public static string Text457()
        {
            return CachedStrings[0x1c9] ?? DecodeAndCache(0x1c9, 0x31b6, 0x33);
        }

        public static string Text458()
        {
            return CachedStrings[0x1ca] ?? DecodeAndCache(0x1ca, 0x31e9, 0x30);
        }

        public static string Text459()
        {
            return CachedStrings[0x1cb] ?? DecodeAndCache(0x1cb, 0x3219, 0x47);
        }

        /// <summary>
        /// Decimal index 460 is 0x1cc. The span is 0x3260 + 0x5a (90) = 0x32ba. Text461 writes its
        /// length as decimal 30, which is 0x1e, giving 0x32d8 for Text462.
        /// </summary>
        public static string Text460()
        {
            return CachedStrings[460] ?? DecodeAndCache(460, 0x3260, 0x5a);
        }

        public static string Text461()
        {
            return CachedStrings[0x1cd] ?? DecodeAndCache(0x1cd, 0x32ba, 30);
        }

        public static string Text462()
        {
            return CachedStrings[0x1ce] ?? DecodeAndCache(0x1ce, 0x32d8, 0x49);
        }

        public static string Text463()
        {
            return CachedStrings[0x1cf] ?? DecodeAndCache(0x1cf, 0x3321, 0x3a);
        }

        public static string Text464()
        {
            return CachedStrings[0x1d0] ?? DecodeAndCache(0x1d0, 0x335b, 0x2a);
        }

        /// <summary>
        /// Text465 carries 0x70 (112) values, from 0x3385 to 0x33f5. It is followed by a short 0x1d
        /// (29) in Text466, ending at 0x3412.
        /// </summary>
        public static string Text465()
        {
            return CachedStrings[0x1d1] ?? DecodeAndCache(0x1d1, 0x3385, 0x70);
        }

        public static string Text466()
        {
            return CachedStrings[0x1d2] ?? DecodeAndCache(0x1d2, 0x33f5, 0x1d);
        }

        public static string Text467()
        {
            return CachedStrings[0x1d3] ?? DecodeAndCache(0x1d3, 0x3412, 0x48);
        }

        /// <summary>
        /// The third argument is written as decimal 70, which is 0x46: 0x345a + 70 = 0x34a0,
        /// Text469's start. Like the index, the length only has to be right in value, not in
        /// notation.
        /// </summary>
        public static string Text468()
        {
            return CachedStrings[0x1d4] ?? DecodeAndCache(0x1d4, 0x345a, 70);
        }

        /// <summary>
        /// One of the longer spans in this group: 0x89 (137) values from 0x34a0 reach 0x3529, where
        /// Text470 starts.
        /// </summary>
        public static string Text469()
        {
            return CachedStrings[0x1d5] ?? DecodeAndCache(0x1d5, 0x34a0, 0x89);
        }

        public static string Text470()
        {
            return CachedStrings[470] ?? DecodeAndCache(470, 0x3529, 0x33);
        }

        public static string Text471()
        {
            return CachedStrings[0x1d7] ?? DecodeAndCache(0x1d7, 0x355c, 0x3a);
        }

        public static string Text472()
        {
            return CachedStrings[0x1d8] ?? DecodeAndCache(0x1d8, 0x3596, 0x39);
        }

        public static string Text473()
        {
            return CachedStrings[0x1d9] ?? DecodeAndCache(0x1d9, 0x35cf, 0x3a);
        }

        public static string Text474()
        {
            return CachedStrings[0x1da] ?? DecodeAndCache(0x1da, 0x3609, 0x3e);
        }

        public static string Text475()
        {
            return CachedStrings[0x1db] ?? DecodeAndCache(0x1db, 0x3647, 0x2a);
        }

        public static string Text476()
        {
            return CachedStrings[0x1dc] ?? DecodeAndCache(0x1dc, 0x3671, 0x30);
        }

        /// <summary>
        /// Text477, Text478 and Text479 are short back-to-back spans of 3, 4 and 5, starting at
        /// 0x36a1, 0x36a4 and 0x36a8, and ending at 0x36ad for Text480.
        /// </summary>
        public static string Text477()
        {
            return CachedStrings[0x1dd] ?? DecodeAndCache(0x1dd, 0x36a1, 3);
        }

        public static string Text478()
        {
            return CachedStrings[0x1de] ?? DecodeAndCache(0x1de, 0x36a4, 4);
        }

        public static string Text479()
        {
            return CachedStrings[0x1df] ?? DecodeAndCache(0x1df, 0x36a8, 5);
        }

        /// <summary>
        /// Decimal index 480 is 0x1e0. 0x36ad + 0x2d (45) = 0x36da, which is where the 3-value span
        /// of Text481 begins.
        /// </summary>
        public static string Text480()
        {
            return CachedStrings[480] ?? DecodeAndCache(480, 0x36ad, 0x2d);
        }

        public static string Text481()
        {
            return CachedStrings[0x1e1] ?? DecodeAndCache(0x1e1, 0x36da, 3);
        }

        public static string Text482()
        {
            return CachedStrings[0x1e2] ?? DecodeAndCache(0x1e2, 0x36dd, 30);
        }

        public static string Text483()
        {
            return CachedStrings[0x1e3] ?? DecodeAndCache(0x1e3, 0x36fb, 5);
        }

        public static string Text484()
        {
            return CachedStrings[0x1e4] ?? DecodeAndCache(0x1e4, 0x3700, 7);
        }

        /// <summary>
        /// A span of 0xc4 (196) values, from 0x3707 to 0x37cb. Any error in this length would shift
        /// every later start by the same amount.
        /// </summary>
        public static string Text485()
        {
            return CachedStrings[0x1e5] ?? DecodeAndCache(0x1e5, 0x3707, 0xc4);
        }

        public static string Text486()
        {
            return CachedStrings[0x1e6] ?? DecodeAndCache(0x1e6, 0x37cb, 0x20);
        }

        public static string Text487()
        {
            return CachedStrings[0x1e7] ?? DecodeAndCache(0x1e7, 0x37eb, 0x3f);
        }

        public static string Text488()
        {
            return CachedStrings[0x1e8] ?? DecodeAndCache(0x1e8, 0x382a, 7);
        }

        public static string Text489()
        {
            return CachedStrings[0x1e9] ?? DecodeAndCache(0x1e9, 0x3831, 15);
        }

        /// <summary>
        /// A span of one value: 0x3840 + 1 = 0x3841. Even the smallest length still advances the
        /// next start, so Text491 begins at 0x3841, not at 0x3840.
        /// </summary>
        public static string Text490()
        {
            return CachedStrings[490] ?? DecodeAndCache(490, 0x3840, 1);
        }

        public static string Text491()
        {
            return CachedStrings[0x1eb] ?? DecodeAndCache(0x1eb, 0x3841, 5);
        }

        public static string Text492()
        {
            return CachedStrings[0x1ec] ?? DecodeAndCache(0x1ec, 0x3846, 12);
        }

        /// <summary>
        /// Only this accessor writes its start in decimal. 14418 is 0x3852, which equals Text492's
        /// 0x3846 plus 12, so the run is unbroken. Text494 goes back to hex with 0x385f, which is
        /// 14418 + 13.
        /// </summary>
        public static string Text493()
        {
            return CachedStrings[0x1ed] ?? DecodeAndCache(0x1ed, 14418, 13);
        }

        public static string Text494()
        {
            return CachedStrings[0x1ee] ?? DecodeAndCache(0x1ee, 0x385f, 14);
        }

        /// <summary>
        /// Another one-value span, at 0x386d, directly after Text494's 0x385f + 14. Text496 picks
        /// up at 0x386e.
        /// </summary>
        public static string Text495()
        {
            return CachedStrings[0x1ef] ?? DecodeAndCache(0x1ef, 0x386d, 1);
        }

        public static string Text496()
        {
            return CachedStrings[0x1f0] ?? DecodeAndCache(0x1f0, 0x386e, 6);
        }

        public static string Text497()
        {
            return CachedStrings[0x1f1] ?? DecodeAndCache(0x1f1, 0x3874, 6);
        }

        public static string Text498()
        {
            return CachedStrings[0x1f2] ?? DecodeAndCache(0x1f2, 0x387a, 3);
        }

        public static string Text499()
        {
            return CachedStrings[0x1f3] ?? DecodeAndCache(0x1f3, 0x387d, 11);
        }

        /// <summary>
        /// Decimal index 500 is 0x1f4. 0x3888 + 0x25 (37) = 0x38ad, Text501's start.
        /// </summary>
        public static string Text500()
        {
            return CachedStrings[500] ?? DecodeAndCache(500, 0x3888, 0x25);
        }

        public static string Text501()
        {
            return CachedStrings[0x1f5] ?? DecodeAndCache(0x1f5, 0x38ad, 0x2a);
        }

        public static string Text502()
        {
            return CachedStrings[0x1f6] ?? DecodeAndCache(0x1f6, 0x38d7, 0x1c);
        }

        public static string Text503()
        {
            return CachedStrings[0x1f7] ?? DecodeAndCache(0x1f7, 0x38f3, 30);
        }

        public static string Text504()
        {
            return CachedStrings[0x1f8] ?? DecodeAndCache(0x1f8, 0x3911, 0x16);
        }

        public static string Text505()
        {
            return CachedStrings[0x1f9] ?? DecodeAndCache(0x1f9, 0x3927, 0x39);
        }

        public static string Text506()
        {
            return CachedStrings[0x1fa] ?? DecodeAndCache(0x1fa, 0x3960, 0x1a);
        }

        public static string Text507()
        {
            return CachedStrings[0x1fb] ?? DecodeAndCache(0x1fb, 0x397a, 0x11);
        }

        public static string Text508()
        {
            return CachedStrings[0x1fc] ?? DecodeAndCache(0x1fc, 0x398b, 0x49);
        }

        public static string Text509()
        {
            return CachedStrings[0x1fd] ?? DecodeAndCache(0x1fd, 0x39d4, 0x2d);
        }

        /// <summary>
        /// The array index is written 0x1fe and the first argument 510. 0x1fe is 510, so both refer
        /// to the same slot. The span is 0x3a01 + 0x3f (63) = 0x3a40.
        /// </summary>
        public static string Text510()
        {
            return CachedStrings[0x1fe] ?? DecodeAndCache(510, 0x3a01, 0x3f);
        }

        public static string Text511()
        {
            return CachedStrings[0x1ff] ?? DecodeAndCache(0x1ff, 0x3a40, 3);
        }

        public static string Text512()
        {
            return CachedStrings[0x200] ?? DecodeAndCache(0x200, 0x3a43, 0x25);
        }

        public static string Text513()
        {
            return CachedStrings[0x201] ?? DecodeAndCache(0x201, 0x3a68, 15);
        }

        /// <summary>
        /// 0x3a77 + 0x7a (122) = 0x3af1, which is 15089. From Text515 onward the second argument is
        /// written in decimal, and 15089 is exactly where Text515 starts.
        /// </summary>
        public static string Text514()
        {
            return CachedStrings[0x202] ?? DecodeAndCache(0x202, 0x3a77, 0x7a);
        }

        /// <summary>
        /// This is the first of the decimal starts that continue to the end. 15089 + 16 (0x10) =
        /// 15105 is Text516's start, then 15105 + 31 = 15136 for Text517.
        /// </summary>
        public static string Text515()
        {
            return CachedStrings[0x203] ?? DecodeAndCache(0x203, 15089, 0x10);
        }

        public static string Text516()
        {
            return CachedStrings[0x204] ?? DecodeAndCache(0x204, 15105, 0x1f);
        }

        public static string Text517()
        {
            return CachedStrings[0x205] ?? DecodeAndCache(0x205, 15136, 7);
        }

        public static string Text518()
        {
            return CachedStrings[0x206] ?? DecodeAndCache(0x206, 15143, 9);
        }

        public static string Text519()
        {
            return CachedStrings[0x207] ?? DecodeAndCache(0x207, 15152, 13);
        }

        /// <summary>
        /// Decimal index 520 is 0x208. 15165 + 11 = 15176, where Text521 starts its 14 values.
        /// </summary>
        public static string Text520()
        {
            return CachedStrings[520] ?? DecodeAndCache(520, 15165, 11);
        }

        public static string Text521()
        {
            return CachedStrings[0x209] ?? DecodeAndCache(0x209, 15176, 14);
        }

        public static string Text522()
        {
            return CachedStrings[0x20a] ?? DecodeAndCache(0x20a, 15190, 20);
        }

        public static string Text523()
        {
            return CachedStrings[0x20b] ?? DecodeAndCache(0x20b, 15210, 10);
        }

        public static string Text524()
        {
            return CachedStrings[0x20c] ?? DecodeAndCache(0x20c, 15220, 0x11);
        }

        public static string Text525()
        {
            return CachedStrings[0x20d] ?? DecodeAndCache(0x20d, 15237, 0x40);
        }

        public static string Text526()
        {
            return CachedStrings[0x20e] ?? DecodeAndCache(0x20e, 15301, 0x18);
        }

        public static string Text527()
        {
            return CachedStrings[0x20f] ?? DecodeAndCache(0x20f, 15325, 13);
        }

        public static string Text528()
        {
            return CachedStrings[0x210] ?? DecodeAndCache(0x210, 15338, 0x15);
        }

        public static string Text529()
        {
            return CachedStrings[0x211] ?? DecodeAndCache(0x211, 15359, 0x43);
        }

        public static string Text530()
        {
            return CachedStrings[530] ?? DecodeAndCache(530, 15426, 0x45);
        }

        public static string Text531()
        {
            return CachedStrings[0x213] ?? DecodeAndCache(0x213, 15495, 0x2a);
        }

        public static string Text532()
        {
            return CachedStrings[0x214] ?? DecodeAndCache(0x214, 15537, 0x3b);
        }

        /// <summary>
        /// The largest third argument in this block, 0xd6 (214): 15596 + 214 = 15810, where Text534
        /// begins.
        /// </summary>
        public static string Text533()
        {
            return CachedStrings[0x215] ?? DecodeAndCache(0x215, 15596, 0xd6);
        }

        public static string Text534()
        {
            return CachedStrings[0x216] ?? DecodeAndCache(0x216, 15810, 0x4a);
        }

        public static string Text535()
        {
            return CachedStrings[0x217] ?? DecodeAndCache(0x217, 15884, 0x24);
        }

        public static string Text536()
        {
            return CachedStrings[0x218] ?? DecodeAndCache(0x218, 15920, 0x38);
        }

        public static string Text537()
        {
            return CachedStrings[0x219] ?? DecodeAndCache(0x219, 15976, 0x26);
        }

        public static string Text538()
        {
            return CachedStrings[0x21a] ?? DecodeAndCache(0x21a, 16014, 0x11);
        }

        public static string Text539()
        {
            return CachedStrings[0x21b] ?? DecodeAndCache(0x21b, 16031, 0x15);
        }

        public static string Text540()
        {
            return CachedStrings[540] ?? DecodeAndCache(540, 16052, 0x23);
        }

        /// <summary>
        /// A one-value span at 16087, so Text542 begins at 16088.
        /// </summary>
        public static string Text541()
        {
            return CachedStrings[0x21d] ?? DecodeAndCache(0x21d, 16087, 1);
        }

        public static string Text542()
        {
            return CachedStrings[0x21e] ?? DecodeAndCache(0x21e, 16088, 0x18);
        }

        public static string Text543()
        {
            return CachedStrings[0x21f] ?? DecodeAndCache(0x21f, 16112, 0x34);
        }

        public static string Text544()
        {
            return CachedStrings[0x220] ?? DecodeAndCache(0x220, 16164, 12);
        }

        /// <summary>
        /// Four tiny spans in a row: 16176 for 1, 16177 for 2 (Text546), 16179 for 1 (Text547),
        /// then 16180 for 5 (Text548). The last ends at 16185 for Text549.
        /// </summary>
        public static string Text545()
        {
            return CachedStrings[0x221] ?? DecodeAndCache(0x221, 16176, 1);
        }

        public static string Text546()
        {
            return CachedStrings[0x222] ?? DecodeAndCache(0x222, 16177, 2);
        }

        public static string Text547()
        {
            return CachedStrings[0x223] ?? DecodeAndCache(0x223, 16179, 1);
        }

        public static string Text548()
        {
            return CachedStrings[0x224] ?? DecodeAndCache(0x224, 16180, 5);
        }

        public static string Text549()
        {
            return CachedStrings[0x225] ?? DecodeAndCache(0x225, 16185, 9);
        }

        public static string Text550()
        {
            return CachedStrings[550] ?? DecodeAndCache(550, 16194, 11);
        }

        /// <summary>
        /// Spans of 2 then 1: 16205 to 16207 here, and Text552 covers only 16207, leaving 16208 for
        /// Text553.
        /// </summary>
        public static string Text551()
        {
            return CachedStrings[0x227] ?? DecodeAndCache(0x227, 16205, 2);
        }

        public static string Text552()
        {
            return CachedStrings[0x228] ?? DecodeAndCache(0x228, 16207, 1);
        }

        public static string Text553()
        {
            return CachedStrings[0x229] ?? DecodeAndCache(0x229, 16208, 4);
        }

        public static string Text554()
        {
            return CachedStrings[0x22a] ?? DecodeAndCache(0x22a, 16212, 30);
        }

        public static string Text555()
        {
            return CachedStrings[0x22b] ?? DecodeAndCache(0x22b, 16242, 11);
        }

        public static string Text556()
        {
            return CachedStrings[0x22c] ?? DecodeAndCache(0x22c, 16253, 8);
        }

        public static string Text557()
        {
            return CachedStrings[0x22d] ?? DecodeAndCache(0x22d, 16261, 0x2b);
        }

        public static string Text558()
        {
            return CachedStrings[0x22e] ?? DecodeAndCache(0x22e, 16304, 12);
        }

        public static string Text559()
        {
            return CachedStrings[0x22f] ?? DecodeAndCache(0x22f, 16316, 0x47);
        }

        /// <summary>
        /// Decimal index 560 is 0x230. 16387 + 0x54 (84) = 16471, after which Text561 takes just 3
        /// values.
        /// </summary>
        public static string Text560()
        {
            return CachedStrings[560] ?? DecodeAndCache(560, 16387, 0x54);
        }

        public static string Text561()
        {
            return CachedStrings[0x231] ?? DecodeAndCache(0x231, 16471, 3);
        }

        public static string Text562()
        {
            return CachedStrings[0x232] ?? DecodeAndCache(0x232, 16474, 13);
        }

        public static string Text563()
        {
            return CachedStrings[0x233] ?? DecodeAndCache(0x233, 16487, 7);
        }

        public static string Text564()
        {
            return CachedStrings[0x234] ?? DecodeAndCache(0x234, 16494, 2);
        }

        public static string Text565()
        {
            return CachedStrings[0x235] ?? DecodeAndCache(0x235, 16496, 11);
        }

        public static string Text566()
        {
            return CachedStrings[0x236] ?? DecodeAndCache(0x236, 16507, 7);
        }

        public static string Text567()
        {
            return CachedStrings[0x237] ?? DecodeAndCache(0x237, 16514, 11);
        }

        public static string Text568()
        {
            return CachedStrings[0x238] ?? DecodeAndCache(0x238, 16525, 13);
        }

        public static string Text569()
        {
            return CachedStrings[0x239] ?? DecodeAndCache(0x239, 16538, 0x39);
        }

        public static string Text570()
        {
            return CachedStrings[570] ?? DecodeAndCache(570, 16595, 0x18);
        }

        public static string Text571()
        {
            return CachedStrings[0x23b] ?? DecodeAndCache(0x23b, 16619, 14);
        }

        public static string Text572()
        {
            return CachedStrings[0x23c] ?? DecodeAndCache(0x23c, 16633, 8);
        }

        public static string Text573()
        {
            return CachedStrings[0x23d] ?? DecodeAndCache(0x23d, 16641, 14);
        }

        public static string Text574()
        {
            return CachedStrings[0x23e] ?? DecodeAndCache(0x23e, 16655, 0x15);
        }

        public static string Text575()
        {
            return CachedStrings[0x23f] ?? DecodeAndCache(0x23f, 16676, 20);
        }

        public static string Text576()
        {
            return CachedStrings[0x240] ?? DecodeAndCache(0x240, 16696, 6);
        }

        public static string Text577()
        {
            return CachedStrings[0x241] ?? DecodeAndCache(0x241, 16702, 5);
        }

        public static string Text578()
        {
            return CachedStrings[0x242] ?? DecodeAndCache(0x242, 16707, 4);
        }

        /// <summary>
        /// 16711 + 0x2d (45) = 16756 is the start of Text580, which spans 9 values to 16765.
        /// </summary>
        public static string Text579()
        {
            return CachedStrings[0x243] ?? DecodeAndCache(0x243, 16711, 0x2d);
        }

        public static string Text580()
        {
            return CachedStrings[580] ?? DecodeAndCache(580, 16756, 9);
        }

        public static string Text581()
        {
            return CachedStrings[0x245] ?? DecodeAndCache(0x245, 16765, 2);
        }

        public static string Text582()
        {
            return CachedStrings[0x246] ?? DecodeAndCache(0x246, 16767, 13);
        }

        public static string Text583()
        {
            return CachedStrings[0x247] ?? DecodeAndCache(0x247, 16780, 6);
        }

        public static string Text584()
        {
            return CachedStrings[0x248] ?? DecodeAndCache(0x248, 16786, 0x24);
        }

        public static string Text585()
        {
            return CachedStrings[0x249] ?? DecodeAndCache(0x249, 16822, 0x29);
        }

        public static string Text586()
        {
            return CachedStrings[0x24a] ?? DecodeAndCache(0x24a, 16863, 0x2e);
        }

        public static string Text587()
        {
            return CachedStrings[0x24b] ?? DecodeAndCache(0x24b, 16909, 11);
        }

        public static string Text588()
        {
            return CachedStrings[0x24c] ?? DecodeAndCache(0x24c, 16920, 12);
        }

        /// <summary>
        /// A span of 0x97 (151), from 16932 to 17083, where Text590 starts.
        /// </summary>
        public static string Text589()
        {
            return CachedStrings[0x24d] ?? DecodeAndCache(0x24d, 16932, 0x97);
        }

        public static string Text590()
        {
            return CachedStrings[590] ?? DecodeAndCache(590, 17083, 0x11);
        }

        public static string Text591()
        {
            return CachedStrings[0x24f] ?? DecodeAndCache(0x24f, 17100, 0x18);
        }

        public static string Text592()
        {
            return CachedStrings[0x250] ?? DecodeAndCache(0x250, 17124, 50);
        }

        public static string Text593()
        {
            return CachedStrings[0x251] ?? DecodeAndCache(0x251, 17174, 0x1c);
        }

        /// <summary>
        /// 17202 + 0x4e (78) = 17280 for Text595.
        /// </summary>
        public static string Text594()
        {
            return CachedStrings[0x252] ?? DecodeAndCache(0x252, 17202, 0x4e);
        }

        public static string Text595()
        {
            return CachedStrings[0x253] ?? DecodeAndCache(0x253, 17280, 0x2e);
        }

        public static string Text596()
        {
            return CachedStrings[0x254] ?? DecodeAndCache(0x254, 17326, 0x18);
        }

        public static string Text597()
        {
            return CachedStrings[0x255] ?? DecodeAndCache(0x255, 17350, 7);
        }

        public static string Text598()
        {
            return CachedStrings[0x256] ?? DecodeAndCache(0x256, 17357, 11);
        }

        public static string Text599()
        {
            return CachedStrings[0x257] ?? DecodeAndCache(0x257, 17368, 0x37);
        }

        public static string Text600()
        {
            return CachedStrings[600] ?? DecodeAndCache(600, 17423, 7);
        }

        public static string Text601()
        {
            return CachedStrings[0x259] ?? DecodeAndCache(0x259, 17430, 15);
        }

        public static string Text602()
        {
            return CachedStrings[0x25a] ?? DecodeAndCache(0x25a, 17445, 0x43);
        }

        public static string Text603()
        {
            return CachedStrings[0x25b] ?? DecodeAndCache(0x25b, 17512, 12);
        }

        public static string Text604()
        {
            return CachedStrings[0x25c] ?? DecodeAndCache(0x25c, 17524, 5);
        }

        public static string Text605()
        {
            return CachedStrings[0x25d] ?? DecodeAndCache(0x25d, 17529, 10);
        }

        /// <summary>
        /// Two adjacent longer spans, 0x48 (72) then 0x44 (68): 17539 to 17611 to 17679.
        /// </summary>
        public static string Text606()
        {
            return CachedStrings[0x25e] ?? DecodeAndCache(0x25e, 17539, 0x48);
        }

        public static string Text607()
        {
            return CachedStrings[0x25f] ?? DecodeAndCache(0x25f, 17611, 0x44);
        }

        public static string Text608()
        {
            return CachedStrings[0x260] ?? DecodeAndCache(0x260, 17679, 11);
        }

        public static string Text609()
        {
            return CachedStrings[0x261] ?? DecodeAndCache(0x261, 17690, 8);
        }

        /// <summary>
        /// Decimal index 610 is 0x262. 17698 + 14 = 17712, where Text611 begins its 0x40 (64)
        /// values.
        /// </summary>
        public static string Text610()
        {
            return CachedStrings[610] ?? DecodeAndCache(610, 17698, 14);
        }

        public static string Text611()
        {
            return CachedStrings[0x263] ?? DecodeAndCache(0x263, 17712, 0x40);
        }

        public static string Text612()
        {
            return CachedStrings[0x264] ?? DecodeAndCache(0x264, 17776, 14);
        }

        public static string Text613()
        {
            return CachedStrings[0x265] ?? DecodeAndCache(0x265, 17790, 12);
        }

        public static string Text614()
        {
            return CachedStrings[0x266] ?? DecodeAndCache(0x266, 17802, 0x3e);
        }

        public static string Text615()
        {
            return CachedStrings[0x267] ?? DecodeAndCache(0x267, 17864, 13);
        }

        public static string Text616()
        {
            return CachedStrings[0x268] ?? DecodeAndCache(0x268, 17877, 0x3f);
        }

        public static string Text617()
        {
            return CachedStrings[0x269] ?? DecodeAndCache(0x269, 17940, 0x43);
        }

        public static string Text618()
        {
            return CachedStrings[0x26a] ?? DecodeAndCache(0x26a, 18007, 0x18);
        }

        public static string Text619()
        {
            return CachedStrings[0x26b] ?? DecodeAndCache(0x26b, 18031, 0x13);
        }

        public static string Text620()
        {
            return CachedStrings[620] ?? DecodeAndCache(620, 18050, 0x2a);
        }

        public static string Text621()
        {
            return CachedStrings[0x26d] ?? DecodeAndCache(0x26d, 18092, 0x29);
        }

        public static string Text622()
        {
            return CachedStrings[0x26e] ?? DecodeAndCache(0x26e, 18133, 0x1c);
        }

        public static string Text623()
        {
            return CachedStrings[0x26f] ?? DecodeAndCache(0x26f, 18161, 5);
        }

        public static string Text624()
        {
            return CachedStrings[0x270] ?? DecodeAndCache(0x270, 18166, 10);
        }

        public static string Text625()
        {
            return CachedStrings[0x271] ?? DecodeAndCache(0x271, 18176, 11);
        }

        public static string Text626()
        {
            return CachedStrings[0x272] ?? DecodeAndCache(0x272, 18187, 15);
        }

        public static string Text627()
        {
            return CachedStrings[0x273] ?? DecodeAndCache(0x273, 18202, 13);
        }

        public static string Text628()
        {
            return CachedStrings[0x274] ?? DecodeAndCache(0x274, 18215, 0x12);
        }

        public static string Text629()
        {
            return CachedStrings[0x275] ?? DecodeAndCache(0x275, 18233, 0xf);
        }

        /// <summary>
        /// Decimal index 630 is 0x276. The third argument 0x10 is 16, so 18248 + 16 = 18264.
        /// </summary>
        public static string Text630()
        {
            return CachedStrings[630] ?? DecodeAndCache(630, 18248, 0x10);
        }

        public static string Text631()
        {
            return CachedStrings[0x277] ?? DecodeAndCache(0x277, 18264, 0x38);
        }

        public static string Text632()
        {
            return CachedStrings[0x278] ?? DecodeAndCache(0x278, 18320, 0x2f);
        }

        public static string Text633()
        {
            return CachedStrings[0x279] ?? DecodeAndCache(0x279, 18367, 10);
        }

        public static string Text634()
        {
            return CachedStrings[0x27a] ?? DecodeAndCache(0x27a, 18377, 11);
        }

        public static string Text635()
        {
            return CachedStrings[0x27b] ?? DecodeAndCache(0x27b, 18388, 0x10);
        }

        public static string Text636()
        {
            return CachedStrings[0x27c] ?? DecodeAndCache(0x27c, 18404, 0x16);
        }

        public static string Text637()
        {
            return CachedStrings[0x27d] ?? DecodeAndCache(0x27d, 18426, 9);
        }

        public static string Text638()
        {
            return CachedStrings[0x27e] ?? DecodeAndCache(0x27e, 18435, 0x10);
        }

        public static string Text639()
        {
            return CachedStrings[0x27f] ?? DecodeAndCache(0x27f, 18451, 8);
        }

        public static string Text640()
        {
            return CachedStrings[640] ?? DecodeAndCache(640, 18459, 9);
        }

        public static string Text641()
        {
            return CachedStrings[0x281] ?? DecodeAndCache(0x281, 18468, 10);
        }

        public static string Text642()
        {
            return CachedStrings[0x282] ?? DecodeAndCache(0x282, 18478, 14);
        }

        /// <summary>
        /// 18492 + 0x51 (81) = 18573, after which Text644 and Text645 take only 5 and 6 values.
        /// </summary>
        public static string Text643()
        {
            return CachedStrings[0x283] ?? DecodeAndCache(0x283, 18492, 0x51);
        }

        public static string Text644()
        {
            return CachedStrings[0x284] ?? DecodeAndCache(0x284, 18573, 5);
        }

        public static string Text645()
        {
            return CachedStrings[0x285] ?? DecodeAndCache(0x285, 18578, 6);
        }

        public static string Text646()
        {
            return CachedStrings[0x286] ?? DecodeAndCache(0x286, 18584, 0x1b);
        }

        public static string Text647()
        {
            return CachedStrings[0x287] ?? DecodeAndCache(0x287, 18611, 0x2b);
        }

        public static string Text648()
        {
            return CachedStrings[0x288] ?? DecodeAndCache(0x288, 18654, 0x43);
        }

        public static string Text649()
        {
            return CachedStrings[0x289] ?? DecodeAndCache(0x289, 18721, 0x26);
        }

        /// <summary>
        /// Decimal index 650 is 0x28a. 18759 + 0x45 (69) = 18828, Text651's start.
        /// </summary>
        public static string Text650()
        {
            return CachedStrings[650] ?? DecodeAndCache(650, 18759, 0x45);
        }

        public static string Text651()
        {
            return CachedStrings[0x28b] ?? DecodeAndCache(0x28b, 18828, 0x2d);
        }

        public static string Text652()
        {
            return CachedStrings[0x28c] ?? DecodeAndCache(0x28c, 18873, 0x3e);
        }

        public static string Text653()
        {
            return CachedStrings[0x28d] ?? DecodeAndCache(0x28d, 18935, 0x47);
        }

        public static string Text654()
        {
            return CachedStrings[0x28e] ?? DecodeAndCache(0x28e, 19006, 0x37);
        }

        public static string Text655()
        {
            return CachedStrings[0x28f] ?? DecodeAndCache(0x28f, 19061, 5);
        }

        public static string Text656()
        {
            return CachedStrings[0x290] ?? DecodeAndCache(0x290, 19066, 0x39);
        }

        public static string Text657()
        {
            return CachedStrings[0x291] ?? DecodeAndCache(0x291, 19123, 0x31);
        }

        public static string Text658()
        {
            return CachedStrings[0x292] ?? DecodeAndCache(0x292, 19172, 0x37);
        }

        public static string Text659()
        {
            return CachedStrings[0x293] ?? DecodeAndCache(0x293, 19227, 0x30);
        }

        /// <summary>
        /// Unlike Text650 or Text670, both the index and the first argument here are in hex. 0x294
        /// is 660, so the value still matches the method number.
        /// </summary>
        public static string Text660()
        {
            return CachedStrings[0x294] ?? DecodeAndCache(0x294, 19275, 60);
        }

        public static string Text661()
        {
            return CachedStrings[0x295] ?? DecodeAndCache(0x295, 19335, 0x29);
        }

        public static string Text662()
        {
            return CachedStrings[0x296] ?? DecodeAndCache(0x296, 19376, 0x44);
        }

        public static string Text663()
        {
            return CachedStrings[0x297] ?? DecodeAndCache(0x297, 19444, 10);
        }

        public static string Text664()
        {
            return CachedStrings[0x298] ?? DecodeAndCache(0x298, 19454, 0x27);
        }

        public static string Text665()
        {
            return CachedStrings[0x299] ?? DecodeAndCache(0x299, 19493, 0x20);
        }

        /// <summary>
        /// Text666's 0x5e (94) and Text667's 0x69 (105) are consecutive long spans: 19525 to 19619
        /// to 19724.
        /// </summary>
        public static string Text666()
        {
            return CachedStrings[0x29a] ?? DecodeAndCache(0x29a, 19525, 0x5e);
        }

        public static string Text667()
        {
            return CachedStrings[0x29b] ?? DecodeAndCache(0x29b, 19619, 0x69);
        }

        public static string Text668()
        {
            return CachedStrings[0x29c] ?? DecodeAndCache(0x29c, 19724, 0x3a);
        }

        public static string Text669()
        {
            return CachedStrings[0x29d] ?? DecodeAndCache(0x29d, 19782, 0x1c);
        }

        public static string Text670()
        {
            return CachedStrings[670] ?? DecodeAndCache(670, 19810, 0x26);
        }

        public static string Text671()
        {
            return CachedStrings[0x29f] ?? DecodeAndCache(0x29f, 19848, 0x45);
        }

        public static string Text672()
        {
            return CachedStrings[0x2a0] ?? DecodeAndCache(0x2a0, 19917, 0x22);
        }

        /// <summary>
        /// 19951 + 0x71 (113) = 20064.
        /// </summary>
        public static string Text673()
        {
            return CachedStrings[0x2a1] ?? DecodeAndCache(0x2a1, 19951, 0x71);
        }

        public static string Text674()
        {
            return CachedStrings[0x2a2] ?? DecodeAndCache(0x2a2, 20064, 60);
        }

        public static string Text675()
        {
            return CachedStrings[0x2a3] ?? DecodeAndCache(0x2a3, 20124, 0x3e);
        }

        public static string Text676()
        {
            return CachedStrings[0x2a4] ?? DecodeAndCache(0x2a4, 20186, 0x67);
        }

        public static string Text677()
        {
            return CachedStrings[0x2a5] ?? DecodeAndCache(0x2a5, 20289, 0x57);
        }

        /// <summary>
        /// 20376 + 0x68 (104) = 20480 for Text679, which adds 0x37 (55) to reach 20535.
        /// </summary>
        public static string Text678()
        {
            return CachedStrings[0x2a6] ?? DecodeAndCache(0x2a6, 20376, 0x68);
        }

        public static string Text679()
        {
            return CachedStrings[0x2a7] ?? DecodeAndCache(0x2a7, 20480, 0x37);
        }

        public static string Text680()
        {
            return CachedStrings[0x2a8] ?? DecodeAndCache(0x2a8, 20535, 0x22);
        }

        public static string Text681()
        {
            return CachedStrings[0x2a9] ?? DecodeAndCache(0x2a9, 20569, 14);
        }

        public static string Text682()
        {
            return CachedStrings[0x2aa] ?? DecodeAndCache(0x2aa, 20583, 0x37);
        }

        public static string Text683()
        {
            return CachedStrings[0x2ab] ?? DecodeAndCache(0x2ab, 20638, 5);
        }

        public static string Text684()
        {
            return CachedStrings[0x2ac] ?? DecodeAndCache(0x2ac, 20643, 0x35);
        }

        public static string Text685()
        {
            return CachedStrings[0x2ad] ?? DecodeAndCache(0x2ad, 20696, 0x3c);
        }

        /// <summary>
        /// 20756 + 0x73 (115) = 20871.
        /// </summary>
        public static string Text686()
        {
            return CachedStrings[0x2ae] ?? DecodeAndCache(0x2ae, 20756, 0x73);
        }

        public static string Text687()
        {
            return CachedStrings[0x2af] ?? DecodeAndCache(0x2af, 20871, 0x18);
        }

        public static string Text688()
        {
            return CachedStrings[0x2b0] ?? DecodeAndCache(0x2b0, 20895, 0x3f);
        }

        public static string Text689()
        {
            return CachedStrings[0x2b1] ?? DecodeAndCache(0x2b1, 20958, 0x3f);
        }

        public static string Text690()
        {
            return CachedStrings[0x2b2] ?? DecodeAndCache(0x2b2, 21021, 0x3b);
        }

        public static string Text691()
        {
            return CachedStrings[0x2b3] ?? DecodeAndCache(0x2b3, 21080, 0x35);
        }

        public static string Text692()
        {
            return CachedStrings[0x2b4] ?? DecodeAndCache(0x2b4, 21133, 0x33);
        }

        public static string Text693()
        {
            return CachedStrings[0x2b5] ?? DecodeAndCache(0x2b5, 21184, 0x49);
        }

        public static string Text694()
        {
            return CachedStrings[0x2b6] ?? DecodeAndCache(0x2b6, 21257, 40);
        }

        public static string Text695()
        {
            return CachedStrings[0x2b7] ?? DecodeAndCache(0x2b7, 21297, 0x2b);
        }

        public static string Text696()
        {
            return CachedStrings[0x2b8] ?? DecodeAndCache(0x2b8, 21340, 0x3f);
        }

        public static string Text697()
        {
            return CachedStrings[0x2b9] ?? DecodeAndCache(0x2b9, 21403, 13);
        }

        public static string Text698()
        {
            return CachedStrings[0x2ba] ?? DecodeAndCache(0x2ba, 21416, 0x5e);
        }

        public static string Text699()
        {
            return CachedStrings[0x2bb] ?? DecodeAndCache(0x2bb, 21510, 0x3f);
        }

        public static string Text700()
        {
            return CachedStrings[0x2bc] ?? DecodeAndCache(0x2bc, 21573, 0x4c);
        }

        public static string Text701()
        {
            return CachedStrings[0x2bd] ?? DecodeAndCache(0x2bd, 21649, 0x42);
        }

        public static string Text702()
        {
            return CachedStrings[0x2be] ?? DecodeAndCache(0x2be, 21715, 0x61);
        }

        public static string Text703()
        {
            return CachedStrings[0x2bf] ?? DecodeAndCache(0x2bf, 21812, 0x37);
        }

        public static string Text704()
        {
            return CachedStrings[0x2c0] ?? DecodeAndCache(0x2c0, 21867, 0x38);
        }

        /// <summary>
        /// Text705 through Text727 are all short, between 3 and 17 values each. 21923 + 3 = 21926,
        /// then 11, 11, 6, 6, 6, 17 and so on, reaching 22106 at Text728.
        /// </summary>
        public static string Text705()
        {
            return CachedStrings[0x2c1] ?? DecodeAndCache(0x2c1, 21923, 3);
        }

        public static string Text706()
        {
            return CachedStrings[0x2c2] ?? DecodeAndCache(0x2c2, 21926, 11);
        }

        public static string Text707()
        {
            return CachedStrings[0x2c3] ?? DecodeAndCache(0x2c3, 21937, 11);
        }

        public static string Text708()
        {
            return CachedStrings[0x2c4] ?? DecodeAndCache(0x2c4, 21948, 6);
        }

        public static string Text709()
        {
            return CachedStrings[0x2c5] ?? DecodeAndCache(0x2c5, 21954, 6);
        }

        public static string Text710()
        {
            return CachedStrings[710] ?? DecodeAndCache(710, 21960, 6);
        }

        public static string Text711()
        {
            return CachedStrings[0x2c7] ?? DecodeAndCache(0x2c7, 21966, 0x11);
        }

        public static string Text712()
        {
            return CachedStrings[0x2c8] ?? DecodeAndCache(0x2c8, 21983, 7);
        }

        public static string Text713()
        {
            return CachedStrings[0x2c9] ?? DecodeAndCache(0x2c9, 21990, 9);
        }

        public static string Text714()
        {
            return CachedStrings[0x2ca] ?? DecodeAndCache(0x2ca, 21999, 9);
        }

        public static string Text715()
        {
            return CachedStrings[0x2cb] ?? DecodeAndCache(0x2cb, 22008, 9);
        }

        public static string Text716()
        {
            return CachedStrings[0x2cc] ?? DecodeAndCache(0x2cc, 22017, 8);
        }

        public static string Text717()
        {
            return CachedStrings[0x2cd] ?? DecodeAndCache(0x2cd, 22025, 8);
        }

        /// <summary>
        /// Four spans of exactly 4 each start at 22033, 22037, 22041 and 22045, ending at 22049 for
        /// Text722.
        /// </summary>
        public static string Text718()
        {
            return CachedStrings[0x2ce] ?? DecodeAndCache(0x2ce, 22033, 4);
        }

        public static string Text719()
        {
            return CachedStrings[0x2cf] ?? DecodeAndCache(0x2cf, 22037, 4);
        }

        public static string Text720()
        {
            return CachedStrings[0x2d0] ?? DecodeAndCache(0x2d0, 22041, 4);
        }

        public static string Text721()
        {
            return CachedStrings[0x2d1] ?? DecodeAndCache(0x2d1, 22045, 4);
        }

        public static string Text722()
        {
            return CachedStrings[0x2d2] ?? DecodeAndCache(0x2d2, 22049, 10);
        }

        public static string Text723()
        {
            return CachedStrings[0x2d3] ?? DecodeAndCache(0x2d3, 22059, 10);
        }

        public static string Text724()
        {
            return CachedStrings[0x2d4] ?? DecodeAndCache(0x2d4, 22069, 12);
        }

        public static string Text725()
        {
            return CachedStrings[0x2d5] ?? DecodeAndCache(0x2d5, 22081, 5);
        }

        public static string Text726()
        {
            return CachedStrings[0x2d6] ?? DecodeAndCache(0x2d6, 22086, 5);
        }

        public static string Text727()
        {
            return CachedStrings[0x2d7] ?? DecodeAndCache(0x2d7, 22091, 15);
        }

        public static string Text728()
        {
            return CachedStrings[0x2d8] ?? DecodeAndCache(0x2d8, 22106, 60);
        }

        public static string Text729()
        {
            return CachedStrings[0x2d9] ?? DecodeAndCache(0x2d9, 22166, 0x31);
        }

        /// <summary>
        /// The index is written 0x2da and the first argument 730. 0x2da is 730 (2 × 256 + 218), so
        /// slot and argument agree.
        /// </summary>
        public static string Text730()
        {
            return CachedStrings[0x2da] ?? DecodeAndCache(730, 22215, 0x21);
        }

        public static string Text731()
        {
            return CachedStrings[0x2db] ?? DecodeAndCache(0x2db, 22248, 0x21);
        }

        public static string Text732()
        {
            return CachedStrings[0x2dc] ?? DecodeAndCache(0x2dc, 22281, 0x34);
        }

        public static string Text733()
        {
            return CachedStrings[0x2dd] ?? DecodeAndCache(0x2dd, 22333, 0x6d);
        }

        public static string Text734()
        {
            return CachedStrings[0x2de] ?? DecodeAndCache(0x2de, 22442, 0x8c);
        }

        public static string Text735()
        {
            return CachedStrings[0x2df] ?? DecodeAndCache(0x2df, 22582, 0x8b);
        }

        public static string Text736()
        {
            return CachedStrings[0x2e0] ?? DecodeAndCache(0x2e0, 22721, 0x74);
        }

        public static string Text737()
        {
            return CachedStrings[0x2e1] ?? DecodeAndCache(0x2e1, 22837, 0x68);
        }

        /// <summary>
        /// 22941 + 0xcd (205) = 23146.
        /// </summary>
        public static string Text738()
        {
            return CachedStrings[0x2e2] ?? DecodeAndCache(0x2e2, 22941, 0xcd);
        }

        public static string Text739()
        {
            return CachedStrings[0x2e3] ?? DecodeAndCache(0x2e3, 23146, 0x7d);
        }

        public static string Text740()
        {
            return CachedStrings[740] ?? DecodeAndCache(740, 23271, 0x6b);
        }

        public static string Text741()
        {
            return CachedStrings[0x2e5] ?? DecodeAndCache(0x2e5, 23378, 80);
        }

        public static string Text742()
        {
            return CachedStrings[0x2e6] ?? DecodeAndCache(0x2e6, 23458, 0x98);
        }

        public static string Text743()
        {
            return CachedStrings[0x2e7] ?? DecodeAndCache(0x2e7, 23610, 0x88);
        }

        /// <summary>
        /// The third argument is in decimal, 180: 23746 + 180 = 23926, the start of Text745.
        /// </summary>
        public static string Text744()
        {
            return CachedStrings[0x2e8] ?? DecodeAndCache(0x2e8, 23746, 180);
        }

        /// <summary>
        /// Text745 and Text746 share the length 0xcb (203), so their starts differ by 203: 23926
        /// and 24129. Text747 then begins at 24332.
        /// </summary>
        public static string Text745()
        {
            return CachedStrings[0x2e9] ?? DecodeAndCache(0x2e9, 23926, 0xcb);
        }

        public static string Text746()
        {
            return CachedStrings[0x2ea] ?? DecodeAndCache(0x2ea, 24129, 0xcb);
        }

        /// <summary>
        /// 24332 + 210 = 24542, followed by a short 7 in Text748.
        /// </summary>
        public static string Text747()
        {
            return CachedStrings[0x2eb] ?? DecodeAndCache(0x2eb, 24332, 210);
        }

        public static string Text748()
        {
            return CachedStrings[0x2ec] ?? DecodeAndCache(0x2ec, 24542, 7);
        }

        public static string Text749()
        {
            return CachedStrings[0x2ed] ?? DecodeAndCache(0x2ed, 24549, 0x5d);
        }

        public static string Text750()
        {
            return CachedStrings[750] ?? DecodeAndCache(750, 24642, 0x35);
        }

        public static string Text751()
        {
            return CachedStrings[0x2ef] ?? DecodeAndCache(0x2ef, 24695, 0x39);
        }

        public static string Text752()
        {
            return CachedStrings[0x2f0] ?? DecodeAndCache(0x2f0, 24752, 0x5b);
        }

        public static string Text753()
        {
            return CachedStrings[0x2f1] ?? DecodeAndCache(0x2f1, 24843, 0x40);
        }

        public static string Text754()
        {
            return CachedStrings[0x2f2] ?? DecodeAndCache(0x2f2, 24907, 0x3b);
        }

        public static string Text755()
        {
            return CachedStrings[0x2f3] ?? DecodeAndCache(0x2f3, 24966, 0x18);
        }

        public static string Text756()
        {
            return CachedStrings[0x2f4] ?? DecodeAndCache(0x2f4, 24990, 0x35);
        }

        public static string Text757()
        {
            return CachedStrings[0x2f5] ?? DecodeAndCache(0x2f5, 25043, 0x1b);
        }

        public static string Text758()
        {
            return CachedStrings[0x2f6] ?? DecodeAndCache(0x2f6, 25070, 0x24);
        }

        public static string Text759()
        {
            return CachedStrings[0x2f7] ?? DecodeAndCache(0x2f7, 25106, 0x2f);
        }

        /// <summary>
        /// Decimal index 760 is 0x2f8. 25153 + 0x19 (25) = 25178, and Text761 takes only 4 values
        /// from there.
        /// </summary>
        public static string Text760()
        {
            return CachedStrings[760] ?? DecodeAndCache(760, 25153, 0x19);
        }

        public static string Text761()
        {
            return CachedStrings[0x2f9] ?? DecodeAndCache(0x2f9, 25178, 4);
        }

        public static string Text762()
        {
            return CachedStrings[0x2fa] ?? DecodeAndCache(0x2fa, 25182, 0x30);
        }

        public static string Text763()
        {
            return CachedStrings[0x2fb] ?? DecodeAndCache(0x2fb, 25230, 0x27);
        }

        public static string Text764()
        {
            return CachedStrings[0x2fc] ?? DecodeAndCache(0x2fc, 25269, 0x2a);
        }

        public static string Text765()
        {
            return CachedStrings[0x2fd] ?? DecodeAndCache(0x2fd, 25311, 0x4f);
        }

        public static string Text766()
        {
            return CachedStrings[0x2fe] ?? DecodeAndCache(0x2fe, 25390, 0x31);
        }

        public static string Text767()
        {
            return CachedStrings[0x2ff] ?? DecodeAndCache(0x2ff, 25439, 0x45);
        }

        public static string Text768()
        {
            return CachedStrings[0x300] ?? DecodeAndCache(0x300, 25508, 0x38);
        }

        public static string Text769()
        {
            return CachedStrings[0x301] ?? DecodeAndCache(0x301, 25564, 0x2b);
        }

        public static string Text770()
        {
            return CachedStrings[770] ?? DecodeAndCache(770, 25607, 0x30);
        }

        public static string Text771()
        {
            return CachedStrings[0x303] ?? DecodeAndCache(0x303, 25655, 8);
        }

        public static string Text772()
        {
            return CachedStrings[0x304] ?? DecodeAndCache(0x304, 25663, 0x25);
        }

        public static string Text773()
        {
            return CachedStrings[0x305] ?? DecodeAndCache(0x305, 25700, 50);
        }

        public static string Text774()
        {
            return CachedStrings[0x306] ?? DecodeAndCache(0x306, 25750, 0x36);
        }

        public static string Text775()
        {
            return CachedStrings[0x307] ?? DecodeAndCache(0x307, 25804, 0x2f);
        }

        public static string Text776()
        {
            return CachedStrings[0x308] ?? DecodeAndCache(0x308, 25851, 0x55);
        }

        public static string Text777()
        {
            return CachedStrings[0x309] ?? DecodeAndCache(0x309, 25936, 0x67);
        }

        public static string Text778()
        {
            return CachedStrings[0x30a] ?? DecodeAndCache(0x30a, 26039, 0x2f);
        }

        public static string Text779()
        {
            return CachedStrings[0x30b] ?? DecodeAndCache(0x30b, 26086, 0x23);
        }

        public static string Text780()
        {
            return CachedStrings[780] ?? DecodeAndCache(780, 26121, 0x16);
        }

        public static string Text781()
        {
            return CachedStrings[0x30d] ?? DecodeAndCache(0x30d, 26143, 0x6d);
        }

        public static string Text782()
        {
            return CachedStrings[0x30e] ?? DecodeAndCache(0x30e, 26252, 0x31);
        }

        public static string Text783()
        {
            return CachedStrings[0x30f] ?? DecodeAndCache(0x30f, 26301, 0x36);
        }

        /// <summary>
        /// 0xb9 (185) values: 26355 + 185 = 26540.
        /// </summary>
        public static string Text784()
        {
            return CachedStrings[0x310] ?? DecodeAndCache(0x310, 26355, 0xb9);
        }

        public static string Text785()
        {
            return CachedStrings[0x311] ?? DecodeAndCache(0x311, 26540, 0x21);
        }

        public static string Text786()
        {
            return CachedStrings[0x312] ?? DecodeAndCache(0x312, 26573, 0x23);
        }

        public static string Text787()
        {
            return CachedStrings[0x313] ?? DecodeAndCache(0x313, 26608, 0x3a);
        }

        public static string Text788()
        {
            return CachedStrings[0x314] ?? DecodeAndCache(0x314, 26666, 0x30);
        }

        public static string Text789()
        {
            return CachedStrings[0x315] ?? DecodeAndCache(0x315, 26714, 0x75);
        }

        public static string Text790()
        {
            return CachedStrings[0x316] ?? DecodeAndCache(0x316, 26831, 0x10);
        }

        public static string Text791()
        {
            return CachedStrings[0x317] ?? DecodeAndCache(0x317, 26847, 0x3b);
        }

        public static string Text792()
        {
            return CachedStrings[0x318] ?? DecodeAndCache(0x318, 26906, 0x2f);
        }

        public static string Text793()
        {
            return CachedStrings[0x319] ?? DecodeAndCache(0x319, 26953, 60);
        }

        public static string Text794()
        {
            return CachedStrings[0x31a] ?? DecodeAndCache(0x31a, 27013, 0x19);
        }

        public static string Text795()
        {
            return CachedStrings[0x31b] ?? DecodeAndCache(0x31b, 27038, 0x60);
        }

        /// <summary>
        /// 27134 + 0x94 (148) = 27282, Text797's start.
        /// </summary>
        public static string Text796()
        {
            return CachedStrings[0x31c] ?? DecodeAndCache(0x31c, 27134, 0x94);
        }

        public static string Text797()
        {
            return CachedStrings[0x31d] ?? DecodeAndCache(0x31d, 27282, 0x72);
        }

        public static string Text798()
        {
            return CachedStrings[0x31e] ?? DecodeAndCache(0x31e, 27396, 0x5e);
        }

        public static string Text799()
        {
            return CachedStrings[0x31f] ?? DecodeAndCache(0x31f, 27490, 0x36);
        }

        /// <summary>
        /// Decimal index 800 is 0x320. 27544 + 0x5e (94) = 27638.
        /// </summary>
        public static string Text800()
        {
            return CachedStrings[800] ?? DecodeAndCache(800, 27544, 0x5e);
        }

        public static string Text801()
        {
            return CachedStrings[0x321] ?? DecodeAndCache(0x321, 27638, 0x7f);
        }

        public static string Text802()
        {
            return CachedStrings[0x322] ?? DecodeAndCache(0x322, 27765, 0x33);
        }

        public static string Text803()
        {
            return CachedStrings[0x323] ?? DecodeAndCache(0x323, 27816, 0x33);
        }

        public static string Text804()
        {
            return CachedStrings[0x324] ?? DecodeAndCache(0x324, 27867, 0x18);
        }

        public static string Text805()
        {
            return CachedStrings[0x325] ?? DecodeAndCache(0x325, 27891, 0x2c);
        }

        public static string Text806()
        {
            return CachedStrings[0x326] ?? DecodeAndCache(0x326, 27935, 0x35);
        }

        public static string Text807()
        {
            return CachedStrings[0x327] ?? DecodeAndCache(0x327, 27988, 0x38);
        }

        public static string Text808()
        {
            return CachedStrings[0x328] ?? DecodeAndCache(0x328, 28044, 0x48);
        }

        public static string Text809()
        {
            return CachedStrings[0x329] ?? DecodeAndCache(0x329, 28116, 0x35);
        }

        public static string Text810()
        {
            return CachedStrings[810] ?? DecodeAndCache(810, 28169, 0x3a);
        }

        public static string Text811()
        {
            return CachedStrings[0x32b] ?? DecodeAndCache(0x32b, 28227, 0x2a);
        }

        /// <summary>
        /// Text812 and Text813 both take 40 values, so their spans run 28269 to 28309 and 28309 to
        /// 28349.
        /// </summary>
        public static string Text812()
        {
            return CachedStrings[0x32c] ?? DecodeAndCache(0x32c, 28269, 40);
        }

        public static string Text813()
        {
            return CachedStrings[0x32d] ?? DecodeAndCache(0x32d, 28309, 40);
        }

        public static string Text814()
        {
            return CachedStrings[0x32e] ?? DecodeAndCache(0x32e, 28349, 9);
        }

        public static string Text815()
        {
            return CachedStrings[0x32f] ?? DecodeAndCache(0x32f, 28358, 20);
        }

        public static string Text816()
        {
            return CachedStrings[0x330] ?? DecodeAndCache(0x330, 28378, 0x30);
        }

        public static string Text817()
        {
            return CachedStrings[0x331] ?? DecodeAndCache(0x331, 28426, 0x37);
        }

        public static string Text818()
        {
            return CachedStrings[0x332] ?? DecodeAndCache(0x332, 28481, 0x37);
        }

        public static string Text819()
        {
            return CachedStrings[0x333] ?? DecodeAndCache(0x333, 28536, 50);
        }

        /// <summary>
        /// Decimal index 820 is 0x334. The length 70 is decimal (0x46), so 28586 + 70 = 28656.
        /// </summary>
        public static string Text820()
        {
            return CachedStrings[820] ?? DecodeAndCache(820, 28586, 70);
        }

        /// <summary>
        /// The index is written 0x335 and the first argument 821. These are the same value, so one
        /// slot is both checked and passed on.
        /// </summary>
        public static string Text821()
        {
            return CachedStrings[0x335] ?? DecodeAndCache(821, 28656, 0x39);
        }

        public static string Text822()
        {
            return CachedStrings[0x336] ?? DecodeAndCache(0x336, 28713, 0x54);
        }

        public static string Text823()
        {
            return CachedStrings[0x337] ?? DecodeAndCache(0x337, 28797, 11);
        }

        public static string Text824()
        {
            return CachedStrings[0x338] ?? DecodeAndCache(0x338, 28808, 0x2d);
        }

        public static string Text825()
        {
            return CachedStrings[0x339] ?? DecodeAndCache(0x339, 28853, 0x2e);
        }

        public static string Text826()
        {
            return CachedStrings[0x33a] ?? DecodeAndCache(0x33a, 28899, 6);
        }

        public static string Text827()
        {
            return CachedStrings[0x33b] ?? DecodeAndCache(0x33b, 28905, 0x31);
        }

        public static string Text828()
        {
            return CachedStrings[0x33c] ?? DecodeAndCache(0x33c, 28954, 0x2f);
        }

        public static string Text829()
        {
            return CachedStrings[0x33d] ?? DecodeAndCache(0x33d, 29001, 0x35);
        }

        public static string Text830()
        {
            return CachedStrings[0x33e] ?? DecodeAndCache(0x33e, 29054, 0x35);
        }

        public static string Text831()
        {
            return CachedStrings[0x33f] ?? DecodeAndCache(0x33f, 29107, 0x3c);
        }

        public static string Text832()
        {
            return CachedStrings[0x340] ?? DecodeAndCache(0x340, 29167, 30);
        }

        public static string Text833()
        {
            return CachedStrings[0x341] ?? DecodeAndCache(0x341, 29197, 0x21);
        }

        public static string Text834()
        {
            return CachedStrings[0x342] ?? DecodeAndCache(0x342, 29230, 0x31);
        }

        public static string Text835()
        {
            return CachedStrings[0x343] ?? DecodeAndCache(0x343, 29279, 12);
        }

        public static string Text836()
        {
            return CachedStrings[0x344] ?? DecodeAndCache(0x344, 29291, 0x37);
        }

        /// <summary>
        /// 29346 + 0x9f (159) = 29505.
        /// </summary>
        public static string Text837()
        {
            return CachedStrings[0x345] ?? DecodeAndCache(0x345, 29346, 0x9f);
        }

        public static string Text838()
        {
            return CachedStrings[0x346] ?? DecodeAndCache(0x346, 29505, 0x30);
        }

        public static string Text839()
        {
            return CachedStrings[0x347] ?? DecodeAndCache(0x347, 29553, 0x36);
        }

        public static string Text840()
        {
            return CachedStrings[840] ?? DecodeAndCache(840, 29607, 0x24);
        }

        public static string Text841()
        {
            return CachedStrings[0x349] ?? DecodeAndCache(0x349, 29643, 0x36);
        }

        public static string Text842()
        {
            return CachedStrings[0x34a] ?? DecodeAndCache(0x34a, 29697, 0x3f);
        }

        /// <summary>
        /// This is the highest index read in this block, 0x34b = 843, so CachedStrings needs at
        /// least 844 entries before this accessor can be called. Its span 29760 + 60 = 29820 ends
        /// the run. An accessor appended after it would keep the spans contiguous by starting at
        /// 29820.
        /// </summary>
        public static string Text843()
        {
            return CachedStrings[0x34b] ?? DecodeAndCache(0x34b, 29760, 60);
        }
    }
}
