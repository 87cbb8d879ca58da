/*
 * Exposes 422 static accessors, CachedString2175 through CachedString2596, each of which returns
 * the value held in slot n of the static indexed field cache when that slot is non-null, and
 * otherwise returns whatever DecodeEntry produces for the same n together with two further
 * integers. Every accessor uses its own number in three places: in its name, as the cache index
 * and as the first argument to DecodeEntry. The remaining two arguments chain from one entry to
 * the next, because each second argument equals the previous entry's second plus its third. Read
 * as a start and a count, the 422 entries therefore cover the single span from 102717 up to
 * 118494, with no gap and no overlap. No accessor writes to cache, so how often decoding runs
 * depends on DecodeEntry and on whatever fills cache.
 */
namespace App.Resources
{
    internal partial class StringTable
    {
        /// <summary>
        /// CachedString2175 opens the chain at 102717 with a count of 30. The ?? operator evaluates
        /// cache[2175] once. A non-null value is returned as it is, and DecodeEntry is not called
        /// at all, so a slot that is already filled costs only one index read. Only a null slot
        /// leads to the call DecodeEntry(2175, 102717, 30), and the result of that call becomes the
        /// return value.
        /// </summary>
        public static string CachedString2175() => cache[2175] ?? DecodeEntry(2175, 102717, 30);
        /// <summary>
        /// The start 102747 is 102717 + 30, carried over from CachedString2175, and this entry's
        /// count of 19 makes the next start 102766. Because every start is the sum of the counts
        /// before it, changing a single count without moving all later starts would make
        /// neighbouring entries overlap or leave a hole between them.
        /// </summary>
        public static string CachedString2176() => cache[2176] ?? DecodeEntry(2176, 102747, 19);
        public static string CachedString2177() => cache[2177] ?? DecodeEntry(2177, 102766, 36);
        public static string CachedString2178() => cache[2178] ?? DecodeEntry(2178, 102802, 42);
        /// <summary>
        /// CachedString2179 and CachedString2180 share the count 81, yet their starts differ:
        /// 102844 here and 102925, which is 102844 + 81. Equal counts therefore do not make two
        /// entries interchangeable. Each entry still reads its own cache slot and passes its own
        /// index and start.
        /// </summary>
        public static string CachedString2179() => cache[2179] ?? DecodeEntry(2179, 102844, 81);
        /// <summary>
        /// The start 102925 plus the count 81 gives 103006, the start of CachedString2181. Here, as
        /// everywhere in the run, the name number, the cache index and the first argument match,
        /// here 2180 in all three places. Copying an accessor without updating all three would make
        /// it read one slot while asking DecodeEntry for another.
        /// </summary>
        public static string CachedString2180() => cache[2180] ?? DecodeEntry(2180, 102925, 81);
        public static string CachedString2181() => cache[2181] ?? DecodeEntry(2181, 103006, 36);
        public static string CachedString2182() => cache[2182] ?? DecodeEntry(2182, 103042, 19);
        public static string CachedString2183() => cache[2183] ?? DecodeEntry(2183, 103061, 17);
        public static string CachedString2184() => cache[2184] ?? DecodeEntry(2184, 103078, 35);
        public static string CachedString2185() => cache[2185] ?? DecodeEntry(2185, 103113, 37);
        public static string CachedString2186() => cache[2186] ?? DecodeEntry(2186, 103150, 32);
        public static string CachedString2187() => cache[2187] ?? DecodeEntry(2187, 103182, 32);
        public static string CachedString2188() => cache[2188] ?? DecodeEntry(2188, 103214, 25);
        public static string CachedString2189() => cache[2189] ?? DecodeEntry(2189, 103239, 24);
        public static string CachedString2190() => cache[2190] ?? DecodeEntry(2190, 103263, 33);
        public static string CachedString2191() => cache[2191] ?? DecodeEntry(2191, 103296, 28);
        public static string CachedString2192() => cache[2192] ?? DecodeEntry(2192, 103324, 58);
        public static string CachedString2193() => cache[2193] ?? DecodeEntry(2193, 103382, 19);
        /// <summary>
        /// A count of 100 moves the next start from 103401 to 103501. The chain has no fixed
        /// stride, so the start for any entry can be found only by reading it from that entry or by
        /// summing every count from 102717 onward.
        /// </summary>
        public static string CachedString2194() => cache[2194] ?? DecodeEntry(2194, 103401, 100);
        public static string CachedString2195() => cache[2195] ?? DecodeEntry(2195, 103501, 77);
        /// <summary>
        /// Short counts such as 4 here and 6 in CachedString2197 sit in the same chain as the long
        /// ones: 103578 + 4 = 103582, and 103582 + 6 = 103588. Size does not change the control
        /// path. Each accessor is the same null test followed by the same call shape.
        /// </summary>
        public static string CachedString2196() => cache[2196] ?? DecodeEntry(2196, 103578, 4);
        public static string CachedString2197() => cache[2197] ?? DecodeEntry(2197, 103582, 6);
        public static string CachedString2198() => cache[2198] ?? DecodeEntry(2198, 103588, 26);
        public static string CachedString2199() => cache[2199] ?? DecodeEntry(2199, 103614, 86);
        public static string CachedString2200() => cache[2200] ?? DecodeEntry(2200, 103700, 63);
        public static string CachedString2201() => cache[2201] ?? DecodeEntry(2201, 103763, 34);
        public static string CachedString2202() => cache[2202] ?? DecodeEntry(2202, 103797, 24);
        public static string CachedString2203() => cache[2203] ?? DecodeEntry(2203, 103821, 29);
        public static string CachedString2204() => cache[2204] ?? DecodeEntry(2204, 103850, 26);
        public static string CachedString2205() => cache[2205] ?? DecodeEntry(2205, 103876, 26);
        public static string CachedString2206() => cache[2206] ?? DecodeEntry(2206, 103902, 27);
        public static string CachedString2207() => cache[2207] ?? DecodeEntry(2207, 103929, 15);
        public static string CachedString2208() => cache[2208] ?? DecodeEntry(2208, 103944, 8);
        public static string CachedString2209() => cache[2209] ?? DecodeEntry(2209, 103952, 10);
        public static string CachedString2210() => cache[2210] ?? DecodeEntry(2210, 103962, 34);
        /// <summary>
        /// The count rises to 115 here, which moves the next start from 103996 to 104111. Each
        /// accessor is a parameterless, expression-bodied static method, so callers cannot supply
        /// other arguments. The index, start and count for every entry are fixed in the source at
        /// this point.
        /// </summary>
        public static string CachedString2211() => cache[2211] ?? DecodeEntry(2211, 103996, 115);
        public static string CachedString2212() => cache[2212] ?? DecodeEntry(2212, 104111, 14);
        public static string CachedString2213() => cache[2213] ?? DecodeEntry(2213, 104125, 25);
        public static string CachedString2214() => cache[2214] ?? DecodeEntry(2214, 104150, 66);
        public static string CachedString2215() => cache[2215] ?? DecodeEntry(2215, 104216, 5);
        public static string CachedString2216() => cache[2216] ?? DecodeEntry(2216, 104221, 12);
        public static string CachedString2217() => cache[2217] ?? DecodeEntry(2217, 104233, 6);
        public static string CachedString2218() => cache[2218] ?? DecodeEntry(2218, 104239, 20);
        public static string CachedString2219() => cache[2219] ?? DecodeEntry(2219, 104259, 34);
        public static string CachedString2220() => cache[2220] ?? DecodeEntry(2220, 104293, 17);
        public static string CachedString2221() => cache[2221] ?? DecodeEntry(2221, 104310, 19);
        public static string CachedString2222() => cache[2222] ?? DecodeEntry(2222, 104329, 18);
        public static string CachedString2223() => cache[2223] ?? DecodeEntry(2223, 104347, 19);
        public static string CachedString2224() => cache[2224] ?? DecodeEntry(2224, 104366, 18);
        public static string CachedString2225() => cache[2225] ?? DecodeEntry(2225, 104384, 22);
        public static string CachedString2226() => cache[2226] ?? DecodeEntry(2226, 104406, 5);
        public static string CachedString2227() => cache[2227] ?? DecodeEntry(2227, 104411, 30);
        /// <summary>
        /// The count 3 takes the chain from 104441 to 104444. Very short entries still go through
        /// the full lookup: one read of cache[2228], then DecodeEntry only if that read yields
        /// null.
        /// </summary>
        public static string CachedString2228() => cache[2228] ?? DecodeEntry(2228, 104441, 3);
        public static string CachedString2229() => cache[2229] ?? DecodeEntry(2229, 104444, 16);
        public static string CachedString2230() => cache[2230] ?? DecodeEntry(2230, 104460, 14);
        public static string CachedString2231() => cache[2231] ?? DecodeEntry(2231, 104474, 18);
        public static string CachedString2232() => cache[2232] ?? DecodeEntry(2232, 104492, 13);
        public static string CachedString2233() => cache[2233] ?? DecodeEntry(2233, 104505, 69);
        public static string CachedString2234() => cache[2234] ?? DecodeEntry(2234, 104574, 67);
        public static string CachedString2235() => cache[2235] ?? DecodeEntry(2235, 104641, 23);
        public static string CachedString2236() => cache[2236] ?? DecodeEntry(2236, 104664, 13);
        public static string CachedString2237() => cache[2237] ?? DecodeEntry(2237, 104677, 76);
        public static string CachedString2238() => cache[2238] ?? DecodeEntry(2238, 104753, 65);
        /// <summary>
        /// These accessors take no lock and use no other synchronization around the read of cache
        /// and the call to DecodeEntry. Two threads that see the same null slot at the same moment
        /// can therefore each reach DecodeEntry for that index, here 2239 with start 104818 and
        /// count 15. What happens after that is up to DecodeEntry.
        /// </summary>
        public static string CachedString2239() => cache[2239] ?? DecodeEntry(2239, 104818, 15);
        public static string CachedString2240() => cache[2240] ?? DecodeEntry(2240, 104833, 93);
        public static string CachedString2241() => cache[2241] ?? DecodeEntry(2241, 104926, 35);
        public static string CachedString2242() => cache[2242] ?? DecodeEntry(2242, 104961, 19);
        public static string CachedString2243() => cache[2243] ?? DecodeEntry(2243, 104980, 17);
        public static string CachedString2244() => cache[2244] ?? DecodeEntry(2244, 104997, 13);
        public static string CachedString2245() => cache[2245] ?? DecodeEntry(2245, 105010, 15);
        public static string CachedString2246() => cache[2246] ?? DecodeEntry(2246, 105025, 70);
        public static string CachedString2247() => cache[2247] ?? DecodeEntry(2247, 105095, 72);
        public static string CachedString2248() => cache[2248] ?? DecodeEntry(2248, 105167, 66);
        public static string CachedString2249() => cache[2249] ?? DecodeEntry(2249, 105233, 23);
        public static string CachedString2250() => cache[2250] ?? DecodeEntry(2250, 105256, 22);
        public static string CachedString2251() => cache[2251] ?? DecodeEntry(2251, 105278, 16);
        public static string CachedString2252() => cache[2252] ?? DecodeEntry(2252, 105294, 67);
        public static string CachedString2253() => cache[2253] ?? DecodeEntry(2253, 105361, 36);
        public static string CachedString2254() => cache[2254] ?? DecodeEntry(2254, 105397, 38);
        public static string CachedString2255() => cache[2255] ?? DecodeEntry(2255, 105435, 19);
        public static string CachedString2256() => cache[2256] ?? DecodeEntry(2256, 105454, 67);
        public static string CachedString2257() => cache[2257] ?? DecodeEntry(2257, 105521, 26);
        public static string CachedString2258() => cache[2258] ?? DecodeEntry(2258, 105547, 77);
        public static string CachedString2259() => cache[2259] ?? DecodeEntry(2259, 105624, 15);
        public static string CachedString2260() => cache[2260] ?? DecodeEntry(2260, 105639, 71);
        /// <summary>
        /// A count of 91 carries the chain from 105710 to 105801, the start of CachedString2262,
        /// which in turn adds 70 to reach 105871. Long and short entries mix freely. The only rule
        /// the arguments keep is that each start follows on from the previous entry.
        /// </summary>
        public static string CachedString2261() => cache[2261] ?? DecodeEntry(2261, 105710, 91);
        public static string CachedString2262() => cache[2262] ?? DecodeEntry(2262, 105801, 70);
        public static string CachedString2263() => cache[2263] ?? DecodeEntry(2263, 105871, 14);
        public static string CachedString2264() => cache[2264] ?? DecodeEntry(2264, 105885, 47);
        public static string CachedString2265() => cache[2265] ?? DecodeEntry(2265, 105932, 18);
        public static string CachedString2266() => cache[2266] ?? DecodeEntry(2266, 105950, 25);
        public static string CachedString2267() => cache[2267] ?? DecodeEntry(2267, 105975, 10);
        public static string CachedString2268() => cache[2268] ?? DecodeEntry(2268, 105985, 60);
        public static string CachedString2269() => cache[2269] ?? DecodeEntry(2269, 106045, 27);
        public static string CachedString2270() => cache[2270] ?? DecodeEntry(2270, 106072, 20);
        public static string CachedString2271() => cache[2271] ?? DecodeEntry(2271, 106092, 12);
        public static string CachedString2272() => cache[2272] ?? DecodeEntry(2272, 106104, 7);
        /// <summary>
        /// The count 3 here follows a count of 7 in CachedString2272, so the starts run 106104,
        /// 106111 and then 106114. Small counts keep the starts close together, but no two starts
        /// are ever equal, because no count in the run is zero.
        /// </summary>
        public static string CachedString2273() => cache[2273] ?? DecodeEntry(2273, 106111, 3);
        public static string CachedString2274() => cache[2274] ?? DecodeEntry(2274, 106114, 13);
        public static string CachedString2275() => cache[2275] ?? DecodeEntry(2275, 106127, 21);
        public static string CachedString2276() => cache[2276] ?? DecodeEntry(2276, 106148, 70);
        public static string CachedString2277() => cache[2277] ?? DecodeEntry(2277, 106218, 21);
        public static string CachedString2278() => cache[2278] ?? DecodeEntry(2278, 106239, 23);
        public static string CachedString2279() => cache[2279] ?? DecodeEntry(2279, 106262, 31);
        public static string CachedString2280() => cache[2280] ?? DecodeEntry(2280, 106293, 15);
        public static string CachedString2281() => cache[2281] ?? DecodeEntry(2281, 106308, 15);
        public static string CachedString2282() => cache[2282] ?? DecodeEntry(2282, 106323, 63);
        public static string CachedString2283() => cache[2283] ?? DecodeEntry(2283, 106386, 3);
        public static string CachedString2284() => cache[2284] ?? DecodeEntry(2284, 106389, 9);
        public static string CachedString2285() => cache[2285] ?? DecodeEntry(2285, 106398, 25);
        public static string CachedString2286() => cache[2286] ?? DecodeEntry(2286, 106423, 23);
        public static string CachedString2287() => cache[2287] ?? DecodeEntry(2287, 106446, 103);
        public static string CachedString2288() => cache[2288] ?? DecodeEntry(2288, 106549, 14);
        /// <summary>
        /// CachedString2289 has the largest count in the run, 204. This one entry moves the chain
        /// from 106563 to 106767. Even so, the accessor does exactly what the short ones do. The
        /// count is passed straight to DecodeEntry and is not checked or used anywhere else here.
        /// </summary>
        public static string CachedString2289() => cache[2289] ?? DecodeEntry(2289, 106563, 204);
        public static string CachedString2290() => cache[2290] ?? DecodeEntry(2290, 106767, 14);
        public static string CachedString2291() => cache[2291] ?? DecodeEntry(2291, 106781, 29);
        public static string CachedString2292() => cache[2292] ?? DecodeEntry(2292, 106810, 35);
        public static string CachedString2293() => cache[2293] ?? DecodeEntry(2293, 106845, 21);
        public static string CachedString2294() => cache[2294] ?? DecodeEntry(2294, 106866, 81);
        public static string CachedString2295() => cache[2295] ?? DecodeEntry(2295, 106947, 69);
        public static string CachedString2296() => cache[2296] ?? DecodeEntry(2296, 107016, 65);
        public static string CachedString2297() => cache[2297] ?? DecodeEntry(2297, 107081, 11);
        public static string CachedString2298() => cache[2298] ?? DecodeEntry(2298, 107092, 30);
        public static string CachedString2299() => cache[2299] ?? DecodeEntry(2299, 107122, 85);
        /// <summary>
        /// From CachedString2300 to CachedString2303 the counts are 56, 59, 65 and 60, so the
        /// starts run 107207, 107263, 107322, 107387 and then 107447. That last start is where
        /// CachedString2304 begins with a count of only 3.
        /// </summary>
        public static string CachedString2300() => cache[2300] ?? DecodeEntry(2300, 107207, 56);
        public static string CachedString2301() => cache[2301] ?? DecodeEntry(2301, 107263, 59);
        public static string CachedString2302() => cache[2302] ?? DecodeEntry(2302, 107322, 65);
        public static string CachedString2303() => cache[2303] ?? DecodeEntry(2303, 107387, 60);
        public static string CachedString2304() => cache[2304] ?? DecodeEntry(2304, 107447, 3);
        public static string CachedString2305() => cache[2305] ?? DecodeEntry(2305, 107450, 11);
        public static string CachedString2306() => cache[2306] ?? DecodeEntry(2306, 107461, 13);
        public static string CachedString2307() => cache[2307] ?? DecodeEntry(2307, 107474, 14);
        public static string CachedString2308() => cache[2308] ?? DecodeEntry(2308, 107488, 14);
        public static string CachedString2309() => cache[2309] ?? DecodeEntry(2309, 107502, 48);
        public static string CachedString2310() => cache[2310] ?? DecodeEntry(2310, 107550, 41);
        public static string CachedString2311() => cache[2311] ?? DecodeEntry(2311, 107591, 14);
        public static string CachedString2312() => cache[2312] ?? DecodeEntry(2312, 107605, 26);
        public static string CachedString2313() => cache[2313] ?? DecodeEntry(2313, 107631, 9);
        public static string CachedString2314() => cache[2314] ?? DecodeEntry(2314, 107640, 94);
        public static string CachedString2315() => cache[2315] ?? DecodeEntry(2315, 107734, 11);
        public static string CachedString2316() => cache[2316] ?? DecodeEntry(2316, 107745, 77);
        public static string CachedString2317() => cache[2317] ?? DecodeEntry(2317, 107822, 16);
        public static string CachedString2318() => cache[2318] ?? DecodeEntry(2318, 107838, 6);
        public static string CachedString2319() => cache[2319] ?? DecodeEntry(2319, 107844, 19);
        public static string CachedString2320() => cache[2320] ?? DecodeEntry(2320, 107863, 29);
        public static string CachedString2321() => cache[2321] ?? DecodeEntry(2321, 107892, 15);
        public static string CachedString2322() => cache[2322] ?? DecodeEntry(2322, 107907, 12);
        public static string CachedString2323() => cache[2323] ?? DecodeEntry(2323, 107919, 6);
        public static string CachedString2324() => cache[2324] ?? DecodeEntry(2324, 107925, 7);
        public static string CachedString2325() => cache[2325] ?? DecodeEntry(2325, 107932, 10);
        /// <summary>
        /// The count of 1 is the smallest in the run, and CachedString2327 follows with a count of
        /// 2. The chain still holds: 107942 + 1 = 107943, and 107943 + 2 = 107945. Because every
        /// count is at least 1, the starts increase strictly from each entry to the next.
        /// </summary>
        public static string CachedString2326() => cache[2326] ?? DecodeEntry(2326, 107942, 1);
        public static string CachedString2327() => cache[2327] ?? DecodeEntry(2327, 107943, 2);
        public static string CachedString2328() => cache[2328] ?? DecodeEntry(2328, 107945, 39);
        public static string CachedString2329() => cache[2329] ?? DecodeEntry(2329, 107984, 24);
        public static string CachedString2330() => cache[2330] ?? DecodeEntry(2330, 108008, 6);
        public static string CachedString2331() => cache[2331] ?? DecodeEntry(2331, 108014, 44);
        public static string CachedString2332() => cache[2332] ?? DecodeEntry(2332, 108058, 3);
        public static string CachedString2333() => cache[2333] ?? DecodeEntry(2333, 108061, 11);
        public static string CachedString2334() => cache[2334] ?? DecodeEntry(2334, 108072, 11);
        public static string CachedString2335() => cache[2335] ?? DecodeEntry(2335, 108083, 10);
        public static string CachedString2336() => cache[2336] ?? DecodeEntry(2336, 108093, 3);
        public static string CachedString2337() => cache[2337] ?? DecodeEntry(2337, 108096, 98);
        /// <summary>
        /// A count of 128 moves the start from 108194 to 108322. It comes just after the 98 in
        /// CachedString2337, so these two neighbouring entries together cover 226 of the span.
        /// </summary>
        public static string CachedString2338() => cache[2338] ?? DecodeEntry(2338, 108194, 128);
        public static string CachedString2339() => cache[2339] ?? DecodeEntry(2339, 108322, 42);
        public static string CachedString2340() => cache[2340] ?? DecodeEntry(2340, 108364, 21);
        public static string CachedString2341() => cache[2341] ?? DecodeEntry(2341, 108385, 14);
        public static string CachedString2342() => cache[2342] ?? DecodeEntry(2342, 108399, 16);
        public static string CachedString2343() => cache[2343] ?? DecodeEntry(2343, 108415, 7);
        public static string CachedString2344() => cache[2344] ?? DecodeEntry(2344, 108422, 13);
        public static string CachedString2345() => cache[2345] ?? DecodeEntry(2345, 108435, 36);
        /// <summary>
        /// CachedString2346 through CachedString2350 use counts of 7, 7, 6, 7 and 7, so their
        /// starts are 108471, 108478, 108485, 108491 and 108498. A single 6 in the middle is enough
        /// to shift every later start by one compared with a steady step of 7.
        /// </summary>
        public static string CachedString2346() => cache[2346] ?? DecodeEntry(2346, 108471, 7);
        public static string CachedString2347() => cache[2347] ?? DecodeEntry(2347, 108478, 7);
        public static string CachedString2348() => cache[2348] ?? DecodeEntry(2348, 108485, 6);
        public static string CachedString2349() => cache[2349] ?? DecodeEntry(2349, 108491, 7);
        public static string CachedString2350() => cache[2350] ?? DecodeEntry(2350, 108498, 7);
        public static string CachedString2351() => cache[2351] ?? DecodeEntry(2351, 108505, 78);
        public static string CachedString2352() => cache[2352] ?? DecodeEntry(2352, 108583, 9);
        public static string CachedString2353() => cache[2353] ?? DecodeEntry(2353, 108592, 69);
        public static string CachedString2354() => cache[2354] ?? DecodeEntry(2354, 108661, 45);
        public static string CachedString2355() => cache[2355] ?? DecodeEntry(2355, 108706, 6);
        public static string CachedString2356() => cache[2356] ?? DecodeEntry(2356, 108712, 20);
        public static string CachedString2357() => cache[2357] ?? DecodeEntry(2357, 108732, 25);
        public static string CachedString2358() => cache[2358] ?? DecodeEntry(2358, 108757, 18);
        public static string CachedString2359() => cache[2359] ?? DecodeEntry(2359, 108775, 23);
        public static string CachedString2360() => cache[2360] ?? DecodeEntry(2360, 108798, 5);
        public static string CachedString2361() => cache[2361] ?? DecodeEntry(2361, 108803, 7);
        public static string CachedString2362() => cache[2362] ?? DecodeEntry(2362, 108810, 11);
        public static string CachedString2363() => cache[2363] ?? DecodeEntry(2363, 108821, 4);
        public static string CachedString2364() => cache[2364] ?? DecodeEntry(2364, 108825, 4);
        public static string CachedString2365() => cache[2365] ?? DecodeEntry(2365, 108829, 15);
        public static string CachedString2366() => cache[2366] ?? DecodeEntry(2366, 108844, 2);
        public static string CachedString2367() => cache[2367] ?? DecodeEntry(2367, 108846, 13);
        public static string CachedString2368() => cache[2368] ?? DecodeEntry(2368, 108859, 8);
        public static string CachedString2369() => cache[2369] ?? DecodeEntry(2369, 108867, 17);
        public static string CachedString2370() => cache[2370] ?? DecodeEntry(2370, 108884, 6);
        public static string CachedString2371() => cache[2371] ?? DecodeEntry(2371, 108890, 9);
        public static string CachedString2372() => cache[2372] ?? DecodeEntry(2372, 108899, 4);
        public static string CachedString2373() => cache[2373] ?? DecodeEntry(2373, 108903, 10);
        public static string CachedString2374() => cache[2374] ?? DecodeEntry(2374, 108913, 5);
        public static string CachedString2375() => cache[2375] ?? DecodeEntry(2375, 108918, 13);
        public static string CachedString2376() => cache[2376] ?? DecodeEntry(2376, 108931, 8);
        public static string CachedString2377() => cache[2377] ?? DecodeEntry(2377, 108939, 11);
        public static string CachedString2378() => cache[2378] ?? DecodeEntry(2378, 108950, 6);
        public static string CachedString2379() => cache[2379] ?? DecodeEntry(2379, 108956, 14);
        public static string CachedString2380() => cache[2380] ?? DecodeEntry(2380, 108970, 8);
        public static string CachedString2381() => cache[2381] ?? DecodeEntry(2381, 108978, 13);
        public static string CachedString2382() => cache[2382] ?? DecodeEntry(2382, 108991, 15);
        public static string CachedString2383() => cache[2383] ?? DecodeEntry(2383, 109006, 6);
        public static string CachedString2384() => cache[2384] ?? DecodeEntry(2384, 109012, 28);
        public static string CachedString2385() => cache[2385] ?? DecodeEntry(2385, 109040, 25);
        /// <summary>
        /// The seven entries from CachedString2386 to CachedString2392 all use the count 9, so
        /// their starts step evenly: 109065, 109074, 109083, 109092, 109101, 109110 and 109119.
        /// After that run, CachedString2393 starts at 109128 with a count of 6.
        /// </summary>
        public static string CachedString2386() => cache[2386] ?? DecodeEntry(2386, 109065, 9);
        public static string CachedString2387() => cache[2387] ?? DecodeEntry(2387, 109074, 9);
        public static string CachedString2388() => cache[2388] ?? DecodeEntry(2388, 109083, 9);
        public static string CachedString2389() => cache[2389] ?? DecodeEntry(2389, 109092, 9);
        public static string CachedString2390() => cache[2390] ?? DecodeEntry(2390, 109101, 9);
        public static string CachedString2391() => cache[2391] ?? DecodeEntry(2391, 109110, 9);
        public static string CachedString2392() => cache[2392] ?? DecodeEntry(2392, 109119, 9);
        public static string CachedString2393() => cache[2393] ?? DecodeEntry(2393, 109128, 6);
        public static string CachedString2394() => cache[2394] ?? DecodeEntry(2394, 109134, 6);
        /// <summary>
        /// From here the counts grow to 85, 88, 90 and 91 across four entries. That takes the start
        /// from 109140 through 109225, 109313 and 109403 to 109494, where CachedString2399 drops
        /// back to a count of 9.
        /// </summary>
        public static string CachedString2395() => cache[2395] ?? DecodeEntry(2395, 109140, 85);
        public static string CachedString2396() => cache[2396] ?? DecodeEntry(2396, 109225, 88);
        public static string CachedString2397() => cache[2397] ?? DecodeEntry(2397, 109313, 90);
        public static string CachedString2398() => cache[2398] ?? DecodeEntry(2398, 109403, 91);
        public static string CachedString2399() => cache[2399] ?? DecodeEntry(2399, 109494, 9);
        public static string CachedString2400() => cache[2400] ?? DecodeEntry(2400, 109503, 10);
        public static string CachedString2401() => cache[2401] ?? DecodeEntry(2401, 109513, 12);
        /// <summary>
        /// CachedString2402 through CachedString2408 all have counts close to 90: 90, 88, 90, 90,
        /// 94, 93 and 90. They run from 109525 to 110160. Small differences such as the 94 and the
        /// 93 still have to be carried into every later start.
        /// </summary>
        public static string CachedString2402() => cache[2402] ?? DecodeEntry(2402, 109525, 90);
        public static string CachedString2403() => cache[2403] ?? DecodeEntry(2403, 109615, 88);
        public static string CachedString2404() => cache[2404] ?? DecodeEntry(2404, 109703, 90);
        public static string CachedString2405() => cache[2405] ?? DecodeEntry(2405, 109793, 90);
        public static string CachedString2406() => cache[2406] ?? DecodeEntry(2406, 109883, 94);
        public static string CachedString2407() => cache[2407] ?? DecodeEntry(2407, 109977, 93);
        public static string CachedString2408() => cache[2408] ?? DecodeEntry(2408, 110070, 90);
        public static string CachedString2409() => cache[2409] ?? DecodeEntry(2409, 110160, 62);
        public static string CachedString2410() => cache[2410] ?? DecodeEntry(2410, 110222, 102);
        public static string CachedString2411() => cache[2411] ?? DecodeEntry(2411, 110324, 45);
        public static string CachedString2412() => cache[2412] ?? DecodeEntry(2412, 110369, 17);
        public static string CachedString2413() => cache[2413] ?? DecodeEntry(2413, 110386, 56);
        public static string CachedString2414() => cache[2414] ?? DecodeEntry(2414, 110442, 94);
        public static string CachedString2415() => cache[2415] ?? DecodeEntry(2415, 110536, 102);
        public static string CachedString2416() => cache[2416] ?? DecodeEntry(2416, 110638, 77);
        public static string CachedString2417() => cache[2417] ?? DecodeEntry(2417, 110715, 54);
        /// <summary>
        /// A count of 121 here is followed by one of 109, which takes the chain from 110769 to
        /// 110890 and then to 110999. After that, CachedString2420 and CachedString2421 both have a
        /// count of 18.
        /// </summary>
        public static string CachedString2418() => cache[2418] ?? DecodeEntry(2418, 110769, 121);
        public static string CachedString2419() => cache[2419] ?? DecodeEntry(2419, 110890, 109);
        public static string CachedString2420() => cache[2420] ?? DecodeEntry(2420, 110999, 18);
        public static string CachedString2421() => cache[2421] ?? DecodeEntry(2421, 111017, 18);
        public static string CachedString2422() => cache[2422] ?? DecodeEntry(2422, 111035, 19);
        public static string CachedString2423() => cache[2423] ?? DecodeEntry(2423, 111054, 21);
        public static string CachedString2424() => cache[2424] ?? DecodeEntry(2424, 111075, 31);
        /// <summary>
        /// The count 132 moves the start from 111106 to 111238. It opens a stretch of long entries
        /// that runs through CachedString2436 and includes five counts between 101 and 107.
        /// </summary>
        public static string CachedString2425() => cache[2425] ?? DecodeEntry(2425, 111106, 132);
        public static string CachedString2426() => cache[2426] ?? DecodeEntry(2426, 111238, 85);
        public static string CachedString2427() => cache[2427] ?? DecodeEntry(2427, 111323, 102);
        public static string CachedString2428() => cache[2428] ?? DecodeEntry(2428, 111425, 102);
        public static string CachedString2429() => cache[2429] ?? DecodeEntry(2429, 111527, 101);
        public static string CachedString2430() => cache[2430] ?? DecodeEntry(2430, 111628, 107);
        public static string CachedString2431() => cache[2431] ?? DecodeEntry(2431, 111735, 102);
        /// <summary>
        /// The count 167 is the largest in its neighbourhood. Adding it to 111837 gives 112004,
        /// which is where CachedString2433 begins with a count of 101.
        /// </summary>
        public static string CachedString2432() => cache[2432] ?? DecodeEntry(2432, 111837, 167);
        public static string CachedString2433() => cache[2433] ?? DecodeEntry(2433, 112004, 101);
        public static string CachedString2434() => cache[2434] ?? DecodeEntry(2434, 112105, 78);
        public static string CachedString2435() => cache[2435] ?? DecodeEntry(2435, 112183, 84);
        public static string CachedString2436() => cache[2436] ?? DecodeEntry(2436, 112267, 87);
        public static string CachedString2437() => cache[2437] ?? DecodeEntry(2437, 112354, 31);
        public static string CachedString2438() => cache[2438] ?? DecodeEntry(2438, 112385, 56);
        public static string CachedString2439() => cache[2439] ?? DecodeEntry(2439, 112441, 27);
        public static string CachedString2440() => cache[2440] ?? DecodeEntry(2440, 112468, 8);
        public static string CachedString2441() => cache[2441] ?? DecodeEntry(2441, 112476, 20);
        public static string CachedString2442() => cache[2442] ?? DecodeEntry(2442, 112496, 21);
        public static string CachedString2443() => cache[2443] ?? DecodeEntry(2443, 112517, 7);
        public static string CachedString2444() => cache[2444] ?? DecodeEntry(2444, 112524, 9);
        public static string CachedString2445() => cache[2445] ?? DecodeEntry(2445, 112533, 6);
        public static string CachedString2446() => cache[2446] ?? DecodeEntry(2446, 112539, 74);
        public static string CachedString2447() => cache[2447] ?? DecodeEntry(2447, 112613, 77);
        public static string CachedString2448() => cache[2448] ?? DecodeEntry(2448, 112690, 80);
        public static string CachedString2449() => cache[2449] ?? DecodeEntry(2449, 112770, 65);
        public static string CachedString2450() => cache[2450] ?? DecodeEntry(2450, 112835, 72);
        public static string CachedString2451() => cache[2451] ?? DecodeEntry(2451, 112907, 29);
        public static string CachedString2452() => cache[2452] ?? DecodeEntry(2452, 112936, 38);
        /// <summary>
        /// The count 202 here, from 112974 to 113176, is the second largest in the run after the
        /// 204 of CachedString2289. The accessor needs no special handling for it. The count is
        /// simply one more argument to DecodeEntry.
        /// </summary>
        public static string CachedString2453() => cache[2453] ?? DecodeEntry(2453, 112974, 202);
        public static string CachedString2454() => cache[2454] ?? DecodeEntry(2454, 113176, 22);
        public static string CachedString2455() => cache[2455] ?? DecodeEntry(2455, 113198, 15);
        public static string CachedString2456() => cache[2456] ?? DecodeEntry(2456, 113213, 54);
        public static string CachedString2457() => cache[2457] ?? DecodeEntry(2457, 113267, 72);
        public static string CachedString2458() => cache[2458] ?? DecodeEntry(2458, 113339, 30);
        public static string CachedString2459() => cache[2459] ?? DecodeEntry(2459, 113369, 50);
        public static string CachedString2460() => cache[2460] ?? DecodeEntry(2460, 113419, 49);
        public static string CachedString2461() => cache[2461] ?? DecodeEntry(2461, 113468, 45);
        public static string CachedString2462() => cache[2462] ?? DecodeEntry(2462, 113513, 66);
        public static string CachedString2463() => cache[2463] ?? DecodeEntry(2463, 113579, 46);
        public static string CachedString2464() => cache[2464] ?? DecodeEntry(2464, 113625, 37);
        public static string CachedString2465() => cache[2465] ?? DecodeEntry(2465, 113662, 88);
        public static string CachedString2466() => cache[2466] ?? DecodeEntry(2466, 113750, 78);
        public static string CachedString2467() => cache[2467] ?? DecodeEntry(2467, 113828, 75);
        public static string CachedString2468() => cache[2468] ?? DecodeEntry(2468, 113903, 18);
        public static string CachedString2469() => cache[2469] ?? DecodeEntry(2469, 113921, 61);
        public static string CachedString2470() => cache[2470] ?? DecodeEntry(2470, 113982, 17);
        public static string CachedString2471() => cache[2471] ?? DecodeEntry(2471, 113999, 24);
        public static string CachedString2472() => cache[2472] ?? DecodeEntry(2472, 114023, 27);
        public static string CachedString2473() => cache[2473] ?? DecodeEntry(2473, 114050, 13);
        public static string CachedString2474() => cache[2474] ?? DecodeEntry(2474, 114063, 12);
        /// <summary>
        /// Counts shrink step by step from CachedString2473 to CachedString2476 (13, 12, 11, 10),
        /// and then 10 again and 8. The starts run 114050, 114063, 114075, 114086, 114096, 114106
        /// and then 114114.
        /// </summary>
        public static string CachedString2475() => cache[2475] ?? DecodeEntry(2475, 114075, 11);
        public static string CachedString2476() => cache[2476] ?? DecodeEntry(2476, 114086, 10);
        public static string CachedString2477() => cache[2477] ?? DecodeEntry(2477, 114096, 10);
        public static string CachedString2478() => cache[2478] ?? DecodeEntry(2478, 114106, 8);
        public static string CachedString2479() => cache[2479] ?? DecodeEntry(2479, 114114, 26);
        public static string CachedString2480() => cache[2480] ?? DecodeEntry(2480, 114140, 36);
        public static string CachedString2481() => cache[2481] ?? DecodeEntry(2481, 114176, 53);
        public static string CachedString2482() => cache[2482] ?? DecodeEntry(2482, 114229, 85);
        public static string CachedString2483() => cache[2483] ?? DecodeEntry(2483, 114314, 92);
        /// <summary>
        /// CachedString2484 and CachedString2485 both use the count 3, so their starts are 114406
        /// and 114409, and the next entry starts at 114412. The start 114406 itself is 114314 + 92,
        /// carried over from CachedString2483.
        /// </summary>
        public static string CachedString2484() => cache[2484] ?? DecodeEntry(2484, 114406, 3);
        public static string CachedString2485() => cache[2485] ?? DecodeEntry(2485, 114409, 3);
        public static string CachedString2486() => cache[2486] ?? DecodeEntry(2486, 114412, 7);
        public static string CachedString2487() => cache[2487] ?? DecodeEntry(2487, 114419, 11);
        public static string CachedString2488() => cache[2488] ?? DecodeEntry(2488, 114430, 7);
        public static string CachedString2489() => cache[2489] ?? DecodeEntry(2489, 114437, 7);
        public static string CachedString2490() => cache[2490] ?? DecodeEntry(2490, 114444, 9);
        public static string CachedString2491() => cache[2491] ?? DecodeEntry(2491, 114453, 15);
        public static string CachedString2492() => cache[2492] ?? DecodeEntry(2492, 114468, 15);
        public static string CachedString2493() => cache[2493] ?? DecodeEntry(2493, 114483, 17);
        public static string CachedString2494() => cache[2494] ?? DecodeEntry(2494, 114500, 15);
        public static string CachedString2495() => cache[2495] ?? DecodeEntry(2495, 114515, 17);
        public static string CachedString2496() => cache[2496] ?? DecodeEntry(2496, 114532, 11);
        public static string CachedString2497() => cache[2497] ?? DecodeEntry(2497, 114543, 11);
        public static string CachedString2498() => cache[2498] ?? DecodeEntry(2498, 114554, 13);
        public static string CachedString2499() => cache[2499] ?? DecodeEntry(2499, 114567, 21);
        public static string CachedString2500() => cache[2500] ?? DecodeEntry(2500, 114588, 13);
        public static string CachedString2501() => cache[2501] ?? DecodeEntry(2501, 114601, 10);
        public static string CachedString2502() => cache[2502] ?? DecodeEntry(2502, 114611, 10);
        public static string CachedString2503() => cache[2503] ?? DecodeEntry(2503, 114621, 51);
        public static string CachedString2504() => cache[2504] ?? DecodeEntry(2504, 114672, 14);
        public static string CachedString2505() => cache[2505] ?? DecodeEntry(2505, 114686, 32);
        public static string CachedString2506() => cache[2506] ?? DecodeEntry(2506, 114718, 55);
        public static string CachedString2507() => cache[2507] ?? DecodeEntry(2507, 114773, 3);
        /// <summary>
        /// A count of 2 here, between a 3 and an 86, takes the start from 114776 to 114778. The
        /// next entry's 86 then carries it to 114864.
        /// </summary>
        public static string CachedString2508() => cache[2508] ?? DecodeEntry(2508, 114776, 2);
        public static string CachedString2509() => cache[2509] ?? DecodeEntry(2509, 114778, 86);
        /// <summary>
        /// The count 119 moves the chain from 114864 to 114983. CachedString2512 then uses a count
        /// of 2 again, starting at 114994 after the 11 of CachedString2511.
        /// </summary>
        public static string CachedString2510() => cache[2510] ?? DecodeEntry(2510, 114864, 119);
        public static string CachedString2511() => cache[2511] ?? DecodeEntry(2511, 114983, 11);
        public static string CachedString2512() => cache[2512] ?? DecodeEntry(2512, 114994, 2);
        public static string CachedString2513() => cache[2513] ?? DecodeEntry(2513, 114996, 8);
        public static string CachedString2514() => cache[2514] ?? DecodeEntry(2514, 115004, 5);
        public static string CachedString2515() => cache[2515] ?? DecodeEntry(2515, 115009, 64);
        public static string CachedString2516() => cache[2516] ?? DecodeEntry(2516, 115073, 9);
        public static string CachedString2517() => cache[2517] ?? DecodeEntry(2517, 115082, 9);
        public static string CachedString2518() => cache[2518] ?? DecodeEntry(2518, 115091, 11);
        public static string CachedString2519() => cache[2519] ?? DecodeEntry(2519, 115102, 49);
        public static string CachedString2520() => cache[2520] ?? DecodeEntry(2520, 115151, 46);
        public static string CachedString2521() => cache[2521] ?? DecodeEntry(2521, 115197, 6);
        public static string CachedString2522() => cache[2522] ?? DecodeEntry(2522, 115203, 22);
        public static string CachedString2523() => cache[2523] ?? DecodeEntry(2523, 115225, 98);
        public static string CachedString2524() => cache[2524] ?? DecodeEntry(2524, 115323, 65);
        /// <summary>
        /// CachedString2525 and CachedString2526 share the count 49, so the starts run 115388,
        /// 115437 and 115486. From there the counts 54, 59, 61 and 67 raise the start to 115727.
        /// </summary>
        public static string CachedString2525() => cache[2525] ?? DecodeEntry(2525, 115388, 49);
        public static string CachedString2526() => cache[2526] ?? DecodeEntry(2526, 115437, 49);
        public static string CachedString2527() => cache[2527] ?? DecodeEntry(2527, 115486, 54);
        public static string CachedString2528() => cache[2528] ?? DecodeEntry(2528, 115540, 59);
        public static string CachedString2529() => cache[2529] ?? DecodeEntry(2529, 115599, 61);
        public static string CachedString2530() => cache[2530] ?? DecodeEntry(2530, 115660, 67);
        public static string CachedString2531() => cache[2531] ?? DecodeEntry(2531, 115727, 41);
        public static string CachedString2532() => cache[2532] ?? DecodeEntry(2532, 115768, 38);
        public static string CachedString2533() => cache[2533] ?? DecodeEntry(2533, 115806, 15);
        public static string CachedString2534() => cache[2534] ?? DecodeEntry(2534, 115821, 9);
        public static string CachedString2535() => cache[2535] ?? DecodeEntry(2535, 115830, 12);
        public static string CachedString2536() => cache[2536] ?? DecodeEntry(2536, 115842, 31);
        public static string CachedString2537() => cache[2537] ?? DecodeEntry(2537, 115873, 9);
        public static string CachedString2538() => cache[2538] ?? DecodeEntry(2538, 115882, 11);
        public static string CachedString2539() => cache[2539] ?? DecodeEntry(2539, 115893, 11);
        public static string CachedString2540() => cache[2540] ?? DecodeEntry(2540, 115904, 19);
        public static string CachedString2541() => cache[2541] ?? DecodeEntry(2541, 115923, 20);
        public static string CachedString2542() => cache[2542] ?? DecodeEntry(2542, 115943, 27);
        /// <summary>
        /// CachedString2543 through CachedString2548 use counts between 85 and 92. Together they
        /// move the start from 115970 to 116501, a distance of 531.
        /// </summary>
        public static string CachedString2543() => cache[2543] ?? DecodeEntry(2543, 115970, 87);
        public static string CachedString2544() => cache[2544] ?? DecodeEntry(2544, 116057, 92);
        public static string CachedString2545() => cache[2545] ?? DecodeEntry(2545, 116149, 85);
        public static string CachedString2546() => cache[2546] ?? DecodeEntry(2546, 116234, 90);
        public static string CachedString2547() => cache[2547] ?? DecodeEntry(2547, 116324, 86);
        public static string CachedString2548() => cache[2548] ?? DecodeEntry(2548, 116410, 91);
        public static string CachedString2549() => cache[2549] ?? DecodeEntry(2549, 116501, 30);
        public static string CachedString2550() => cache[2550] ?? DecodeEntry(2550, 116531, 38);
        public static string CachedString2551() => cache[2551] ?? DecodeEntry(2551, 116569, 51);
        public static string CachedString2552() => cache[2552] ?? DecodeEntry(2552, 116620, 25);
        public static string CachedString2553() => cache[2553] ?? DecodeEntry(2553, 116645, 14);
        public static string CachedString2554() => cache[2554] ?? DecodeEntry(2554, 116659, 14);
        public static string CachedString2555() => cache[2555] ?? DecodeEntry(2555, 116673, 34);
        public static string CachedString2556() => cache[2556] ?? DecodeEntry(2556, 116707, 103);
        public static string CachedString2557() => cache[2557] ?? DecodeEntry(2557, 116810, 90);
        public static string CachedString2558() => cache[2558] ?? DecodeEntry(2558, 116900, 79);
        public static string CachedString2559() => cache[2559] ?? DecodeEntry(2559, 116979, 47);
        /// <summary>
        /// The counts 47 and 58 alternate from CachedString2559 to CachedString2562, giving the
        /// starts 116979, 117026, 117084, 117131 and then 117189. Swapping two of these counts
        /// would leave the end of the run unchanged but would move the start in between.
        /// </summary>
        public static string CachedString2560() => cache[2560] ?? DecodeEntry(2560, 117026, 58);
        public static string CachedString2561() => cache[2561] ?? DecodeEntry(2561, 117084, 47);
        public static string CachedString2562() => cache[2562] ?? DecodeEntry(2562, 117131, 58);
        public static string CachedString2563() => cache[2563] ?? DecodeEntry(2563, 117189, 78);
        public static string CachedString2564() => cache[2564] ?? DecodeEntry(2564, 117267, 12);
        public static string CachedString2565() => cache[2565] ?? DecodeEntry(2565, 117279, 41);
        public static string CachedString2566() => cache[2566] ?? DecodeEntry(2566, 117320, 21);
        public static string CachedString2567() => cache[2567] ?? DecodeEntry(2567, 117341, 22);
        public static string CachedString2568() => cache[2568] ?? DecodeEntry(2568, 117363, 17);
        public static string CachedString2569() => cache[2569] ?? DecodeEntry(2569, 117380, 18);
        public static string CachedString2570() => cache[2570] ?? DecodeEntry(2570, 117398, 16);
        public static string CachedString2571() => cache[2571] ?? DecodeEntry(2571, 117414, 36);
        public static string CachedString2572() => cache[2572] ?? DecodeEntry(2572, 117450, 12);
        public static string CachedString2573() => cache[2573] ?? DecodeEntry(2573, 117462, 17);
        public static string CachedString2574() => cache[2574] ?? DecodeEntry(2574, 117479, 20);
        public static string CachedString2575() => cache[2575] ?? DecodeEntry(2575, 117499, 28);
        public static string CachedString2576() => cache[2576] ?? DecodeEntry(2576, 117527, 55);
        public static string CachedString2577() => cache[2577] ?? DecodeEntry(2577, 117582, 48);
        public static string CachedString2578() => cache[2578] ?? DecodeEntry(2578, 117630, 44);
        /// <summary>
        /// A count of 162 carries the chain from 117674 to 117836. It is the last count above 100
        /// before the end of the run.
        /// </summary>
        public static string CachedString2579() => cache[2579] ?? DecodeEntry(2579, 117674, 162);
        public static string CachedString2580() => cache[2580] ?? DecodeEntry(2580, 117836, 53);
        public static string CachedString2581() => cache[2581] ?? DecodeEntry(2581, 117889, 40);
        public static string CachedString2582() => cache[2582] ?? DecodeEntry(2582, 117929, 31);
        /// <summary>
        /// The count 10 here sits between a 31 and a 61, so the starts run 117929, 117960, 117970
        /// and 118031. The next two entries, CachedString2585 and CachedString2586, both add 39.
        /// </summary>
        public static string CachedString2583() => cache[2583] ?? DecodeEntry(2583, 117960, 10);
        public static string CachedString2584() => cache[2584] ?? DecodeEntry(2584, 117970, 61);
        public static string CachedString2585() => cache[2585] ?? DecodeEntry(2585, 118031, 39);
        public static string CachedString2586() => cache[2586] ?? DecodeEntry(2586, 118070, 39);
        public static string CachedString2587() => cache[2587] ?? DecodeEntry(2587, 118109, 42);
        public static string CachedString2588() => cache[2588] ?? DecodeEntry(2588, 118151, 31);
        public static string CachedString2589() => cache[2589] ?? DecodeEntry(2589, 118182, 67);
        public static string CachedString2590() => cache[2590] ?? DecodeEntry(2590, 118249, 39);
        public static string CachedString2591() => cache[2591] ?? DecodeEntry(2591, 118288, 37);
        /// <summary>
        /// CachedString2592 and CachedString2593 use counts of 9 and 13, which takes the start from
        /// 118325 through 118334 to 118347. That is where CachedString2594 begins, with a count of
        /// 38.
        /// </summary>
        public static string CachedString2592() => cache[2592] ?? DecodeEntry(2592, 118325, 9);
        public static string CachedString2593() => cache[2593] ?? DecodeEntry(2593, 118334, 13);
        public static string CachedString2594() => cache[2594] ?? DecodeEntry(2594, 118347, 38);
        public static string CachedString2595() => cache[2595] ?? DecodeEntry(2595, 118385, 29);
        /// <summary>
        /// CachedString2596 closes the run. Its start of 118414 plus its count of 80 gives 118494,
        /// the end of the span that CachedString2175 opened at 102717, 15777 in all. An entry
        /// following this one would keep the chain unbroken only by starting at 118494 and by using
        /// 2597 as its name number, cache index and first argument.
        /// </summary>
        public static string CachedString2596() => cache[2596] ?? DecodeEntry(2596, 118414, 80);
    }
}
