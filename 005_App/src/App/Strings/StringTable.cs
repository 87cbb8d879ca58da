/*
 * Serves a fixed set of text values by index, decoding each one from a shared UTF-8 byte buffer
 * the first time it is asked for and keeping the result for reuse. Each numbered accessor checks
 * its own slot in CachedStrings. When that slot is still null, the accessor calls DecodeAndCache
 * with the slot index, a byte offset and a byte length into EncodedData. DecodeAndCache turns that
 * byte range into a string, writes it into the slot and returns it, so later calls return the
 * stored string without decoding. Both static arrays are shared by every accessor and must be
 * assigned before the first accessor runs.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace App.Strings{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal partial class StringTable
    {
        /// <summary>
        /// Shared UTF-8 bytes from which the accessors cut their strings, each naming a start
        /// offset and a byte count. The buffer must be at least as long as the furthest range any
        /// accessor reads. The last accessor reads 13 bytes from offset 11428, so the buffer needs
        /// at least 11441 bytes. A null buffer makes GetString throw ArgumentNullException, and a
        /// range past its end throws ArgumentOutOfRangeException. The buffer is read only while a
        /// slot is still null, so replacing it later does not change strings already stored.
        /// </summary>
        internal static byte[] EncodedData;
        /// <summary>
        /// Per-index cache of decoded strings, where null means the entry has not been decoded yet.
        /// The highest index the accessors read is 436, so the array needs at least 437 elements. A
        /// shorter array throws IndexOutOfRangeException on the slot read, before any decoding is
        /// tried. Setting a slot back to null makes the next call to its accessor decode that range
        /// again.
        /// </summary>
        internal static string[] CachedStrings;
        /// <summary>
        /// Decodes one byte range of EncodedData, stores the result at the given cache index and
        /// returns it. Offset and length count bytes, not characters, and the index does not depend
        /// on the offset: the caller decides which slot a range fills. The method does not check
        /// whether the slot is already filled and overwrites whatever is there. The accessors call
        /// it only after finding their slot null.
        /// </summary>
        static string DecodeAndCache(int index,int offset,int length)
        {
            // Encoding.UTF8 puts U+FFFD in place of byte sequences that are not valid UTF-8 rather
            // than throwing. A range that starts or ends inside a multi-byte character therefore
            // yields replacement characters, not an error. Several bytes can form one char, so the
            // string can be shorter than length, and a length of 0 gives a string with no
            // characters.
            string text = System.Text.Encoding.UTF8.GetString(EncodedData, offset, length);
            // Storing before returning is what lets the accessor's null check succeed next time.
            // Without this write, every call would decode the same bytes again, still returning
            // equal text but doing the work each time.
            CachedStrings[index]=text;
            // Returning the instance that was just stored means the first call and every later
            // call hand back the same string object.
            return text;
        }
        /// <summary>
        /// The null-coalescing operator reads the slot first and calls DecodeAndCache only when it
        /// is null, so an entry that is already decoded never touches EncodedData again. Text0
        /// fills slot 0 from the single byte at offset 0, the start of the buffer. The accessors
        /// below follow the same form, each with its own slot, offset and length.
        /// </summary>
        public static string Text0() => CachedStrings[0]??DecodeAndCache(0,0,1);
		/// <summary>
		/// Offsets chain one after another here: Text0 ends at 0 + 1 = 1, where this range begins.
		/// Its 9 bytes end at 10, which is where Text2 starts.
		/// </summary>
		public static string Text1() => CachedStrings[1]??DecodeAndCache(1,1,9);
		/// <summary>
		/// Reads 17 bytes from 10, covering bytes 10 through 26, so the next range starts at 27.
		/// The index passed to DecodeAndCache must match the slot read on the same line. A mismatch
		/// would let this accessor fill another accessor's slot, and that other accessor would then
		/// return this text.
		/// </summary>
		public static string Text2() => CachedStrings[2]??DecodeAndCache(2,10,17);
		public static string Text3() => CachedStrings[3]??DecodeAndCache(3,27,1);
		public static string Text4() => CachedStrings[4]??DecodeAndCache(4,28,4);
		public static string Text5() => CachedStrings[5]??DecodeAndCache(5,32,1);
		public static string Text6() => CachedStrings[6]??DecodeAndCache(6,33,7);
		public static string Text7() => CachedStrings[7]??DecodeAndCache(7,40,12);
		public static string Text8() => CachedStrings[8]??DecodeAndCache(8,52,17);
		/// <summary>
		/// A length of 0 at offset 69 decodes to a string with no characters. That result is not
		/// null, so it is still cached, and later calls return it without decoding.
		/// </summary>
		public static string Text9() => CachedStrings[9]??DecodeAndCache(9,69,0);
		/// <summary>
		/// Starts at the same offset 69 as Text9, because a zero-length range uses no bytes. Its 66
		/// bytes end at 135, where Text11 begins.
		/// </summary>
		public static string Text10() => CachedStrings[10]??DecodeAndCache(10,69,66);
		public static string Text11() => CachedStrings[11]??DecodeAndCache(11,135,26);
		public static string Text12() => CachedStrings[12]??DecodeAndCache(12,161,58);
		public static string Text13() => CachedStrings[13]??DecodeAndCache(13,219,46);
		public static string Text14() => CachedStrings[14]??DecodeAndCache(14,265,64);
		public static string Text15() => CachedStrings[15]??DecodeAndCache(15,329,16);
		public static string Text16() => CachedStrings[16]??DecodeAndCache(16,345,65);
		public static string Text17() => CachedStrings[17]??DecodeAndCache(17,410,13);
		/// <summary>
		/// 61 bytes from 423 end at 484, where Text19 reads 28 bytes up to 512. Changing an offset
		/// or length here without rebuilding EncodedData only slides this window over bytes that
		/// belong to its neighbours.
		/// </summary>
		public static string Text18() => CachedStrings[18]??DecodeAndCache(18,423,61);
		public static string Text19() => CachedStrings[19]??DecodeAndCache(19,484,28);
		public static string Text20() => CachedStrings[20]??DecodeAndCache(20,512,13);
		public static string Text21() => CachedStrings[21]??DecodeAndCache(21,525,16);
		public static string Text22() => CachedStrings[22]??DecodeAndCache(22,541,26);
		public static string Text23() => CachedStrings[23]??DecodeAndCache(23,567,49);
		/// <summary>
		/// At 101 bytes this is one of the longer ranges so far, covering offsets 616 through 716.
		/// Text25 starts at 717.
		/// </summary>
		public static string Text24() => CachedStrings[24]??DecodeAndCache(24,616,101);
		public static string Text25() => CachedStrings[25]??DecodeAndCache(25,717,58);
		public static string Text26() => CachedStrings[26]??DecodeAndCache(26,775,4);
		public static string Text27() => CachedStrings[27]??DecodeAndCache(27,779,11);
		public static string Text28() => CachedStrings[28]??DecodeAndCache(28,790,5);
		public static string Text29() => CachedStrings[29]??DecodeAndCache(29,795,7);
		public static string Text30() => CachedStrings[30]??DecodeAndCache(30,802,7);
		public static string Text31() => CachedStrings[31]??DecodeAndCache(31,809,9);
		public static string Text32() => CachedStrings[32]??DecodeAndCache(32,818,13);
		/// <summary>
		/// 18 bytes from 831 end at 849, the offset Text34 uses.
		/// </summary>
		public static string Text33() => CachedStrings[33]??DecodeAndCache(33,831,18);
		public static string Text34() => CachedStrings[34]??DecodeAndCache(34,849,10);
		public static string Text35() => CachedStrings[35]??DecodeAndCache(35,859,16);
		public static string Text36() => CachedStrings[36]??DecodeAndCache(36,875,12);
		public static string Text37() => CachedStrings[37]??DecodeAndCache(37,887,15);
		public static string Text38() => CachedStrings[38]??DecodeAndCache(38,902,15);
		public static string Text39() => CachedStrings[39]??DecodeAndCache(39,917,13);
		public static string Text40() => CachedStrings[40]??DecodeAndCache(40,930,7);
		/// <summary>
		/// A single-byte range like this one at 937 decodes to one ordinary character only when
		/// that byte is ASCII. Any other lone byte is not valid UTF-8 by itself and comes back as a
		/// replacement character.
		/// </summary>
		public static string Text41() => CachedStrings[41]??DecodeAndCache(41,937,1);
		public static string Text42() => CachedStrings[42]??DecodeAndCache(42,938,13);
		public static string Text43() => CachedStrings[43]??DecodeAndCache(43,951,5);
		public static string Text44() => CachedStrings[44]??DecodeAndCache(44,956,57);
		public static string Text45() => CachedStrings[45]??DecodeAndCache(45,1013,9);
		public static string Text46() => CachedStrings[46]??DecodeAndCache(46,1022,17);
		public static string Text47() => CachedStrings[47]??DecodeAndCache(47,1039,19);
		public static string Text48() => CachedStrings[48]??DecodeAndCache(48,1058,9);
		public static string Text49() => CachedStrings[49]??DecodeAndCache(49,1067,68);
		public static string Text50() => CachedStrings[50]??DecodeAndCache(50,1135,9);
		/// <summary>
		/// Two-byte range covering 1144 and 1145; the following accessor continues at 1146.
		/// </summary>
		public static string Text51() => CachedStrings[51]??DecodeAndCache(51,1144,2);
		public static string Text52() => CachedStrings[52]??DecodeAndCache(52,1146,20);
		public static string Text53() => CachedStrings[53]??DecodeAndCache(53,1166,26);
		public static string Text54() => CachedStrings[54]??DecodeAndCache(54,1192,7);
		public static string Text55() => CachedStrings[55]??DecodeAndCache(55,1199,45);
		public static string Text56() => CachedStrings[56]??DecodeAndCache(56,1244,20);
		public static string Text57() => CachedStrings[57]??DecodeAndCache(57,1264,52);
		public static string Text58() => CachedStrings[58]??DecodeAndCache(58,1316,36);
		public static string Text59() => CachedStrings[59]??DecodeAndCache(59,1352,24);
		/// <summary>
		/// 88 bytes from 1376 end at 1464, the offset of Text61.
		/// </summary>
		public static string Text60() => CachedStrings[60]??DecodeAndCache(60,1376,88);
		public static string Text61() => CachedStrings[61]??DecodeAndCache(61,1464,18);
		public static string Text62() => CachedStrings[62]??DecodeAndCache(62,1482,39);
		public static string Text63() => CachedStrings[63]??DecodeAndCache(63,1521,7);
		public static string Text64() => CachedStrings[64]??DecodeAndCache(64,1528,1);
		public static string Text65() => CachedStrings[65]??DecodeAndCache(65,1529,11);
		/// <summary>
		/// Ranges of 1, 2 and 3 bytes at 1540, 1541 and 1543 sit back to back. Each starts where
		/// the previous one ends, and the run reaches 1546, the offset of Text69.
		/// </summary>
		public static string Text66() => CachedStrings[66]??DecodeAndCache(66,1540,1);
		public static string Text67() => CachedStrings[67]??DecodeAndCache(67,1541,2);
		public static string Text68() => CachedStrings[68]??DecodeAndCache(68,1543,3);
		public static string Text69() => CachedStrings[69]??DecodeAndCache(69,1546,1);
		public static string Text70() => CachedStrings[70]??DecodeAndCache(70,1547,1);
		public static string Text71() => CachedStrings[71]??DecodeAndCache(71,1548,3);
		public static string Text72() => CachedStrings[72]??DecodeAndCache(72,1551,2);
		public static string Text73() => CachedStrings[73]??DecodeAndCache(73,1553,27);
		public static string Text74() => CachedStrings[74]??DecodeAndCache(74,1580,29);
		public static string Text75() => CachedStrings[75]??DecodeAndCache(75,1609,86);
		public static string Text76() => CachedStrings[76]??DecodeAndCache(76,1695,6);
		public static string Text77() => CachedStrings[77]??DecodeAndCache(77,1701,17);
		/// <summary>
		/// 37 bytes from 1718 end at 1755, where Text79 takes the next 46 bytes up to 1801.
		/// </summary>
		public static string Text78() => CachedStrings[78]??DecodeAndCache(78,1718,37);
		public static string Text79() => CachedStrings[79]??DecodeAndCache(79,1755,46);
		public static string Text80() => CachedStrings[80]??DecodeAndCache(80,1801,20);
		public static string Text81() => CachedStrings[81]??DecodeAndCache(81,1821,97);
		public static string Text82() => CachedStrings[82]??DecodeAndCache(82,1918,14);
		public static string Text83() => CachedStrings[83]??DecodeAndCache(83,1932,17);
		public static string Text84() => CachedStrings[84]??DecodeAndCache(84,1949,39);
		public static string Text85() => CachedStrings[85]??DecodeAndCache(85,1988,24);
		public static string Text86() => CachedStrings[86]??DecodeAndCache(86,2012,23);
		public static string Text87() => CachedStrings[87]??DecodeAndCache(87,2035,11);
		public static string Text88() => CachedStrings[88]??DecodeAndCache(88,2046,5);
		public static string Text89() => CachedStrings[89]??DecodeAndCache(89,2051,15);
		public static string Text90() => CachedStrings[90]??DecodeAndCache(90,2066,5);
		public static string Text91() => CachedStrings[91]??DecodeAndCache(91,2071,4);
		public static string Text92() => CachedStrings[92]??DecodeAndCache(92,2075,11);
		/// <summary>
		/// Text93 reads 101 bytes from 2086, and 2086 + 101 = 2187, the offset used by Text94.
		/// </summary>
		public static string Text93() => CachedStrings[93]??DecodeAndCache(93,2086,101);
		public static string Text94() => CachedStrings[94]??DecodeAndCache(94,2187,14);
		public static string Text95() => CachedStrings[95]??DecodeAndCache(95,2201,14);
		public static string Text96() => CachedStrings[96]??DecodeAndCache(96,2215,13);
		public static string Text97() => CachedStrings[97]??DecodeAndCache(97,2228,11);
		public static string Text98() => CachedStrings[98]??DecodeAndCache(98,2239,14);
		public static string Text99() => CachedStrings[99]??DecodeAndCache(99,2253,19);
		public static string Text100() => CachedStrings[100]??DecodeAndCache(100,2272,7);
		public static string Text101() => CachedStrings[101]??DecodeAndCache(101,2279,21);
		public static string Text102() => CachedStrings[102]??DecodeAndCache(102,2300,10);
		/// <summary>
		/// 12 bytes from 2310 end at 2322, matching the start of Text104.
		/// </summary>
		public static string Text103() => CachedStrings[103]??DecodeAndCache(103,2310,12);
		public static string Text104() => CachedStrings[104]??DecodeAndCache(104,2322,7);
		public static string Text105() => CachedStrings[105]??DecodeAndCache(105,2329,8);
		public static string Text106() => CachedStrings[106]??DecodeAndCache(106,2337,8);
		public static string Text107() => CachedStrings[107]??DecodeAndCache(107,2345,7);
		public static string Text108() => CachedStrings[108]??DecodeAndCache(108,2352,6);
		public static string Text109() => CachedStrings[109]??DecodeAndCache(109,2358,11);
		public static string Text110() => CachedStrings[110]??DecodeAndCache(110,2369,3);
		public static string Text111() => CachedStrings[111]??DecodeAndCache(111,2372,11);
		public static string Text112() => CachedStrings[112]??DecodeAndCache(112,2383,2);
		/// <summary>
		/// Text112 took 2 bytes at 2383, so this single byte sits at 2385, and Text114 resumes at
		/// 2386.
		/// </summary>
		public static string Text113() => CachedStrings[113]??DecodeAndCache(113,2385,1);
		public static string Text114() => CachedStrings[114]??DecodeAndCache(114,2386,31);
		public static string Text115() => CachedStrings[115]??DecodeAndCache(115,2417,9);
		public static string Text116() => CachedStrings[116]??DecodeAndCache(116,2426,15);
		public static string Text117() => CachedStrings[117]??DecodeAndCache(117,2441,8);
		public static string Text118() => CachedStrings[118]??DecodeAndCache(118,2449,11);
		public static string Text119() => CachedStrings[119]??DecodeAndCache(119,2460,4);
		public static string Text120() => CachedStrings[120]??DecodeAndCache(120,2464,12);
		public static string Text121() => CachedStrings[121]??DecodeAndCache(121,2476,13);
		public static string Text122() => CachedStrings[122]??DecodeAndCache(122,2489,10);
		public static string Text123() => CachedStrings[123]??DecodeAndCache(123,2499,17);
		public static string Text124() => CachedStrings[124]??DecodeAndCache(124,2516,18);
		public static string Text125() => CachedStrings[125]??DecodeAndCache(125,2534,12);
		public static string Text126() => CachedStrings[126]??DecodeAndCache(126,2546,11);
		public static string Text127() => CachedStrings[127]??DecodeAndCache(127,2557,7);
		/// <summary>
		/// 5 bytes from 2564 end at 2569, where Text129 begins.
		/// </summary>
		public static string Text128() => CachedStrings[128]??DecodeAndCache(128,2564,5);
		public static string Text129() => CachedStrings[129]??DecodeAndCache(129,2569,9);
		public static string Text130() => CachedStrings[130]??DecodeAndCache(130,2578,10);
		public static string Text131() => CachedStrings[131]??DecodeAndCache(131,2588,15);
		public static string Text132() => CachedStrings[132]??DecodeAndCache(132,2603,13);
		public static string Text133() => CachedStrings[133]??DecodeAndCache(133,2616,3);
		public static string Text134() => CachedStrings[134]??DecodeAndCache(134,2619,15);
		public static string Text135() => CachedStrings[135]??DecodeAndCache(135,2634,21);
		public static string Text136() => CachedStrings[136]??DecodeAndCache(136,2655,11);
		public static string Text137() => CachedStrings[137]??DecodeAndCache(137,2666,36);
		public static string Text138() => CachedStrings[138]??DecodeAndCache(138,2702,3);
		public static string Text139() => CachedStrings[139]??DecodeAndCache(139,2705,21);
		public static string Text140() => CachedStrings[140]??DecodeAndCache(140,2726,23);
		public static string Text141() => CachedStrings[141]??DecodeAndCache(141,2749,14);
		public static string Text142() => CachedStrings[142]??DecodeAndCache(142,2763,22);
		public static string Text143() => CachedStrings[143]??DecodeAndCache(143,2785,18);
		/// <summary>
		/// One-byte entry at 2803; Text145 starts directly after it at 2804.
		/// </summary>
		public static string Text144() => CachedStrings[144]??DecodeAndCache(144,2803,1);
		public static string Text145() => CachedStrings[145]??DecodeAndCache(145,2804,31);
		public static string Text146() => CachedStrings[146]??DecodeAndCache(146,2835,19);
		public static string Text147() => CachedStrings[147]??DecodeAndCache(147,2854,3);
		public static string Text148() => CachedStrings[148]??DecodeAndCache(148,2857,53);
		public static string Text149() => CachedStrings[149]??DecodeAndCache(149,2910,69);
		public static string Text150() => CachedStrings[150]??DecodeAndCache(150,2979,4);
		public static string Text151() => CachedStrings[151]??DecodeAndCache(151,2983,6);
		public static string Text152() => CachedStrings[152]??DecodeAndCache(152,2989,7);
		public static string Text153() => CachedStrings[153]??DecodeAndCache(153,2996,6);
		public static string Text154() => CachedStrings[154]??DecodeAndCache(154,3002,71);
		public static string Text155() => CachedStrings[155]??DecodeAndCache(155,3073,28);
		public static string Text156() => CachedStrings[156]??DecodeAndCache(156,3101,52);
		/// <summary>
		/// The longest range in the table: 207 bytes from 3153, ending at 3360 where Text158
		/// starts. Long entries cost nothing until first requested, because decoding happens only
		/// on the first call for that slot.
		/// </summary>
		public static string Text157() => CachedStrings[157]??DecodeAndCache(157,3153,207);
		/// <summary>
		/// 145 bytes from 3360 end at 3505, the offset of Text159.
		/// </summary>
		public static string Text158() => CachedStrings[158]??DecodeAndCache(158,3360,145);
		public static string Text159() => CachedStrings[159]??DecodeAndCache(159,3505,20);
		public static string Text160() => CachedStrings[160]??DecodeAndCache(160,3525,55);
		public static string Text161() => CachedStrings[161]??DecodeAndCache(161,3580,17);
		public static string Text162() => CachedStrings[162]??DecodeAndCache(162,3597,29);
		public static string Text163() => CachedStrings[163]??DecodeAndCache(163,3626,42);
		public static string Text164() => CachedStrings[164]??DecodeAndCache(164,3668,5);
		public static string Text165() => CachedStrings[165]??DecodeAndCache(165,3673,18);
		public static string Text166() => CachedStrings[166]??DecodeAndCache(166,3691,2);
		public static string Text167() => CachedStrings[167]??DecodeAndCache(167,3693,51);
		public static string Text168() => CachedStrings[168]??DecodeAndCache(168,3744,1);
		public static string Text169() => CachedStrings[169]??DecodeAndCache(169,3745,45);
		public static string Text170() => CachedStrings[170]??DecodeAndCache(170,3790,18);
		public static string Text171() => CachedStrings[171]??DecodeAndCache(171,3808,53);
		public static string Text172() => CachedStrings[172]??DecodeAndCache(172,3861,47);
		/// <summary>
		/// 6 bytes from 3908 end at 3914, where Text174 begins.
		/// </summary>
		public static string Text173() => CachedStrings[173]??DecodeAndCache(173,3908,6);
		public static string Text174() => CachedStrings[174]??DecodeAndCache(174,3914,16);
		public static string Text175() => CachedStrings[175]??DecodeAndCache(175,3930,12);
		public static string Text176() => CachedStrings[176]??DecodeAndCache(176,3942,4);
		public static string Text177() => CachedStrings[177]??DecodeAndCache(177,3946,6);
		public static string Text178() => CachedStrings[178]??DecodeAndCache(178,3952,6);
		public static string Text179() => CachedStrings[179]??DecodeAndCache(179,3958,65);
		public static string Text180() => CachedStrings[180]??DecodeAndCache(180,4023,95);
		public static string Text181() => CachedStrings[181]??DecodeAndCache(181,4118,13);
		public static string Text182() => CachedStrings[182]??DecodeAndCache(182,4131,12);
		public static string Text183() => CachedStrings[183]??DecodeAndCache(183,4143,4);
		public static string Text184() => CachedStrings[184]??DecodeAndCache(184,4147,11);
		public static string Text185() => CachedStrings[185]??DecodeAndCache(185,4158,13);
		public static string Text186() => CachedStrings[186]??DecodeAndCache(186,4171,2);
		public static string Text187() => CachedStrings[187]??DecodeAndCache(187,4173,13);
		/// <summary>
		/// 9 bytes from 4186 end at 4195, the start of Text189.
		/// </summary>
		public static string Text188() => CachedStrings[188]??DecodeAndCache(188,4186,9);
		public static string Text189() => CachedStrings[189]??DecodeAndCache(189,4195,11);
		public static string Text190() => CachedStrings[190]??DecodeAndCache(190,4206,3);
		public static string Text191() => CachedStrings[191]??DecodeAndCache(191,4209,32);
		public static string Text192() => CachedStrings[192]??DecodeAndCache(192,4241,8);
		public static string Text193() => CachedStrings[193]??DecodeAndCache(193,4249,7);
		public static string Text194() => CachedStrings[194]??DecodeAndCache(194,4256,12);
		public static string Text195() => CachedStrings[195]??DecodeAndCache(195,4268,21);
		public static string Text196() => CachedStrings[196]??DecodeAndCache(196,4289,17);
		public static string Text197() => CachedStrings[197]??DecodeAndCache(197,4306,19);
		public static string Text198() => CachedStrings[198]??DecodeAndCache(198,4325,12);
		public static string Text199() => CachedStrings[199]??DecodeAndCache(199,4337,6);
		public static string Text200() => CachedStrings[200]??DecodeAndCache(200,4343,69);
		public static string Text201() => CachedStrings[201]??DecodeAndCache(201,4412,18);
		public static string Text202() => CachedStrings[202]??DecodeAndCache(202,4430,25);
		public static string Text203() => CachedStrings[203]??DecodeAndCache(203,4455,64);
		/// <summary>
		/// Text203 ends at 4455 + 64 = 4519, so this one-byte range sits at 4519, and Text205
		/// begins at 4520.
		/// </summary>
		public static string Text204() => CachedStrings[204]??DecodeAndCache(204,4519,1);
		public static string Text205() => CachedStrings[205]??DecodeAndCache(205,4520,2);
		public static string Text206() => CachedStrings[206]??DecodeAndCache(206,4522,5);
		public static string Text207() => CachedStrings[207]??DecodeAndCache(207,4527,24);
		public static string Text208() => CachedStrings[208]??DecodeAndCache(208,4551,49);
		public static string Text209() => CachedStrings[209]??DecodeAndCache(209,4600,64);
		public static string Text210() => CachedStrings[210]??DecodeAndCache(210,4664,59);
		public static string Text211() => CachedStrings[211]??DecodeAndCache(211,4723,54);
		public static string Text212() => CachedStrings[212]??DecodeAndCache(212,4777,44);
		/// <summary>
		/// 31 bytes from 4821 end at 4852, where Text214 reads its 9 bytes.
		/// </summary>
		public static string Text213() => CachedStrings[213]??DecodeAndCache(213,4821,31);
		public static string Text214() => CachedStrings[214]??DecodeAndCache(214,4852,9);
		public static string Text215() => CachedStrings[215]??DecodeAndCache(215,4861,1);
		public static string Text216() => CachedStrings[216]??DecodeAndCache(216,4862,1);
		public static string Text217() => CachedStrings[217]??DecodeAndCache(217,4863,62);
		public static string Text218() => CachedStrings[218]??DecodeAndCache(218,4925,4);
		public static string Text219() => CachedStrings[219]??DecodeAndCache(219,4929,4);
		public static string Text220() => CachedStrings[220]??DecodeAndCache(220,4933,62);
		public static string Text221() => CachedStrings[221]??DecodeAndCache(221,4995,34);
		/// <summary>
		/// Five two-byte ranges in a row start here, at 5029, 5031, 5033, 5035 and 5037. Each
		/// offset is the previous one plus 2, and Text227 then begins at 5039.
		/// </summary>
		public static string Text222() => CachedStrings[222]??DecodeAndCache(222,5029,2);
		public static string Text223() => CachedStrings[223]??DecodeAndCache(223,5031,2);
		public static string Text224() => CachedStrings[224]??DecodeAndCache(224,5033,2);
		public static string Text225() => CachedStrings[225]??DecodeAndCache(225,5035,2);
		public static string Text226() => CachedStrings[226]??DecodeAndCache(226,5037,2);
		public static string Text227() => CachedStrings[227]??DecodeAndCache(227,5039,53);
		public static string Text228() => CachedStrings[228]??DecodeAndCache(228,5092,2);
		public static string Text229() => CachedStrings[229]??DecodeAndCache(229,5094,27);
		public static string Text230() => CachedStrings[230]??DecodeAndCache(230,5121,14);
		public static string Text231() => CachedStrings[231]??DecodeAndCache(231,5135,26);
		public static string Text232() => CachedStrings[232]??DecodeAndCache(232,5161,84);
		/// <summary>
		/// 78 bytes from 5245 end at 5323, matching Text234's offset.
		/// </summary>
		public static string Text233() => CachedStrings[233]??DecodeAndCache(233,5245,78);
		public static string Text234() => CachedStrings[234]??DecodeAndCache(234,5323,53);
		public static string Text235() => CachedStrings[235]??DecodeAndCache(235,5376,1);
		public static string Text236() => CachedStrings[236]??DecodeAndCache(236,5377,8);
		public static string Text237() => CachedStrings[237]??DecodeAndCache(237,5385,67);
		public static string Text238() => CachedStrings[238]??DecodeAndCache(238,5452,4);
		/// <summary>
		/// A run of short ranges starts at 5456: one byte there, two bytes at 5457, then single
		/// bytes at 5459 through 5463. Text246 begins at 5464.
		/// </summary>
		public static string Text239() => CachedStrings[239]??DecodeAndCache(239,5456,1);
		public static string Text240() => CachedStrings[240]??DecodeAndCache(240,5457,2);
		public static string Text241() => CachedStrings[241]??DecodeAndCache(241,5459,1);
		public static string Text242() => CachedStrings[242]??DecodeAndCache(242,5460,1);
		public static string Text243() => CachedStrings[243]??DecodeAndCache(243,5461,1);
		public static string Text244() => CachedStrings[244]??DecodeAndCache(244,5462,1);
		public static string Text245() => CachedStrings[245]??DecodeAndCache(245,5463,1);
		public static string Text246() => CachedStrings[246]??DecodeAndCache(246,5464,21);
		public static string Text247() => CachedStrings[247]??DecodeAndCache(247,5485,7);
		/// <summary>
		/// 38 bytes from 5492 end at 5530, where the one-byte Text249 sits.
		/// </summary>
		public static string Text248() => CachedStrings[248]??DecodeAndCache(248,5492,38);
		public static string Text249() => CachedStrings[249]??DecodeAndCache(249,5530,1);
		public static string Text250() => CachedStrings[250]??DecodeAndCache(250,5531,2);
		public static string Text251() => CachedStrings[251]??DecodeAndCache(251,5533,6);
		public static string Text252() => CachedStrings[252]??DecodeAndCache(252,5539,9);
		public static string Text253() => CachedStrings[253]??DecodeAndCache(253,5548,13);
		public static string Text254() => CachedStrings[254]??DecodeAndCache(254,5561,10);
		public static string Text255() => CachedStrings[255]??DecodeAndCache(255,5571,19);
		public static string Text256() => CachedStrings[256]??DecodeAndCache(256,5590,8);
		public static string Text257() => CachedStrings[257]??DecodeAndCache(257,5598,9);
		/// <summary>
		/// 112 bytes from 5607 end at 5719, matching Text259's offset. Text259 then adds 91 bytes
		/// to reach 5810.
		/// </summary>
		public static string Text258() => CachedStrings[258]??DecodeAndCache(258,5607,112);
		public static string Text259() => CachedStrings[259]??DecodeAndCache(259,5719,91);
		public static string Text260() => CachedStrings[260]??DecodeAndCache(260,5810,9);
		public static string Text261() => CachedStrings[261]??DecodeAndCache(261,5819,83);
		public static string Text262() => CachedStrings[262]??DecodeAndCache(262,5902,4);
		public static string Text263() => CachedStrings[263]??DecodeAndCache(263,5906,45);
		public static string Text264() => CachedStrings[264]??DecodeAndCache(264,5951,39);
		public static string Text265() => CachedStrings[265]??DecodeAndCache(265,5990,11);
		public static string Text266() => CachedStrings[266]??DecodeAndCache(266,6001,65);
		public static string Text267() => CachedStrings[267]??DecodeAndCache(267,6066,10);
		public static string Text268() => CachedStrings[268]??DecodeAndCache(268,6076,41);
		public static string Text269() => CachedStrings[269]??DecodeAndCache(269,6117,33);
		public static string Text270() => CachedStrings[270]??DecodeAndCache(270,6150,13);
		public static string Text271() => CachedStrings[271]??DecodeAndCache(271,6163,7);
		public static string Text272() => CachedStrings[272]??DecodeAndCache(272,6170,5);
		/// <summary>
		/// 5 bytes from 6175 end at 6180, the start of Text274.
		/// </summary>
		public static string Text273() => CachedStrings[273]??DecodeAndCache(273,6175,5);
		public static string Text274() => CachedStrings[274]??DecodeAndCache(274,6180,6);
		public static string Text275() => CachedStrings[275]??DecodeAndCache(275,6186,4);
		public static string Text276() => CachedStrings[276]??DecodeAndCache(276,6190,4);
		public static string Text277() => CachedStrings[277]??DecodeAndCache(277,6194,6);
		public static string Text278() => CachedStrings[278]??DecodeAndCache(278,6200,5);
		public static string Text279() => CachedStrings[279]??DecodeAndCache(279,6205,12);
		public static string Text280() => CachedStrings[280]??DecodeAndCache(280,6217,6);
		public static string Text281() => CachedStrings[281]??DecodeAndCache(281,6223,9);
		public static string Text282() => CachedStrings[282]??DecodeAndCache(282,6232,4);
		/// <summary>
		/// 8 bytes from 6236 end at 6244, where Text284 begins.
		/// </summary>
		public static string Text283() => CachedStrings[283]??DecodeAndCache(283,6236,8);
		public static string Text284() => CachedStrings[284]??DecodeAndCache(284,6244,6);
		public static string Text285() => CachedStrings[285]??DecodeAndCache(285,6250,13);
		public static string Text286() => CachedStrings[286]??DecodeAndCache(286,6263,13);
		public static string Text287() => CachedStrings[287]??DecodeAndCache(287,6276,39);
		public static string Text288() => CachedStrings[288]??DecodeAndCache(288,6315,24);
		public static string Text289() => CachedStrings[289]??DecodeAndCache(289,6339,17);
		public static string Text290() => CachedStrings[290]??DecodeAndCache(290,6356,40);
		public static string Text291() => CachedStrings[291]??DecodeAndCache(291,6396,1);
		public static string Text292() => CachedStrings[292]??DecodeAndCache(292,6397,66);
		public static string Text293() => CachedStrings[293]??DecodeAndCache(293,6463,67);
		public static string Text294() => CachedStrings[294]??DecodeAndCache(294,6530,2);
		/// <summary>
		/// 170 bytes from 6532 reach 6702, where the two-byte Text296 starts.
		/// </summary>
		public static string Text295() => CachedStrings[295]??DecodeAndCache(295,6532,170);
		public static string Text296() => CachedStrings[296]??DecodeAndCache(296,6702,2);
		public static string Text297() => CachedStrings[297]??DecodeAndCache(297,6704,60);
		public static string Text298() => CachedStrings[298]??DecodeAndCache(298,6764,38);
		/// <summary>
		/// Two single-byte ranges follow each other at 6802 and 6803, and Text301 continues at
		/// 6804.
		/// </summary>
		public static string Text299() => CachedStrings[299]??DecodeAndCache(299,6802,1);
		public static string Text300() => CachedStrings[300]??DecodeAndCache(300,6803,1);
		public static string Text301() => CachedStrings[301]??DecodeAndCache(301,6804,23);
		public static string Text302() => CachedStrings[302]??DecodeAndCache(302,6827,20);
		public static string Text303() => CachedStrings[303]??DecodeAndCache(303,6847,36);
		public static string Text304() => CachedStrings[304]??DecodeAndCache(304,6883,21);
		public static string Text305() => CachedStrings[305]??DecodeAndCache(305,6904,45);
		public static string Text306() => CachedStrings[306]??DecodeAndCache(306,6949,21);
		public static string Text307() => CachedStrings[307]??DecodeAndCache(307,6970,36);
		public static string Text308() => CachedStrings[308]??DecodeAndCache(308,7006,36);
		/// <summary>
		/// 136 bytes from 7042 end at 7178, the start of Text310.
		/// </summary>
		public static string Text309() => CachedStrings[309]??DecodeAndCache(309,7042,136);
		public static string Text310() => CachedStrings[310]??DecodeAndCache(310,7178,18);
		public static string Text311() => CachedStrings[311]??DecodeAndCache(311,7196,46);
		public static string Text312() => CachedStrings[312]??DecodeAndCache(312,7242,29);
		public static string Text313() => CachedStrings[313]??DecodeAndCache(313,7271,4);
		public static string Text314() => CachedStrings[314]??DecodeAndCache(314,7275,1);
		public static string Text315() => CachedStrings[315]??DecodeAndCache(315,7276,95);
		public static string Text316() => CachedStrings[316]??DecodeAndCache(316,7371,23);
		public static string Text317() => CachedStrings[317]??DecodeAndCache(317,7394,11);
		/// <summary>
		/// 91 bytes from 7405 end at 7496, where Text319 begins.
		/// </summary>
		public static string Text318() => CachedStrings[318]??DecodeAndCache(318,7405,91);
		public static string Text319() => CachedStrings[319]??DecodeAndCache(319,7496,47);
		public static string Text320() => CachedStrings[320]??DecodeAndCache(320,7543,62);
		public static string Text321() => CachedStrings[321]??DecodeAndCache(321,7605,78);
		public static string Text322() => CachedStrings[322]??DecodeAndCache(322,7683,16);
		public static string Text323() => CachedStrings[323]??DecodeAndCache(323,7699,26);
		public static string Text324() => CachedStrings[324]??DecodeAndCache(324,7725,23);
		public static string Text325() => CachedStrings[325]??DecodeAndCache(325,7748,25);
		public static string Text326() => CachedStrings[326]??DecodeAndCache(326,7773,27);
		public static string Text327() => CachedStrings[327]??DecodeAndCache(327,7800,4);
		public static string Text328() => CachedStrings[328]??DecodeAndCache(328,7804,4);
		public static string Text329() => CachedStrings[329]??DecodeAndCache(329,7808,55);
		public static string Text330() => CachedStrings[330]??DecodeAndCache(330,7863,64);
		public static string Text331() => CachedStrings[331]??DecodeAndCache(331,7927,73);
		public static string Text332() => CachedStrings[332]??DecodeAndCache(332,8000,43);
		/// <summary>
		/// Text332 covers 8000 through 8042, so this 9-byte range starts at 8043 and ends at 8052,
		/// where Text334 begins.
		/// </summary>
		public static string Text333() => CachedStrings[333]??DecodeAndCache(333,8043,9);
		public static string Text334() => CachedStrings[334]??DecodeAndCache(334,8052,65);
		public static string Text335() => CachedStrings[335]??DecodeAndCache(335,8117,56);
		public static string Text336() => CachedStrings[336]??DecodeAndCache(336,8173,33);
		public static string Text337() => CachedStrings[337]??DecodeAndCache(337,8206,17);
		public static string Text338() => CachedStrings[338]??DecodeAndCache(338,8223,21);
		public static string Text339() => CachedStrings[339]??DecodeAndCache(339,8244,12);
		public static string Text340() => CachedStrings[340]??DecodeAndCache(340,8256,32);
		public static string Text341() => CachedStrings[341]??DecodeAndCache(341,8288,10);
		public static string Text342() => CachedStrings[342]??DecodeAndCache(342,8298,4);
		/// <summary>
		/// 58 bytes from 8302 end at 8360, the offset of Text344.
		/// </summary>
		public static string Text343() => CachedStrings[343]??DecodeAndCache(343,8302,58);
		public static string Text344() => CachedStrings[344]??DecodeAndCache(344,8360,4);
		public static string Text345() => CachedStrings[345]??DecodeAndCache(345,8364,10);
		public static string Text346() => CachedStrings[346]??DecodeAndCache(346,8374,8);
		public static string Text347() => CachedStrings[347]??DecodeAndCache(347,8382,10);
		public static string Text348() => CachedStrings[348]??DecodeAndCache(348,8392,4);
		public static string Text349() => CachedStrings[349]??DecodeAndCache(349,8396,9);
		public static string Text350() => CachedStrings[350]??DecodeAndCache(350,8405,8);
		public static string Text351() => CachedStrings[351]??DecodeAndCache(351,8413,8);
		public static string Text352() => CachedStrings[352]??DecodeAndCache(352,8421,17);
		public static string Text353() => CachedStrings[353]??DecodeAndCache(353,8438,30);
		/// <summary>
		/// Single byte at 8468, between Text353, which ends at 8438 + 30 = 8468, and Text355 at
		/// 8469.
		/// </summary>
		public static string Text354() => CachedStrings[354]??DecodeAndCache(354,8468,1);
		public static string Text355() => CachedStrings[355]??DecodeAndCache(355,8469,51);
		public static string Text356() => CachedStrings[356]??DecodeAndCache(356,8520,29);
		public static string Text357() => CachedStrings[357]??DecodeAndCache(357,8549,20);
		public static string Text358() => CachedStrings[358]??DecodeAndCache(358,8569,59);
		public static string Text359() => CachedStrings[359]??DecodeAndCache(359,8628,50);
		public static string Text360() => CachedStrings[360]??DecodeAndCache(360,8678,8);
		public static string Text361() => CachedStrings[361]??DecodeAndCache(361,8686,53);
		public static string Text362() => CachedStrings[362]??DecodeAndCache(362,8739,10);
		/// <summary>
		/// 93 bytes from 8749 end at 8842, where Text364 starts.
		/// </summary>
		public static string Text363() => CachedStrings[363]??DecodeAndCache(363,8749,93);
		public static string Text364() => CachedStrings[364]??DecodeAndCache(364,8842,51);
		public static string Text365() => CachedStrings[365]??DecodeAndCache(365,8893,33);
		public static string Text366() => CachedStrings[366]??DecodeAndCache(366,8926,45);
		public static string Text367() => CachedStrings[367]??DecodeAndCache(367,8971,16);
		public static string Text368() => CachedStrings[368]??DecodeAndCache(368,8987,25);
		public static string Text369() => CachedStrings[369]??DecodeAndCache(369,9012,39);
		public static string Text370() => CachedStrings[370]??DecodeAndCache(370,9051,2);
		public static string Text371() => CachedStrings[371]??DecodeAndCache(371,9053,23);
		public static string Text372() => CachedStrings[372]??DecodeAndCache(372,9076,18);
		public static string Text373() => CachedStrings[373]??DecodeAndCache(373,9094,51);
		public static string Text374() => CachedStrings[374]??DecodeAndCache(374,9145,10);
		public static string Text375() => CachedStrings[375]??DecodeAndCache(375,9155,2);
		public static string Text376() => CachedStrings[376]??DecodeAndCache(376,9157,1);
		public static string Text377() => CachedStrings[377]??DecodeAndCache(377,9158,12);
		/// <summary>
		/// 51 bytes from 9170 end at 9221, the start of Text379.
		/// </summary>
		public static string Text378() => CachedStrings[378]??DecodeAndCache(378,9170,51);
		public static string Text379() => CachedStrings[379]??DecodeAndCache(379,9221,88);
		public static string Text380() => CachedStrings[380]??DecodeAndCache(380,9309,8);
		public static string Text381() => CachedStrings[381]??DecodeAndCache(381,9317,9);
		public static string Text382() => CachedStrings[382]??DecodeAndCache(382,9326,36);
		public static string Text383() => CachedStrings[383]??DecodeAndCache(383,9362,7);
		public static string Text384() => CachedStrings[384]??DecodeAndCache(384,9369,8);
		public static string Text385() => CachedStrings[385]??DecodeAndCache(385,9377,6);
		public static string Text386() => CachedStrings[386]??DecodeAndCache(386,9383,16);
		public static string Text387() => CachedStrings[387]??DecodeAndCache(387,9399,51);
		public static string Text388() => CachedStrings[388]??DecodeAndCache(388,9450,40);
		/// <summary>
		/// Alternating 3- and 4-byte ranges at 9490, 9493, 9497 and 9500 end at 9504, where Text393
		/// begins.
		/// </summary>
		public static string Text389() => CachedStrings[389]??DecodeAndCache(389,9490,3);
		public static string Text390() => CachedStrings[390]??DecodeAndCache(390,9493,4);
		public static string Text391() => CachedStrings[391]??DecodeAndCache(391,9497,3);
		public static string Text392() => CachedStrings[392]??DecodeAndCache(392,9500,4);
		public static string Text393() => CachedStrings[393]??DecodeAndCache(393,9504,60);
		public static string Text394() => CachedStrings[394]??DecodeAndCache(394,9564,65);
		public static string Text395() => CachedStrings[395]??DecodeAndCache(395,9629,86);
		public static string Text396() => CachedStrings[396]??DecodeAndCache(396,9715,47);
		public static string Text397() => CachedStrings[397]??DecodeAndCache(397,9762,22);
		public static string Text398() => CachedStrings[398]??DecodeAndCache(398,9784,3);
		public static string Text399() => CachedStrings[399]??DecodeAndCache(399,9787,63);
		public static string Text400() => CachedStrings[400]??DecodeAndCache(400,9850,37);
		public static string Text401() => CachedStrings[401]??DecodeAndCache(401,9887,44);
		public static string Text402() => CachedStrings[402]??DecodeAndCache(402,9931,33);
		/// <summary>
		/// 43 bytes from 9964 end at 10007, the offset of Text404.
		/// </summary>
		public static string Text403() => CachedStrings[403]??DecodeAndCache(403,9964,43);
		public static string Text404() => CachedStrings[404]??DecodeAndCache(404,10007,53);
		public static string Text405() => CachedStrings[405]??DecodeAndCache(405,10060,55);
		public static string Text406() => CachedStrings[406]??DecodeAndCache(406,10115,32);
		public static string Text407() => CachedStrings[407]??DecodeAndCache(407,10147,39);
		public static string Text408() => CachedStrings[408]??DecodeAndCache(408,10186,23);
		public static string Text409() => CachedStrings[409]??DecodeAndCache(409,10209,29);
		public static string Text410() => CachedStrings[410]??DecodeAndCache(410,10238,36);
		public static string Text411() => CachedStrings[411]??DecodeAndCache(411,10274,55);
		public static string Text412() => CachedStrings[412]??DecodeAndCache(412,10329,27);
		/// <summary>
		/// 61 bytes from 10356 end at 10417, where Text414 starts.
		/// </summary>
		public static string Text413() => CachedStrings[413]??DecodeAndCache(413,10356,61);
		public static string Text414() => CachedStrings[414]??DecodeAndCache(414,10417,86);
		public static string Text415() => CachedStrings[415]??DecodeAndCache(415,10503,37);
		public static string Text416() => CachedStrings[416]??DecodeAndCache(416,10540,9);
		/// <summary>
		/// 97 bytes from 10549 end at 10646, matching Text418's offset.
		/// </summary>
		public static string Text417() => CachedStrings[417]??DecodeAndCache(417,10549,97);
		public static string Text418() => CachedStrings[418]??DecodeAndCache(418,10646,73);
		public static string Text419() => CachedStrings[419]??DecodeAndCache(419,10719,31);
		public static string Text420() => CachedStrings[420]??DecodeAndCache(420,10750,9);
		public static string Text421() => CachedStrings[421]??DecodeAndCache(421,10759,26);
		public static string Text422() => CachedStrings[422]??DecodeAndCache(422,10785,25);
		/// <summary>
		/// 33 bytes from 10810 end at 10843, where Text424 begins.
		/// </summary>
		public static string Text423() => CachedStrings[423]??DecodeAndCache(423,10810,33);
		public static string Text424() => CachedStrings[424]??DecodeAndCache(424,10843,12);
		public static string Text425() => CachedStrings[425]??DecodeAndCache(425,10855,11);
		public static string Text426() => CachedStrings[426]??DecodeAndCache(426,10866,12);
		public static string Text427() => CachedStrings[427]??DecodeAndCache(427,10878,60);
		public static string Text428() => CachedStrings[428]??DecodeAndCache(428,10938,4);
		public static string Text429() => CachedStrings[429]??DecodeAndCache(429,10942,8);
		public static string Text430() => CachedStrings[430]??DecodeAndCache(430,10950,28);
		public static string Text431() => CachedStrings[431]??DecodeAndCache(431,10978,66);
		public static string Text432() => CachedStrings[432]??DecodeAndCache(432,11044,40);
		/// <summary>
		/// 184 bytes from 11084 reach 11268, the offset of Text434.
		/// </summary>
		public static string Text433() => CachedStrings[433]??DecodeAndCache(433,11084,184);
		public static string Text434() => CachedStrings[434]??DecodeAndCache(434,11268,76);
		public static string Text435() => CachedStrings[435]??DecodeAndCache(435,11344,84);
		/// <summary>
		/// The final range reads 13 bytes from 11428 and ends at 11441. That is the furthest byte
		/// any accessor reads, so it sets the minimum size of EncodedData. Its slot index 436 sets
		/// the minimum CachedStrings length of 437.
		/// </summary>
		public static string Text436() => CachedStrings[436]??DecodeAndCache(436,11428,13);
	}
}
