/*
 * Maps the fixed numeric ids 4262 through 4677 to strings, with one static loader method per id on
 * StringTable. A loader first reads its id's slot in the shared cache and returns that value when
 * it is not null. Otherwise it passes the same id and two more numbers to DecodeEntry and returns
 * whatever DecodeEntry gives back. The two numbers chain like a start and a length: in the traced
 * entries, a start plus its length equals the next loader's start, so 4262 at 205324 with 20 ends
 * where 4263 begins at 205344. No loader depends on another loader having run first.
 */
namespace App.Resources
{
    internal partial class StringTable
    {
        /// <summary>
        /// The `??` operator returns cache[4262] when that slot holds a non-null string and only
        /// then skips the call. A null slot leads to DecodeEntry(4262, 205324, 20). Whether
        /// DecodeEntry writes its result back into cache is decided inside DecodeEntry, not here.
        /// This loader reads cache before it does anything else, so cache must already be readable
        /// at index 4262 the first time the method runs.
        /// </summary>
        public static string LoadString4262() => cache[4262] ?? DecodeEntry(4262, 205324, 20);
        /// <summary>
        /// Worked chain: 4262 started at 205324 with length 20, and 205324 + 20 = 205344, which is
        /// exactly this entry's start. Adding this entry's 31 gives 205375, the start used by 4264
        /// on the next line. Because starts and lengths chain this way, changing one length means
        /// moving the start of the entry after it by the same amount.
        /// </summary>
        public static string LoadString4263() => cache[4263] ?? DecodeEntry(4263, 205344, 31);
        /// <summary>
        /// The id appears twice on this line, as the cache index and as DecodeEntry's first
        /// argument, and both are 4264. If only one of them were edited, a cache hit and a decode
        /// could refer to different slots for the same loader.
        /// </summary>
        public static string LoadString4264() => cache[4264] ?? DecodeEntry(4264, 205375, 13);
        public static string LoadString4265() => cache[4265] ?? DecodeEntry(4265, 205388, 25);
        public static string LoadString4266() => cache[4266] ?? DecodeEntry(4266, 205413, 26);
        /// <summary>
        /// A short entry: 205439 plus length 8 ends at 205446, and 4268 starts at 205447. Short and
        /// long entries sit side by side in the same run, so a start value alone says nothing about
        /// how long an entry is.
        /// </summary>
        public static string LoadString4267() => cache[4267] ?? DecodeEntry(4267, 205439, 8);
        public static string LoadString4268() => cache[4268] ?? DecodeEntry(4268, 205447, 30);
        public static string LoadString4269() => cache[4269] ?? DecodeEntry(4269, 205477, 29);
        public static string LoadString4270() => cache[4270] ?? DecodeEntry(4270, 205506, 16);
        public static string LoadString4271() => cache[4271] ?? DecodeEntry(4271, 205522, 14);
        public static string LoadString4272() => cache[4272] ?? DecodeEntry(4272, 205536, 20);
        public static string LoadString4273() => cache[4273] ?? DecodeEntry(4273, 205556, 12);
        /// <summary>
        /// Length 6 from 205568 gives 205574, which is 4275's start. With 9 more, 4275 reaches
        /// 205583, where 4276 begins. The chain stays unbroken across these small sizes.
        /// </summary>
        public static string LoadString4274() => cache[4274] ?? DecodeEntry(4274, 205568, 6);
        public static string LoadString4275() => cache[4275] ?? DecodeEntry(4275, 205574, 9);
        public static string LoadString4276() => cache[4276] ?? DecodeEntry(4276, 205583, 8);
        public static string LoadString4277() => cache[4277] ?? DecodeEntry(4277, 205591, 10);
        public static string LoadString4278() => cache[4278] ?? DecodeEntry(4278, 205601, 8);
        public static string LoadString4279() => cache[4279] ?? DecodeEntry(4279, 205609, 31);
        /// <summary>
        /// Worked trace for a longer entry: 205640 + 56 = 205696, which is where 4281 starts on the
        /// next line. Accessibility follows from the type: a public static member of an internal
        /// class can still be reached only from inside its own assembly.
        /// </summary>
        public static string LoadString4280() => cache[4280] ?? DecodeEntry(4280, 205640, 56);
        public static string LoadString4281() => cache[4281] ?? DecodeEntry(4281, 205696, 13);
        public static string LoadString4282() => cache[4282] ?? DecodeEntry(4282, 205709, 16);
        public static string LoadString4283() => cache[4283] ?? DecodeEntry(4283, 205725, 51);
        public static string LoadString4284() => cache[4284] ?? DecodeEntry(4284, 205776, 67);
        /// <summary>
        /// 205843 + 74 = 205917, which matches 4286's start. 4286 then adds 86 to reach 206003, the
        /// start for 4287. This shows that the start of an entry can be checked against the
        /// previous line alone, without counting back to 205324.
        /// </summary>
        public static string LoadString4285() => cache[4285] ?? DecodeEntry(4285, 205843, 74);
        public static string LoadString4286() => cache[4286] ?? DecodeEntry(4286, 205917, 86);
        public static string LoadString4287() => cache[4287] ?? DecodeEntry(4287, 206003, 37);
        public static string LoadString4288() => cache[4288] ?? DecodeEntry(4288, 206040, 34);
        public static string LoadString4289() => cache[4289] ?? DecodeEntry(4289, 206074, 37);
        public static string LoadString4290() => cache[4290] ?? DecodeEntry(4290, 206111, 26);
        public static string LoadString4291() => cache[4291] ?? DecodeEntry(4291, 206137, 10);
        public static string LoadString4292() => cache[4292] ?? DecodeEntry(4292, 206147, 10);
        public static string LoadString4293() => cache[4293] ?? DecodeEntry(4293, 206157, 19);
        public static string LoadString4294() => cache[4294] ?? DecodeEntry(4294, 206176, 18);
        public static string LoadString4295() => cache[4295] ?? DecodeEntry(4295, 206194, 88);
        /// <summary>
        /// This is one of the longer entries: 206282 + 124 = 206406, the start of 4297. A larger
        /// length changes nothing in how the loader works; only the numbers passed to DecodeEntry
        /// differ.
        /// </summary>
        public static string LoadString4296() => cache[4296] ?? DecodeEntry(4296, 206282, 124);
        public static string LoadString4297() => cache[4297] ?? DecodeEntry(4297, 206406, 15);
        public static string LoadString4298() => cache[4298] ?? DecodeEntry(4298, 206421, 24);
        public static string LoadString4299() => cache[4299] ?? DecodeEntry(4299, 206445, 26);
        /// <summary>
        /// Length 6 from 206471 ends at 206476, and 4301 begins at 206477. An insertion here would
        /// mean raising every later start by the inserted length to keep the chain.
        /// </summary>
        public static string LoadString4300() => cache[4300] ?? DecodeEntry(4300, 206471, 6);
        public static string LoadString4301() => cache[4301] ?? DecodeEntry(4301, 206477, 22);
        public static string LoadString4302() => cache[4302] ?? DecodeEntry(4302, 206499, 12);
        public static string LoadString4303() => cache[4303] ?? DecodeEntry(4303, 206511, 11);
        public static string LoadString4304() => cache[4304] ?? DecodeEntry(4304, 206522, 13);
        public static string LoadString4305() => cache[4305] ?? DecodeEntry(4305, 206535, 36);
        public static string LoadString4306() => cache[4306] ?? DecodeEntry(4306, 206571, 39);
        public static string LoadString4307() => cache[4307] ?? DecodeEntry(4307, 206610, 5);
        /// <summary>
        /// Length 4 from 206615 gives 206619, which is 4309's start. 4309 then adds 7 to reach
        /// 206626, the start for 4310.
        /// </summary>
        public static string LoadString4308() => cache[4308] ?? DecodeEntry(4308, 206615, 4);
        public static string LoadString4309() => cache[4309] ?? DecodeEntry(4309, 206619, 7);
        public static string LoadString4310() => cache[4310] ?? DecodeEntry(4310, 206626, 24);
        public static string LoadString4311() => cache[4311] ?? DecodeEntry(4311, 206650, 11);
        public static string LoadString4312() => cache[4312] ?? DecodeEntry(4312, 206661, 16);
        public static string LoadString4313() => cache[4313] ?? DecodeEntry(4313, 206677, 11);
        public static string LoadString4314() => cache[4314] ?? DecodeEntry(4314, 206688, 12);
        public static string LoadString4315() => cache[4315] ?? DecodeEntry(4315, 206700, 12);
        public static string LoadString4316() => cache[4316] ?? DecodeEntry(4316, 206712, 13);
        public static string LoadString4317() => cache[4317] ?? DecodeEntry(4317, 206725, 10);
        /// <summary>
        /// A run of very short entries begins here. 4318 takes 3 from 206735, so 4319 starts at
        /// 206738. 4319 takes 4, so 4320 starts at 206742. 4320 takes 5, so 4321 starts at 206747.
        /// </summary>
        public static string LoadString4318() => cache[4318] ?? DecodeEntry(4318, 206735, 3);
        public static string LoadString4319() => cache[4319] ?? DecodeEntry(4319, 206738, 4);
        public static string LoadString4320() => cache[4320] ?? DecodeEntry(4320, 206742, 5);
        public static string LoadString4321() => cache[4321] ?? DecodeEntry(4321, 206747, 24);
        /// <summary>
        /// Length 1 covers the single position 206771, so the next entry, 4323, begins at 206772. A
        /// length of 1 is still routed through the same cache check and DecodeEntry call as the
        /// longest entry.
        /// </summary>
        public static string LoadString4322() => cache[4322] ?? DecodeEntry(4322, 206771, 1);
        public static string LoadString4323() => cache[4323] ?? DecodeEntry(4323, 206772, 4);
        public static string LoadString4324() => cache[4324] ?? DecodeEntry(4324, 206776, 4);
        /// <summary>
        /// Another length-1 entry at 206780; 4326 follows at 206781. A second one sits at 206797
        /// for 4330, and 4331 follows at 206798.
        /// </summary>
        public static string LoadString4325() => cache[4325] ?? DecodeEntry(4325, 206780, 1);
        public static string LoadString4326() => cache[4326] ?? DecodeEntry(4326, 206781, 4);
        public static string LoadString4327() => cache[4327] ?? DecodeEntry(4327, 206785, 4);
        public static string LoadString4328() => cache[4328] ?? DecodeEntry(4328, 206789, 4);
        public static string LoadString4329() => cache[4329] ?? DecodeEntry(4329, 206793, 4);
        public static string LoadString4330() => cache[4330] ?? DecodeEntry(4330, 206797, 1);
        public static string LoadString4331() => cache[4331] ?? DecodeEntry(4331, 206798, 4);
        public static string LoadString4332() => cache[4332] ?? DecodeEntry(4332, 206802, 6);
        /// <summary>
        /// Length 2 from 206808 ends at 206809, and 4334 starts at 206810. After this short
        /// cluster, 4334 adds 13 to reach 206823, the start for 4335.
        /// </summary>
        public static string LoadString4333() => cache[4333] ?? DecodeEntry(4333, 206808, 2);
        public static string LoadString4334() => cache[4334] ?? DecodeEntry(4334, 206810, 13);
        public static string LoadString4335() => cache[4335] ?? DecodeEntry(4335, 206823, 12);
        public static string LoadString4336() => cache[4336] ?? DecodeEntry(4336, 206835, 17);
        /// <summary>
        /// 206852 + 65 = 206917, the start used by 4338. Two loaders are separate methods, so a
        /// caller that wants both strings makes two calls. Each call does its own cache check.
        /// </summary>
        public static string LoadString4337() => cache[4337] ?? DecodeEntry(4337, 206852, 65);
        public static string LoadString4338() => cache[4338] ?? DecodeEntry(4338, 206917, 42);
        public static string LoadString4339() => cache[4339] ?? DecodeEntry(4339, 206959, 13);
        public static string LoadString4340() => cache[4340] ?? DecodeEntry(4340, 206972, 7);
        public static string LoadString4341() => cache[4341] ?? DecodeEntry(4341, 206979, 8);
        public static string LoadString4342() => cache[4342] ?? DecodeEntry(4342, 206987, 62);
        public static string LoadString4343() => cache[4343] ?? DecodeEntry(4343, 207049, 20);
        /// <summary>
        /// Worked trace: 207069 + 104 = 207173, which matches 4345's start. 4345 adds 87 to reach
        /// 207260, the start for 4346.
        /// </summary>
        public static string LoadString4344() => cache[4344] ?? DecodeEntry(4344, 207069, 104);
        public static string LoadString4345() => cache[4345] ?? DecodeEntry(4345, 207173, 87);
        public static string LoadString4346() => cache[4346] ?? DecodeEntry(4346, 207260, 12);
        public static string LoadString4347() => cache[4347] ?? DecodeEntry(4347, 207272, 13);
        public static string LoadString4348() => cache[4348] ?? DecodeEntry(4348, 207285, 13);
        public static string LoadString4349() => cache[4349] ?? DecodeEntry(4349, 207298, 35);
        public static string LoadString4350() => cache[4350] ?? DecodeEntry(4350, 207333, 33);
        /// <summary>
        /// Two consecutive entries with the same length: 207366 + 65 = 207431 for 4352, and 207431
        /// + 65 = 207496 for 4353. Equal lengths do not share a start; each keeps its own position
        /// in the chain.
        /// </summary>
        public static string LoadString4351() => cache[4351] ?? DecodeEntry(4351, 207366, 65);
        public static string LoadString4352() => cache[4352] ?? DecodeEntry(4352, 207431, 65);
        public static string LoadString4353() => cache[4353] ?? DecodeEntry(4353, 207496, 49);
        public static string LoadString4354() => cache[4354] ?? DecodeEntry(4354, 207545, 32);
        public static string LoadString4355() => cache[4355] ?? DecodeEntry(4355, 207577, 38);
        public static string LoadString4356() => cache[4356] ?? DecodeEntry(4356, 207615, 10);
        public static string LoadString4357() => cache[4357] ?? DecodeEntry(4357, 207625, 27);
        public static string LoadString4358() => cache[4358] ?? DecodeEntry(4358, 207652, 47);
        public static string LoadString4359() => cache[4359] ?? DecodeEntry(4359, 207699, 19);
        public static string LoadString4360() => cache[4360] ?? DecodeEntry(4360, 207718, 45);
        public static string LoadString4361() => cache[4361] ?? DecodeEntry(4361, 207763, 15);
        /// <summary>
        /// Length 4 from 207778 ends at 207781, so 4363 begins at 207782. The small lengths here
        /// show that the third argument is not a fixed size.
        /// </summary>
        public static string LoadString4362() => cache[4362] ?? DecodeEntry(4362, 207778, 4);
        public static string LoadString4363() => cache[4363] ?? DecodeEntry(4363, 207782, 10);
        public static string LoadString4364() => cache[4364] ?? DecodeEntry(4364, 207792, 15);
        public static string LoadString4365() => cache[4365] ?? DecodeEntry(4365, 207807, 15);
        public static string LoadString4366() => cache[4366] ?? DecodeEntry(4366, 207822, 16);
        public static string LoadString4367() => cache[4367] ?? DecodeEntry(4367, 207838, 16);
        public static string LoadString4368() => cache[4368] ?? DecodeEntry(4368, 207854, 18);
        public static string LoadString4369() => cache[4369] ?? DecodeEntry(4369, 207872, 14);
        public static string LoadString4370() => cache[4370] ?? DecodeEntry(4370, 207886, 14);
        public static string LoadString4371() => cache[4371] ?? DecodeEntry(4371, 207900, 4);
        public static string LoadString4372() => cache[4372] ?? DecodeEntry(4372, 207904, 15);
        public static string LoadString4373() => cache[4373] ?? DecodeEntry(4373, 207919, 16);
        public static string LoadString4374() => cache[4374] ?? DecodeEntry(4374, 207935, 8);
        public static string LoadString4375() => cache[4375] ?? DecodeEntry(4375, 207943, 19);
        public static string LoadString4376() => cache[4376] ?? DecodeEntry(4376, 207962, 14);
        public static string LoadString4377() => cache[4377] ?? DecodeEntry(4377, 207976, 16);
        public static string LoadString4378() => cache[4378] ?? DecodeEntry(4378, 207992, 21);
        /// <summary>
        /// 208013 + 80 = 208093, the start of 4380. When a loader is called repeatedly and its
        /// cache slot is non-null, it returns that same slot value each time without calling
        /// DecodeEntry.
        /// </summary>
        public static string LoadString4379() => cache[4379] ?? DecodeEntry(4379, 208013, 80);
        public static string LoadString4380() => cache[4380] ?? DecodeEntry(4380, 208093, 20);
        public static string LoadString4381() => cache[4381] ?? DecodeEntry(4381, 208113, 21);
        public static string LoadString4382() => cache[4382] ?? DecodeEntry(4382, 208134, 6);
        public static string LoadString4383() => cache[4383] ?? DecodeEntry(4383, 208140, 9);
        public static string LoadString4384() => cache[4384] ?? DecodeEntry(4384, 208149, 40);
        public static string LoadString4385() => cache[4385] ?? DecodeEntry(4385, 208189, 38);
        public static string LoadString4386() => cache[4386] ?? DecodeEntry(4386, 208227, 11);
        public static string LoadString4387() => cache[4387] ?? DecodeEntry(4387, 208238, 22);
        /// <summary>
        /// 208260 + 119 = 208379, which matches 4389's start. 4389 then adds 78 to reach 208457,
        /// the start for 4390.
        /// </summary>
        public static string LoadString4388() => cache[4388] ?? DecodeEntry(4388, 208260, 119);
        public static string LoadString4389() => cache[4389] ?? DecodeEntry(4389, 208379, 78);
        public static string LoadString4390() => cache[4390] ?? DecodeEntry(4390, 208457, 10);
        public static string LoadString4391() => cache[4391] ?? DecodeEntry(4391, 208467, 16);
        public static string LoadString4392() => cache[4392] ?? DecodeEntry(4392, 208483, 17);
        public static string LoadString4393() => cache[4393] ?? DecodeEntry(4393, 208500, 4);
        public static string LoadString4394() => cache[4394] ?? DecodeEntry(4394, 208504, 11);
        public static string LoadString4395() => cache[4395] ?? DecodeEntry(4395, 208515, 109);
        public static string LoadString4396() => cache[4396] ?? DecodeEntry(4396, 208624, 124);
        /// <summary>
        /// A run of long entries: 208748 + 129 = 208877 for 4398, and 208877 + 145 = 209022 for
        /// 4399. The chain holds through the jump from short to long lengths.
        /// </summary>
        public static string LoadString4397() => cache[4397] ?? DecodeEntry(4397, 208748, 129);
        public static string LoadString4398() => cache[4398] ?? DecodeEntry(4398, 208877, 145);
        public static string LoadString4399() => cache[4399] ?? DecodeEntry(4399, 209022, 12);
        public static string LoadString4400() => cache[4400] ?? DecodeEntry(4400, 209034, 86);
        public static string LoadString4401() => cache[4401] ?? DecodeEntry(4401, 209120, 175);
        /// <summary>
        /// 209295 + 200 = 209495, the start of 4403. The entry just before it, 4401, added 175 to
        /// 209120 to reach this line's 209295.
        /// </summary>
        public static string LoadString4402() => cache[4402] ?? DecodeEntry(4402, 209295, 200);
        public static string LoadString4403() => cache[4403] ?? DecodeEntry(4403, 209495, 123);
        public static string LoadString4404() => cache[4404] ?? DecodeEntry(4404, 209618, 138);
        public static string LoadString4405() => cache[4405] ?? DecodeEntry(4405, 209756, 119);
        public static string LoadString4406() => cache[4406] ?? DecodeEntry(4406, 209875, 119);
        public static string LoadString4407() => cache[4407] ?? DecodeEntry(4407, 209994, 110);
        public static string LoadString4408() => cache[4408] ?? DecodeEntry(4408, 210104, 175);
        public static string LoadString4409() => cache[4409] ?? DecodeEntry(4409, 210279, 169);
        public static string LoadString4410() => cache[4410] ?? DecodeEntry(4410, 210448, 153);
        /// <summary>
        /// Length 258 is the largest in this listing. 210601 + 258 = 210859, which is 4412's start.
        /// An entry of this size gets no special handling; it goes through the same single
        /// DecodeEntry call as the others.
        /// </summary>
        public static string LoadString4411() => cache[4411] ?? DecodeEntry(4411, 210601, 258);
        public static string LoadString4412() => cache[4412] ?? DecodeEntry(4412, 210859, 12);
        public static string LoadString4413() => cache[4413] ?? DecodeEntry(4413, 210871, 9);
        public static string LoadString4414() => cache[4414] ?? DecodeEntry(4414, 210880, 6);
        public static string LoadString4415() => cache[4415] ?? DecodeEntry(4415, 210886, 7);
        /// <summary>
        /// 210893 + 58 = 210951, the start of 4417. 4417 adds 50 to reach 211001, the start used by
        /// 4418.
        /// </summary>
        public static string LoadString4416() => cache[4416] ?? DecodeEntry(4416, 210893, 58);
        public static string LoadString4417() => cache[4417] ?? DecodeEntry(4417, 210951, 50);
        public static string LoadString4418() => cache[4418] ?? DecodeEntry(4418, 211001, 38);
        public static string LoadString4419() => cache[4419] ?? DecodeEntry(4419, 211039, 12);
        public static string LoadString4420() => cache[4420] ?? DecodeEntry(4420, 211051, 43);
        public static string LoadString4421() => cache[4421] ?? DecodeEntry(4421, 211094, 9);
        public static string LoadString4422() => cache[4422] ?? DecodeEntry(4422, 211103, 31);
        public static string LoadString4423() => cache[4423] ?? DecodeEntry(4423, 211134, 17);
        public static string LoadString4424() => cache[4424] ?? DecodeEntry(4424, 211151, 31);
        public static string LoadString4425() => cache[4425] ?? DecodeEntry(4425, 211182, 29);
        public static string LoadString4426() => cache[4426] ?? DecodeEntry(4426, 211211, 19);
        public static string LoadString4427() => cache[4427] ?? DecodeEntry(4427, 211230, 67);
        public static string LoadString4428() => cache[4428] ?? DecodeEntry(4428, 211297, 59);
        public static string LoadString4429() => cache[4429] ?? DecodeEntry(4429, 211356, 25);
        public static string LoadString4430() => cache[4430] ?? DecodeEntry(4430, 211381, 29);
        public static string LoadString4431() => cache[4431] ?? DecodeEntry(4431, 211410, 55);
        public static string LoadString4432() => cache[4432] ?? DecodeEntry(4432, 211465, 15);
        public static string LoadString4433() => cache[4433] ?? DecodeEntry(4433, 211480, 10);
        /// <summary>
        /// 211490 + 96 = 211586, the start used by 4435. 4435 then adds 75 to reach 211661, which
        /// is 4436's start.
        /// </summary>
        public static string LoadString4434() => cache[4434] ?? DecodeEntry(4434, 211490, 96);
        public static string LoadString4435() => cache[4435] ?? DecodeEntry(4435, 211586, 75);
        public static string LoadString4436() => cache[4436] ?? DecodeEntry(4436, 211661, 12);
        public static string LoadString4437() => cache[4437] ?? DecodeEntry(4437, 211673, 110);
        public static string LoadString4438() => cache[4438] ?? DecodeEntry(4438, 211783, 119);
        public static string LoadString4439() => cache[4439] ?? DecodeEntry(4439, 211902, 71);
        public static string LoadString4440() => cache[4440] ?? DecodeEntry(4440, 211973, 82);
        public static string LoadString4441() => cache[4441] ?? DecodeEntry(4441, 212055, 19);
        public static string LoadString4442() => cache[4442] ?? DecodeEntry(4442, 212074, 49);
        public static string LoadString4443() => cache[4443] ?? DecodeEntry(4443, 212123, 7);
        public static string LoadString4444() => cache[4444] ?? DecodeEntry(4444, 212130, 17);
        public static string LoadString4445() => cache[4445] ?? DecodeEntry(4445, 212147, 71);
        public static string LoadString4446() => cache[4446] ?? DecodeEntry(4446, 212218, 58);
        public static string LoadString4447() => cache[4447] ?? DecodeEntry(4447, 212276, 27);
        /// <summary>
        /// 212303 + 148 = 212451, the start for 4449. 4449 adds 150 to reach 212601, the start of
        /// 4450.
        /// </summary>
        public static string LoadString4448() => cache[4448] ?? DecodeEntry(4448, 212303, 148);
        public static string LoadString4449() => cache[4449] ?? DecodeEntry(4449, 212451, 150);
        public static string LoadString4450() => cache[4450] ?? DecodeEntry(4450, 212601, 14);
        public static string LoadString4451() => cache[4451] ?? DecodeEntry(4451, 212615, 47);
        public static string LoadString4452() => cache[4452] ?? DecodeEntry(4452, 212662, 125);
        public static string LoadString4453() => cache[4453] ?? DecodeEntry(4453, 212787, 67);
        public static string LoadString4454() => cache[4454] ?? DecodeEntry(4454, 212854, 9);
        public static string LoadString4455() => cache[4455] ?? DecodeEntry(4455, 212863, 73);
        public static string LoadString4456() => cache[4456] ?? DecodeEntry(4456, 212936, 105);
        public static string LoadString4457() => cache[4457] ?? DecodeEntry(4457, 213041, 92);
        public static string LoadString4458() => cache[4458] ?? DecodeEntry(4458, 213133, 58);
        public static string LoadString4459() => cache[4459] ?? DecodeEntry(4459, 213191, 14);
        public static string LoadString4460() => cache[4460] ?? DecodeEntry(4460, 213205, 75);
        public static string LoadString4461() => cache[4461] ?? DecodeEntry(4461, 213280, 40);
        public static string LoadString4462() => cache[4462] ?? DecodeEntry(4462, 213320, 13);
        public static string LoadString4463() => cache[4463] ?? DecodeEntry(4463, 213333, 26);
        public static string LoadString4464() => cache[4464] ?? DecodeEntry(4464, 213359, 18);
        public static string LoadString4465() => cache[4465] ?? DecodeEntry(4465, 213377, 80);
        public static string LoadString4466() => cache[4466] ?? DecodeEntry(4466, 213457, 122);
        public static string LoadString4467() => cache[4467] ?? DecodeEntry(4467, 213579, 128);
        public static string LoadString4468() => cache[4468] ?? DecodeEntry(4468, 213707, 127);
        public static string LoadString4469() => cache[4469] ?? DecodeEntry(4469, 213834, 10);
        public static string LoadString4470() => cache[4470] ?? DecodeEntry(4470, 213844, 36);
        public static string LoadString4471() => cache[4471] ?? DecodeEntry(4471, 213880, 36);
        public static string LoadString4472() => cache[4472] ?? DecodeEntry(4472, 213916, 52);
        /// <summary>
        /// 213968 + 132 = 214100, the start of 4474. The long run continues through 4480, which
        /// ends at 214816 + 138 = 214954, the start of 4481.
        /// </summary>
        public static string LoadString4473() => cache[4473] ?? DecodeEntry(4473, 213968, 132);
        public static string LoadString4474() => cache[4474] ?? DecodeEntry(4474, 214100, 121);
        public static string LoadString4475() => cache[4475] ?? DecodeEntry(4475, 214221, 131);
        public static string LoadString4476() => cache[4476] ?? DecodeEntry(4476, 214352, 120);
        public static string LoadString4477() => cache[4477] ?? DecodeEntry(4477, 214472, 105);
        public static string LoadString4478() => cache[4478] ?? DecodeEntry(4478, 214577, 117);
        public static string LoadString4479() => cache[4479] ?? DecodeEntry(4479, 214694, 122);
        public static string LoadString4480() => cache[4480] ?? DecodeEntry(4480, 214816, 138);
        public static string LoadString4481() => cache[4481] ?? DecodeEntry(4481, 214954, 66);
        public static string LoadString4482() => cache[4482] ?? DecodeEntry(4482, 215020, 15);
        /// <summary>
        /// 215035 + 168 = 215203, the start of 4484. The lengths on either side of this entry are
        /// 66 and 15, so long and short entries alternate within the same stretch.
        /// </summary>
        public static string LoadString4483() => cache[4483] ?? DecodeEntry(4483, 215035, 168);
        public static string LoadString4484() => cache[4484] ?? DecodeEntry(4484, 215203, 15);
        public static string LoadString4485() => cache[4485] ?? DecodeEntry(4485, 215218, 57);
        public static string LoadString4486() => cache[4486] ?? DecodeEntry(4486, 215275, 7);
        public static string LoadString4487() => cache[4487] ?? DecodeEntry(4487, 215282, 41);
        public static string LoadString4488() => cache[4488] ?? DecodeEntry(4488, 215323, 35);
        public static string LoadString4489() => cache[4489] ?? DecodeEntry(4489, 215358, 24);
        public static string LoadString4490() => cache[4490] ?? DecodeEntry(4490, 215382, 27);
        public static string LoadString4491() => cache[4491] ?? DecodeEntry(4491, 215409, 8);
        public static string LoadString4492() => cache[4492] ?? DecodeEntry(4492, 215417, 29);
        public static string LoadString4493() => cache[4493] ?? DecodeEntry(4493, 215446, 39);
        public static string LoadString4494() => cache[4494] ?? DecodeEntry(4494, 215485, 25);
        public static string LoadString4495() => cache[4495] ?? DecodeEntry(4495, 215510, 26);
        public static string LoadString4496() => cache[4496] ?? DecodeEntry(4496, 215536, 8);
        public static string LoadString4497() => cache[4497] ?? DecodeEntry(4497, 215544, 73);
        public static string LoadString4498() => cache[4498] ?? DecodeEntry(4498, 215617, 47);
        public static string LoadString4499() => cache[4499] ?? DecodeEntry(4499, 215664, 28);
        /// <summary>
        /// 215692 + 114 = 215806, the start for 4501. 4501 adds 87 to reach 215893, the start for
        /// 4502.
        /// </summary>
        public static string LoadString4500() => cache[4500] ?? DecodeEntry(4500, 215692, 114);
        public static string LoadString4501() => cache[4501] ?? DecodeEntry(4501, 215806, 87);
        public static string LoadString4502() => cache[4502] ?? DecodeEntry(4502, 215893, 48);
        public static string LoadString4503() => cache[4503] ?? DecodeEntry(4503, 215941, 13);
        public static string LoadString4504() => cache[4504] ?? DecodeEntry(4504, 215954, 85);
        public static string LoadString4505() => cache[4505] ?? DecodeEntry(4505, 216039, 52);
        public static string LoadString4506() => cache[4506] ?? DecodeEntry(4506, 216091, 52);
        public static string LoadString4507() => cache[4507] ?? DecodeEntry(4507, 216143, 4);
        public static string LoadString4508() => cache[4508] ?? DecodeEntry(4508, 216147, 3);
        /// <summary>
        /// Length 1 at 216150; 4510 starts at 216151. The neighbours here are 4 from 216143, then 3
        /// from 216147, then this entry, then 5 from 216151.
        /// </summary>
        public static string LoadString4509() => cache[4509] ?? DecodeEntry(4509, 216150, 1);
        public static string LoadString4510() => cache[4510] ?? DecodeEntry(4510, 216151, 5);
        public static string LoadString4511() => cache[4511] ?? DecodeEntry(4511, 216156, 2);
        public static string LoadString4512() => cache[4512] ?? DecodeEntry(4512, 216158, 72);
        public static string LoadString4513() => cache[4513] ?? DecodeEntry(4513, 216230, 82);
        public static string LoadString4514() => cache[4514] ?? DecodeEntry(4514, 216312, 7);
        public static string LoadString4515() => cache[4515] ?? DecodeEntry(4515, 216319, 42);
        public static string LoadString4516() => cache[4516] ?? DecodeEntry(4516, 216361, 43);
        public static string LoadString4517() => cache[4517] ?? DecodeEntry(4517, 216404, 53);
        public static string LoadString4518() => cache[4518] ?? DecodeEntry(4518, 216457, 21);
        public static string LoadString4519() => cache[4519] ?? DecodeEntry(4519, 216478, 47);
        public static string LoadString4520() => cache[4520] ?? DecodeEntry(4520, 216525, 49);
        /// <summary>
        /// 216574 + 89 = 216663, the start of 4522. A change to this length would have to move
        /// 4522's start by the same amount to keep the two ranges from overlapping or leaving a
        /// gap.
        /// </summary>
        public static string LoadString4521() => cache[4521] ?? DecodeEntry(4521, 216574, 89);
        public static string LoadString4522() => cache[4522] ?? DecodeEntry(4522, 216663, 51);
        public static string LoadString4523() => cache[4523] ?? DecodeEntry(4523, 216714, 12);
        public static string LoadString4524() => cache[4524] ?? DecodeEntry(4524, 216726, 49);
        public static string LoadString4525() => cache[4525] ?? DecodeEntry(4525, 216775, 47);
        public static string LoadString4526() => cache[4526] ?? DecodeEntry(4526, 216822, 15);
        public static string LoadString4527() => cache[4527] ?? DecodeEntry(4527, 216837, 46);
        public static string LoadString4528() => cache[4528] ?? DecodeEntry(4528, 216883, 46);
        public static string LoadString4529() => cache[4529] ?? DecodeEntry(4529, 216929, 71);
        public static string LoadString4530() => cache[4530] ?? DecodeEntry(4530, 217000, 58);
        public static string LoadString4531() => cache[4531] ?? DecodeEntry(4531, 217058, 35);
        public static string LoadString4532() => cache[4532] ?? DecodeEntry(4532, 217093, 11);
        public static string LoadString4533() => cache[4533] ?? DecodeEntry(4533, 217104, 9);
        public static string LoadString4534() => cache[4534] ?? DecodeEntry(4534, 217113, 17);
        /// <summary>
        /// A run of length-2 entries begins here. 4535 spans 217130 to 217131, 4536 starts at
        /// 217132 with 4, 4537 starts at 217136 with 2, and 4538 starts at 217138 with 2. 4539 then
        /// starts at 217140.
        /// </summary>
        public static string LoadString4535() => cache[4535] ?? DecodeEntry(4535, 217130, 2);
        public static string LoadString4536() => cache[4536] ?? DecodeEntry(4536, 217132, 4);
        public static string LoadString4537() => cache[4537] ?? DecodeEntry(4537, 217136, 2);
        public static string LoadString4538() => cache[4538] ?? DecodeEntry(4538, 217138, 2);
        /// <summary>
        /// 217140 + 82 = 217222, the start of 4540. Right after a run of two-position entries, the
        /// next entry is among the longer ones.
        /// </summary>
        public static string LoadString4539() => cache[4539] ?? DecodeEntry(4539, 217140, 82);
        public static string LoadString4540() => cache[4540] ?? DecodeEntry(4540, 217222, 4);
        public static string LoadString4541() => cache[4541] ?? DecodeEntry(4541, 217226, 15);
        public static string LoadString4542() => cache[4542] ?? DecodeEntry(4542, 217241, 7);
        public static string LoadString4543() => cache[4543] ?? DecodeEntry(4543, 217248, 10);
        public static string LoadString4544() => cache[4544] ?? DecodeEntry(4544, 217258, 4);
        public static string LoadString4545() => cache[4545] ?? DecodeEntry(4545, 217262, 14);
        public static string LoadString4546() => cache[4546] ?? DecodeEntry(4546, 217276, 8);
        public static string LoadString4547() => cache[4547] ?? DecodeEntry(4547, 217284, 94);
        public static string LoadString4548() => cache[4548] ?? DecodeEntry(4548, 217378, 62);
        public static string LoadString4549() => cache[4549] ?? DecodeEntry(4549, 217440, 66);
        /// <summary>
        /// Three length-2 entries in a row: 217506, then 217508, then 217510. 4553 then begins at
        /// 217512.
        /// </summary>
        public static string LoadString4550() => cache[4550] ?? DecodeEntry(4550, 217506, 2);
        public static string LoadString4551() => cache[4551] ?? DecodeEntry(4551, 217508, 2);
        public static string LoadString4552() => cache[4552] ?? DecodeEntry(4552, 217510, 2);
        public static string LoadString4553() => cache[4553] ?? DecodeEntry(4553, 217512, 35);
        public static string LoadString4554() => cache[4554] ?? DecodeEntry(4554, 217547, 34);
        public static string LoadString4555() => cache[4555] ?? DecodeEntry(4555, 217581, 17);
        public static string LoadString4556() => cache[4556] ?? DecodeEntry(4556, 217598, 19);
        public static string LoadString4557() => cache[4557] ?? DecodeEntry(4557, 217617, 18);
        public static string LoadString4558() => cache[4558] ?? DecodeEntry(4558, 217635, 18);
        public static string LoadString4559() => cache[4559] ?? DecodeEntry(4559, 217653, 19);
        public static string LoadString4560() => cache[4560] ?? DecodeEntry(4560, 217672, 19);
        public static string LoadString4561() => cache[4561] ?? DecodeEntry(4561, 217691, 7);
        public static string LoadString4562() => cache[4562] ?? DecodeEntry(4562, 217698, 36);
        public static string LoadString4563() => cache[4563] ?? DecodeEntry(4563, 217734, 51);
        public static string LoadString4564() => cache[4564] ?? DecodeEntry(4564, 217785, 17);
        public static string LoadString4565() => cache[4565] ?? DecodeEntry(4565, 217802, 48);
        public static string LoadString4566() => cache[4566] ?? DecodeEntry(4566, 217850, 41);
        public static string LoadString4567() => cache[4567] ?? DecodeEntry(4567, 217891, 52);
        public static string LoadString4568() => cache[4568] ?? DecodeEntry(4568, 217943, 19);
        public static string LoadString4569() => cache[4569] ?? DecodeEntry(4569, 217962, 50);
        public static string LoadString4570() => cache[4570] ?? DecodeEntry(4570, 218012, 10);
        public static string LoadString4571() => cache[4571] ?? DecodeEntry(4571, 218022, 66);
        /// <summary>
        /// 218088 + 99 = 218187, which matches 4573's start. 4573 adds 20 to reach 218207, the
        /// start of 4574.
        /// </summary>
        public static string LoadString4572() => cache[4572] ?? DecodeEntry(4572, 218088, 99);
        public static string LoadString4573() => cache[4573] ?? DecodeEntry(4573, 218187, 20);
        public static string LoadString4574() => cache[4574] ?? DecodeEntry(4574, 218207, 51);
        public static string LoadString4575() => cache[4575] ?? DecodeEntry(4575, 218258, 16);
        public static string LoadString4576() => cache[4576] ?? DecodeEntry(4576, 218274, 8);
        public static string LoadString4577() => cache[4577] ?? DecodeEntry(4577, 218282, 45);
        public static string LoadString4578() => cache[4578] ?? DecodeEntry(4578, 218327, 46);
        public static string LoadString4579() => cache[4579] ?? DecodeEntry(4579, 218373, 10);
        public static string LoadString4580() => cache[4580] ?? DecodeEntry(4580, 218383, 47);
        public static string LoadString4581() => cache[4581] ?? DecodeEntry(4581, 218430, 5);
        public static string LoadString4582() => cache[4582] ?? DecodeEntry(4582, 218435, 48);
        public static string LoadString4583() => cache[4583] ?? DecodeEntry(4583, 218483, 6);
        public static string LoadString4584() => cache[4584] ?? DecodeEntry(4584, 218489, 49);
        public static string LoadString4585() => cache[4585] ?? DecodeEntry(4585, 218538, 47);
        public static string LoadString4586() => cache[4586] ?? DecodeEntry(4586, 218585, 54);
        public static string LoadString4587() => cache[4587] ?? DecodeEntry(4587, 218639, 13);
        public static string LoadString4588() => cache[4588] ?? DecodeEntry(4588, 218652, 54);
        public static string LoadString4589() => cache[4589] ?? DecodeEntry(4589, 218706, 75);
        public static string LoadString4590() => cache[4590] ?? DecodeEntry(4590, 218781, 7);
        public static string LoadString4591() => cache[4591] ?? DecodeEntry(4591, 218788, 6);
        public static string LoadString4592() => cache[4592] ?? DecodeEntry(4592, 218794, 12);
        public static string LoadString4593() => cache[4593] ?? DecodeEntry(4593, 218806, 8);
        public static string LoadString4594() => cache[4594] ?? DecodeEntry(4594, 218814, 19);
        public static string LoadString4595() => cache[4595] ?? DecodeEntry(4595, 218833, 93);
        public static string LoadString4596() => cache[4596] ?? DecodeEntry(4596, 218926, 43);
        public static string LoadString4597() => cache[4597] ?? DecodeEntry(4597, 218969, 22);
        public static string LoadString4598() => cache[4598] ?? DecodeEntry(4598, 218991, 6);
        public static string LoadString4599() => cache[4599] ?? DecodeEntry(4599, 218997, 33);
        public static string LoadString4600() => cache[4600] ?? DecodeEntry(4600, 219030, 22);
        /// <summary>
        /// Length 3 from 219052 ends at 219054, and 4602 starts at 219055. 4602 adds 21 to reach
        /// 219076, the start for 4603.
        /// </summary>
        public static string LoadString4601() => cache[4601] ?? DecodeEntry(4601, 219052, 3);
        public static string LoadString4602() => cache[4602] ?? DecodeEntry(4602, 219055, 21);
        public static string LoadString4603() => cache[4603] ?? DecodeEntry(4603, 219076, 51);
        public static string LoadString4604() => cache[4604] ?? DecodeEntry(4604, 219127, 28);
        public static string LoadString4605() => cache[4605] ?? DecodeEntry(4605, 219155, 13);
        public static string LoadString4606() => cache[4606] ?? DecodeEntry(4606, 219168, 12);
        public static string LoadString4607() => cache[4607] ?? DecodeEntry(4607, 219180, 2);
        public static string LoadString4608() => cache[4608] ?? DecodeEntry(4608, 219182, 4);
        public static string LoadString4609() => cache[4609] ?? DecodeEntry(4609, 219186, 33);
        public static string LoadString4610() => cache[4610] ?? DecodeEntry(4610, 219219, 6);
        public static string LoadString4611() => cache[4611] ?? DecodeEntry(4611, 219225, 9);
        public static string LoadString4612() => cache[4612] ?? DecodeEntry(4612, 219234, 24);
        public static string LoadString4613() => cache[4613] ?? DecodeEntry(4613, 219258, 34);
        public static string LoadString4614() => cache[4614] ?? DecodeEntry(4614, 219292, 15);
        public static string LoadString4615() => cache[4615] ?? DecodeEntry(4615, 219307, 2);
        public static string LoadString4616() => cache[4616] ?? DecodeEntry(4616, 219309, 19);
        public static string LoadString4617() => cache[4617] ?? DecodeEntry(4617, 219328, 36);
        public static string LoadString4618() => cache[4618] ?? DecodeEntry(4618, 219364, 54);
        public static string LoadString4619() => cache[4619] ?? DecodeEntry(4619, 219418, 3);
        public static string LoadString4620() => cache[4620] ?? DecodeEntry(4620, 219421, 18);
        public static string LoadString4621() => cache[4621] ?? DecodeEntry(4621, 219439, 22);
        public static string LoadString4622() => cache[4622] ?? DecodeEntry(4622, 219461, 23);
        public static string LoadString4623() => cache[4623] ?? DecodeEntry(4623, 219484, 19);
        public static string LoadString4624() => cache[4624] ?? DecodeEntry(4624, 219503, 22);
        public static string LoadString4625() => cache[4625] ?? DecodeEntry(4625, 219525, 6);
        public static string LoadString4626() => cache[4626] ?? DecodeEntry(4626, 219531, 12);
        public static string LoadString4627() => cache[4627] ?? DecodeEntry(4627, 219543, 15);
        public static string LoadString4628() => cache[4628] ?? DecodeEntry(4628, 219558, 8);
        public static string LoadString4629() => cache[4629] ?? DecodeEntry(4629, 219566, 12);
        public static string LoadString4630() => cache[4630] ?? DecodeEntry(4630, 219578, 11);
        public static string LoadString4631() => cache[4631] ?? DecodeEntry(4631, 219589, 15);
        public static string LoadString4632() => cache[4632] ?? DecodeEntry(4632, 219604, 12);
        public static string LoadString4633() => cache[4633] ?? DecodeEntry(4633, 219616, 24);
        public static string LoadString4634() => cache[4634] ?? DecodeEntry(4634, 219640, 27);
        public static string LoadString4635() => cache[4635] ?? DecodeEntry(4635, 219667, 15);
        public static string LoadString4636() => cache[4636] ?? DecodeEntry(4636, 219682, 7);
        public static string LoadString4637() => cache[4637] ?? DecodeEntry(4637, 219689, 10);
        public static string LoadString4638() => cache[4638] ?? DecodeEntry(4638, 219699, 8);
        public static string LoadString4639() => cache[4639] ?? DecodeEntry(4639, 219707, 61);
        public static string LoadString4640() => cache[4640] ?? DecodeEntry(4640, 219768, 16);
        /// <summary>
        /// 219784 + 69 = 219853, the start of 4642. 4642 adds 8 to reach 219861, the start for
        /// 4643.
        /// </summary>
        public static string LoadString4641() => cache[4641] ?? DecodeEntry(4641, 219784, 69);
        public static string LoadString4642() => cache[4642] ?? DecodeEntry(4642, 219853, 8);
        public static string LoadString4643() => cache[4643] ?? DecodeEntry(4643, 219861, 21);
        public static string LoadString4644() => cache[4644] ?? DecodeEntry(4644, 219882, 33);
        public static string LoadString4645() => cache[4645] ?? DecodeEntry(4645, 219915, 6);
        public static string LoadString4646() => cache[4646] ?? DecodeEntry(4646, 219921, 5);
        public static string LoadString4647() => cache[4647] ?? DecodeEntry(4647, 219926, 5);
        public static string LoadString4648() => cache[4648] ?? DecodeEntry(4648, 219931, 13);
        public static string LoadString4649() => cache[4649] ?? DecodeEntry(4649, 219944, 49);
        public static string LoadString4650() => cache[4650] ?? DecodeEntry(4650, 219993, 42);
        public static string LoadString4651() => cache[4651] ?? DecodeEntry(4651, 220035, 30);
        public static string LoadString4652() => cache[4652] ?? DecodeEntry(4652, 220065, 39);
        public static string LoadString4653() => cache[4653] ?? DecodeEntry(4653, 220104, 34);
        public static string LoadString4654() => cache[4654] ?? DecodeEntry(4654, 220138, 51);
        public static string LoadString4655() => cache[4655] ?? DecodeEntry(4655, 220189, 67);
        public static string LoadString4656() => cache[4656] ?? DecodeEntry(4656, 220256, 69);
        public static string LoadString4657() => cache[4657] ?? DecodeEntry(4657, 220325, 62);
        public static string LoadString4658() => cache[4658] ?? DecodeEntry(4658, 220387, 60);
        public static string LoadString4659() => cache[4659] ?? DecodeEntry(4659, 220447, 65);
        public static string LoadString4660() => cache[4660] ?? DecodeEntry(4660, 220512, 54);
        public static string LoadString4661() => cache[4661] ?? DecodeEntry(4661, 220566, 10);
        public static string LoadString4662() => cache[4662] ?? DecodeEntry(4662, 220576, 23);
        public static string LoadString4663() => cache[4663] ?? DecodeEntry(4663, 220599, 24);
        public static string LoadString4664() => cache[4664] ?? DecodeEntry(4664, 220623, 13);
        public static string LoadString4665() => cache[4665] ?? DecodeEntry(4665, 220636, 35);
        public static string LoadString4666() => cache[4666] ?? DecodeEntry(4666, 220671, 39);
        public static string LoadString4667() => cache[4667] ?? DecodeEntry(4667, 220710, 17);
        public static string LoadString4668() => cache[4668] ?? DecodeEntry(4668, 220727, 95);
        /// <summary>
        /// 220822 + 147 = 220969, the start of 4670. 4670 adds 76 to reach 221045, which is 4671's
        /// start.
        /// </summary>
        public static string LoadString4669() => cache[4669] ?? DecodeEntry(4669, 220822, 147);
        public static string LoadString4670() => cache[4670] ?? DecodeEntry(4670, 220969, 76);
        public static string LoadString4671() => cache[4671] ?? DecodeEntry(4671, 221045, 70);
        public static string LoadString4672() => cache[4672] ?? DecodeEntry(4672, 221115, 130);
        public static string LoadString4673() => cache[4673] ?? DecodeEntry(4673, 221245, 106);
        /// <summary>
        /// 221351 + 144 = 221495, the start of 4675. 4675 adds 18 to reach 221513, the start of
        /// 4676.
        /// </summary>
        public static string LoadString4674() => cache[4674] ?? DecodeEntry(4674, 221351, 144);
        public static string LoadString4675() => cache[4675] ?? DecodeEntry(4675, 221495, 18);
        public static string LoadString4676() => cache[4676] ?? DecodeEntry(4676, 221513, 20);
        /// <summary>
        /// This is the last loader here, so its cache slot index is 4677. The cache has to accept
        /// index 4677, or this line's read fails before DecodeEntry is reached. Its range is 221533
        /// + 38, which ends just before 221571, so the entries in this listing lie between 205324
        /// and 221571.
        /// </summary>
        public static string LoadString4677() => cache[4677] ?? DecodeEntry(4677, 221533, 38);
    }
}
