/*
 * Serves a fixed set of text entries that are stored back to back as UTF-8 bytes in one shared
 * byte array and turned into .NET strings only when first asked for. Each numbered accessor owns
 * one cache slot, a fixed byte offset and a fixed byte length. It returns the cached string if
 * that slot is filled; otherwise it calls DecodeEntry, which decodes that byte range, stores the
 * result in the slot and returns it. Both static arrays are shared by every accessor and must be
 * assigned before the first accessor is called, with enough bytes and at least 452 slots.
 */
using System.Runtime.InteropServices;

namespace App.Resources
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal partial class StringTable
    {
        /// <summary>
        /// Holds the encoded text of every entry, one after another, with no separators or length
        /// prefixes. The boundaries exist only as the offset and length constants in the accessors.
        /// The highest range read is entry 451, at offset 10943 with 4 bytes, so the array needs at
        /// least 10947 bytes or that accessor throws ArgumentOutOfRangeException from GetString.
        /// Replacing the array after an entry has been read does not change that entry, because its
        /// decoded string stays in cache.
        /// </summary>
        internal static byte[] Utf8Bytes;
        /// <summary>
        /// Has one slot per accessor, indexed by the number in the accessor's name; null means not
        /// yet decoded. Accessors go up to index 451, so the array needs at least 452 elements. A
        /// shorter array makes the higher accessors throw IndexOutOfRangeException, and a null
        /// array makes every accessor throw NullReferenceException on its first read. Setting a
        /// slot back to null makes the next call decode that entry again from Utf8Bytes.
        /// </summary>
        internal static string[] cache;

        /// <summary>
        /// Decodes one byte range and memoizes the result. offset and length count bytes, not
        /// characters, so a range holding multi-byte UTF-8 sequences yields a string shorter than
        /// length. For example, two bytes forming one two-byte sequence decode to a one-character
        /// string. Callers pass the same index whose slot they just found null, so the store fills
        /// exactly the slot that was tested.
        /// </summary>
        private static string DecodeEntry(int index, int offset, int length)
        {
            // Encoding.UTF8 substitutes U+FFFD for malformed byte sequences instead of throwing. A
            // range that starts or ends inside a multi-byte character therefore still returns a
            // string, with replacement characters at the cut. A null Utf8Bytes throws
            // ArgumentNullException here, and offset plus length past the end of the array throws
            // ArgumentOutOfRangeException. In both cases nothing is cached, so the next call tries
            // again.
            string text = System.Text.Encoding.UTF8.GetString(Utf8Bytes, offset, length);
            // GetString returns a non-null string even for a zero length, so once this store runs,
            // the ?? test in the accessor never reaches DecodeEntry again for this index. There is
            // no lock. Two threads that both find the slot null each decode the range and each
            // gets an equal string; the later write replaces the earlier one.
            cache[index] = text;
            // Returns the string just decoded rather than rereading the slot, so the caller gets
            // this call's result even if another thread writes the same slot in between.
            return text;
        }

        /// <summary>
        /// Every accessor follows the same pattern: read its own slot, and on null decode its fixed
        /// byte range. Entry 0 covers bytes 0 through 4. The next entry starts at offset 5, which
        /// is 0 plus 5, so the ranges are laid end to end.
        /// </summary>
        public static string TextEntry0() => cache[0] ?? DecodeEntry(0, 0, 5);

        /// <summary>
        /// Offset 5 follows directly from entry 0 (0 + 5). A one-byte entry decodes to a
        /// one-character string when that byte is below 0x80; any other single byte is not a
        /// complete UTF-8 sequence and becomes U+FFFD.
        /// </summary>
        public static string TextEntry1() => cache[1] ?? DecodeEntry(1, 5, 1);

        /// <summary>
        /// Trace of the packing: 6 = 5 + 1, where entry 1 ends. This entry ends at 6 + 9 = 15,
        /// where entry 3 begins.
        /// </summary>
        public static string TextEntry2() => cache[2] ?? DecodeEntry(2, 6, 9);

        /// <summary>
        /// Covers bytes 15 through 31; entry 4 then starts at 32 = 15 + 17.
        /// </summary>
        public static string TextEntry3() => cache[3] ?? DecodeEntry(3, 15, 17);

        public static string TextEntry4() => cache[4] ?? DecodeEntry(4, 32, 1);

        /// <summary>
        /// The first argument to DecodeEntry must match the slot tested on the left of ??. If they
        /// differed, this accessor would find its own slot still null and decode on every call, and
        /// it would overwrite another accessor's slot with the wrong text.
        /// </summary>
        public static string TextEntry5() => cache[5] ?? DecodeEntry(5, 33, 4);

        public static string TextEntry6() => cache[6] ?? DecodeEntry(6, 37, 1);

        public static string TextEntry7() => cache[7] ?? DecodeEntry(7, 38, 7);

        public static string TextEntry8() => cache[8] ?? DecodeEntry(8, 45, 12);

        public static string TextEntry9() => cache[9] ?? DecodeEntry(9, 57, 17);

        /// <summary>
        /// Length 0 makes this the empty string. The empty string is non-null, so it is cached on
        /// the first call like any other entry, and the decode runs only once. Its offset 74 is
        /// where entry 9 ended (57 + 17).
        /// </summary>
        public static string TextEntry10() => cache[10] ?? DecodeEntry(10, 74, 0);

        /// <summary>
        /// Shares offset 74 with entry 10 because the zero-length entry occupies no bytes. This
        /// range runs from 74 through 139, and entry 12 starts at 140 = 74 + 66.
        /// </summary>
        public static string TextEntry11() => cache[11] ?? DecodeEntry(11, 74, 66);

        /// <summary>
        /// Offsets are absolute positions in Utf8Bytes, not distances from the previous entry.
        /// Inserting or removing bytes before a range therefore means changing the offset of that
        /// accessor and of every later one whose range lies past the change.
        /// </summary>
        public static string TextEntry12() => cache[12] ?? DecodeEntry(12, 140, 26);

        public static string TextEntry13() => cache[13] ?? DecodeEntry(13, 166, 58);

        public static string TextEntry14() => cache[14] ?? DecodeEntry(14, 224, 16);

        public static string TextEntry15() => cache[15] ?? DecodeEntry(15, 240, 65);

        /// <summary>
        /// After the first call, every call returns the same string object held in the slot.
        /// Reference comparison between two results of one accessor therefore succeeds once the
        /// slot is filled.
        /// </summary>
        public static string TextEntry16() => cache[16] ?? DecodeEntry(16, 305, 13);

        /// <summary>
        /// The accessors are public, but the enclosing class is internal, so they can be reached
        /// only from inside the assembly or from assemblies it grants internal access to.
        /// </summary>
        public static string TextEntry17() => cache[17] ?? DecodeEntry(17, 318, 61);

        public static string TextEntry18() => cache[18] ?? DecodeEntry(18, 379, 28);

        public static string TextEntry19() => cache[19] ?? DecodeEntry(19, 407, 13);

        public static string TextEntry20() => cache[20] ?? DecodeEntry(20, 420, 16);

        public static string TextEntry21() => cache[21] ?? DecodeEntry(21, 436, 26);

        public static string TextEntry22() => cache[22] ?? DecodeEntry(22, 462, 49);

        public static string TextEntry23() => cache[23] ?? DecodeEntry(23, 511, 101);

        public static string TextEntry24() => cache[24] ?? DecodeEntry(24, 612, 58);

        public static string TextEntry25() => cache[25] ?? DecodeEntry(25, 670, 4);

        public static string TextEntry26() => cache[26] ?? DecodeEntry(26, 674, 11);

        public static string TextEntry27() => cache[27] ?? DecodeEntry(27, 685, 5);

        public static string TextEntry28() => cache[28] ?? DecodeEntry(28, 690, 7);

        public static string TextEntry29() => cache[29] ?? DecodeEntry(29, 697, 7);

        public static string TextEntry30() => cache[30] ?? DecodeEntry(30, 704, 9);

        public static string TextEntry31() => cache[31] ?? DecodeEntry(31, 713, 13);

        public static string TextEntry32() => cache[32] ?? DecodeEntry(32, 726, 18);

        public static string TextEntry33() => cache[33] ?? DecodeEntry(33, 744, 10);

        public static string TextEntry34() => cache[34] ?? DecodeEntry(34, 754, 16);

        public static string TextEntry35() => cache[35] ?? DecodeEntry(35, 770, 12);

        public static string TextEntry36() => cache[36] ?? DecodeEntry(36, 782, 15);

        public static string TextEntry37() => cache[37] ?? DecodeEntry(37, 797, 15);

        public static string TextEntry38() => cache[38] ?? DecodeEntry(38, 812, 13);

        public static string TextEntry39() => cache[39] ?? DecodeEntry(39, 825, 7);

        /// <summary>
        /// A one-byte range, byte 832 only; entry 41 starts at 833 = 832 + 1.
        /// </summary>
        public static string TextEntry40() => cache[40] ?? DecodeEntry(40, 832, 1);

        public static string TextEntry41() => cache[41] ?? DecodeEntry(41, 833, 13);

        public static string TextEntry42() => cache[42] ?? DecodeEntry(42, 846, 5);

        public static string TextEntry43() => cache[43] ?? DecodeEntry(43, 851, 57);

        public static string TextEntry44() => cache[44] ?? DecodeEntry(44, 908, 9);

        public static string TextEntry45() => cache[45] ?? DecodeEntry(45, 917, 17);

        public static string TextEntry46() => cache[46] ?? DecodeEntry(46, 934, 19);

        public static string TextEntry47() => cache[47] ?? DecodeEntry(47, 953, 9);

        public static string TextEntry48() => cache[48] ?? DecodeEntry(48, 962, 68);

        public static string TextEntry49() => cache[49] ?? DecodeEntry(49, 1030, 9);

        public static string TextEntry50() => cache[50] ?? DecodeEntry(50, 1039, 2);

        public static string TextEntry51() => cache[51] ?? DecodeEntry(51, 1041, 20);

        public static string TextEntry52() => cache[52] ?? DecodeEntry(52, 1061, 26);

        public static string TextEntry53() => cache[53] ?? DecodeEntry(53, 1087, 7);

        public static string TextEntry54() => cache[54] ?? DecodeEntry(54, 1094, 45);

        public static string TextEntry55() => cache[55] ?? DecodeEntry(55, 1139, 20);

        public static string TextEntry56() => cache[56] ?? DecodeEntry(56, 1159, 52);

        public static string TextEntry57() => cache[57] ?? DecodeEntry(57, 1211, 36);

        public static string TextEntry58() => cache[58] ?? DecodeEntry(58, 1247, 24);

        public static string TextEntry59() => cache[59] ?? DecodeEntry(59, 1271, 88);

        public static string TextEntry60() => cache[60] ?? DecodeEntry(60, 1359, 18);

        public static string TextEntry61() => cache[61] ?? DecodeEntry(61, 1377, 39);

        public static string TextEntry62() => cache[62] ?? DecodeEntry(62, 1416, 7);

        public static string TextEntry63() => cache[63] ?? DecodeEntry(63, 1423, 1);

        public static string TextEntry64() => cache[64] ?? DecodeEntry(64, 1424, 11);

        public static string TextEntry65() => cache[65] ?? DecodeEntry(65, 1435, 1);

        public static string TextEntry66() => cache[66] ?? DecodeEntry(66, 1436, 2);

        public static string TextEntry67() => cache[67] ?? DecodeEntry(67, 1438, 3);

        public static string TextEntry68() => cache[68] ?? DecodeEntry(68, 1441, 19);

        public static string TextEntry69() => cache[69] ?? DecodeEntry(69, 1460, 27);

        public static string TextEntry70() => cache[70] ?? DecodeEntry(70, 1487, 29);

        /// <summary>
        /// An 86-byte range, bytes 1516 through 1601; entry 72 starts at 1602 = 1516 + 86.
        /// </summary>
        public static string TextEntry71() => cache[71] ?? DecodeEntry(71, 1516, 86);

        public static string TextEntry72() => cache[72] ?? DecodeEntry(72, 1602, 6);

        public static string TextEntry73() => cache[73] ?? DecodeEntry(73, 1608, 17);

        public static string TextEntry74() => cache[74] ?? DecodeEntry(74, 1625, 37);

        public static string TextEntry75() => cache[75] ?? DecodeEntry(75, 1662, 46);

        public static string TextEntry76() => cache[76] ?? DecodeEntry(76, 1708, 20);

        /// <summary>
        /// Covers bytes 1728 through 1824 (97 bytes). Because the decode runs only once per slot,
        /// the cost of a long range is paid on the first call alone.
        /// </summary>
        public static string TextEntry77() => cache[77] ?? DecodeEntry(77, 1728, 97);

        public static string TextEntry78() => cache[78] ?? DecodeEntry(78, 1825, 14);

        public static string TextEntry79() => cache[79] ?? DecodeEntry(79, 1839, 17);

        public static string TextEntry80() => cache[80] ?? DecodeEntry(80, 1856, 39);

        public static string TextEntry81() => cache[81] ?? DecodeEntry(81, 1895, 24);

        public static string TextEntry82() => cache[82] ?? DecodeEntry(82, 1919, 23);

        public static string TextEntry83() => cache[83] ?? DecodeEntry(83, 1942, 11);

        public static string TextEntry84() => cache[84] ?? DecodeEntry(84, 1953, 5);

        public static string TextEntry85() => cache[85] ?? DecodeEntry(85, 1958, 15);

        public static string TextEntry86() => cache[86] ?? DecodeEntry(86, 1973, 5);

        public static string TextEntry87() => cache[87] ?? DecodeEntry(87, 1978, 4);

        public static string TextEntry88() => cache[88] ?? DecodeEntry(88, 1982, 11);

        /// <summary>
        /// A 101-byte range, 1993 through 2093; entry 90 starts at 2094 = 1993 + 101.
        /// </summary>
        public static string TextEntry89() => cache[89] ?? DecodeEntry(89, 1993, 101);

        public static string TextEntry90() => cache[90] ?? DecodeEntry(90, 2094, 14);

        public static string TextEntry91() => cache[91] ?? DecodeEntry(91, 2108, 14);

        public static string TextEntry92() => cache[92] ?? DecodeEntry(92, 2122, 13);

        public static string TextEntry93() => cache[93] ?? DecodeEntry(93, 2135, 11);

        public static string TextEntry94() => cache[94] ?? DecodeEntry(94, 2146, 14);

        public static string TextEntry95() => cache[95] ?? DecodeEntry(95, 2160, 19);

        public static string TextEntry96() => cache[96] ?? DecodeEntry(96, 2179, 7);

        public static string TextEntry97() => cache[97] ?? DecodeEntry(97, 2186, 21);

        public static string TextEntry98() => cache[98] ?? DecodeEntry(98, 2207, 10);

        public static string TextEntry99() => cache[99] ?? DecodeEntry(99, 2217, 12);

        public static string TextEntry100() => cache[100] ?? DecodeEntry(100, 2229, 7);

        public static string TextEntry101() => cache[101] ?? DecodeEntry(101, 2236, 8);

        public static string TextEntry102() => cache[102] ?? DecodeEntry(102, 2244, 8);

        public static string TextEntry103() => cache[103] ?? DecodeEntry(103, 2252, 7);

        public static string TextEntry104() => cache[104] ?? DecodeEntry(104, 2259, 6);

        public static string TextEntry105() => cache[105] ?? DecodeEntry(105, 2265, 11);

        public static string TextEntry106() => cache[106] ?? DecodeEntry(106, 2276, 3);

        public static string TextEntry107() => cache[107] ?? DecodeEntry(107, 2279, 11);

        /// <summary>
        /// Entry 108 takes two bytes, 2290 and 2291, and entry 109 takes one byte at 2292, so entry
        /// 110 starts at 2293.
        /// </summary>
        public static string TextEntry108() => cache[108] ?? DecodeEntry(108, 2290, 2);

        public static string TextEntry109() => cache[109] ?? DecodeEntry(109, 2292, 1);

        public static string TextEntry110() => cache[110] ?? DecodeEntry(110, 2293, 31);

        public static string TextEntry111() => cache[111] ?? DecodeEntry(111, 2324, 9);

        public static string TextEntry112() => cache[112] ?? DecodeEntry(112, 2333, 15);

        public static string TextEntry113() => cache[113] ?? DecodeEntry(113, 2348, 8);

        public static string TextEntry114() => cache[114] ?? DecodeEntry(114, 2356, 11);

        public static string TextEntry115() => cache[115] ?? DecodeEntry(115, 2367, 4);

        public static string TextEntry116() => cache[116] ?? DecodeEntry(116, 2371, 12);

        public static string TextEntry117() => cache[117] ?? DecodeEntry(117, 2383, 13);

        public static string TextEntry118() => cache[118] ?? DecodeEntry(118, 2396, 10);

        public static string TextEntry119() => cache[119] ?? DecodeEntry(119, 2406, 17);

        public static string TextEntry120() => cache[120] ?? DecodeEntry(120, 2423, 18);

        public static string TextEntry121() => cache[121] ?? DecodeEntry(121, 2441, 12);

        public static string TextEntry122() => cache[122] ?? DecodeEntry(122, 2453, 11);

        public static string TextEntry123() => cache[123] ?? DecodeEntry(123, 2464, 7);

        public static string TextEntry124() => cache[124] ?? DecodeEntry(124, 2471, 5);

        public static string TextEntry125() => cache[125] ?? DecodeEntry(125, 2476, 9);

        public static string TextEntry126() => cache[126] ?? DecodeEntry(126, 2485, 10);

        public static string TextEntry127() => cache[127] ?? DecodeEntry(127, 2495, 15);

        public static string TextEntry128() => cache[128] ?? DecodeEntry(128, 2510, 13);

        public static string TextEntry129() => cache[129] ?? DecodeEntry(129, 2523, 3);

        public static string TextEntry130() => cache[130] ?? DecodeEntry(130, 2526, 15);

        public static string TextEntry131() => cache[131] ?? DecodeEntry(131, 2541, 21);

        public static string TextEntry132() => cache[132] ?? DecodeEntry(132, 2562, 11);

        public static string TextEntry133() => cache[133] ?? DecodeEntry(133, 2573, 36);

        public static string TextEntry134() => cache[134] ?? DecodeEntry(134, 2609, 3);

        public static string TextEntry135() => cache[135] ?? DecodeEntry(135, 2612, 21);

        public static string TextEntry136() => cache[136] ?? DecodeEntry(136, 2633, 23);

        public static string TextEntry137() => cache[137] ?? DecodeEntry(137, 2656, 14);

        public static string TextEntry138() => cache[138] ?? DecodeEntry(138, 2670, 22);

        public static string TextEntry139() => cache[139] ?? DecodeEntry(139, 2692, 18);

        /// <summary>
        /// A single byte at 2710; entry 141 starts at 2711.
        /// </summary>
        public static string TextEntry140() => cache[140] ?? DecodeEntry(140, 2710, 1);

        public static string TextEntry141() => cache[141] ?? DecodeEntry(141, 2711, 31);

        public static string TextEntry142() => cache[142] ?? DecodeEntry(142, 2742, 19);

        public static string TextEntry143() => cache[143] ?? DecodeEntry(143, 2761, 3);

        public static string TextEntry144() => cache[144] ?? DecodeEntry(144, 2764, 53);

        public static string TextEntry145() => cache[145] ?? DecodeEntry(145, 2817, 69);

        public static string TextEntry146() => cache[146] ?? DecodeEntry(146, 2886, 4);

        public static string TextEntry147() => cache[147] ?? DecodeEntry(147, 2890, 6);

        public static string TextEntry148() => cache[148] ?? DecodeEntry(148, 2896, 7);

        public static string TextEntry149() => cache[149] ?? DecodeEntry(149, 2903, 6);

        public static string TextEntry150() => cache[150] ?? DecodeEntry(150, 2909, 71);

        public static string TextEntry151() => cache[151] ?? DecodeEntry(151, 2980, 28);

        public static string TextEntry152() => cache[152] ?? DecodeEntry(152, 3008, 52);

        /// <summary>
        /// A 207-byte range, 3060 through 3266; entry 154 starts right after it at 3267 = 3060 +
        /// 207.
        /// </summary>
        public static string TextEntry153() => cache[153] ?? DecodeEntry(153, 3060, 207);

        /// <summary>
        /// Covers bytes 3267 through 3411 (145 bytes); entry 155 starts at 3412.
        /// </summary>
        public static string TextEntry154() => cache[154] ?? DecodeEntry(154, 3267, 145);

        public static string TextEntry155() => cache[155] ?? DecodeEntry(155, 3412, 20);

        public static string TextEntry156() => cache[156] ?? DecodeEntry(156, 3432, 55);

        public static string TextEntry157() => cache[157] ?? DecodeEntry(157, 3487, 17);

        public static string TextEntry158() => cache[158] ?? DecodeEntry(158, 3504, 29);

        public static string TextEntry159() => cache[159] ?? DecodeEntry(159, 3533, 42);

        public static string TextEntry160() => cache[160] ?? DecodeEntry(160, 3575, 5);

        public static string TextEntry161() => cache[161] ?? DecodeEntry(161, 3580, 18);

        public static string TextEntry162() => cache[162] ?? DecodeEntry(162, 3598, 2);

        public static string TextEntry163() => cache[163] ?? DecodeEntry(163, 3600, 51);

        public static string TextEntry164() => cache[164] ?? DecodeEntry(164, 3651, 1);

        public static string TextEntry165() => cache[165] ?? DecodeEntry(165, 3652, 45);

        public static string TextEntry166() => cache[166] ?? DecodeEntry(166, 3697, 18);

        public static string TextEntry167() => cache[167] ?? DecodeEntry(167, 3715, 53);

        public static string TextEntry168() => cache[168] ?? DecodeEntry(168, 3768, 47);

        public static string TextEntry169() => cache[169] ?? DecodeEntry(169, 3815, 6);

        public static string TextEntry170() => cache[170] ?? DecodeEntry(170, 3821, 16);

        public static string TextEntry171() => cache[171] ?? DecodeEntry(171, 3837, 12);

        public static string TextEntry172() => cache[172] ?? DecodeEntry(172, 3849, 4);

        public static string TextEntry173() => cache[173] ?? DecodeEntry(173, 3853, 6);

        public static string TextEntry174() => cache[174] ?? DecodeEntry(174, 3859, 6);

        public static string TextEntry175() => cache[175] ?? DecodeEntry(175, 3865, 65);

        public static string TextEntry176() => cache[176] ?? DecodeEntry(176, 3930, 95);

        public static string TextEntry177() => cache[177] ?? DecodeEntry(177, 4025, 13);

        public static string TextEntry178() => cache[178] ?? DecodeEntry(178, 4038, 12);

        public static string TextEntry179() => cache[179] ?? DecodeEntry(179, 4050, 4);

        public static string TextEntry180() => cache[180] ?? DecodeEntry(180, 4054, 11);

        public static string TextEntry181() => cache[181] ?? DecodeEntry(181, 4065, 13);

        public static string TextEntry182() => cache[182] ?? DecodeEntry(182, 4078, 2);

        public static string TextEntry183() => cache[183] ?? DecodeEntry(183, 4080, 13);

        public static string TextEntry184() => cache[184] ?? DecodeEntry(184, 4093, 9);

        public static string TextEntry185() => cache[185] ?? DecodeEntry(185, 4102, 11);

        public static string TextEntry186() => cache[186] ?? DecodeEntry(186, 4113, 3);

        public static string TextEntry187() => cache[187] ?? DecodeEntry(187, 4116, 32);

        public static string TextEntry188() => cache[188] ?? DecodeEntry(188, 4148, 8);

        public static string TextEntry189() => cache[189] ?? DecodeEntry(189, 4156, 7);

        public static string TextEntry190() => cache[190] ?? DecodeEntry(190, 4163, 12);

        public static string TextEntry191() => cache[191] ?? DecodeEntry(191, 4175, 21);

        public static string TextEntry192() => cache[192] ?? DecodeEntry(192, 4196, 17);

        public static string TextEntry193() => cache[193] ?? DecodeEntry(193, 4213, 19);

        public static string TextEntry194() => cache[194] ?? DecodeEntry(194, 4232, 12);

        public static string TextEntry195() => cache[195] ?? DecodeEntry(195, 4244, 6);

        public static string TextEntry196() => cache[196] ?? DecodeEntry(196, 4250, 69);

        public static string TextEntry197() => cache[197] ?? DecodeEntry(197, 4319, 18);

        public static string TextEntry198() => cache[198] ?? DecodeEntry(198, 4337, 25);

        public static string TextEntry199() => cache[199] ?? DecodeEntry(199, 4362, 64);

        /// <summary>
        /// Entries 200 through 202 take 1, 2 and 5 bytes starting at 4426, so they end at 4434 =
        /// 4426 + 1 + 2 + 5, where entry 203 begins.
        /// </summary>
        public static string TextEntry200() => cache[200] ?? DecodeEntry(200, 4426, 1);

        public static string TextEntry201() => cache[201] ?? DecodeEntry(201, 4427, 2);

        public static string TextEntry202() => cache[202] ?? DecodeEntry(202, 4429, 5);

        public static string TextEntry203() => cache[203] ?? DecodeEntry(203, 4434, 24);

        public static string TextEntry204() => cache[204] ?? DecodeEntry(204, 4458, 49);

        public static string TextEntry205() => cache[205] ?? DecodeEntry(205, 4507, 64);

        public static string TextEntry206() => cache[206] ?? DecodeEntry(206, 4571, 59);

        public static string TextEntry207() => cache[207] ?? DecodeEntry(207, 4630, 54);

        public static string TextEntry208() => cache[208] ?? DecodeEntry(208, 4684, 44);

        public static string TextEntry209() => cache[209] ?? DecodeEntry(209, 4728, 31);

        public static string TextEntry210() => cache[210] ?? DecodeEntry(210, 4759, 9);

        /// <summary>
        /// Entries 211 and 212 are one byte each, at 4768 and 4769; entry 213 starts at 4770.
        /// </summary>
        public static string TextEntry211() => cache[211] ?? DecodeEntry(211, 4768, 1);

        public static string TextEntry212() => cache[212] ?? DecodeEntry(212, 4769, 1);

        public static string TextEntry213() => cache[213] ?? DecodeEntry(213, 4770, 62);

        public static string TextEntry214() => cache[214] ?? DecodeEntry(214, 4832, 4);

        public static string TextEntry215() => cache[215] ?? DecodeEntry(215, 4836, 4);

        public static string TextEntry216() => cache[216] ?? DecodeEntry(216, 4840, 62);

        public static string TextEntry217() => cache[217] ?? DecodeEntry(217, 4902, 34);

        /// <summary>
        /// Entries 218 through 222 are two bytes each, at 4936, 4938, 4940, 4942 and 4944. A
        /// two-byte range can hold two ASCII characters or one two-byte UTF-8 character, so its
        /// decoded length is 2 or 1. Entry 223 starts at 4946.
        /// </summary>
        public static string TextEntry218() => cache[218] ?? DecodeEntry(218, 4936, 2);

        public static string TextEntry219() => cache[219] ?? DecodeEntry(219, 4938, 2);

        public static string TextEntry220() => cache[220] ?? DecodeEntry(220, 4940, 2);

        public static string TextEntry221() => cache[221] ?? DecodeEntry(221, 4942, 2);

        public static string TextEntry222() => cache[222] ?? DecodeEntry(222, 4944, 2);

        public static string TextEntry223() => cache[223] ?? DecodeEntry(223, 4946, 53);

        public static string TextEntry224() => cache[224] ?? DecodeEntry(224, 4999, 2);

        public static string TextEntry225() => cache[225] ?? DecodeEntry(225, 5001, 27);

        public static string TextEntry226() => cache[226] ?? DecodeEntry(226, 5028, 14);

        public static string TextEntry227() => cache[227] ?? DecodeEntry(227, 5042, 26);

        public static string TextEntry228() => cache[228] ?? DecodeEntry(228, 5068, 84);

        public static string TextEntry229() => cache[229] ?? DecodeEntry(229, 5152, 78);

        public static string TextEntry230() => cache[230] ?? DecodeEntry(230, 5230, 53);

        public static string TextEntry231() => cache[231] ?? DecodeEntry(231, 5283, 1);

        public static string TextEntry232() => cache[232] ?? DecodeEntry(232, 5284, 8);

        public static string TextEntry233() => cache[233] ?? DecodeEntry(233, 5292, 67);

        public static string TextEntry234() => cache[234] ?? DecodeEntry(234, 5359, 4);

        /// <summary>
        /// Entry 235 takes byte 5363 and entry 236 takes 5364 and 5365, so the run of single-byte
        /// entries that follows begins at 5366.
        /// </summary>
        public static string TextEntry235() => cache[235] ?? DecodeEntry(235, 5363, 1);

        public static string TextEntry236() => cache[236] ?? DecodeEntry(236, 5364, 2);

        /// <summary>
        /// Entries 237 through 241 are one byte each, at 5366 through 5370. Entry 242 starts at
        /// 5371 = 5366 + 5.
        /// </summary>
        public static string TextEntry237() => cache[237] ?? DecodeEntry(237, 5366, 1);

        public static string TextEntry238() => cache[238] ?? DecodeEntry(238, 5367, 1);

        public static string TextEntry239() => cache[239] ?? DecodeEntry(239, 5368, 1);

        public static string TextEntry240() => cache[240] ?? DecodeEntry(240, 5369, 1);

        public static string TextEntry241() => cache[241] ?? DecodeEntry(241, 5370, 1);

        public static string TextEntry242() => cache[242] ?? DecodeEntry(242, 5371, 21);

        public static string TextEntry243() => cache[243] ?? DecodeEntry(243, 5392, 7);

        public static string TextEntry244() => cache[244] ?? DecodeEntry(244, 5399, 38);

        public static string TextEntry245() => cache[245] ?? DecodeEntry(245, 5437, 1);

        public static string TextEntry246() => cache[246] ?? DecodeEntry(246, 5438, 2);

        public static string TextEntry247() => cache[247] ?? DecodeEntry(247, 5440, 6);

        public static string TextEntry248() => cache[248] ?? DecodeEntry(248, 5446, 9);

        public static string TextEntry249() => cache[249] ?? DecodeEntry(249, 5455, 13);

        public static string TextEntry250() => cache[250] ?? DecodeEntry(250, 5468, 10);

        public static string TextEntry251() => cache[251] ?? DecodeEntry(251, 5478, 19);

        public static string TextEntry252() => cache[252] ?? DecodeEntry(252, 5497, 8);

        public static string TextEntry253() => cache[253] ?? DecodeEntry(253, 5505, 9);

        /// <summary>
        /// A 112-byte range, 5514 through 5625; entry 255 starts at 5626.
        /// </summary>
        public static string TextEntry254() => cache[254] ?? DecodeEntry(254, 5514, 112);

        public static string TextEntry255() => cache[255] ?? DecodeEntry(255, 5626, 91);

        public static string TextEntry256() => cache[256] ?? DecodeEntry(256, 5717, 9);

        public static string TextEntry257() => cache[257] ?? DecodeEntry(257, 5726, 83);

        public static string TextEntry258() => cache[258] ?? DecodeEntry(258, 5809, 4);

        public static string TextEntry259() => cache[259] ?? DecodeEntry(259, 5813, 45);

        public static string TextEntry260() => cache[260] ?? DecodeEntry(260, 5858, 39);

        public static string TextEntry261() => cache[261] ?? DecodeEntry(261, 5897, 11);

        public static string TextEntry262() => cache[262] ?? DecodeEntry(262, 5908, 65);

        public static string TextEntry263() => cache[263] ?? DecodeEntry(263, 5973, 10);

        public static string TextEntry264() => cache[264] ?? DecodeEntry(264, 5983, 41);

        public static string TextEntry265() => cache[265] ?? DecodeEntry(265, 6024, 33);

        public static string TextEntry266() => cache[266] ?? DecodeEntry(266, 6057, 13);

        public static string TextEntry267() => cache[267] ?? DecodeEntry(267, 6070, 7);

        public static string TextEntry268() => cache[268] ?? DecodeEntry(268, 6077, 5);

        public static string TextEntry269() => cache[269] ?? DecodeEntry(269, 6082, 5);

        public static string TextEntry270() => cache[270] ?? DecodeEntry(270, 6087, 6);

        public static string TextEntry271() => cache[271] ?? DecodeEntry(271, 6093, 4);

        public static string TextEntry272() => cache[272] ?? DecodeEntry(272, 6097, 4);

        public static string TextEntry273() => cache[273] ?? DecodeEntry(273, 6101, 6);

        public static string TextEntry274() => cache[274] ?? DecodeEntry(274, 6107, 5);

        public static string TextEntry275() => cache[275] ?? DecodeEntry(275, 6112, 12);

        public static string TextEntry276() => cache[276] ?? DecodeEntry(276, 6124, 6);

        public static string TextEntry277() => cache[277] ?? DecodeEntry(277, 6130, 9);

        public static string TextEntry278() => cache[278] ?? DecodeEntry(278, 6139, 4);

        public static string TextEntry279() => cache[279] ?? DecodeEntry(279, 6143, 8);

        public static string TextEntry280() => cache[280] ?? DecodeEntry(280, 6151, 6);

        public static string TextEntry281() => cache[281] ?? DecodeEntry(281, 6157, 13);

        public static string TextEntry282() => cache[282] ?? DecodeEntry(282, 6170, 13);

        public static string TextEntry283() => cache[283] ?? DecodeEntry(283, 6183, 39);

        public static string TextEntry284() => cache[284] ?? DecodeEntry(284, 6222, 24);

        public static string TextEntry285() => cache[285] ?? DecodeEntry(285, 6246, 17);

        public static string TextEntry286() => cache[286] ?? DecodeEntry(286, 6263, 40);

        public static string TextEntry287() => cache[287] ?? DecodeEntry(287, 6303, 1);

        public static string TextEntry288() => cache[288] ?? DecodeEntry(288, 6304, 66);

        public static string TextEntry289() => cache[289] ?? DecodeEntry(289, 6370, 67);

        public static string TextEntry290() => cache[290] ?? DecodeEntry(290, 6437, 2);

        /// <summary>
        /// Covers bytes 6439 through 6608 (170 bytes); entry 292 starts at 6609 = 6439 + 170.
        /// </summary>
        public static string TextEntry291() => cache[291] ?? DecodeEntry(291, 6439, 170);

        public static string TextEntry292() => cache[292] ?? DecodeEntry(292, 6609, 2);

        public static string TextEntry293() => cache[293] ?? DecodeEntry(293, 6611, 60);

        public static string TextEntry294() => cache[294] ?? DecodeEntry(294, 6671, 38);

        /// <summary>
        /// Entries 295 and 296 are single bytes at 6709 and 6710; entry 297 starts at 6711.
        /// </summary>
        public static string TextEntry295() => cache[295] ?? DecodeEntry(295, 6709, 1);

        public static string TextEntry296() => cache[296] ?? DecodeEntry(296, 6710, 1);

        public static string TextEntry297() => cache[297] ?? DecodeEntry(297, 6711, 23);

        public static string TextEntry298() => cache[298] ?? DecodeEntry(298, 6734, 20);

        public static string TextEntry299() => cache[299] ?? DecodeEntry(299, 6754, 36);

        public static string TextEntry300() => cache[300] ?? DecodeEntry(300, 6790, 21);

        public static string TextEntry301() => cache[301] ?? DecodeEntry(301, 6811, 45);

        public static string TextEntry302() => cache[302] ?? DecodeEntry(302, 6856, 21);

        public static string TextEntry303() => cache[303] ?? DecodeEntry(303, 6877, 36);

        public static string TextEntry304() => cache[304] ?? DecodeEntry(304, 6913, 36);

        /// <summary>
        /// A 136-byte range, 6949 through 7084; entry 306 starts at 7085.
        /// </summary>
        public static string TextEntry305() => cache[305] ?? DecodeEntry(305, 6949, 136);

        public static string TextEntry306() => cache[306] ?? DecodeEntry(306, 7085, 18);

        public static string TextEntry307() => cache[307] ?? DecodeEntry(307, 7103, 46);

        public static string TextEntry308() => cache[308] ?? DecodeEntry(308, 7149, 29);

        public static string TextEntry309() => cache[309] ?? DecodeEntry(309, 7178, 4);

        /// <summary>
        /// Entries 310 and 311 are single bytes at 7182 and 7183; entry 312 starts at 7184.
        /// </summary>
        public static string TextEntry310() => cache[310] ?? DecodeEntry(310, 7182, 1);

        public static string TextEntry311() => cache[311] ?? DecodeEntry(311, 7183, 1);

        public static string TextEntry312() => cache[312] ?? DecodeEntry(312, 7184, 95);

        public static string TextEntry313() => cache[313] ?? DecodeEntry(313, 7279, 23);

        public static string TextEntry314() => cache[314] ?? DecodeEntry(314, 7302, 11);

        public static string TextEntry315() => cache[315] ?? DecodeEntry(315, 7313, 91);

        public static string TextEntry316() => cache[316] ?? DecodeEntry(316, 7404, 47);

        public static string TextEntry317() => cache[317] ?? DecodeEntry(317, 7451, 62);

        public static string TextEntry318() => cache[318] ?? DecodeEntry(318, 7513, 78);

        public static string TextEntry319() => cache[319] ?? DecodeEntry(319, 7591, 16);

        public static string TextEntry320() => cache[320] ?? DecodeEntry(320, 7607, 26);

        public static string TextEntry321() => cache[321] ?? DecodeEntry(321, 7633, 23);

        public static string TextEntry322() => cache[322] ?? DecodeEntry(322, 7656, 25);

        public static string TextEntry323() => cache[323] ?? DecodeEntry(323, 7681, 27);

        public static string TextEntry324() => cache[324] ?? DecodeEntry(324, 7708, 4);

        public static string TextEntry325() => cache[325] ?? DecodeEntry(325, 7712, 4);

        public static string TextEntry326() => cache[326] ?? DecodeEntry(326, 7716, 55);

        public static string TextEntry327() => cache[327] ?? DecodeEntry(327, 7771, 64);

        public static string TextEntry328() => cache[328] ?? DecodeEntry(328, 7835, 73);

        public static string TextEntry329() => cache[329] ?? DecodeEntry(329, 7908, 43);

        public static string TextEntry330() => cache[330] ?? DecodeEntry(330, 7951, 9);

        public static string TextEntry331() => cache[331] ?? DecodeEntry(331, 7960, 65);

        public static string TextEntry332() => cache[332] ?? DecodeEntry(332, 8025, 56);

        public static string TextEntry333() => cache[333] ?? DecodeEntry(333, 8081, 17);

        public static string TextEntry334() => cache[334] ?? DecodeEntry(334, 8098, 21);

        public static string TextEntry335() => cache[335] ?? DecodeEntry(335, 8119, 12);

        public static string TextEntry336() => cache[336] ?? DecodeEntry(336, 8131, 10);

        public static string TextEntry337() => cache[337] ?? DecodeEntry(337, 8141, 4);

        public static string TextEntry338() => cache[338] ?? DecodeEntry(338, 8145, 4);

        public static string TextEntry339() => cache[339] ?? DecodeEntry(339, 8149, 10);

        public static string TextEntry340() => cache[340] ?? DecodeEntry(340, 8159, 8);

        public static string TextEntry341() => cache[341] ?? DecodeEntry(341, 8167, 10);

        public static string TextEntry342() => cache[342] ?? DecodeEntry(342, 8177, 4);

        public static string TextEntry343() => cache[343] ?? DecodeEntry(343, 8181, 9);

        public static string TextEntry344() => cache[344] ?? DecodeEntry(344, 8190, 8);

        public static string TextEntry345() => cache[345] ?? DecodeEntry(345, 8198, 8);

        public static string TextEntry346() => cache[346] ?? DecodeEntry(346, 8206, 17);

        public static string TextEntry347() => cache[347] ?? DecodeEntry(347, 8223, 30);

        /// <summary>
        /// One byte at 8253; entry 349 starts at 8254.
        /// </summary>
        public static string TextEntry348() => cache[348] ?? DecodeEntry(348, 8253, 1);

        public static string TextEntry349() => cache[349] ?? DecodeEntry(349, 8254, 51);

        public static string TextEntry350() => cache[350] ?? DecodeEntry(350, 8305, 29);

        public static string TextEntry351() => cache[351] ?? DecodeEntry(351, 8334, 20);

        public static string TextEntry352() => cache[352] ?? DecodeEntry(352, 8354, 59);

        public static string TextEntry353() => cache[353] ?? DecodeEntry(353, 8413, 50);

        public static string TextEntry354() => cache[354] ?? DecodeEntry(354, 8463, 8);

        public static string TextEntry355() => cache[355] ?? DecodeEntry(355, 8471, 53);

        public static string TextEntry356() => cache[356] ?? DecodeEntry(356, 8524, 10);

        public static string TextEntry357() => cache[357] ?? DecodeEntry(357, 8534, 93);

        public static string TextEntry358() => cache[358] ?? DecodeEntry(358, 8627, 51);

        public static string TextEntry359() => cache[359] ?? DecodeEntry(359, 8678, 33);

        public static string TextEntry360() => cache[360] ?? DecodeEntry(360, 8711, 45);

        public static string TextEntry361() => cache[361] ?? DecodeEntry(361, 8756, 16);

        public static string TextEntry362() => cache[362] ?? DecodeEntry(362, 8772, 25);

        public static string TextEntry363() => cache[363] ?? DecodeEntry(363, 8797, 39);

        public static string TextEntry364() => cache[364] ?? DecodeEntry(364, 8836, 2);

        public static string TextEntry365() => cache[365] ?? DecodeEntry(365, 8838, 23);

        public static string TextEntry366() => cache[366] ?? DecodeEntry(366, 8861, 18);

        public static string TextEntry367() => cache[367] ?? DecodeEntry(367, 8879, 51);

        public static string TextEntry368() => cache[368] ?? DecodeEntry(368, 8930, 10);

        /// <summary>
        /// Entry 369 takes 8940 and 8941, and entries 370 and 371 take one byte each at 8942 and
        /// 8943, so entry 372 starts at 8944.
        /// </summary>
        public static string TextEntry369() => cache[369] ?? DecodeEntry(369, 8940, 2);

        public static string TextEntry370() => cache[370] ?? DecodeEntry(370, 8942, 1);

        public static string TextEntry371() => cache[371] ?? DecodeEntry(371, 8943, 1);

        public static string TextEntry372() => cache[372] ?? DecodeEntry(372, 8944, 12);

        public static string TextEntry373() => cache[373] ?? DecodeEntry(373, 8956, 51);

        public static string TextEntry374() => cache[374] ?? DecodeEntry(374, 9007, 88);

        public static string TextEntry375() => cache[375] ?? DecodeEntry(375, 9095, 8);

        public static string TextEntry376() => cache[376] ?? DecodeEntry(376, 9103, 9);

        public static string TextEntry377() => cache[377] ?? DecodeEntry(377, 9112, 36);

        public static string TextEntry378() => cache[378] ?? DecodeEntry(378, 9148, 7);

        public static string TextEntry379() => cache[379] ?? DecodeEntry(379, 9155, 8);

        public static string TextEntry380() => cache[380] ?? DecodeEntry(380, 9163, 6);

        public static string TextEntry381() => cache[381] ?? DecodeEntry(381, 9169, 16);

        public static string TextEntry382() => cache[382] ?? DecodeEntry(382, 9185, 51);

        public static string TextEntry383() => cache[383] ?? DecodeEntry(383, 9236, 40);

        /// <summary>
        /// Entries 384 through 387 alternate 3 and 4 bytes from 9276: 9276 + 3 = 9279, + 4 = 9283,
        /// + 3 = 9286, + 4 = 9290, where entry 388 starts.
        /// </summary>
        public static string TextEntry384() => cache[384] ?? DecodeEntry(384, 9276, 3);

        public static string TextEntry385() => cache[385] ?? DecodeEntry(385, 9279, 4);

        public static string TextEntry386() => cache[386] ?? DecodeEntry(386, 9283, 3);

        public static string TextEntry387() => cache[387] ?? DecodeEntry(387, 9286, 4);

        public static string TextEntry388() => cache[388] ?? DecodeEntry(388, 9290, 60);

        public static string TextEntry389() => cache[389] ?? DecodeEntry(389, 9350, 65);

        public static string TextEntry390() => cache[390] ?? DecodeEntry(390, 9415, 86);

        public static string TextEntry391() => cache[391] ?? DecodeEntry(391, 9501, 47);

        public static string TextEntry392() => cache[392] ?? DecodeEntry(392, 9548, 22);

        public static string TextEntry393() => cache[393] ?? DecodeEntry(393, 9570, 3);

        public static string TextEntry394() => cache[394] ?? DecodeEntry(394, 9573, 63);

        public static string TextEntry395() => cache[395] ?? DecodeEntry(395, 9636, 37);

        public static string TextEntry396() => cache[396] ?? DecodeEntry(396, 9673, 44);

        public static string TextEntry397() => cache[397] ?? DecodeEntry(397, 9717, 33);

        public static string TextEntry398() => cache[398] ?? DecodeEntry(398, 9750, 43);

        public static string TextEntry399() => cache[399] ?? DecodeEntry(399, 9793, 53);

        public static string TextEntry400() => cache[400] ?? DecodeEntry(400, 9846, 55);

        public static string TextEntry401() => cache[401] ?? DecodeEntry(401, 9901, 32);

        public static string TextEntry402() => cache[402] ?? DecodeEntry(402, 9933, 39);

        public static string TextEntry403() => cache[403] ?? DecodeEntry(403, 9972, 23);

        public static string TextEntry404() => cache[404] ?? DecodeEntry(404, 9995, 29);

        public static string TextEntry405() => cache[405] ?? DecodeEntry(405, 10024, 36);

        public static string TextEntry406() => cache[406] ?? DecodeEntry(406, 10060, 55);

        public static string TextEntry407() => cache[407] ?? DecodeEntry(407, 10115, 27);

        public static string TextEntry408() => cache[408] ?? DecodeEntry(408, 10142, 61);

        public static string TextEntry409() => cache[409] ?? DecodeEntry(409, 10203, 86);

        public static string TextEntry410() => cache[410] ?? DecodeEntry(410, 10289, 37);

        public static string TextEntry411() => cache[411] ?? DecodeEntry(411, 10326, 9);

        public static string TextEntry412() => cache[412] ?? DecodeEntry(412, 10335, 97);

        public static string TextEntry413() => cache[413] ?? DecodeEntry(413, 10432, 73);

        public static string TextEntry414() => cache[414] ?? DecodeEntry(414, 10505, 31);

        public static string TextEntry415() => cache[415] ?? DecodeEntry(415, 10536, 7);

        public static string TextEntry416() => cache[416] ?? DecodeEntry(416, 10543, 3);

        public static string TextEntry417() => cache[417] ?? DecodeEntry(417, 10546, 19);

        public static string TextEntry418() => cache[418] ?? DecodeEntry(418, 10565, 14);

        public static string TextEntry419() => cache[419] ?? DecodeEntry(419, 10579, 14);

        public static string TextEntry420() => cache[420] ?? DecodeEntry(420, 10593, 12);

        public static string TextEntry421() => cache[421] ?? DecodeEntry(421, 10605, 13);

        public static string TextEntry422() => cache[422] ?? DecodeEntry(422, 10618, 16);

        public static string TextEntry423() => cache[423] ?? DecodeEntry(423, 10634, 22);

        public static string TextEntry424() => cache[424] ?? DecodeEntry(424, 10656, 9);

        public static string TextEntry425() => cache[425] ?? DecodeEntry(425, 10665, 9);

        public static string TextEntry426() => cache[426] ?? DecodeEntry(426, 10674, 11);

        public static string TextEntry427() => cache[427] ?? DecodeEntry(427, 10685, 13);

        public static string TextEntry428() => cache[428] ?? DecodeEntry(428, 10698, 16);

        public static string TextEntry429() => cache[429] ?? DecodeEntry(429, 10714, 21);

        public static string TextEntry430() => cache[430] ?? DecodeEntry(430, 10735, 13);

        public static string TextEntry431() => cache[431] ?? DecodeEntry(431, 10748, 21);

        public static string TextEntry432() => cache[432] ?? DecodeEntry(432, 10769, 17);

        public static string TextEntry433() => cache[433] ?? DecodeEntry(433, 10786, 16);

        public static string TextEntry434() => cache[434] ?? DecodeEntry(434, 10802, 11);

        public static string TextEntry435() => cache[435] ?? DecodeEntry(435, 10813, 15);

        public static string TextEntry436() => cache[436] ?? DecodeEntry(436, 10828, 16);

        public static string TextEntry437() => cache[437] ?? DecodeEntry(437, 10844, 9);

        public static string TextEntry438() => cache[438] ?? DecodeEntry(438, 10853, 7);

        public static string TextEntry439() => cache[439] ?? DecodeEntry(439, 10860, 7);

        public static string TextEntry440() => cache[440] ?? DecodeEntry(440, 10867, 10);

        public static string TextEntry441() => cache[441] ?? DecodeEntry(441, 10877, 12);

        public static string TextEntry442() => cache[442] ?? DecodeEntry(442, 10889, 10);

        /// <summary>
        /// Three bytes, 10899 through 10901; entry 444 starts at 10902.
        /// </summary>
        public static string TextEntry443() => cache[443] ?? DecodeEntry(443, 10899, 3);

        public static string TextEntry444() => cache[444] ?? DecodeEntry(444, 10902, 7);

        public static string TextEntry445() => cache[445] ?? DecodeEntry(445, 10909, 7);

        public static string TextEntry446() => cache[446] ?? DecodeEntry(446, 10916, 8);

        public static string TextEntry447() => cache[447] ?? DecodeEntry(447, 10924, 5);

        public static string TextEntry448() => cache[448] ?? DecodeEntry(448, 10929, 6);

        /// <summary>
        /// Entries 449, 450 and 451 are four bytes each, starting at 10935, 10939 and 10943.
        /// </summary>
        public static string TextEntry449() => cache[449] ?? DecodeEntry(449, 10935, 4);

        public static string TextEntry450() => cache[450] ?? DecodeEntry(450, 10939, 4);

        /// <summary>
        /// The last range, bytes 10943 through 10946, sets the minimum Utf8Bytes length of 10947.
        /// Index 451 is the highest slot used, which is why cache needs 452 elements. An accessor
        /// added after this one would use slot 452 and start at offset 10947, and both arrays would
        /// have to grow to match.
        /// </summary>
        public static string TextEntry451() => cache[451] ?? DecodeEntry(451, 10943, 4);
    }
}
