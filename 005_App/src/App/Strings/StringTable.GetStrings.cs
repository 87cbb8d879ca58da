/*
 * Serves numbered strings through one parameterless static accessor per index, from 2108 to 2516,
 * 409 in all. Each accessor reads its own slot of the shared CachedStrings store and returns that
 * value when it is non-null. Only a null slot falls through the ?? operator to DecodeAndCache,
 * which gets the same index plus two integer arguments. Those two arguments chain from line to
 * line: the next accessor's second argument equals this one's second plus third. The run starts at
 * 98743 and reaches 113647. The accessors need no setup or call order of their own beyond what
 * CachedStrings and DecodeAndCache require.
 */
namespace App.Strings
{
    internal partial class StringTable
    {

        /// <summary>
        /// Three numbers match on every line: the method name suffix, the slot index on the left of
        /// ??, and the first DecodeAndCache argument. Here all three are 2108. Changing one without
        /// the other two would fill one index from another's arguments. The second argument, 98743,
        /// is the lowest in this run, and 98743 + 38 = 98781 is the second argument of the next
        /// accessor.
        /// </summary>
        public static string GetString2108() => CachedStrings[2108] ?? DecodeAndCache(2108, 98743, 38);
        /// <summary>
        /// Worked chain: 98781 + 12 = 98793, the second argument of GetString2110, and 98793 + 15 =
        /// 98808 for GetString2111. Changing any third argument here without moving every later
        /// second argument by the same amount would break the sums that the following lines keep.
        /// </summary>
        public static string GetString2109() => CachedStrings[2109] ?? DecodeAndCache(2109, 98781, 12);
        public static string GetString2110() => CachedStrings[2110] ?? DecodeAndCache(2110, 98793, 15);
        public static string GetString2111() => CachedStrings[2111] ?? DecodeAndCache(2111, 98808, 17);
        /// <summary>
        /// ?? evaluates its right side only when the left side is null. So whenever slot 2112
        /// already holds a string, the call is a single read and DecodeAndCache is not reached.
        /// Chain check: 98825 + 37 = 98862, the second argument of GetString2113.
        /// </summary>
        public static string GetString2112() => CachedStrings[2112] ?? DecodeAndCache(2112, 98825, 37);
        public static string GetString2113() => CachedStrings[2113] ?? DecodeAndCache(2113, 98862, 12);
        /// <summary>
        /// A third argument of 67 is handled exactly like the short ones around it: 98874 + 67 =
        /// 98941 feeds GetString2115, and 98941 + 30 = 98971 feeds GetString2116.
        /// </summary>
        public static string GetString2114() => CachedStrings[2114] ?? DecodeAndCache(2114, 98874, 67);
        public static string GetString2115() => CachedStrings[2115] ?? DecodeAndCache(2115, 98941, 30);
        public static string GetString2116() => CachedStrings[2116] ?? DecodeAndCache(2116, 98971, 28);
        public static string GetString2117() => CachedStrings[2117] ?? DecodeAndCache(2117, 98999, 32);
        /// <summary>
        /// A third argument as small as 4 still advances the chain by exactly that amount: 99031 +
        /// 4 = 99035. No gap or rounding is left between neighbours, however short an entry is.
        /// </summary>
        public static string GetString2118() => CachedStrings[2118] ?? DecodeAndCache(2118, 99031, 4);
        public static string GetString2119() => CachedStrings[2119] ?? DecodeAndCache(2119, 99035, 39);
        public static string GetString2120() => CachedStrings[2120] ?? DecodeAndCache(2120, 99074, 42);
        public static string GetString2121() => CachedStrings[2121] ?? DecodeAndCache(2121, 99116, 34);
        public static string GetString2122() => CachedStrings[2122] ?? DecodeAndCache(2122, 99150, 26);
        public static string GetString2123() => CachedStrings[2123] ?? DecodeAndCache(2123, 99176, 28);
        /// <summary>
        /// GetString2124 carries 80, and 99204 + 80 = 99284. The two accessors after it take 3 and
        /// 2, so 99284 + 3 = 99287 and 99287 + 2 = 99289, which is exactly where GetString2127
        /// begins.
        /// </summary>
        public static string GetString2124() => CachedStrings[2124] ?? DecodeAndCache(2124, 99204, 80);
        public static string GetString2125() => CachedStrings[2125] ?? DecodeAndCache(2125, 99284, 3);
        public static string GetString2126() => CachedStrings[2126] ?? DecodeAndCache(2126, 99287, 2);
        public static string GetString2127() => CachedStrings[2127] ?? DecodeAndCache(2127, 99289, 94);
        public static string GetString2128() => CachedStrings[2128] ?? DecodeAndCache(2128, 99383, 46);
        /// <summary>
        /// Worked sum: 99429 + 88 = 99517. That value feeds GetString2130, whose third argument of
        /// 3 then gives 99520 for GetString2131.
        /// </summary>
        public static string GetString2129() => CachedStrings[2129] ?? DecodeAndCache(2129, 99429, 88);
        public static string GetString2130() => CachedStrings[2130] ?? DecodeAndCache(2130, 99517, 3);
        public static string GetString2131() => CachedStrings[2131] ?? DecodeAndCache(2131, 99520, 11);
        public static string GetString2132() => CachedStrings[2132] ?? DecodeAndCache(2132, 99531, 40);
        public static string GetString2133() => CachedStrings[2133] ?? DecodeAndCache(2133, 99571, 78);
        public static string GetString2134() => CachedStrings[2134] ?? DecodeAndCache(2134, 99649, 12);
        public static string GetString2135() => CachedStrings[2135] ?? DecodeAndCache(2135, 99661, 51);
        public static string GetString2136() => CachedStrings[2136] ?? DecodeAndCache(2136, 99712, 59);
        public static string GetString2137() => CachedStrings[2137] ?? DecodeAndCache(2137, 99771, 10);
        /// <summary>
        /// A third argument of 121, one of the larger values in the first stretch: 99781 + 121 =
        /// 99902, the second argument of GetString2139. Large and small entries sit in the same
        /// chain without any separator value between them.
        /// </summary>
        public static string GetString2138() => CachedStrings[2138] ?? DecodeAndCache(2138, 99781, 121);
        public static string GetString2139() => CachedStrings[2139] ?? DecodeAndCache(2139, 99902, 35);
        public static string GetString2140() => CachedStrings[2140] ?? DecodeAndCache(2140, 99937, 39);
        public static string GetString2141() => CachedStrings[2141] ?? DecodeAndCache(2141, 99976, 33);
        /// <summary>
        /// The second argument crosses from five to six digits here, since 99976 + 33 from
        /// GetString2141 gives 100009. These are int literals, and the highest value in the file,
        /// 113647, is far below int.MaxValue.
        /// </summary>
        public static string GetString2142() => CachedStrings[2142] ?? DecodeAndCache(2142, 100009, 50);
        public static string GetString2143() => CachedStrings[2143] ?? DecodeAndCache(2143, 100059, 43);
        /// <summary>
        /// GetString2144 and GetString2145 both take 121 as third argument but different second
        /// arguments, 100102 and 100223. Equal third arguments therefore do not make two indexes
        /// share input. Chain check: 100223 + 121 = 100344, which feeds GetString2146.
        /// </summary>
        public static string GetString2144() => CachedStrings[2144] ?? DecodeAndCache(2144, 100102, 121);
        public static string GetString2145() => CachedStrings[2145] ?? DecodeAndCache(2145, 100223, 121);
        public static string GetString2146() => CachedStrings[2146] ?? DecodeAndCache(2146, 100344, 35);
        public static string GetString2147() => CachedStrings[2147] ?? DecodeAndCache(2147, 100379, 33);
        public static string GetString2148() => CachedStrings[2148] ?? DecodeAndCache(2148, 100412, 43);
        public static string GetString2149() => CachedStrings[2149] ?? DecodeAndCache(2149, 100455, 89);
        /// <summary>
        /// A third argument of 134: 100544 + 134 = 100678, the start value for GetString2151. The
        /// next two steps are 100678 + 53 = 100731 and 100731 + 62 = 100793.
        /// </summary>
        public static string GetString2150() => CachedStrings[2150] ?? DecodeAndCache(2150, 100544, 134);
        public static string GetString2151() => CachedStrings[2151] ?? DecodeAndCache(2151, 100678, 53);
        public static string GetString2152() => CachedStrings[2152] ?? DecodeAndCache(2152, 100731, 62);
        public static string GetString2153() => CachedStrings[2153] ?? DecodeAndCache(2153, 100793, 32);
        public static string GetString2154() => CachedStrings[2154] ?? DecodeAndCache(2154, 100825, 11);
        public static string GetString2155() => CachedStrings[2155] ?? DecodeAndCache(2155, 100836, 5);
        public static string GetString2156() => CachedStrings[2156] ?? DecodeAndCache(2156, 100841, 60);
        /// <summary>
        /// A short step of 3 follows a long one: 100841 + 60 = 100901 here, then 100901 + 3 =
        /// 100904 for GetString2158.
        /// </summary>
        public static string GetString2157() => CachedStrings[2157] ?? DecodeAndCache(2157, 100901, 3);
        public static string GetString2158() => CachedStrings[2158] ?? DecodeAndCache(2158, 100904, 36);
        public static string GetString2159() => CachedStrings[2159] ?? DecodeAndCache(2159, 100940, 12);
        public static string GetString2160() => CachedStrings[2160] ?? DecodeAndCache(2160, 100952, 33);
        public static string GetString2161() => CachedStrings[2161] ?? DecodeAndCache(2161, 100985, 16);
        public static string GetString2162() => CachedStrings[2162] ?? DecodeAndCache(2162, 101001, 26);
        public static string GetString2163() => CachedStrings[2163] ?? DecodeAndCache(2163, 101027, 26);
        public static string GetString2164() => CachedStrings[2164] ?? DecodeAndCache(2164, 101053, 20);
        public static string GetString2165() => CachedStrings[2165] ?? DecodeAndCache(2165, 101073, 57);
        /// <summary>
        /// The sums hold through a run of mid-sized values: 101130 + 74 = 101204, then 101204 + 41
        /// = 101245, then 101245 + 37 = 101282 at GetString2169.
        /// </summary>
        public static string GetString2166() => CachedStrings[2166] ?? DecodeAndCache(2166, 101130, 74);
        public static string GetString2167() => CachedStrings[2167] ?? DecodeAndCache(2167, 101204, 41);
        public static string GetString2168() => CachedStrings[2168] ?? DecodeAndCache(2168, 101245, 37);
        public static string GetString2169() => CachedStrings[2169] ?? DecodeAndCache(2169, 101282, 72);
        public static string GetString2170() => CachedStrings[2170] ?? DecodeAndCache(2170, 101354, 52);
        public static string GetString2171() => CachedStrings[2171] ?? DecodeAndCache(2171, 101406, 54);
        public static string GetString2172() => CachedStrings[2172] ?? DecodeAndCache(2172, 101460, 26);
        public static string GetString2173() => CachedStrings[2173] ?? DecodeAndCache(2173, 101486, 55);
        public static string GetString2174() => CachedStrings[2174] ?? DecodeAndCache(2174, 101541, 54);
        public static string GetString2175() => CachedStrings[2175] ?? DecodeAndCache(2175, 101595, 74);
        /// <summary>
        /// Worked sum: 101669 + 86 = 101755, the second argument of GetString2177. Any accessor
        /// inserted between two neighbours would need every later second argument shifted by its
        /// third argument to keep these sums.
        /// </summary>
        public static string GetString2176() => CachedStrings[2176] ?? DecodeAndCache(2176, 101669, 86);
        public static string GetString2177() => CachedStrings[2177] ?? DecodeAndCache(2177, 101755, 28);
        public static string GetString2178() => CachedStrings[2178] ?? DecodeAndCache(2178, 101783, 65);
        public static string GetString2179() => CachedStrings[2179] ?? DecodeAndCache(2179, 101848, 45);
        public static string GetString2180() => CachedStrings[2180] ?? DecodeAndCache(2180, 101893, 45);
        public static string GetString2181() => CachedStrings[2181] ?? DecodeAndCache(2181, 101938, 34);
        public static string GetString2182() => CachedStrings[2182] ?? DecodeAndCache(2182, 101972, 61);
        public static string GetString2183() => CachedStrings[2183] ?? DecodeAndCache(2183, 102033, 75);
        /// <summary>
        /// A third argument of 122: 102108 + 122 = 102230, taken by GetString2185. From there
        /// 102230 + 89 = 102319 continues the chain.
        /// </summary>
        public static string GetString2184() => CachedStrings[2184] ?? DecodeAndCache(2184, 102108, 122);
        public static string GetString2185() => CachedStrings[2185] ?? DecodeAndCache(2185, 102230, 89);
        public static string GetString2186() => CachedStrings[2186] ?? DecodeAndCache(2186, 102319, 75);
        public static string GetString2187() => CachedStrings[2187] ?? DecodeAndCache(2187, 102394, 80);
        public static string GetString2188() => CachedStrings[2188] ?? DecodeAndCache(2188, 102474, 26);
        public static string GetString2189() => CachedStrings[2189] ?? DecodeAndCache(2189, 102500, 31);
        public static string GetString2190() => CachedStrings[2190] ?? DecodeAndCache(2190, 102531, 35);
        public static string GetString2191() => CachedStrings[2191] ?? DecodeAndCache(2191, 102566, 28);
        public static string GetString2192() => CachedStrings[2192] ?? DecodeAndCache(2192, 102594, 22);
        public static string GetString2193() => CachedStrings[2193] ?? DecodeAndCache(2193, 102616, 48);
        public static string GetString2194() => CachedStrings[2194] ?? DecodeAndCache(2194, 102664, 36);
        /// <summary>
        /// GetString2195 takes 3: 102700 + 3 = 102703 for GetString2196. Short and long entries
        /// interleave freely along the chain.
        /// </summary>
        public static string GetString2195() => CachedStrings[2195] ?? DecodeAndCache(2195, 102700, 3);
        public static string GetString2196() => CachedStrings[2196] ?? DecodeAndCache(2196, 102703, 50);
        public static string GetString2197() => CachedStrings[2197] ?? DecodeAndCache(2197, 102753, 52);
        public static string GetString2198() => CachedStrings[2198] ?? DecodeAndCache(2198, 102805, 36);
        public static string GetString2199() => CachedStrings[2199] ?? DecodeAndCache(2199, 102841, 22);
        public static string GetString2200() => CachedStrings[2200] ?? DecodeAndCache(2200, 102863, 62);
        public static string GetString2201() => CachedStrings[2201] ?? DecodeAndCache(2201, 102925, 108);
        /// <summary>
        /// A third argument of 127: 103033 + 127 = 103160, the second argument of GetString2203.
        /// The preceding accessor, with 108, reaches it as 102925 + 108 = 103033.
        /// </summary>
        public static string GetString2202() => CachedStrings[2202] ?? DecodeAndCache(2202, 103033, 127);
        public static string GetString2203() => CachedStrings[2203] ?? DecodeAndCache(2203, 103160, 52);
        public static string GetString2204() => CachedStrings[2204] ?? DecodeAndCache(2204, 103212, 16);
        public static string GetString2205() => CachedStrings[2205] ?? DecodeAndCache(2205, 103228, 26);
        public static string GetString2206() => CachedStrings[2206] ?? DecodeAndCache(2206, 103254, 76);
        public static string GetString2207() => CachedStrings[2207] ?? DecodeAndCache(2207, 103330, 36);
        public static string GetString2208() => CachedStrings[2208] ?? DecodeAndCache(2208, 103366, 65);
        public static string GetString2209() => CachedStrings[2209] ?? DecodeAndCache(2209, 103431, 43);
        public static string GetString2210() => CachedStrings[2210] ?? DecodeAndCache(2210, 103474, 49);
        public static string GetString2211() => CachedStrings[2211] ?? DecodeAndCache(2211, 103523, 8);
        public static string GetString2212() => CachedStrings[2212] ?? DecodeAndCache(2212, 103531, 19);
        public static string GetString2213() => CachedStrings[2213] ?? DecodeAndCache(2213, 103550, 26);
        /// <summary>
        /// A third argument of 161: 103576 + 161 = 103737, which feeds GetString2215. This is one
        /// of the longest steps in the run.
        /// </summary>
        public static string GetString2214() => CachedStrings[2214] ?? DecodeAndCache(2214, 103576, 161);
        public static string GetString2215() => CachedStrings[2215] ?? DecodeAndCache(2215, 103737, 26);
        public static string GetString2216() => CachedStrings[2216] ?? DecodeAndCache(2216, 103763, 27);
        public static string GetString2217() => CachedStrings[2217] ?? DecodeAndCache(2217, 103790, 6);
        public static string GetString2218() => CachedStrings[2218] ?? DecodeAndCache(2218, 103796, 22);
        public static string GetString2219() => CachedStrings[2219] ?? DecodeAndCache(2219, 103818, 19);
        public static string GetString2220() => CachedStrings[2220] ?? DecodeAndCache(2220, 103837, 21);
        public static string GetString2221() => CachedStrings[2221] ?? DecodeAndCache(2221, 103858, 29);
        public static string GetString2222() => CachedStrings[2222] ?? DecodeAndCache(2222, 103887, 28);
        public static string GetString2223() => CachedStrings[2223] ?? DecodeAndCache(2223, 103915, 40);
        /// <summary>
        /// GetString2224 has the smallest third argument, 1, so it advances the chain by one:
        /// 103955 + 1 = 103956. GetString2225 then takes 3, giving 103956 + 3 = 103959 for
        /// GetString2226.
        /// </summary>
        public static string GetString2224() => CachedStrings[2224] ?? DecodeAndCache(2224, 103955, 1);
        public static string GetString2225() => CachedStrings[2225] ?? DecodeAndCache(2225, 103956, 3);
        public static string GetString2226() => CachedStrings[2226] ?? DecodeAndCache(2226, 103959, 40);
        public static string GetString2227() => CachedStrings[2227] ?? DecodeAndCache(2227, 103999, 81);
        public static string GetString2228() => CachedStrings[2228] ?? DecodeAndCache(2228, 104080, 84);
        /// <summary>
        /// Worked sum: 104164 + 89 = 104253, taken by GetString2230. The next steps are 104253 + 23
        /// = 104276 and 104276 + 20 = 104296.
        /// </summary>
        public static string GetString2229() => CachedStrings[2229] ?? DecodeAndCache(2229, 104164, 89);
        public static string GetString2230() => CachedStrings[2230] ?? DecodeAndCache(2230, 104253, 23);
        public static string GetString2231() => CachedStrings[2231] ?? DecodeAndCache(2231, 104276, 20);
        public static string GetString2232() => CachedStrings[2232] ?? DecodeAndCache(2232, 104296, 83);
        public static string GetString2233() => CachedStrings[2233] ?? DecodeAndCache(2233, 104379, 20);
        public static string GetString2234() => CachedStrings[2234] ?? DecodeAndCache(2234, 104399, 23);
        public static string GetString2235() => CachedStrings[2235] ?? DecodeAndCache(2235, 104422, 21);
        public static string GetString2236() => CachedStrings[2236] ?? DecodeAndCache(2236, 104443, 19);
        /// <summary>
        /// A third argument of 110: 104462 + 110 = 104572, the second argument of GetString2238.
        /// </summary>
        public static string GetString2237() => CachedStrings[2237] ?? DecodeAndCache(2237, 104462, 110);
        public static string GetString2238() => CachedStrings[2238] ?? DecodeAndCache(2238, 104572, 22);
        public static string GetString2239() => CachedStrings[2239] ?? DecodeAndCache(2239, 104594, 16);
        public static string GetString2240() => CachedStrings[2240] ?? DecodeAndCache(2240, 104610, 25);
        public static string GetString2241() => CachedStrings[2241] ?? DecodeAndCache(2241, 104635, 12);
        public static string GetString2242() => CachedStrings[2242] ?? DecodeAndCache(2242, 104647, 31);
        public static string GetString2243() => CachedStrings[2243] ?? DecodeAndCache(2243, 104678, 14);
        public static string GetString2244() => CachedStrings[2244] ?? DecodeAndCache(2244, 104692, 87);
        /// <summary>
        /// A third argument of 163: 104779 + 163 = 104942, taken by GetString2246. In each accessor
        /// the null check comes first, so a large third argument only matters when slot 2245 is
        /// null.
        /// </summary>
        public static string GetString2245() => CachedStrings[2245] ?? DecodeAndCache(2245, 104779, 163);
        public static string GetString2246() => CachedStrings[2246] ?? DecodeAndCache(2246, 104942, 40);
        public static string GetString2247() => CachedStrings[2247] ?? DecodeAndCache(2247, 104982, 12);
        public static string GetString2248() => CachedStrings[2248] ?? DecodeAndCache(2248, 104994, 28);
        public static string GetString2249() => CachedStrings[2249] ?? DecodeAndCache(2249, 105022, 6);
        /// <summary>
        /// A third argument of 2: 105028 + 2 = 105030, the second argument of GetString2251.
        /// </summary>
        public static string GetString2250() => CachedStrings[2250] ?? DecodeAndCache(2250, 105028, 2);
        public static string GetString2251() => CachedStrings[2251] ?? DecodeAndCache(2251, 105030, 41);
        public static string GetString2252() => CachedStrings[2252] ?? DecodeAndCache(2252, 105071, 16);
        public static string GetString2253() => CachedStrings[2253] ?? DecodeAndCache(2253, 105087, 7);
        /// <summary>
        /// GetString2254 and GetString2255 both take 82 but consecutive second arguments: 105094 +
        /// 82 = 105176 and 105176 + 82 = 105258. The second sum is where GetString2256 starts.
        /// </summary>
        public static string GetString2254() => CachedStrings[2254] ?? DecodeAndCache(2254, 105094, 82);
        public static string GetString2255() => CachedStrings[2255] ?? DecodeAndCache(2255, 105176, 82);
        public static string GetString2256() => CachedStrings[2256] ?? DecodeAndCache(2256, 105258, 68);
        public static string GetString2257() => CachedStrings[2257] ?? DecodeAndCache(2257, 105326, 36);
        public static string GetString2258() => CachedStrings[2258] ?? DecodeAndCache(2258, 105362, 30);
        public static string GetString2259() => CachedStrings[2259] ?? DecodeAndCache(2259, 105392, 73);
        public static string GetString2260() => CachedStrings[2260] ?? DecodeAndCache(2260, 105465, 58);
        public static string GetString2261() => CachedStrings[2261] ?? DecodeAndCache(2261, 105523, 14);
        public static string GetString2262() => CachedStrings[2262] ?? DecodeAndCache(2262, 105537, 26);
        public static string GetString2263() => CachedStrings[2263] ?? DecodeAndCache(2263, 105563, 37);
        public static string GetString2264() => CachedStrings[2264] ?? DecodeAndCache(2264, 105600, 6);
        public static string GetString2265() => CachedStrings[2265] ?? DecodeAndCache(2265, 105606, 34);
        public static string GetString2266() => CachedStrings[2266] ?? DecodeAndCache(2266, 105640, 6);
        /// <summary>
        /// A third argument of 157: 105646 + 157 = 105803 for GetString2268. After that, 105803 +
        /// 45 = 105848 starts the largest entry.
        /// </summary>
        public static string GetString2267() => CachedStrings[2267] ?? DecodeAndCache(2267, 105646, 157);
        public static string GetString2268() => CachedStrings[2268] ?? DecodeAndCache(2268, 105803, 45);
        /// <summary>
        /// GetString2269 has the largest third argument here, 277, and 105848 + 277 = 106125, the
        /// second argument of GetString2270. The ?? check costs the same for it as for a one-unit
        /// entry.
        /// </summary>
        public static string GetString2269() => CachedStrings[2269] ?? DecodeAndCache(2269, 105848, 277);
        public static string GetString2270() => CachedStrings[2270] ?? DecodeAndCache(2270, 106125, 30);
        public static string GetString2271() => CachedStrings[2271] ?? DecodeAndCache(2271, 106155, 93);
        public static string GetString2272() => CachedStrings[2272] ?? DecodeAndCache(2272, 106248, 80);
        public static string GetString2273() => CachedStrings[2273] ?? DecodeAndCache(2273, 106328, 52);
        public static string GetString2274() => CachedStrings[2274] ?? DecodeAndCache(2274, 106380, 79);
        public static string GetString2275() => CachedStrings[2275] ?? DecodeAndCache(2275, 106459, 3);
        public static string GetString2276() => CachedStrings[2276] ?? DecodeAndCache(2276, 106462, 51);
        public static string GetString2277() => CachedStrings[2277] ?? DecodeAndCache(2277, 106513, 25);
        public static string GetString2278() => CachedStrings[2278] ?? DecodeAndCache(2278, 106538, 34);
        /// <summary>
        /// Two equal steps of 9 in a row: 106572 + 9 = 106581 for GetString2280, then 106581 + 9 =
        /// 106590 for GetString2281.
        /// </summary>
        public static string GetString2279() => CachedStrings[2279] ?? DecodeAndCache(2279, 106572, 9);
        public static string GetString2280() => CachedStrings[2280] ?? DecodeAndCache(2280, 106581, 9);
        public static string GetString2281() => CachedStrings[2281] ?? DecodeAndCache(2281, 106590, 8);
        public static string GetString2282() => CachedStrings[2282] ?? DecodeAndCache(2282, 106598, 21);
        public static string GetString2283() => CachedStrings[2283] ?? DecodeAndCache(2283, 106619, 30);
        public static string GetString2284() => CachedStrings[2284] ?? DecodeAndCache(2284, 106649, 35);
        public static string GetString2285() => CachedStrings[2285] ?? DecodeAndCache(2285, 106684, 35);
        public static string GetString2286() => CachedStrings[2286] ?? DecodeAndCache(2286, 106719, 28);
        public static string GetString2287() => CachedStrings[2287] ?? DecodeAndCache(2287, 106747, 49);
        public static string GetString2288() => CachedStrings[2288] ?? DecodeAndCache(2288, 106796, 14);
        public static string GetString2289() => CachedStrings[2289] ?? DecodeAndCache(2289, 106810, 22);
        public static string GetString2290() => CachedStrings[2290] ?? DecodeAndCache(2290, 106832, 16);
        public static string GetString2291() => CachedStrings[2291] ?? DecodeAndCache(2291, 106848, 24);
        /// <summary>
        /// Three accessors in a row take 30: 106872 + 30 = 106902, 106902 + 30 = 106932 and 106932
        /// + 30 = 106962, which is the second argument of GetString2295.
        /// </summary>
        public static string GetString2292() => CachedStrings[2292] ?? DecodeAndCache(2292, 106872, 30);
        public static string GetString2293() => CachedStrings[2293] ?? DecodeAndCache(2293, 106902, 30);
        public static string GetString2294() => CachedStrings[2294] ?? DecodeAndCache(2294, 106932, 30);
        public static string GetString2295() => CachedStrings[2295] ?? DecodeAndCache(2295, 106962, 13);
        public static string GetString2296() => CachedStrings[2296] ?? DecodeAndCache(2296, 106975, 30);
        public static string GetString2297() => CachedStrings[2297] ?? DecodeAndCache(2297, 107005, 8);
        public static string GetString2298() => CachedStrings[2298] ?? DecodeAndCache(2298, 107013, 11);
        public static string GetString2299() => CachedStrings[2299] ?? DecodeAndCache(2299, 107024, 9);
        public static string GetString2300() => CachedStrings[2300] ?? DecodeAndCache(2300, 107033, 13);
        public static string GetString2301() => CachedStrings[2301] ?? DecodeAndCache(2301, 107046, 17);
        public static string GetString2302() => CachedStrings[2302] ?? DecodeAndCache(2302, 107063, 19);
        public static string GetString2303() => CachedStrings[2303] ?? DecodeAndCache(2303, 107082, 36);
        public static string GetString2304() => CachedStrings[2304] ?? DecodeAndCache(2304, 107118, 38);
        public static string GetString2305() => CachedStrings[2305] ?? DecodeAndCache(2305, 107156, 21);
        /// <summary>
        /// Worked sum: 107177 + 57 = 107234, taken by GetString2307. After a step of 16 comes
        /// 107250 for GetString2308.
        /// </summary>
        public static string GetString2306() => CachedStrings[2306] ?? DecodeAndCache(2306, 107177, 57);
        public static string GetString2307() => CachedStrings[2307] ?? DecodeAndCache(2307, 107234, 16);
        public static string GetString2308() => CachedStrings[2308] ?? DecodeAndCache(2308, 107250, 62);
        public static string GetString2309() => CachedStrings[2309] ?? DecodeAndCache(2309, 107312, 36);
        public static string GetString2310() => CachedStrings[2310] ?? DecodeAndCache(2310, 107348, 19);
        public static string GetString2311() => CachedStrings[2311] ?? DecodeAndCache(2311, 107367, 17);
        public static string GetString2312() => CachedStrings[2312] ?? DecodeAndCache(2312, 107384, 59);
        public static string GetString2313() => CachedStrings[2313] ?? DecodeAndCache(2313, 107443, 72);
        public static string GetString2314() => CachedStrings[2314] ?? DecodeAndCache(2314, 107515, 35);
        public static string GetString2315() => CachedStrings[2315] ?? DecodeAndCache(2315, 107550, 37);
        /// <summary>
        /// Two steps of 32: 107587 + 32 = 107619 and 107619 + 32 = 107651, the second argument of
        /// GetString2318.
        /// </summary>
        public static string GetString2316() => CachedStrings[2316] ?? DecodeAndCache(2316, 107587, 32);
        public static string GetString2317() => CachedStrings[2317] ?? DecodeAndCache(2317, 107619, 32);
        public static string GetString2318() => CachedStrings[2318] ?? DecodeAndCache(2318, 107651, 25);
        public static string GetString2319() => CachedStrings[2319] ?? DecodeAndCache(2319, 107676, 24);
        public static string GetString2320() => CachedStrings[2320] ?? DecodeAndCache(2320, 107700, 33);
        public static string GetString2321() => CachedStrings[2321] ?? DecodeAndCache(2321, 107733, 28);
        public static string GetString2322() => CachedStrings[2322] ?? DecodeAndCache(2322, 107761, 58);
        public static string GetString2323() => CachedStrings[2323] ?? DecodeAndCache(2323, 107819, 33);
        public static string GetString2324() => CachedStrings[2324] ?? DecodeAndCache(2324, 107852, 97);
        public static string GetString2325() => CachedStrings[2325] ?? DecodeAndCache(2325, 107949, 77);
        public static string GetString2326() => CachedStrings[2326] ?? DecodeAndCache(2326, 108026, 19);
        /// <summary>
        /// A third argument of 100: 108045 + 100 = 108145, which feeds GetString2328.
        /// </summary>
        public static string GetString2327() => CachedStrings[2327] ?? DecodeAndCache(2327, 108045, 100);
        public static string GetString2328() => CachedStrings[2328] ?? DecodeAndCache(2328, 108145, 29);
        public static string GetString2329() => CachedStrings[2329] ?? DecodeAndCache(2329, 108174, 45);
        public static string GetString2330() => CachedStrings[2330] ?? DecodeAndCache(2330, 108219, 4);
        public static string GetString2331() => CachedStrings[2331] ?? DecodeAndCache(2331, 108223, 6);
        public static string GetString2332() => CachedStrings[2332] ?? DecodeAndCache(2332, 108229, 26);
        public static string GetString2333() => CachedStrings[2333] ?? DecodeAndCache(2333, 108255, 68);
        public static string GetString2334() => CachedStrings[2334] ?? DecodeAndCache(2334, 108323, 12);
        public static string GetString2335() => CachedStrings[2335] ?? DecodeAndCache(2335, 108335, 18);
        public static string GetString2336() => CachedStrings[2336] ?? DecodeAndCache(2336, 108353, 10);
        public static string GetString2337() => CachedStrings[2337] ?? DecodeAndCache(2337, 108363, 29);
        public static string GetString2338() => CachedStrings[2338] ?? DecodeAndCache(2338, 108392, 34);
        public static string GetString2339() => CachedStrings[2339] ?? DecodeAndCache(2339, 108426, 24);
        public static string GetString2340() => CachedStrings[2340] ?? DecodeAndCache(2340, 108450, 15);
        public static string GetString2341() => CachedStrings[2341] ?? DecodeAndCache(2341, 108465, 8);
        public static string GetString2342() => CachedStrings[2342] ?? DecodeAndCache(2342, 108473, 10);
        public static string GetString2343() => CachedStrings[2343] ?? DecodeAndCache(2343, 108483, 34);
        /// <summary>
        /// A third argument of 115: 108517 + 115 = 108632, taken by GetString2345.
        /// </summary>
        public static string GetString2344() => CachedStrings[2344] ?? DecodeAndCache(2344, 108517, 115);
        public static string GetString2345() => CachedStrings[2345] ?? DecodeAndCache(2345, 108632, 14);
        public static string GetString2346() => CachedStrings[2346] ?? DecodeAndCache(2346, 108646, 25);
        public static string GetString2347() => CachedStrings[2347] ?? DecodeAndCache(2347, 108671, 66);
        public static string GetString2348() => CachedStrings[2348] ?? DecodeAndCache(2348, 108737, 5);
        public static string GetString2349() => CachedStrings[2349] ?? DecodeAndCache(2349, 108742, 12);
        public static string GetString2350() => CachedStrings[2350] ?? DecodeAndCache(2350, 108754, 6);
        public static string GetString2351() => CachedStrings[2351] ?? DecodeAndCache(2351, 108760, 20);
        public static string GetString2352() => CachedStrings[2352] ?? DecodeAndCache(2352, 108780, 34);
        public static string GetString2353() => CachedStrings[2353] ?? DecodeAndCache(2353, 108814, 17);
        public static string GetString2354() => CachedStrings[2354] ?? DecodeAndCache(2354, 108831, 19);
        public static string GetString2355() => CachedStrings[2355] ?? DecodeAndCache(2355, 108850, 18);
        public static string GetString2356() => CachedStrings[2356] ?? DecodeAndCache(2356, 108868, 19);
        public static string GetString2357() => CachedStrings[2357] ?? DecodeAndCache(2357, 108887, 18);
        public static string GetString2358() => CachedStrings[2358] ?? DecodeAndCache(2358, 108905, 22);
        public static string GetString2359() => CachedStrings[2359] ?? DecodeAndCache(2359, 108927, 5);
        public static string GetString2360() => CachedStrings[2360] ?? DecodeAndCache(2360, 108932, 30);
        public static string GetString2361() => CachedStrings[2361] ?? DecodeAndCache(2361, 108962, 3);
        public static string GetString2362() => CachedStrings[2362] ?? DecodeAndCache(2362, 108965, 16);
        public static string GetString2363() => CachedStrings[2363] ?? DecodeAndCache(2363, 108981, 14);
        public static string GetString2364() => CachedStrings[2364] ?? DecodeAndCache(2364, 108995, 18);
        public static string GetString2365() => CachedStrings[2365] ?? DecodeAndCache(2365, 109013, 13);
        /// <summary>
        /// Worked sums around two long entries: 109026 + 69 = 109095 and 109095 + 67 = 109162, the
        /// second argument of GetString2368.
        /// </summary>
        public static string GetString2366() => CachedStrings[2366] ?? DecodeAndCache(2366, 109026, 69);
        public static string GetString2367() => CachedStrings[2367] ?? DecodeAndCache(2367, 109095, 67);
        public static string GetString2368() => CachedStrings[2368] ?? DecodeAndCache(2368, 109162, 23);
        public static string GetString2369() => CachedStrings[2369] ?? DecodeAndCache(2369, 109185, 13);
        public static string GetString2370() => CachedStrings[2370] ?? DecodeAndCache(2370, 109198, 76);
        public static string GetString2371() => CachedStrings[2371] ?? DecodeAndCache(2371, 109274, 65);
        public static string GetString2372() => CachedStrings[2372] ?? DecodeAndCache(2372, 109339, 15);
        public static string GetString2373() => CachedStrings[2373] ?? DecodeAndCache(2373, 109354, 93);
        public static string GetString2374() => CachedStrings[2374] ?? DecodeAndCache(2374, 109447, 35);
        public static string GetString2375() => CachedStrings[2375] ?? DecodeAndCache(2375, 109482, 19);
        public static string GetString2376() => CachedStrings[2376] ?? DecodeAndCache(2376, 109501, 17);
        public static string GetString2377() => CachedStrings[2377] ?? DecodeAndCache(2377, 109518, 13);
        public static string GetString2378() => CachedStrings[2378] ?? DecodeAndCache(2378, 109531, 15);
        public static string GetString2379() => CachedStrings[2379] ?? DecodeAndCache(2379, 109546, 70);
        public static string GetString2380() => CachedStrings[2380] ?? DecodeAndCache(2380, 109616, 72);
        public static string GetString2381() => CachedStrings[2381] ?? DecodeAndCache(2381, 109688, 66);
        public static string GetString2382() => CachedStrings[2382] ?? DecodeAndCache(2382, 109754, 23);
        public static string GetString2383() => CachedStrings[2383] ?? DecodeAndCache(2383, 109777, 22);
        public static string GetString2384() => CachedStrings[2384] ?? DecodeAndCache(2384, 109799, 16);
        public static string GetString2385() => CachedStrings[2385] ?? DecodeAndCache(2385, 109815, 67);
        public static string GetString2386() => CachedStrings[2386] ?? DecodeAndCache(2386, 109882, 36);
        public static string GetString2387() => CachedStrings[2387] ?? DecodeAndCache(2387, 109918, 38);
        public static string GetString2388() => CachedStrings[2388] ?? DecodeAndCache(2388, 109956, 19);
        public static string GetString2389() => CachedStrings[2389] ?? DecodeAndCache(2389, 109975, 67);
        public static string GetString2390() => CachedStrings[2390] ?? DecodeAndCache(2390, 110042, 70);
        public static string GetString2391() => CachedStrings[2391] ?? DecodeAndCache(2391, 110112, 26);
        public static string GetString2392() => CachedStrings[2392] ?? DecodeAndCache(2392, 110138, 77);
        public static string GetString2393() => CachedStrings[2393] ?? DecodeAndCache(2393, 110215, 15);
        public static string GetString2394() => CachedStrings[2394] ?? DecodeAndCache(2394, 110230, 71);
        /// <summary>
        /// A third argument of 140: 110301 + 140 = 110441, taken by GetString2396. The next step is
        /// 110441 + 91 = 110532.
        /// </summary>
        public static string GetString2395() => CachedStrings[2395] ?? DecodeAndCache(2395, 110301, 140);
        public static string GetString2396() => CachedStrings[2396] ?? DecodeAndCache(2396, 110441, 91);
        public static string GetString2397() => CachedStrings[2397] ?? DecodeAndCache(2397, 110532, 37);
        public static string GetString2398() => CachedStrings[2398] ?? DecodeAndCache(2398, 110569, 30);
        public static string GetString2399() => CachedStrings[2399] ?? DecodeAndCache(2399, 110599, 14);
        public static string GetString2400() => CachedStrings[2400] ?? DecodeAndCache(2400, 110613, 47);
        public static string GetString2401() => CachedStrings[2401] ?? DecodeAndCache(2401, 110660, 18);
        public static string GetString2402() => CachedStrings[2402] ?? DecodeAndCache(2402, 110678, 25);
        public static string GetString2403() => CachedStrings[2403] ?? DecodeAndCache(2403, 110703, 10);
        public static string GetString2404() => CachedStrings[2404] ?? DecodeAndCache(2404, 110713, 60);
        public static string GetString2405() => CachedStrings[2405] ?? DecodeAndCache(2405, 110773, 27);
        public static string GetString2406() => CachedStrings[2406] ?? DecodeAndCache(2406, 110800, 20);
        public static string GetString2407() => CachedStrings[2407] ?? DecodeAndCache(2407, 110820, 12);
        public static string GetString2408() => CachedStrings[2408] ?? DecodeAndCache(2408, 110832, 7);
        public static string GetString2409() => CachedStrings[2409] ?? DecodeAndCache(2409, 110839, 3);
        public static string GetString2410() => CachedStrings[2410] ?? DecodeAndCache(2410, 110842, 13);
        public static string GetString2411() => CachedStrings[2411] ?? DecodeAndCache(2411, 110855, 21);
        public static string GetString2412() => CachedStrings[2412] ?? DecodeAndCache(2412, 110876, 70);
        public static string GetString2413() => CachedStrings[2413] ?? DecodeAndCache(2413, 110946, 21);
        public static string GetString2414() => CachedStrings[2414] ?? DecodeAndCache(2414, 110967, 23);
        public static string GetString2415() => CachedStrings[2415] ?? DecodeAndCache(2415, 110990, 31);
        /// <summary>
        /// Two steps of 15 in a row: 111021 + 15 = 111036 for GetString2417, then 111036 + 15 =
        /// 111051 for GetString2418.
        /// </summary>
        public static string GetString2416() => CachedStrings[2416] ?? DecodeAndCache(2416, 111021, 15);
        public static string GetString2417() => CachedStrings[2417] ?? DecodeAndCache(2417, 111036, 15);
        public static string GetString2418() => CachedStrings[2418] ?? DecodeAndCache(2418, 111051, 63);
        public static string GetString2419() => CachedStrings[2419] ?? DecodeAndCache(2419, 111114, 3);
        public static string GetString2420() => CachedStrings[2420] ?? DecodeAndCache(2420, 111117, 9);
        public static string GetString2421() => CachedStrings[2421] ?? DecodeAndCache(2421, 111126, 25);
        public static string GetString2422() => CachedStrings[2422] ?? DecodeAndCache(2422, 111151, 23);
        public static string GetString2423() => CachedStrings[2423] ?? DecodeAndCache(2423, 111174, 103);
        public static string GetString2424() => CachedStrings[2424] ?? DecodeAndCache(2424, 111277, 14);
        /// <summary>
        /// A third argument of 204, the second largest in the file: 111291 + 204 = 111495, taken by
        /// GetString2426.
        /// </summary>
        public static string GetString2425() => CachedStrings[2425] ?? DecodeAndCache(2425, 111291, 204);
        public static string GetString2426() => CachedStrings[2426] ?? DecodeAndCache(2426, 111495, 10);
        public static string GetString2427() => CachedStrings[2427] ?? DecodeAndCache(2427, 111505, 29);
        public static string GetString2428() => CachedStrings[2428] ?? DecodeAndCache(2428, 111534, 35);
        public static string GetString2429() => CachedStrings[2429] ?? DecodeAndCache(2429, 111569, 21);
        public static string GetString2430() => CachedStrings[2430] ?? DecodeAndCache(2430, 111590, 81);
        public static string GetString2431() => CachedStrings[2431] ?? DecodeAndCache(2431, 111671, 69);
        public static string GetString2432() => CachedStrings[2432] ?? DecodeAndCache(2432, 111740, 65);
        public static string GetString2433() => CachedStrings[2433] ?? DecodeAndCache(2433, 111805, 11);
        public static string GetString2434() => CachedStrings[2434] ?? DecodeAndCache(2434, 111816, 30);
        public static string GetString2435() => CachedStrings[2435] ?? DecodeAndCache(2435, 111846, 85);
        public static string GetString2436() => CachedStrings[2436] ?? DecodeAndCache(2436, 111931, 56);
        public static string GetString2437() => CachedStrings[2437] ?? DecodeAndCache(2437, 111987, 59);
        public static string GetString2438() => CachedStrings[2438] ?? DecodeAndCache(2438, 112046, 65);
        /// <summary>
        /// Worked sum: 112111 + 60 = 112171, the second argument of GetString2440. Its third
        /// argument of 3 gives 112174 for GetString2441.
        /// </summary>
        public static string GetString2439() => CachedStrings[2439] ?? DecodeAndCache(2439, 112111, 60);
        public static string GetString2440() => CachedStrings[2440] ?? DecodeAndCache(2440, 112171, 3);
        public static string GetString2441() => CachedStrings[2441] ?? DecodeAndCache(2441, 112174, 11);
        public static string GetString2442() => CachedStrings[2442] ?? DecodeAndCache(2442, 112185, 13);
        public static string GetString2443() => CachedStrings[2443] ?? DecodeAndCache(2443, 112198, 14);
        public static string GetString2444() => CachedStrings[2444] ?? DecodeAndCache(2444, 112212, 14);
        public static string GetString2445() => CachedStrings[2445] ?? DecodeAndCache(2445, 112226, 9);
        public static string GetString2446() => CachedStrings[2446] ?? DecodeAndCache(2446, 112235, 4);
        public static string GetString2447() => CachedStrings[2447] ?? DecodeAndCache(2447, 112239, 29);
        public static string GetString2448() => CachedStrings[2448] ?? DecodeAndCache(2448, 112268, 14);
        public static string GetString2449() => CachedStrings[2449] ?? DecodeAndCache(2449, 112282, 26);
        public static string GetString2450() => CachedStrings[2450] ?? DecodeAndCache(2450, 112308, 9);
        public static string GetString2451() => CachedStrings[2451] ?? DecodeAndCache(2451, 112317, 94);
        public static string GetString2452() => CachedStrings[2452] ?? DecodeAndCache(2452, 112411, 11);
        public static string GetString2453() => CachedStrings[2453] ?? DecodeAndCache(2453, 112422, 77);
        public static string GetString2454() => CachedStrings[2454] ?? DecodeAndCache(2454, 112499, 16);
        public static string GetString2455() => CachedStrings[2455] ?? DecodeAndCache(2455, 112515, 6);
        public static string GetString2456() => CachedStrings[2456] ?? DecodeAndCache(2456, 112521, 19);
        public static string GetString2457() => CachedStrings[2457] ?? DecodeAndCache(2457, 112540, 29);
        public static string GetString2458() => CachedStrings[2458] ?? DecodeAndCache(2458, 112569, 15);
        public static string GetString2459() => CachedStrings[2459] ?? DecodeAndCache(2459, 112584, 12);
        public static string GetString2460() => CachedStrings[2460] ?? DecodeAndCache(2460, 112596, 7);
        public static string GetString2461() => CachedStrings[2461] ?? DecodeAndCache(2461, 112603, 10);
        /// <summary>
        /// A third argument of 1 again: 112613 + 1 = 112614 for GetString2463. The second argument
        /// still moves by exactly one.
        /// </summary>
        public static string GetString2462() => CachedStrings[2462] ?? DecodeAndCache(2462, 112613, 1);
        public static string GetString2463() => CachedStrings[2463] ?? DecodeAndCache(2463, 112614, 24);
        public static string GetString2464() => CachedStrings[2464] ?? DecodeAndCache(2464, 112638, 28);
        public static string GetString2465() => CachedStrings[2465] ?? DecodeAndCache(2465, 112666, 6);
        public static string GetString2466() => CachedStrings[2466] ?? DecodeAndCache(2466, 112672, 44);
        public static string GetString2467() => CachedStrings[2467] ?? DecodeAndCache(2467, 112716, 3);
        public static string GetString2468() => CachedStrings[2468] ?? DecodeAndCache(2468, 112719, 11);
        public static string GetString2469() => CachedStrings[2469] ?? DecodeAndCache(2469, 112730, 11);
        public static string GetString2470() => CachedStrings[2470] ?? DecodeAndCache(2470, 112741, 10);
        public static string GetString2471() => CachedStrings[2471] ?? DecodeAndCache(2471, 112751, 3);
        public static string GetString2472() => CachedStrings[2472] ?? DecodeAndCache(2472, 112754, 98);
        /// <summary>
        /// A third argument of 128: 112852 + 128 = 112980, taken by GetString2474. Just before it,
        /// 112754 + 98 = 112852.
        /// </summary>
        public static string GetString2473() => CachedStrings[2473] ?? DecodeAndCache(2473, 112852, 128);
        public static string GetString2474() => CachedStrings[2474] ?? DecodeAndCache(2474, 112980, 42);
        public static string GetString2475() => CachedStrings[2475] ?? DecodeAndCache(2475, 113022, 21);
        public static string GetString2476() => CachedStrings[2476] ?? DecodeAndCache(2476, 113043, 14);
        public static string GetString2477() => CachedStrings[2477] ?? DecodeAndCache(2477, 113057, 16);
        public static string GetString2478() => CachedStrings[2478] ?? DecodeAndCache(2478, 113073, 7);
        public static string GetString2479() => CachedStrings[2479] ?? DecodeAndCache(2479, 113080, 13);
        public static string GetString2480() => CachedStrings[2480] ?? DecodeAndCache(2480, 113093, 36);
        public static string GetString2481() => CachedStrings[2481] ?? DecodeAndCache(2481, 113129, 7);
        public static string GetString2482() => CachedStrings[2482] ?? DecodeAndCache(2482, 113136, 4);
        public static string GetString2483() => CachedStrings[2483] ?? DecodeAndCache(2483, 113140, 6);
        public static string GetString2484() => CachedStrings[2484] ?? DecodeAndCache(2484, 113146, 7);
        public static string GetString2485() => CachedStrings[2485] ?? DecodeAndCache(2485, 113153, 7);
        /// <summary>
        /// Worked sum: 113160 + 78 = 113238, the second argument of GetString2487. The entries on
        /// either side are short, with steps of 7 and 6.
        /// </summary>
        public static string GetString2486() => CachedStrings[2486] ?? DecodeAndCache(2486, 113160, 78);
        public static string GetString2487() => CachedStrings[2487] ?? DecodeAndCache(2487, 113238, 6);
        public static string GetString2488() => CachedStrings[2488] ?? DecodeAndCache(2488, 113244, 69);
        public static string GetString2489() => CachedStrings[2489] ?? DecodeAndCache(2489, 113313, 45);
        public static string GetString2490() => CachedStrings[2490] ?? DecodeAndCache(2490, 113358, 6);
        public static string GetString2491() => CachedStrings[2491] ?? DecodeAndCache(2491, 113364, 20);
        public static string GetString2492() => CachedStrings[2492] ?? DecodeAndCache(2492, 113384, 25);
        public static string GetString2493() => CachedStrings[2493] ?? DecodeAndCache(2493, 113409, 18);
        public static string GetString2494() => CachedStrings[2494] ?? DecodeAndCache(2494, 113427, 23);
        public static string GetString2495() => CachedStrings[2495] ?? DecodeAndCache(2495, 113450, 5);
        public static string GetString2496() => CachedStrings[2496] ?? DecodeAndCache(2496, 113455, 7);
        public static string GetString2497() => CachedStrings[2497] ?? DecodeAndCache(2497, 113462, 11);
        /// <summary>
        /// Two steps of 4 in a row: 113473 + 4 = 113477 and 113477 + 4 = 113481. Most third
        /// arguments in this closing stretch are under 15.
        /// </summary>
        public static string GetString2498() => CachedStrings[2498] ?? DecodeAndCache(2498, 113473, 4);
        public static string GetString2499() => CachedStrings[2499] ?? DecodeAndCache(2499, 113477, 4);
        public static string GetString2500() => CachedStrings[2500] ?? DecodeAndCache(2500, 113481, 8);
        public static string GetString2501() => CachedStrings[2501] ?? DecodeAndCache(2501, 113489, 2);
        public static string GetString2502() => CachedStrings[2502] ?? DecodeAndCache(2502, 113491, 6);
        public static string GetString2503() => CachedStrings[2503] ?? DecodeAndCache(2503, 113497, 9);
        public static string GetString2504() => CachedStrings[2504] ?? DecodeAndCache(2504, 113506, 4);
        public static string GetString2505() => CachedStrings[2505] ?? DecodeAndCache(2505, 113510, 10);
        public static string GetString2506() => CachedStrings[2506] ?? DecodeAndCache(2506, 113520, 5);
        public static string GetString2507() => CachedStrings[2507] ?? DecodeAndCache(2507, 113525, 13);
        public static string GetString2508() => CachedStrings[2508] ?? DecodeAndCache(2508, 113538, 8);
        public static string GetString2509() => CachedStrings[2509] ?? DecodeAndCache(2509, 113546, 11);
        public static string GetString2510() => CachedStrings[2510] ?? DecodeAndCache(2510, 113557, 6);
        public static string GetString2511() => CachedStrings[2511] ?? DecodeAndCache(2511, 113563, 14);
        public static string GetString2512() => CachedStrings[2512] ?? DecodeAndCache(2512, 113577, 8);
        public static string GetString2513() => CachedStrings[2513] ?? DecodeAndCache(2513, 113585, 13);
        public static string GetString2514() => CachedStrings[2514] ?? DecodeAndCache(2514, 113598, 15);
        public static string GetString2515() => CachedStrings[2515] ?? DecodeAndCache(2515, 113613, 6);
        /// <summary>
        /// The last accessor: 113619 + 28 = 113647, the highest value the chain reaches. An
        /// accessor appended after it would continue the sums only with 113647 as its second
        /// argument and 2517 as both its slot and first argument.
        /// </summary>
        public static string GetString2516() => CachedStrings[2516] ?? DecodeAndCache(2516, 113619, 28);
    }
}
