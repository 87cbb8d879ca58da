/*
 * Supplies the numbered text entries 4678 through 5058 as static accessors on the partial
 * StringTable class; none of them takes arguments. Each accessor first reads its own slot of the
 * shared cache and returns that value whenever it is not null. Only on null does it call
 * DecodeEntry with three integers: the entry number, a start offset and a length. The offsets are
 * laid end to end, so each entry starts exactly where the one before it stops, from 221571 up to
 * 232170. Nothing in this part of the class writes to cache, so whether a decoded result is kept
 * for later calls depends on DecodeEntry.
 */
namespace App.Resources
{
    internal partial class StringTable
    {
        /// <summary>
        /// Cache slot 4678 is read first, and a non-null value is returned without calling
        /// DecodeEntry; the null-coalescing operator also means an empty string counts as present.
        /// On null, DecodeEntry(4678, 221571, 59) supplies the result.
        /// </summary>
        public static string GetText4678() => (cache[4678] ?? DecodeEntry(4678, 221571, 59));

        /// <summary>
        /// Offset 221630 is 221571 plus 59, the previous entry's offset plus its length, so this
        /// entry begins where 4678 stops. Inserting or resizing an entry means shifting every later
        /// offset by the same amount, or two entries would overlap or leave a gap.
        /// </summary>
        public static string GetText4679() => (cache[4679] ?? DecodeEntry(4679, 221630, 114));

        /// <summary>
        /// 221630 + 114 = 221744. Lengths change freely from one entry to the next; only the
        /// running sum fixes where each entry starts.
        /// </summary>
        public static string GetText4680() => (cache[4680] ?? DecodeEntry(4680, 221744, 7));

        /// <summary>
        /// 221744 + 7 = 221751. A length of 100 here changes nothing about how the next offset is
        /// found: it is simply added on.
        /// </summary>
        public static string GetText4681() => (cache[4681] ?? DecodeEntry(4681, 221751, 100));

        /// <summary>
        /// 221751 + 100 = 221851.
        /// </summary>
        public static string GetText4682() => (cache[4682] ?? DecodeEntry(4682, 221851, 35));

        /// <summary>
        /// The entry number appears twice in each line, as the cache index and as DecodeEntry's
        /// first argument; both read 4683 here. If they disagreed, the method would test one slot
        /// but decode for another.
        /// </summary>
        public static string GetText4683() => (cache[4683] ?? DecodeEntry(4683, 221886, 14));

        public static string GetText4684() => (cache[4684] ?? DecodeEntry(4684, 221900, 15));

        /// <summary>
        /// 221915 + 118 = 222033, the start of 4686.
        /// </summary>
        public static string GetText4685() => (cache[4685] ?? DecodeEntry(4685, 221915, 118));

        public static string GetText4686() => (cache[4686] ?? DecodeEntry(4686, 222033, 74));

        /// <summary>
        /// Length 1 is the shortest in this file; the next offset, 222108, is exactly one past
        /// 222107, so even a single-unit entry keeps the chain unbroken.
        /// </summary>
        public static string GetText4687() => (cache[4687] ?? DecodeEntry(4687, 222107, 1));

        /// <summary>
        /// Nothing in these accessors stores into cache, so a later call to this method returns
        /// early only if DecodeEntry or other code in the class fills slot 4688.
        /// </summary>
        public static string GetText4688() => (cache[4688] ?? DecodeEntry(4688, 222108, 20));

        public static string GetText4689() => (cache[4689] ?? DecodeEntry(4689, 222128, 30));

        /// <summary>
        /// 222158 + 91 = 222249, which is where 4691 begins.
        /// </summary>
        public static string GetText4690() => (cache[4690] ?? DecodeEntry(4690, 222158, 91));

        public static string GetText4691() => (cache[4691] ?? DecodeEntry(4691, 222249, 37));

        public static string GetText4692() => (cache[4692] ?? DecodeEntry(4692, 222286, 46));

        /// <summary>
        /// 222332 + 125 = 222457, which is where 4694 starts.
        /// </summary>
        public static string GetText4693() => (cache[4693] ?? DecodeEntry(4693, 222332, 125));

        public static string GetText4694() => (cache[4694] ?? DecodeEntry(4694, 222457, 71));

        /// <summary>
        /// Entries 4695 and 4696 share the length 57 but not the offset, 222528 versus 222585, so
        /// they cover separate, adjacent ranges.
        /// </summary>
        public static string GetText4695() => (cache[4695] ?? DecodeEntry(4695, 222528, 57));

        public static string GetText4696() => (cache[4696] ?? DecodeEntry(4696, 222585, 57));

        public static string GetText4697() => (cache[4697] ?? DecodeEntry(4697, 222642, 41));

        public static string GetText4698() => (cache[4698] ?? DecodeEntry(4698, 222683, 55));

        public static string GetText4699() => (cache[4699] ?? DecodeEntry(4699, 222738, 39));

        /// <summary>
        /// Offset 222777 minus the first offset 221571 gives 1206, the summed lengths of entries
        /// 4678 through 4699.
        /// </summary>
        public static string GetText4700() => (cache[4700] ?? DecodeEntry(4700, 222777, 31));

        /// <summary>
        /// The length 100 also occurs at 4681, but equal lengths tie nothing together, since each
        /// entry keeps its own offset: 222808 here against 221751 there.
        /// </summary>
        public static string GetText4701() => (cache[4701] ?? DecodeEntry(4701, 222808, 100));

        public static string GetText4702() => (cache[4702] ?? DecodeEntry(4702, 222908, 19));

        /// <summary>
        /// Length 4 at offset 222927 ends at 222931, the offset that 4704 uses.
        /// </summary>
        public static string GetText4703() => (cache[4703] ?? DecodeEntry(4703, 222927, 4));

        public static string GetText4704() => (cache[4704] ?? DecodeEntry(4704, 222931, 14));

        public static string GetText4705() => (cache[4705] ?? DecodeEntry(4705, 222945, 20));

        public static string GetText4706() => (cache[4706] ?? DecodeEntry(4706, 222965, 18));

        /// <summary>
        /// Length 36 recurs many times between 4707 and 4782; here it spans 222983 to 223019.
        /// </summary>
        public static string GetText4707() => (cache[4707] ?? DecodeEntry(4707, 222983, 36));

        public static string GetText4708() => (cache[4708] ?? DecodeEntry(4708, 223019, 13));

        public static string GetText4709() => (cache[4709] ?? DecodeEntry(4709, 223032, 49));

        public static string GetText4710() => (cache[4710] ?? DecodeEntry(4710, 223081, 36));

        public static string GetText4711() => (cache[4711] ?? DecodeEntry(4711, 223117, 57));

        public static string GetText4712() => (cache[4712] ?? DecodeEntry(4712, 223174, 36));

        public static string GetText4713() => (cache[4713] ?? DecodeEntry(4713, 223210, 29));

        /// <summary>
        /// 223239 + 117 = 223356, the offset of 4715.
        /// </summary>
        public static string GetText4714() => (cache[4714] ?? DecodeEntry(4714, 223239, 117));

        /// <summary>
        /// 223356 + 153 = 223509 for 4716.
        /// </summary>
        public static string GetText4715() => (cache[4715] ?? DecodeEntry(4715, 223356, 153));

        public static string GetText4716() => (cache[4716] ?? DecodeEntry(4716, 223509, 36));

        public static string GetText4717() => (cache[4717] ?? DecodeEntry(4717, 223545, 24));

        public static string GetText4718() => (cache[4718] ?? DecodeEntry(4718, 223569, 27));

        public static string GetText4719() => (cache[4719] ?? DecodeEntry(4719, 223596, 27));

        /// <summary>
        /// The lengths 111, 147 and 36 occur in this order at 4720 to 4722, again at 4723 to 4725
        /// and at 4727 to 4729, with 4726 between. Each of these is still its own entry with its
        /// own offset, so a change to one does not reach the others.
        /// </summary>
        public static string GetText4720() => (cache[4720] ?? DecodeEntry(4720, 223623, 111));

        /// <summary>
        /// 223734 + 147 = 223881, the start of 4722; the same length 147 at 4724 and 4728 is read
        /// from 224028 and 224347.
        /// </summary>
        public static string GetText4721() => (cache[4721] ?? DecodeEntry(4721, 223734, 147));

        public static string GetText4722() => (cache[4722] ?? DecodeEntry(4722, 223881, 36));

        /// <summary>
        /// 223917 is 223881 + 36, so the repeated pattern picks up right after 4722 ends.
        /// </summary>
        public static string GetText4723() => (cache[4723] ?? DecodeEntry(4723, 223917, 111));

        public static string GetText4724() => (cache[4724] ?? DecodeEntry(4724, 224028, 147));

        public static string GetText4725() => (cache[4725] ?? DecodeEntry(4725, 224175, 36));

        /// <summary>
        /// 4726 breaks the rhythm with a length of 25: 224211 + 25 = 224236, where 4727 starts the
        /// next 111.
        /// </summary>
        public static string GetText4726() => (cache[4726] ?? DecodeEntry(4726, 224211, 25));

        public static string GetText4727() => (cache[4727] ?? DecodeEntry(4727, 224236, 111));

        public static string GetText4728() => (cache[4728] ?? DecodeEntry(4728, 224347, 147));

        public static string GetText4729() => (cache[4729] ?? DecodeEntry(4729, 224494, 36));

        /// <summary>
        /// 224530 + 115 = 224645 for 4731, whose 151 then carries the chain to 224796.
        /// </summary>
        public static string GetText4730() => (cache[4730] ?? DecodeEntry(4730, 224530, 115));

        public static string GetText4731() => (cache[4731] ?? DecodeEntry(4731, 224645, 151));

        public static string GetText4732() => (cache[4732] ?? DecodeEntry(4732, 224796, 36));

        /// <summary>
        /// Length 44 at 224832 ends at 224876, the start of 4734.
        /// </summary>
        public static string GetText4733() => (cache[4733] ?? DecodeEntry(4733, 224832, 44));

        public static string GetText4734() => (cache[4734] ?? DecodeEntry(4734, 224876, 36));

        public static string GetText4735() => (cache[4735] ?? DecodeEntry(4735, 224912, 33));

        public static string GetText4736() => (cache[4736] ?? DecodeEntry(4736, 224945, 36));

        public static string GetText4737() => (cache[4737] ?? DecodeEntry(4737, 224981, 37));

        /// <summary>
        /// Length 6 at offset 225018; 225018 + 6 = 225024 starts 4739.
        /// </summary>
        public static string GetText4738() => (cache[4738] ?? DecodeEntry(4738, 225018, 6));

        public static string GetText4739() => (cache[4739] ?? DecodeEntry(4739, 225024, 17));

        public static string GetText4740() => (cache[4740] ?? DecodeEntry(4740, 225041, 32));

        public static string GetText4741() => (cache[4741] ?? DecodeEntry(4741, 225073, 23));

        public static string GetText4742() => (cache[4742] ?? DecodeEntry(4742, 225096, 25));

        /// <summary>
        /// 225121 + 88 = 225209. The same length 88 returns at 4747, read from 225274.
        /// </summary>
        public static string GetText4743() => (cache[4743] ?? DecodeEntry(4743, 225121, 88));

        public static string GetText4744() => (cache[4744] ?? DecodeEntry(4744, 225209, 14));

        public static string GetText4745() => (cache[4745] ?? DecodeEntry(4745, 225223, 15));

        public static string GetText4746() => (cache[4746] ?? DecodeEntry(4746, 225238, 36));

        public static string GetText4747() => (cache[4747] ?? DecodeEntry(4747, 225274, 88));

        public static string GetText4748() => (cache[4748] ?? DecodeEntry(4748, 225362, 36));

        public static string GetText4749() => (cache[4749] ?? DecodeEntry(4749, 225398, 36));

        /// <summary>
        /// 225434 + 73 = 225507 for 4751.
        /// </summary>
        public static string GetText4750() => (cache[4750] ?? DecodeEntry(4750, 225434, 73));

        public static string GetText4751() => (cache[4751] ?? DecodeEntry(4751, 225507, 36));

        public static string GetText4752() => (cache[4752] ?? DecodeEntry(4752, 225543, 30));

        public static string GetText4753() => (cache[4753] ?? DecodeEntry(4753, 225573, 23));

        public static string GetText4754() => (cache[4754] ?? DecodeEntry(4754, 225596, 36));

        public static string GetText4755() => (cache[4755] ?? DecodeEntry(4755, 225632, 36));

        public static string GetText4756() => (cache[4756] ?? DecodeEntry(4756, 225668, 20));

        /// <summary>
        /// Length 6 at 225688 ends at 225694.
        /// </summary>
        public static string GetText4757() => (cache[4757] ?? DecodeEntry(4757, 225688, 6));

        public static string GetText4758() => (cache[4758] ?? DecodeEntry(4758, 225694, 34));

        public static string GetText4759() => (cache[4759] ?? DecodeEntry(4759, 225728, 36));

        public static string GetText4760() => (cache[4760] ?? DecodeEntry(4760, 225764, 37));

        public static string GetText4761() => (cache[4761] ?? DecodeEntry(4761, 225801, 11));

        public static string GetText4762() => (cache[4762] ?? DecodeEntry(4762, 225812, 36));

        public static string GetText4763() => (cache[4763] ?? DecodeEntry(4763, 225848, 16));

        public static string GetText4764() => (cache[4764] ?? DecodeEntry(4764, 225864, 36));

        public static string GetText4765() => (cache[4765] ?? DecodeEntry(4765, 225900, 36));

        public static string GetText4766() => (cache[4766] ?? DecodeEntry(4766, 225936, 12));

        /// <summary>
        /// Length 2 at offset 225948 ends at 225950, exactly where 4768 begins with its 120.
        /// </summary>
        public static string GetText4767() => (cache[4767] ?? DecodeEntry(4767, 225948, 2));

        /// <summary>
        /// 225950 + 120 = 226070 for 4769. Long and short entries mix freely, so nothing about an
        /// entry's length can be inferred from its number.
        /// </summary>
        public static string GetText4768() => (cache[4768] ?? DecodeEntry(4768, 225950, 120));

        public static string GetText4769() => (cache[4769] ?? DecodeEntry(4769, 226070, 49));

        public static string GetText4770() => (cache[4770] ?? DecodeEntry(4770, 226119, 10));

        public static string GetText4771() => (cache[4771] ?? DecodeEntry(4771, 226129, 45));

        public static string GetText4772() => (cache[4772] ?? DecodeEntry(4772, 226174, 6));

        public static string GetText4773() => (cache[4773] ?? DecodeEntry(4773, 226180, 46));

        public static string GetText4774() => (cache[4774] ?? DecodeEntry(4774, 226226, 36));

        public static string GetText4775() => (cache[4775] ?? DecodeEntry(4775, 226262, 36));

        /// <summary>
        /// 226298 + 53 = 226351.
        /// </summary>
        public static string GetText4776() => (cache[4776] ?? DecodeEntry(4776, 226298, 53));

        public static string GetText4777() => (cache[4777] ?? DecodeEntry(4777, 226351, 36));

        public static string GetText4778() => (cache[4778] ?? DecodeEntry(4778, 226387, 10));

        public static string GetText4779() => (cache[4779] ?? DecodeEntry(4779, 226397, 34));

        public static string GetText4780() => (cache[4780] ?? DecodeEntry(4780, 226431, 15));

        public static string GetText4781() => (cache[4781] ?? DecodeEntry(4781, 226446, 36));

        public static string GetText4782() => (cache[4782] ?? DecodeEntry(4782, 226482, 36));

        /// <summary>
        /// 226518 + 64 = 226582, the offset of 4784.
        /// </summary>
        public static string GetText4783() => (cache[4783] ?? DecodeEntry(4783, 226518, 64));

        public static string GetText4784() => (cache[4784] ?? DecodeEntry(4784, 226582, 24));

        /// <summary>
        /// Length 3 from 226606 to 226609.
        /// </summary>
        public static string GetText4785() => (cache[4785] ?? DecodeEntry(4785, 226606, 3));

        public static string GetText4786() => (cache[4786] ?? DecodeEntry(4786, 226609, 16));

        public static string GetText4787() => (cache[4787] ?? DecodeEntry(4787, 226625, 34));

        /// <summary>
        /// Two short entries back to back, 4788 with 2 and 4789 with 3, put 4790 at 226659 + 2 + 3
        /// = 226664.
        /// </summary>
        public static string GetText4788() => (cache[4788] ?? DecodeEntry(4788, 226659, 2));

        public static string GetText4789() => (cache[4789] ?? DecodeEntry(4789, 226661, 3));

        public static string GetText4790() => (cache[4790] ?? DecodeEntry(4790, 226664, 22));

        public static string GetText4791() => (cache[4791] ?? DecodeEntry(4791, 226686, 33));

        public static string GetText4792() => (cache[4792] ?? DecodeEntry(4792, 226719, 14));

        /// <summary>
        /// From 4793 to 4860 most lengths stay below 30, so offsets climb slowly; here 226733 + 5 =
        /// 226738.
        /// </summary>
        public static string GetText4793() => (cache[4793] ?? DecodeEntry(4793, 226733, 5));

        public static string GetText4794() => (cache[4794] ?? DecodeEntry(4794, 226738, 11));

        public static string GetText4795() => (cache[4795] ?? DecodeEntry(4795, 226749, 5));

        public static string GetText4796() => (cache[4796] ?? DecodeEntry(4796, 226754, 9));

        public static string GetText4797() => (cache[4797] ?? DecodeEntry(4797, 226763, 7));

        public static string GetText4798() => (cache[4798] ?? DecodeEntry(4798, 226770, 10));

        public static string GetText4799() => (cache[4799] ?? DecodeEntry(4799, 226780, 7));

        public static string GetText4800() => (cache[4800] ?? DecodeEntry(4800, 226787, 18));

        public static string GetText4801() => (cache[4801] ?? DecodeEntry(4801, 226805, 10));

        public static string GetText4802() => (cache[4802] ?? DecodeEntry(4802, 226815, 10));

        public static string GetText4803() => (cache[4803] ?? DecodeEntry(4803, 226825, 8));

        public static string GetText4804() => (cache[4804] ?? DecodeEntry(4804, 226833, 6));

        /// <summary>
        /// 226839 + 18 = 226857.
        /// </summary>
        public static string GetText4805() => (cache[4805] ?? DecodeEntry(4805, 226839, 18));

        public static string GetText4806() => (cache[4806] ?? DecodeEntry(4806, 226857, 15));

        public static string GetText4807() => (cache[4807] ?? DecodeEntry(4807, 226872, 15));

        public static string GetText4808() => (cache[4808] ?? DecodeEntry(4808, 226887, 11));

        public static string GetText4809() => (cache[4809] ?? DecodeEntry(4809, 226898, 12));

        public static string GetText4810() => (cache[4810] ?? DecodeEntry(4810, 226910, 16));

        public static string GetText4811() => (cache[4811] ?? DecodeEntry(4811, 226926, 10));

        public static string GetText4812() => (cache[4812] ?? DecodeEntry(4812, 226936, 10));

        public static string GetText4813() => (cache[4813] ?? DecodeEntry(4813, 226946, 24));

        public static string GetText4814() => (cache[4814] ?? DecodeEntry(4814, 226970, 18));

        public static string GetText4815() => (cache[4815] ?? DecodeEntry(4815, 226988, 9));

        public static string GetText4816() => (cache[4816] ?? DecodeEntry(4816, 226997, 9));

        public static string GetText4817() => (cache[4817] ?? DecodeEntry(4817, 227006, 5));

        public static string GetText4818() => (cache[4818] ?? DecodeEntry(4818, 227011, 5));

        public static string GetText4819() => (cache[4819] ?? DecodeEntry(4819, 227016, 7));

        /// <summary>
        /// Length 4 at 227023 ends at 227027.
        /// </summary>
        public static string GetText4820() => (cache[4820] ?? DecodeEntry(4820, 227023, 4));

        public static string GetText4821() => (cache[4821] ?? DecodeEntry(4821, 227027, 8));

        public static string GetText4822() => (cache[4822] ?? DecodeEntry(4822, 227035, 11));

        public static string GetText4823() => (cache[4823] ?? DecodeEntry(4823, 227046, 5));

        public static string GetText4824() => (cache[4824] ?? DecodeEntry(4824, 227051, 4));

        public static string GetText4825() => (cache[4825] ?? DecodeEntry(4825, 227055, 4));

        /// <summary>
        /// 4825 ended at 227059, so 4826 starts there; 227059 + 21 = 227080 for 4827.
        /// </summary>
        public static string GetText4826() => (cache[4826] ?? DecodeEntry(4826, 227059, 21));

        public static string GetText4827() => (cache[4827] ?? DecodeEntry(4827, 227080, 16));

        public static string GetText4828() => (cache[4828] ?? DecodeEntry(4828, 227096, 25));

        public static string GetText4829() => (cache[4829] ?? DecodeEntry(4829, 227121, 24));

        public static string GetText4830() => (cache[4830] ?? DecodeEntry(4830, 227145, 24));

        public static string GetText4831() => (cache[4831] ?? DecodeEntry(4831, 227169, 10));

        public static string GetText4832() => (cache[4832] ?? DecodeEntry(4832, 227179, 12));

        public static string GetText4833() => (cache[4833] ?? DecodeEntry(4833, 227191, 12));

        public static string GetText4834() => (cache[4834] ?? DecodeEntry(4834, 227203, 16));

        public static string GetText4835() => (cache[4835] ?? DecodeEntry(4835, 227219, 19));

        public static string GetText4836() => (cache[4836] ?? DecodeEntry(4836, 227238, 18));

        public static string GetText4837() => (cache[4837] ?? DecodeEntry(4837, 227256, 18));

        public static string GetText4838() => (cache[4838] ?? DecodeEntry(4838, 227274, 16));

        public static string GetText4839() => (cache[4839] ?? DecodeEntry(4839, 227290, 16));

        /// <summary>
        /// 227306 + 30 = 227336.
        /// </summary>
        public static string GetText4840() => (cache[4840] ?? DecodeEntry(4840, 227306, 30));

        public static string GetText4841() => (cache[4841] ?? DecodeEntry(4841, 227336, 20));

        public static string GetText4842() => (cache[4842] ?? DecodeEntry(4842, 227356, 23));

        public static string GetText4843() => (cache[4843] ?? DecodeEntry(4843, 227379, 21));

        public static string GetText4844() => (cache[4844] ?? DecodeEntry(4844, 227400, 6));

        public static string GetText4845() => (cache[4845] ?? DecodeEntry(4845, 227406, 7));

        public static string GetText4846() => (cache[4846] ?? DecodeEntry(4846, 227413, 18));

        public static string GetText4847() => (cache[4847] ?? DecodeEntry(4847, 227431, 27));

        public static string GetText4848() => (cache[4848] ?? DecodeEntry(4848, 227458, 37));

        /// <summary>
        /// 227495 + 39 = 227534 for 4850.
        /// </summary>
        public static string GetText4849() => (cache[4849] ?? DecodeEntry(4849, 227495, 39));

        public static string GetText4850() => (cache[4850] ?? DecodeEntry(4850, 227534, 15));

        public static string GetText4851() => (cache[4851] ?? DecodeEntry(4851, 227549, 10));

        public static string GetText4852() => (cache[4852] ?? DecodeEntry(4852, 227559, 14));

        /// <summary>
        /// Entries 4853 and 4854 both have length 4: 227573 + 4 = 227577, and 227577 + 4 = 227581
        /// for 4855.
        /// </summary>
        public static string GetText4853() => (cache[4853] ?? DecodeEntry(4853, 227573, 4));

        public static string GetText4854() => (cache[4854] ?? DecodeEntry(4854, 227577, 4));

        public static string GetText4855() => (cache[4855] ?? DecodeEntry(4855, 227581, 6));

        public static string GetText4856() => (cache[4856] ?? DecodeEntry(4856, 227587, 5));

        public static string GetText4857() => (cache[4857] ?? DecodeEntry(4857, 227592, 10));

        /// <summary>
        /// 227602 + 51 = 227653.
        /// </summary>
        public static string GetText4858() => (cache[4858] ?? DecodeEntry(4858, 227602, 51));

        public static string GetText4859() => (cache[4859] ?? DecodeEntry(4859, 227653, 10));

        public static string GetText4860() => (cache[4860] ?? DecodeEntry(4860, 227663, 12));

        public static string GetText4861() => (cache[4861] ?? DecodeEntry(4861, 227675, 29));

        public static string GetText4862() => (cache[4862] ?? DecodeEntry(4862, 227704, 8));

        public static string GetText4863() => (cache[4863] ?? DecodeEntry(4863, 227712, 10));

        public static string GetText4864() => (cache[4864] ?? DecodeEntry(4864, 227722, 16));

        public static string GetText4865() => (cache[4865] ?? DecodeEntry(4865, 227738, 15));

        public static string GetText4866() => (cache[4866] ?? DecodeEntry(4866, 227753, 17));

        public static string GetText4867() => (cache[4867] ?? DecodeEntry(4867, 227770, 14));

        public static string GetText4868() => (cache[4868] ?? DecodeEntry(4868, 227784, 19));

        public static string GetText4869() => (cache[4869] ?? DecodeEntry(4869, 227803, 21));

        public static string GetText4870() => (cache[4870] ?? DecodeEntry(4870, 227824, 8));

        public static string GetText4871() => (cache[4871] ?? DecodeEntry(4871, 227832, 14));

        /// <summary>
        /// 166 is the largest length in this file; 227846 + 166 = 228012, the offset of 4873.
        /// </summary>
        public static string GetText4872() => (cache[4872] ?? DecodeEntry(4872, 227846, 166));

        /// <summary>
        /// Offset 228012 minus the first offset 221571 is 6441, the total length of entries 4678
        /// through 4872.
        /// </summary>
        public static string GetText4873() => (cache[4873] ?? DecodeEntry(4873, 228012, 20));

        public static string GetText4874() => (cache[4874] ?? DecodeEntry(4874, 228032, 8));

        public static string GetText4875() => (cache[4875] ?? DecodeEntry(4875, 228040, 23));

        public static string GetText4876() => (cache[4876] ?? DecodeEntry(4876, 228063, 15));

        public static string GetText4877() => (cache[4877] ?? DecodeEntry(4877, 228078, 21));

        public static string GetText4878() => (cache[4878] ?? DecodeEntry(4878, 228099, 13));

        public static string GetText4879() => (cache[4879] ?? DecodeEntry(4879, 228112, 14));

        public static string GetText4880() => (cache[4880] ?? DecodeEntry(4880, 228126, 12));

        public static string GetText4881() => (cache[4881] ?? DecodeEntry(4881, 228138, 15));

        public static string GetText4882() => (cache[4882] ?? DecodeEntry(4882, 228153, 27));

        public static string GetText4883() => (cache[4883] ?? DecodeEntry(4883, 228180, 15));

        public static string GetText4884() => (cache[4884] ?? DecodeEntry(4884, 228195, 22));

        public static string GetText4885() => (cache[4885] ?? DecodeEntry(4885, 228217, 17));

        public static string GetText4886() => (cache[4886] ?? DecodeEntry(4886, 228234, 13));

        public static string GetText4887() => (cache[4887] ?? DecodeEntry(4887, 228247, 24));

        public static string GetText4888() => (cache[4888] ?? DecodeEntry(4888, 228271, 11));

        public static string GetText4889() => (cache[4889] ?? DecodeEntry(4889, 228282, 10));

        public static string GetText4890() => (cache[4890] ?? DecodeEntry(4890, 228292, 25));

        public static string GetText4891() => (cache[4891] ?? DecodeEntry(4891, 228317, 16));

        public static string GetText4892() => (cache[4892] ?? DecodeEntry(4892, 228333, 21));

        /// <summary>
        /// The lengths 92 and 88 come in a row: 228354 + 92 = 228446 for 4894, and 228446 + 88 =
        /// 228534 for 4895.
        /// </summary>
        public static string GetText4893() => (cache[4893] ?? DecodeEntry(4893, 228354, 92));

        public static string GetText4894() => (cache[4894] ?? DecodeEntry(4894, 228446, 88));

        public static string GetText4895() => (cache[4895] ?? DecodeEntry(4895, 228534, 21));

        /// <summary>
        /// 228555 + 55 = 228610.
        /// </summary>
        public static string GetText4896() => (cache[4896] ?? DecodeEntry(4896, 228555, 55));

        public static string GetText4897() => (cache[4897] ?? DecodeEntry(4897, 228610, 13));

        public static string GetText4898() => (cache[4898] ?? DecodeEntry(4898, 228623, 18));

        public static string GetText4899() => (cache[4899] ?? DecodeEntry(4899, 228641, 9));

        public static string GetText4900() => (cache[4900] ?? DecodeEntry(4900, 228650, 49));

        public static string GetText4901() => (cache[4901] ?? DecodeEntry(4901, 228699, 15));

        public static string GetText4902() => (cache[4902] ?? DecodeEntry(4902, 228714, 11));

        public static string GetText4903() => (cache[4903] ?? DecodeEntry(4903, 228725, 29));

        public static string GetText4904() => (cache[4904] ?? DecodeEntry(4904, 228754, 23));

        public static string GetText4905() => (cache[4905] ?? DecodeEntry(4905, 228777, 16));

        public static string GetText4906() => (cache[4906] ?? DecodeEntry(4906, 228793, 12));

        public static string GetText4907() => (cache[4907] ?? DecodeEntry(4907, 228805, 7));

        public static string GetText4908() => (cache[4908] ?? DecodeEntry(4908, 228812, 9));

        /// <summary>
        /// 228821 + 51 = 228872, and the following entry of length 3 ends at 228875.
        /// </summary>
        public static string GetText4909() => (cache[4909] ?? DecodeEntry(4909, 228821, 51));

        public static string GetText4910() => (cache[4910] ?? DecodeEntry(4910, 228872, 3));

        public static string GetText4911() => (cache[4911] ?? DecodeEntry(4911, 228875, 13));

        public static string GetText4912() => (cache[4912] ?? DecodeEntry(4912, 228888, 15));

        public static string GetText4913() => (cache[4913] ?? DecodeEntry(4913, 228903, 7));

        public static string GetText4914() => (cache[4914] ?? DecodeEntry(4914, 228910, 4));

        public static string GetText4915() => (cache[4915] ?? DecodeEntry(4915, 228914, 19));

        /// <summary>
        /// Length 106 at offset 228933 brings 4917 to 229039.
        /// </summary>
        public static string GetText4916() => (cache[4916] ?? DecodeEntry(4916, 228933, 106));

        public static string GetText4917() => (cache[4917] ?? DecodeEntry(4917, 229039, 53));

        public static string GetText4918() => (cache[4918] ?? DecodeEntry(4918, 229092, 30));

        public static string GetText4919() => (cache[4919] ?? DecodeEntry(4919, 229122, 8));

        public static string GetText4920() => (cache[4920] ?? DecodeEntry(4920, 229130, 10));

        public static string GetText4921() => (cache[4921] ?? DecodeEntry(4921, 229140, 24));

        /// <summary>
        /// 229164 + 59 = 229223.
        /// </summary>
        public static string GetText4922() => (cache[4922] ?? DecodeEntry(4922, 229164, 59));

        public static string GetText4923() => (cache[4923] ?? DecodeEntry(4923, 229223, 27));

        public static string GetText4924() => (cache[4924] ?? DecodeEntry(4924, 229250, 7));

        public static string GetText4925() => (cache[4925] ?? DecodeEntry(4925, 229257, 17));

        public static string GetText4926() => (cache[4926] ?? DecodeEntry(4926, 229274, 4));

        public static string GetText4927() => (cache[4927] ?? DecodeEntry(4927, 229278, 7));

        /// <summary>
        /// 229285 + 74 = 229359 for 4929.
        /// </summary>
        public static string GetText4928() => (cache[4928] ?? DecodeEntry(4928, 229285, 74));

        public static string GetText4929() => (cache[4929] ?? DecodeEntry(4929, 229359, 19));

        public static string GetText4930() => (cache[4930] ?? DecodeEntry(4930, 229378, 6));

        public static string GetText4931() => (cache[4931] ?? DecodeEntry(4931, 229384, 13));

        public static string GetText4932() => (cache[4932] ?? DecodeEntry(4932, 229397, 13));

        public static string GetText4933() => (cache[4933] ?? DecodeEntry(4933, 229410, 15));

        public static string GetText4934() => (cache[4934] ?? DecodeEntry(4934, 229425, 17));

        public static string GetText4935() => (cache[4935] ?? DecodeEntry(4935, 229442, 12));

        public static string GetText4936() => (cache[4936] ?? DecodeEntry(4936, 229454, 14));

        public static string GetText4937() => (cache[4937] ?? DecodeEntry(4937, 229468, 23));

        public static string GetText4938() => (cache[4938] ?? DecodeEntry(4938, 229491, 20));

        public static string GetText4939() => (cache[4939] ?? DecodeEntry(4939, 229511, 20));

        /// <summary>
        /// 229531 + 40 = 229571.
        /// </summary>
        public static string GetText4940() => (cache[4940] ?? DecodeEntry(4940, 229531, 40));

        public static string GetText4941() => (cache[4941] ?? DecodeEntry(4941, 229571, 8));

        public static string GetText4942() => (cache[4942] ?? DecodeEntry(4942, 229579, 9));

        public static string GetText4943() => (cache[4943] ?? DecodeEntry(4943, 229588, 7));

        public static string GetText4944() => (cache[4944] ?? DecodeEntry(4944, 229595, 36));

        public static string GetText4945() => (cache[4945] ?? DecodeEntry(4945, 229631, 10));

        /// <summary>
        /// 229641 + 49 = 229690.
        /// </summary>
        public static string GetText4946() => (cache[4946] ?? DecodeEntry(4946, 229641, 49));

        public static string GetText4947() => (cache[4947] ?? DecodeEntry(4947, 229690, 27));

        public static string GetText4948() => (cache[4948] ?? DecodeEntry(4948, 229717, 23));

        public static string GetText4949() => (cache[4949] ?? DecodeEntry(4949, 229740, 10));

        public static string GetText4950() => (cache[4950] ?? DecodeEntry(4950, 229750, 11));

        public static string GetText4951() => (cache[4951] ?? DecodeEntry(4951, 229761, 11));

        public static string GetText4952() => (cache[4952] ?? DecodeEntry(4952, 229772, 36));

        public static string GetText4953() => (cache[4953] ?? DecodeEntry(4953, 229808, 10));

        public static string GetText4954() => (cache[4954] ?? DecodeEntry(4954, 229818, 29));

        public static string GetText4955() => (cache[4955] ?? DecodeEntry(4955, 229847, 23));

        public static string GetText4956() => (cache[4956] ?? DecodeEntry(4956, 229870, 4));

        public static string GetText4957() => (cache[4957] ?? DecodeEntry(4957, 229874, 10));

        public static string GetText4958() => (cache[4958] ?? DecodeEntry(4958, 229884, 11));

        public static string GetText4959() => (cache[4959] ?? DecodeEntry(4959, 229895, 11));

        public static string GetText4960() => (cache[4960] ?? DecodeEntry(4960, 229906, 11));

        /// <summary>
        /// 229917 + 60 = 229977; from here to 4970 most lengths run from about 40 to 135.
        /// </summary>
        public static string GetText4961() => (cache[4961] ?? DecodeEntry(4961, 229917, 60));

        public static string GetText4962() => (cache[4962] ?? DecodeEntry(4962, 229977, 41));

        public static string GetText4963() => (cache[4963] ?? DecodeEntry(4963, 230018, 74));

        public static string GetText4964() => (cache[4964] ?? DecodeEntry(4964, 230092, 62));

        /// <summary>
        /// 230154 + 135 = 230289 for 4966.
        /// </summary>
        public static string GetText4965() => (cache[4965] ?? DecodeEntry(4965, 230154, 135));

        public static string GetText4966() => (cache[4966] ?? DecodeEntry(4966, 230289, 56));

        public static string GetText4967() => (cache[4967] ?? DecodeEntry(4967, 230345, 66));

        public static string GetText4968() => (cache[4968] ?? DecodeEntry(4968, 230411, 73));

        /// <summary>
        /// 230484 + 134 = 230618 for 4970.
        /// </summary>
        public static string GetText4969() => (cache[4969] ?? DecodeEntry(4969, 230484, 134));

        public static string GetText4970() => (cache[4970] ?? DecodeEntry(4970, 230618, 58));

        public static string GetText4971() => (cache[4971] ?? DecodeEntry(4971, 230676, 8));

        public static string GetText4972() => (cache[4972] ?? DecodeEntry(4972, 230684, 37));

        public static string GetText4973() => (cache[4973] ?? DecodeEntry(4973, 230721, 72));

        public static string GetText4974() => (cache[4974] ?? DecodeEntry(4974, 230793, 73));

        /// <summary>
        /// Length 2 at 230866 ends at 230868.
        /// </summary>
        public static string GetText4975() => (cache[4975] ?? DecodeEntry(4975, 230866, 2));

        public static string GetText4976() => (cache[4976] ?? DecodeEntry(4976, 230868, 22));

        public static string GetText4977() => (cache[4977] ?? DecodeEntry(4977, 230890, 34));

        public static string GetText4978() => (cache[4978] ?? DecodeEntry(4978, 230924, 22));

        /// <summary>
        /// 230946 + 80 = 231026.
        /// </summary>
        public static string GetText4979() => (cache[4979] ?? DecodeEntry(4979, 230946, 80));

        public static string GetText4980() => (cache[4980] ?? DecodeEntry(4980, 231026, 60));

        public static string GetText4981() => (cache[4981] ?? DecodeEntry(4981, 231086, 35));

        public static string GetText4982() => (cache[4982] ?? DecodeEntry(4982, 231121, 69));

        public static string GetText4983() => (cache[4983] ?? DecodeEntry(4983, 231190, 51));

        public static string GetText4984() => (cache[4984] ?? DecodeEntry(4984, 231241, 34));

        /// <summary>
        /// Length 3 at 231275; 231278 is where 4986 starts with a length of 75.
        /// </summary>
        public static string GetText4985() => (cache[4985] ?? DecodeEntry(4985, 231275, 3));

        public static string GetText4986() => (cache[4986] ?? DecodeEntry(4986, 231278, 75));

        public static string GetText4987() => (cache[4987] ?? DecodeEntry(4987, 231353, 5));

        public static string GetText4988() => (cache[4988] ?? DecodeEntry(4988, 231358, 50));

        /// <summary>
        /// 231408 + 85 = 231493.
        /// </summary>
        public static string GetText4989() => (cache[4989] ?? DecodeEntry(4989, 231408, 85));

        public static string GetText4990() => (cache[4990] ?? DecodeEntry(4990, 231493, 9));

        public static string GetText4991() => (cache[4991] ?? DecodeEntry(4991, 231502, 6));

        public static string GetText4992() => (cache[4992] ?? DecodeEntry(4992, 231508, 21));

        public static string GetText4993() => (cache[4993] ?? DecodeEntry(4993, 231529, 57));

        public static string GetText4994() => (cache[4994] ?? DecodeEntry(4994, 231586, 18));

        public static string GetText4995() => (cache[4995] ?? DecodeEntry(4995, 231604, 20));

        public static string GetText4996() => (cache[4996] ?? DecodeEntry(4996, 231624, 5));

        public static string GetText4997() => (cache[4997] ?? DecodeEntry(4997, 231629, 7));

        public static string GetText4998() => (cache[4998] ?? DecodeEntry(4998, 231636, 5));

        public static string GetText4999() => (cache[4999] ?? DecodeEntry(4999, 231641, 8));

        /// <summary>
        /// Entry 5000 starts at 231649, which is 10078 past 221571: the summed lengths of the 322
        /// entries from 4678 to 4999.
        /// </summary>
        public static string GetText5000() => (cache[5000] ?? DecodeEntry(5000, 231649, 18));

        public static string GetText5001() => (cache[5001] ?? DecodeEntry(5001, 231667, 6));

        public static string GetText5002() => (cache[5002] ?? DecodeEntry(5002, 231673, 5));

        /// <summary>
        /// 5003 is the last accessor named GetText before the GetString run; 231678 + 4 = 231682,
        /// the offset that GetString5004 uses.
        /// </summary>
        public static string GetText5003() => (cache[5003] ?? DecodeEntry(5003, 231678, 4));

        /// <summary>
        /// Entries 5004 to 5028 are named GetString rather than GetText but keep the same rule:
        /// slot 5004 is read, and only on null is DecodeEntry(5004, 231682, 8) called. The name
        /// change breaks neither the numbering nor the offset chain.
        /// </summary>
        public static string GetString5004() => (cache[5004] ?? DecodeEntry(5004, 231682, 8));

        /// <summary>
        /// 231682 + 8 = 231690.
        /// </summary>
        public static string GetString5005() => (cache[5005] ?? DecodeEntry(5005, 231690, 17));

        public static string GetString5006() => (cache[5006] ?? DecodeEntry(5006, 231707, 5));

        public static string GetString5007() => (cache[5007] ?? DecodeEntry(5007, 231712, 9));

        public static string GetString5008() => (cache[5008] ?? DecodeEntry(5008, 231721, 18));

        public static string GetString5009() => (cache[5009] ?? DecodeEntry(5009, 231739, 11));

        public static string GetString5010() => (cache[5010] ?? DecodeEntry(5010, 231750, 3));

        public static string GetString5011() => (cache[5011] ?? DecodeEntry(5011, 231753, 7));

        public static string GetString5012() => (cache[5012] ?? DecodeEntry(5012, 231760, 5));

        public static string GetString5013() => (cache[5013] ?? DecodeEntry(5013, 231765, 3));

        public static string GetString5014() => (cache[5014] ?? DecodeEntry(5014, 231768, 5));

        public static string GetString5015() => (cache[5015] ?? DecodeEntry(5015, 231773, 9));

        public static string GetString5016() => (cache[5016] ?? DecodeEntry(5016, 231782, 18));

        public static string GetString5017() => (cache[5017] ?? DecodeEntry(5017, 231800, 6));

        public static string GetString5018() => (cache[5018] ?? DecodeEntry(5018, 231806, 3));

        public static string GetString5019() => (cache[5019] ?? DecodeEntry(5019, 231809, 10));

        public static string GetString5020() => (cache[5020] ?? DecodeEntry(5020, 231819, 6));

        public static string GetString5021() => (cache[5021] ?? DecodeEntry(5021, 231825, 7));

        public static string GetString5022() => (cache[5022] ?? DecodeEntry(5022, 231832, 16));

        public static string GetString5023() => (cache[5023] ?? DecodeEntry(5023, 231848, 7));

        public static string GetString5024() => (cache[5024] ?? DecodeEntry(5024, 231855, 16));

        public static string GetString5025() => (cache[5025] ?? DecodeEntry(5025, 231871, 18));

        /// <summary>
        /// 231889 + 27 = 231916.
        /// </summary>
        public static string GetString5026() => (cache[5026] ?? DecodeEntry(5026, 231889, 27));

        public static string GetString5027() => (cache[5027] ?? DecodeEntry(5027, 231916, 8));

        /// <summary>
        /// The last GetString accessor: 231924 + 17 = 231941, which GetText5029 uses next.
        /// </summary>
        public static string GetString5028() => (cache[5028] ?? DecodeEntry(5028, 231924, 17));

        /// <summary>
        /// Naming returns to GetText from 5029 on; the numbering and the offsets run on without a
        /// gap.
        /// </summary>
        public static string GetText5029() => (cache[5029] ?? DecodeEntry(5029, 231941, 3));

        /// <summary>
        /// From 5029 on most lengths stay at 12 or below; this one is 2, ending at 231946.
        /// </summary>
        public static string GetText5030() => (cache[5030] ?? DecodeEntry(5030, 231944, 2));

        public static string GetText5031() => (cache[5031] ?? DecodeEntry(5031, 231946, 3));

        public static string GetText5032() => (cache[5032] ?? DecodeEntry(5032, 231949, 2));

        public static string GetText5033() => (cache[5033] ?? DecodeEntry(5033, 231951, 5));

        public static string GetText5034() => (cache[5034] ?? DecodeEntry(5034, 231956, 6));

        public static string GetText5035() => (cache[5035] ?? DecodeEntry(5035, 231962, 4));

        public static string GetText5036() => (cache[5036] ?? DecodeEntry(5036, 231966, 6));

        public static string GetText5037() => (cache[5037] ?? DecodeEntry(5037, 231972, 8));

        public static string GetText5038() => (cache[5038] ?? DecodeEntry(5038, 231980, 3));

        public static string GetText5039() => (cache[5039] ?? DecodeEntry(5039, 231983, 7));

        public static string GetText5040() => (cache[5040] ?? DecodeEntry(5040, 231990, 5));

        public static string GetText5041() => (cache[5041] ?? DecodeEntry(5041, 231995, 11));

        /// <summary>
        /// 232006 + 20 = 232026.
        /// </summary>
        public static string GetText5042() => (cache[5042] ?? DecodeEntry(5042, 232006, 20));

        public static string GetText5043() => (cache[5043] ?? DecodeEntry(5043, 232026, 11));

        public static string GetText5044() => (cache[5044] ?? DecodeEntry(5044, 232037, 14));

        /// <summary>
        /// 232051 + 23 = 232074.
        /// </summary>
        public static string GetText5045() => (cache[5045] ?? DecodeEntry(5045, 232051, 23));

        public static string GetText5046() => (cache[5046] ?? DecodeEntry(5046, 232074, 20));

        public static string GetText5047() => (cache[5047] ?? DecodeEntry(5047, 232094, 10));

        public static string GetText5048() => (cache[5048] ?? DecodeEntry(5048, 232104, 19));

        /// <summary>
        /// Length 2 at 232123.
        /// </summary>
        public static string GetText5049() => (cache[5049] ?? DecodeEntry(5049, 232123, 2));

        public static string GetText5050() => (cache[5050] ?? DecodeEntry(5050, 232125, 4));

        public static string GetText5051() => (cache[5051] ?? DecodeEntry(5051, 232129, 3));

        public static string GetText5052() => (cache[5052] ?? DecodeEntry(5052, 232132, 2));

        public static string GetText5053() => (cache[5053] ?? DecodeEntry(5053, 232134, 3));

        public static string GetText5054() => (cache[5054] ?? DecodeEntry(5054, 232137, 9));

        /// <summary>
        /// 232137 + 9 = 232146 for 5055.
        /// </summary>
        public static string GetText5055() => (cache[5055] ?? DecodeEntry(5055, 232146, 3));

        public static string GetText5056() => (cache[5056] ?? DecodeEntry(5056, 232149, 12));

        public static string GetText5057() => (cache[5057] ?? DecodeEntry(5057, 232161, 5));

        /// <summary>
        /// The last entry here: 232166 + 4 = 232170, so entries 4678 through 5058 cover 10599
        /// positions from 221571. An entry added after it would start at 232170.
        /// </summary>
        public static string GetText5058() => (cache[5058] ?? DecodeEntry(5058, 232166, 4));
    }
}
