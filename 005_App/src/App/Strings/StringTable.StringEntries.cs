/*
 * Lazily produces 405 strings, one per static accessor numbered 3727 through 4131. Each accessor
 * returns the matching CachedStrings slot when it is non-null, and otherwise returns what
 * DecodeAndCache yields for three constant arguments. In every accessor the first argument repeats
 * the method's number and the array index, so each entry touches exactly one slot. The second
 * arguments form an unbroken chain: each equals the previous entry's second argument plus its
 * third. Together the entries cover 169330 up to 198235 as back-to-back ranges with no gap or
 * overlap. The only shared state used here is the CachedStrings array of the partial class.
 */
namespace App.Strings
{
    internal partial class StringTable
    {
        /// <summary>
        /// The ?? operator reads CachedStrings[3727] once. A non-null value is returned as is and
        /// DecodeAndCache is not called; null falls through to DecodeAndCache(3727, 169330, 44),
        /// whose return value becomes the result. This accessor never writes the slot itself, so
        /// whether a later call skips the decode rests entirely on DecodeAndCache storing into
        /// index 3727. If DecodeAndCache returns null, the caller receives null and the next call
        /// decodes again.
        /// </summary>
        public static string StringEntry3727() => CachedStrings[3727] ?? DecodeAndCache(3727, 169330, 44);

        /// <summary>
        /// Worked check of the range chain: entry 3727 starts at 169330 with count 44, and 169330 +
        /// 44 = 169374, which is exactly the second argument here. Changing one entry's count
        /// without shifting every later start by the same amount would leave the ranges overlapping
        /// or gapped from that point on.
        /// </summary>
        public static string StringEntry3728() => CachedStrings[3728] ?? DecodeAndCache(3728, 169374, 57);

        /// <summary>
        /// The first argument, the CachedStrings index and the method suffix must stay the same
        /// number. If they drifted apart, the null check would read one slot while DecodeAndCache
        /// is handed a different index, so a stored result might never be found by this accessor.
        /// </summary>
        public static string StringEntry3729() => CachedStrings[3729] ?? DecodeAndCache(3729, 169431, 61);

        /// <summary>
        /// The slot check and the DecodeAndCache call are not under any lock here. Two threads that
        /// both read null from slot 3730 at the same moment will each call DecodeAndCache with
        /// identical arguments, and the outcome of that depends on DecodeAndCache alone.
        /// </summary>
        public static string StringEntry3730() => CachedStrings[3730] ?? DecodeAndCache(3730, 169492, 41);

        /// <summary>
        /// Every count in this file is at least 1, so each start is strictly larger than the one
        /// before it. Here 169533 + 72 = 169605 moves the chain forward to the start of entry 3732.
        /// </summary>
        public static string StringEntry3731() => CachedStrings[3731] ?? DecodeAndCache(3731, 169533, 72);

        /// <summary>
        /// Count 17 is one of the short ranges: it runs from 169605 to 169605 + 17 = 169622, the
        /// start passed by entry 3733.
        /// </summary>
        public static string StringEntry3732() => CachedStrings[3732] ?? DecodeAndCache(3732, 169605, 17);

        /// <summary>
        /// At 199, this count is among the largest in the file; the range ends at 169622 + 199 =
        /// 169821, which is where entry 3734 begins.
        /// </summary>
        public static string StringEntry3733() => CachedStrings[3733] ?? DecodeAndCache(3733, 169622, 199);

        /// <summary>
        /// These members are public, but the enclosing class is internal, so they are reachable
        /// only where StringTable itself is visible. Callers outside that boundary cannot invoke
        /// them however the method is declared.
        /// </summary>
        public static string StringEntry3734() => CachedStrings[3734] ?? DecodeAndCache(3734, 169821, 38);

        /// <summary>
        /// Reading CachedStrings[3735] directly instead of calling this method can give null for an
        /// entry that has not yet been through DecodeAndCache. Only the accessor guarantees the
        /// fallback runs before a value is handed back.
        /// </summary>
        public static string StringEntry3735() => CachedStrings[3735] ?? DecodeAndCache(3735, 169859, 80);

        /// <summary>
        /// A count of 7 moves the chain only a little: 169939 + 7 = 169946 is the start for entry
        /// 3737.
        /// </summary>
        public static string StringEntry3736() => CachedStrings[3736] ?? DecodeAndCache(3736, 169939, 7);

        /// <summary>
        /// The fallback is chosen on every call, not once. If slot 3737 holds null at the moment of
        /// a call, DecodeAndCache runs again; nothing in this accessor records that an earlier call
        /// already decoded it.
        /// </summary>
        public static string StringEntry3737() => CachedStrings[3737] ?? DecodeAndCache(3737, 169946, 49);

        public static string StringEntry3738() => CachedStrings[3738] ?? DecodeAndCache(3738, 169995, 53);

        /// <summary>
        /// Count 12 gives the range 170048 up to 170060, and 170060 is the second argument of entry
        /// 3740, so the chain stays unbroken across this short entry.
        /// </summary>
        public static string StringEntry3739() => CachedStrings[3739] ?? DecodeAndCache(3739, 170048, 12);

        public static string StringEntry3740() => CachedStrings[3740] ?? DecodeAndCache(3740, 170060, 70);

        public static string StringEntry3741() => CachedStrings[3741] ?? DecodeAndCache(3741, 170130, 19);

        public static string StringEntry3742() => CachedStrings[3742] ?? DecodeAndCache(3742, 170149, 70);

        /// <summary>
        /// Count 127 takes the chain from 170219 to 170219 + 127 = 170346, the start of entry 3744.
        /// </summary>
        public static string StringEntry3743() => CachedStrings[3743] ?? DecodeAndCache(3743, 170219, 127);

        public static string StringEntry3744() => CachedStrings[3744] ?? DecodeAndCache(3744, 170346, 71);

        public static string StringEntry3745() => CachedStrings[3745] ?? DecodeAndCache(3745, 170417, 83);

        /// <summary>
        /// Count 138 ends this range at 170500 + 138 = 170638, which entry 3747 uses as its start.
        /// </summary>
        public static string StringEntry3746() => CachedStrings[3746] ?? DecodeAndCache(3746, 170500, 138);

        public static string StringEntry3747() => CachedStrings[3747] ?? DecodeAndCache(3747, 170638, 84);

        public static string StringEntry3748() => CachedStrings[3748] ?? DecodeAndCache(3748, 170722, 90);

        public static string StringEntry3749() => CachedStrings[3749] ?? DecodeAndCache(3749, 170812, 76);

        /// <summary>
        /// With count 118 the range closes at 170888 + 118 = 171006, matching the second argument
        /// of entry 3751.
        /// </summary>
        public static string StringEntry3750() => CachedStrings[3750] ?? DecodeAndCache(3750, 170888, 118);

        public static string StringEntry3751() => CachedStrings[3751] ?? DecodeAndCache(3751, 171006, 74);

        public static string StringEntry3752() => CachedStrings[3752] ?? DecodeAndCache(3752, 171080, 86);

        /// <summary>
        /// Count 144 runs from 171166 to 171310; the next entry, 3754, starts at exactly 171310.
        /// </summary>
        public static string StringEntry3753() => CachedStrings[3753] ?? DecodeAndCache(3753, 171166, 144);

        public static string StringEntry3754() => CachedStrings[3754] ?? DecodeAndCache(3754, 171310, 90);

        public static string StringEntry3755() => CachedStrings[3755] ?? DecodeAndCache(3755, 171400, 77);

        public static string StringEntry3756() => CachedStrings[3756] ?? DecodeAndCache(3756, 171477, 19);

        public static string StringEntry3757() => CachedStrings[3757] ?? DecodeAndCache(3757, 171496, 80);

        public static string StringEntry3758() => CachedStrings[3758] ?? DecodeAndCache(3758, 171576, 76);

        public static string StringEntry3759() => CachedStrings[3759] ?? DecodeAndCache(3759, 171652, 74);

        /// <summary>
        /// Entries 3760 and 3761 both have count 100, and their starts differ by exactly 100
        /// (171726, then 171826). Equal counts do not merge them: each keeps its own index, its own
        /// CachedStrings slot and its own start.
        /// </summary>
        public static string StringEntry3760() => CachedStrings[3760] ?? DecodeAndCache(3760, 171726, 100);

        /// <summary>
        /// Count 100 from 171826 ends at 171926, the start of entry 3762, closing the pair of
        /// equal-count ranges begun by entry 3760.
        /// </summary>
        public static string StringEntry3761() => CachedStrings[3761] ?? DecodeAndCache(3761, 171826, 100);

        public static string StringEntry3762() => CachedStrings[3762] ?? DecodeAndCache(3762, 171926, 25);

        public static string StringEntry3763() => CachedStrings[3763] ?? DecodeAndCache(3763, 171951, 87);

        public static string StringEntry3764() => CachedStrings[3764] ?? DecodeAndCache(3764, 172038, 74);

        public static string StringEntry3765() => CachedStrings[3765] ?? DecodeAndCache(3765, 172112, 99);

        public static string StringEntry3766() => CachedStrings[3766] ?? DecodeAndCache(3766, 172211, 77);

        /// <summary>
        /// Count 14 moves the chain from 172288 to 172302, the second argument of entry 3768.
        /// </summary>
        public static string StringEntry3767() => CachedStrings[3767] ?? DecodeAndCache(3767, 172288, 14);

        public static string StringEntry3768() => CachedStrings[3768] ?? DecodeAndCache(3768, 172302, 58);

        public static string StringEntry3769() => CachedStrings[3769] ?? DecodeAndCache(3769, 172360, 69);

        public static string StringEntry3770() => CachedStrings[3770] ?? DecodeAndCache(3770, 172429, 75);

        public static string StringEntry3771() => CachedStrings[3771] ?? DecodeAndCache(3771, 172504, 72);

        public static string StringEntry3772() => CachedStrings[3772] ?? DecodeAndCache(3772, 172576, 89);

        public static string StringEntry3773() => CachedStrings[3773] ?? DecodeAndCache(3773, 172665, 61);

        public static string StringEntry3774() => CachedStrings[3774] ?? DecodeAndCache(3774, 172726, 44);

        public static string StringEntry3775() => CachedStrings[3775] ?? DecodeAndCache(3775, 172770, 32);

        public static string StringEntry3776() => CachedStrings[3776] ?? DecodeAndCache(3776, 172802, 38);

        public static string StringEntry3777() => CachedStrings[3777] ?? DecodeAndCache(3777, 172840, 79);

        public static string StringEntry3778() => CachedStrings[3778] ?? DecodeAndCache(3778, 172919, 36);

        /// <summary>
        /// Count 17 from 172955 reaches 172972, where entry 3780 begins.
        /// </summary>
        public static string StringEntry3779() => CachedStrings[3779] ?? DecodeAndCache(3779, 172955, 17);

        public static string StringEntry3780() => CachedStrings[3780] ?? DecodeAndCache(3780, 172972, 61);

        public static string StringEntry3781() => CachedStrings[3781] ?? DecodeAndCache(3781, 173033, 85);

        public static string StringEntry3782() => CachedStrings[3782] ?? DecodeAndCache(3782, 173118, 28);

        public static string StringEntry3783() => CachedStrings[3783] ?? DecodeAndCache(3783, 173146, 72);

        public static string StringEntry3784() => CachedStrings[3784] ?? DecodeAndCache(3784, 173218, 93);

        /// <summary>
        /// Count 141 spans 173311 to 173452; entry 3786 starts at 173452.
        /// </summary>
        public static string StringEntry3785() => CachedStrings[3785] ?? DecodeAndCache(3785, 173311, 141);

        public static string StringEntry3786() => CachedStrings[3786] ?? DecodeAndCache(3786, 173452, 79);

        /// <summary>
        /// Count 275 is the largest in the file. From 173531 it reaches 173531 + 275 = 173806,
        /// which is the start of entry 3788.
        /// </summary>
        public static string StringEntry3787() => CachedStrings[3787] ?? DecodeAndCache(3787, 173531, 275);

        public static string StringEntry3788() => CachedStrings[3788] ?? DecodeAndCache(3788, 173806, 60);

        public static string StringEntry3789() => CachedStrings[3789] ?? DecodeAndCache(3789, 173866, 63);

        /// <summary>
        /// Count 179 runs from 173929 to 174108, the start of entry 3791.
        /// </summary>
        public static string StringEntry3790() => CachedStrings[3790] ?? DecodeAndCache(3790, 173929, 179);

        public static string StringEntry3791() => CachedStrings[3791] ?? DecodeAndCache(3791, 174108, 22);

        public static string StringEntry3792() => CachedStrings[3792] ?? DecodeAndCache(3792, 174130, 40);

        public static string StringEntry3793() => CachedStrings[3793] ?? DecodeAndCache(3793, 174170, 66);

        public static string StringEntry3794() => CachedStrings[3794] ?? DecodeAndCache(3794, 174236, 135);

        public static string StringEntry3795() => CachedStrings[3795] ?? DecodeAndCache(3795, 174371, 14);

        public static string StringEntry3796() => CachedStrings[3796] ?? DecodeAndCache(3796, 174385, 53);

        public static string StringEntry3797() => CachedStrings[3797] ?? DecodeAndCache(3797, 174438, 32);

        public static string StringEntry3798() => CachedStrings[3798] ?? DecodeAndCache(3798, 174470, 15);

        public static string StringEntry3799() => CachedStrings[3799] ?? DecodeAndCache(3799, 174485, 26);

        /// <summary>
        /// Count 178 from 174511 ends at 174689, the second argument of entry 3801.
        /// </summary>
        public static string StringEntry3800() => CachedStrings[3800] ?? DecodeAndCache(3800, 174511, 178);

        public static string StringEntry3801() => CachedStrings[3801] ?? DecodeAndCache(3801, 174689, 58);

        /// <summary>
        /// Count 157 carries the chain from 174747 to 174904, where entry 3803 begins.
        /// </summary>
        public static string StringEntry3802() => CachedStrings[3802] ?? DecodeAndCache(3802, 174747, 157);

        public static string StringEntry3803() => CachedStrings[3803] ?? DecodeAndCache(3803, 174904, 48);

        public static string StringEntry3804() => CachedStrings[3804] ?? DecodeAndCache(3804, 174952, 136);

        public static string StringEntry3805() => CachedStrings[3805] ?? DecodeAndCache(3805, 175088, 68);

        public static string StringEntry3806() => CachedStrings[3806] ?? DecodeAndCache(3806, 175156, 65);

        public static string StringEntry3807() => CachedStrings[3807] ?? DecodeAndCache(3807, 175221, 11);

        /// <summary>
        /// Count 236, the second-largest here, runs from 175232 to 175468; entry 3809 starts there.
        /// </summary>
        public static string StringEntry3808() => CachedStrings[3808] ?? DecodeAndCache(3808, 175232, 236);

        public static string StringEntry3809() => CachedStrings[3809] ?? DecodeAndCache(3809, 175468, 78);

        public static string StringEntry3810() => CachedStrings[3810] ?? DecodeAndCache(3810, 175546, 81);

        public static string StringEntry3811() => CachedStrings[3811] ?? DecodeAndCache(3811, 175627, 82);

        /// <summary>
        /// Entries 3812 and 3813 both have count 18, so their starts step by 18 twice: 175709,
        /// 175727, then 175745 for entry 3814.
        /// </summary>
        public static string StringEntry3812() => CachedStrings[3812] ?? DecodeAndCache(3812, 175709, 18);

        public static string StringEntry3813() => CachedStrings[3813] ?? DecodeAndCache(3813, 175727, 18);

        public static string StringEntry3814() => CachedStrings[3814] ?? DecodeAndCache(3814, 175745, 20);

        public static string StringEntry3815() => CachedStrings[3815] ?? DecodeAndCache(3815, 175765, 18);

        /// <summary>
        /// Entries 3812 through 3829 all have counts between 18 and 38. Their starts climb from
        /// 175709 to 176165, a span of 456 over those 18 entries.
        /// </summary>
        public static string StringEntry3816() => CachedStrings[3816] ?? DecodeAndCache(3816, 175783, 25);

        public static string StringEntry3817() => CachedStrings[3817] ?? DecodeAndCache(3817, 175808, 22);

        public static string StringEntry3818() => CachedStrings[3818] ?? DecodeAndCache(3818, 175830, 24);

        public static string StringEntry3819() => CachedStrings[3819] ?? DecodeAndCache(3819, 175854, 31);

        public static string StringEntry3820() => CachedStrings[3820] ?? DecodeAndCache(3820, 175885, 22);

        public static string StringEntry3821() => CachedStrings[3821] ?? DecodeAndCache(3821, 175907, 24);

        public static string StringEntry3822() => CachedStrings[3822] ?? DecodeAndCache(3822, 175931, 31);

        public static string StringEntry3823() => CachedStrings[3823] ?? DecodeAndCache(3823, 175962, 29);

        /// <summary>
        /// Count 31 from 175991 ends at 176022, the second argument of entry 3825.
        /// </summary>
        public static string StringEntry3824() => CachedStrings[3824] ?? DecodeAndCache(3824, 175991, 31);

        public static string StringEntry3825() => CachedStrings[3825] ?? DecodeAndCache(3825, 176022, 38);

        public static string StringEntry3826() => CachedStrings[3826] ?? DecodeAndCache(3826, 176060, 24);

        public static string StringEntry3827() => CachedStrings[3827] ?? DecodeAndCache(3827, 176084, 26);

        public static string StringEntry3828() => CachedStrings[3828] ?? DecodeAndCache(3828, 176110, 33);

        public static string StringEntry3829() => CachedStrings[3829] ?? DecodeAndCache(3829, 176143, 22);

        public static string StringEntry3830() => CachedStrings[3830] ?? DecodeAndCache(3830, 176165, 72);

        public static string StringEntry3831() => CachedStrings[3831] ?? DecodeAndCache(3831, 176237, 106);

        /// <summary>
        /// The counts 40, 66 and 101 recur: entries 3832 to 3834 use them, entries 3835 to 3837
        /// repeat them, and entries 3838 and 3839 use 66 and 101 again. Each entry still has a
        /// distinct start and slot, so the repetition never lets two entries share a range or a
        /// cached value.
        /// </summary>
        public static string StringEntry3832() => CachedStrings[3832] ?? DecodeAndCache(3832, 176343, 40);

        public static string StringEntry3833() => CachedStrings[3833] ?? DecodeAndCache(3833, 176383, 66);

        public static string StringEntry3834() => CachedStrings[3834] ?? DecodeAndCache(3834, 176449, 101);

        public static string StringEntry3835() => CachedStrings[3835] ?? DecodeAndCache(3835, 176550, 40);

        public static string StringEntry3836() => CachedStrings[3836] ?? DecodeAndCache(3836, 176590, 66);

        public static string StringEntry3837() => CachedStrings[3837] ?? DecodeAndCache(3837, 176656, 101);

        public static string StringEntry3838() => CachedStrings[3838] ?? DecodeAndCache(3838, 176757, 66);

        /// <summary>
        /// Entry 3839 ends at 176823 + 101 = 176924, the start of entry 3840, closing the run of
        /// repeated counts.
        /// </summary>
        public static string StringEntry3839() => CachedStrings[3839] ?? DecodeAndCache(3839, 176823, 101);

        public static string StringEntry3840() => CachedStrings[3840] ?? DecodeAndCache(3840, 176924, 48);

        public static string StringEntry3841() => CachedStrings[3841] ?? DecodeAndCache(3841, 176972, 29);

        public static string StringEntry3842() => CachedStrings[3842] ?? DecodeAndCache(3842, 177001, 137);

        public static string StringEntry3843() => CachedStrings[3843] ?? DecodeAndCache(3843, 177138, 50);

        public static string StringEntry3844() => CachedStrings[3844] ?? DecodeAndCache(3844, 177188, 64);

        public static string StringEntry3845() => CachedStrings[3845] ?? DecodeAndCache(3845, 177252, 68);

        public static string StringEntry3846() => CachedStrings[3846] ?? DecodeAndCache(3846, 177320, 28);

        /// <summary>
        /// Count 159 runs from 177348 to 177507; entry 3848 begins there.
        /// </summary>
        public static string StringEntry3847() => CachedStrings[3847] ?? DecodeAndCache(3847, 177348, 159);

        public static string StringEntry3848() => CachedStrings[3848] ?? DecodeAndCache(3848, 177507, 58);

        public static string StringEntry3849() => CachedStrings[3849] ?? DecodeAndCache(3849, 177565, 56);

        public static string StringEntry3850() => CachedStrings[3850] ?? DecodeAndCache(3850, 177621, 64);

        public static string StringEntry3851() => CachedStrings[3851] ?? DecodeAndCache(3851, 177685, 74);

        public static string StringEntry3852() => CachedStrings[3852] ?? DecodeAndCache(3852, 177759, 54);

        public static string StringEntry3853() => CachedStrings[3853] ?? DecodeAndCache(3853, 177813, 53);

        public static string StringEntry3854() => CachedStrings[3854] ?? DecodeAndCache(3854, 177866, 93);

        public static string StringEntry3855() => CachedStrings[3855] ?? DecodeAndCache(3855, 177959, 53);

        public static string StringEntry3856() => CachedStrings[3856] ?? DecodeAndCache(3856, 178012, 61);

        public static string StringEntry3857() => CachedStrings[3857] ?? DecodeAndCache(3857, 178073, 59);

        public static string StringEntry3858() => CachedStrings[3858] ?? DecodeAndCache(3858, 178132, 50);

        public static string StringEntry3859() => CachedStrings[3859] ?? DecodeAndCache(3859, 178182, 38);

        public static string StringEntry3860() => CachedStrings[3860] ?? DecodeAndCache(3860, 178220, 41);

        public static string StringEntry3861() => CachedStrings[3861] ?? DecodeAndCache(3861, 178261, 37);

        public static string StringEntry3862() => CachedStrings[3862] ?? DecodeAndCache(3862, 178298, 60);

        public static string StringEntry3863() => CachedStrings[3863] ?? DecodeAndCache(3863, 178358, 60);

        public static string StringEntry3864() => CachedStrings[3864] ?? DecodeAndCache(3864, 178418, 71);

        public static string StringEntry3865() => CachedStrings[3865] ?? DecodeAndCache(3865, 178489, 64);

        public static string StringEntry3866() => CachedStrings[3866] ?? DecodeAndCache(3866, 178553, 61);

        public static string StringEntry3867() => CachedStrings[3867] ?? DecodeAndCache(3867, 178614, 64);

        public static string StringEntry3868() => CachedStrings[3868] ?? DecodeAndCache(3868, 178678, 65);

        /// <summary>
        /// Count 142 spans 178743 to 178885, the second argument of entry 3870.
        /// </summary>
        public static string StringEntry3869() => CachedStrings[3869] ?? DecodeAndCache(3869, 178743, 142);

        public static string StringEntry3870() => CachedStrings[3870] ?? DecodeAndCache(3870, 178885, 64);

        public static string StringEntry3871() => CachedStrings[3871] ?? DecodeAndCache(3871, 178949, 65);

        public static string StringEntry3872() => CachedStrings[3872] ?? DecodeAndCache(3872, 179014, 66);

        public static string StringEntry3873() => CachedStrings[3873] ?? DecodeAndCache(3873, 179080, 64);

        public static string StringEntry3874() => CachedStrings[3874] ?? DecodeAndCache(3874, 179144, 60);

        public static string StringEntry3875() => CachedStrings[3875] ?? DecodeAndCache(3875, 179204, 58);

        public static string StringEntry3876() => CachedStrings[3876] ?? DecodeAndCache(3876, 179262, 59);

        public static string StringEntry3877() => CachedStrings[3877] ?? DecodeAndCache(3877, 179321, 55);

        public static string StringEntry3878() => CachedStrings[3878] ?? DecodeAndCache(3878, 179376, 69);

        public static string StringEntry3879() => CachedStrings[3879] ?? DecodeAndCache(3879, 179445, 73);

        /// <summary>
        /// Entries 3879 and 3880 share count 73, so the starts step 179445, 179518, then 179591 for
        /// entry 3881.
        /// </summary>
        public static string StringEntry3880() => CachedStrings[3880] ?? DecodeAndCache(3880, 179518, 73);

        public static string StringEntry3881() => CachedStrings[3881] ?? DecodeAndCache(3881, 179591, 13);

        /// <summary>
        /// Count 4 is among the shortest ranges: 179604 + 4 = 179608, the start of entry 3883.
        /// </summary>
        public static string StringEntry3882() => CachedStrings[3882] ?? DecodeAndCache(3882, 179604, 4);

        public static string StringEntry3883() => CachedStrings[3883] ?? DecodeAndCache(3883, 179608, 68);

        public static string StringEntry3884() => CachedStrings[3884] ?? DecodeAndCache(3884, 179676, 69);

        public static string StringEntry3885() => CachedStrings[3885] ?? DecodeAndCache(3885, 179745, 90);

        public static string StringEntry3886() => CachedStrings[3886] ?? DecodeAndCache(3886, 179835, 154);

        /// <summary>
        /// Count 11 from 179989 lands exactly on 180000, where entry 3888 starts.
        /// </summary>
        public static string StringEntry3887() => CachedStrings[3887] ?? DecodeAndCache(3887, 179989, 11);

        public static string StringEntry3888() => CachedStrings[3888] ?? DecodeAndCache(3888, 180000, 68);

        public static string StringEntry3889() => CachedStrings[3889] ?? DecodeAndCache(3889, 180068, 78);

        public static string StringEntry3890() => CachedStrings[3890] ?? DecodeAndCache(3890, 180146, 47);

        public static string StringEntry3891() => CachedStrings[3891] ?? DecodeAndCache(3891, 180193, 72);

        /// <summary>
        /// Count 117 takes the chain from 180265 to 180382, the start of entry 3893.
        /// </summary>
        public static string StringEntry3892() => CachedStrings[3892] ?? DecodeAndCache(3892, 180265, 117);

        public static string StringEntry3893() => CachedStrings[3893] ?? DecodeAndCache(3893, 180382, 50);

        public static string StringEntry3894() => CachedStrings[3894] ?? DecodeAndCache(3894, 180432, 54);

        public static string StringEntry3895() => CachedStrings[3895] ?? DecodeAndCache(3895, 180486, 53);

        public static string StringEntry3896() => CachedStrings[3896] ?? DecodeAndCache(3896, 180539, 63);

        public static string StringEntry3897() => CachedStrings[3897] ?? DecodeAndCache(3897, 180602, 133);

        public static string StringEntry3898() => CachedStrings[3898] ?? DecodeAndCache(3898, 180735, 65);

        public static string StringEntry3899() => CachedStrings[3899] ?? DecodeAndCache(3899, 180800, 74);

        /// <summary>
        /// Count 118 runs from 180874 to 180992; entry 3901 begins there.
        /// </summary>
        public static string StringEntry3900() => CachedStrings[3900] ?? DecodeAndCache(3900, 180874, 118);

        public static string StringEntry3901() => CachedStrings[3901] ?? DecodeAndCache(3901, 180992, 53);

        public static string StringEntry3902() => CachedStrings[3902] ?? DecodeAndCache(3902, 181045, 47);

        public static string StringEntry3903() => CachedStrings[3903] ?? DecodeAndCache(3903, 181092, 39);

        public static string StringEntry3904() => CachedStrings[3904] ?? DecodeAndCache(3904, 181131, 97);

        public static string StringEntry3905() => CachedStrings[3905] ?? DecodeAndCache(3905, 181228, 73);

        public static string StringEntry3906() => CachedStrings[3906] ?? DecodeAndCache(3906, 181301, 38);

        public static string StringEntry3907() => CachedStrings[3907] ?? DecodeAndCache(3907, 181339, 11);

        public static string StringEntry3908() => CachedStrings[3908] ?? DecodeAndCache(3908, 181350, 72);

        public static string StringEntry3909() => CachedStrings[3909] ?? DecodeAndCache(3909, 181422, 53);

        public static string StringEntry3910() => CachedStrings[3910] ?? DecodeAndCache(3910, 181475, 53);

        public static string StringEntry3911() => CachedStrings[3911] ?? DecodeAndCache(3911, 181528, 20);

        /// <summary>
        /// Count 6 gives the range 181548 to 181554, the start of entry 3913.
        /// </summary>
        public static string StringEntry3912() => CachedStrings[3912] ?? DecodeAndCache(3912, 181548, 6);

        public static string StringEntry3913() => CachedStrings[3913] ?? DecodeAndCache(3913, 181554, 84);

        public static string StringEntry3914() => CachedStrings[3914] ?? DecodeAndCache(3914, 181638, 59);

        public static string StringEntry3915() => CachedStrings[3915] ?? DecodeAndCache(3915, 181697, 73);

        public static string StringEntry3916() => CachedStrings[3916] ?? DecodeAndCache(3916, 181770, 102);

        public static string StringEntry3917() => CachedStrings[3917] ?? DecodeAndCache(3917, 181872, 55);

        public static string StringEntry3918() => CachedStrings[3918] ?? DecodeAndCache(3918, 181927, 69);

        public static string StringEntry3919() => CachedStrings[3919] ?? DecodeAndCache(3919, 181996, 98);

        public static string StringEntry3920() => CachedStrings[3920] ?? DecodeAndCache(3920, 182094, 44);

        public static string StringEntry3921() => CachedStrings[3921] ?? DecodeAndCache(3921, 182138, 42);

        public static string StringEntry3922() => CachedStrings[3922] ?? DecodeAndCache(3922, 182180, 55);

        public static string StringEntry3923() => CachedStrings[3923] ?? DecodeAndCache(3923, 182235, 86);

        /// <summary>
        /// Count 147 runs from 182321 to 182468, the second argument of entry 3925.
        /// </summary>
        public static string StringEntry3924() => CachedStrings[3924] ?? DecodeAndCache(3924, 182321, 147);

        public static string StringEntry3925() => CachedStrings[3925] ?? DecodeAndCache(3925, 182468, 103);

        public static string StringEntry3926() => CachedStrings[3926] ?? DecodeAndCache(3926, 182571, 77);

        public static string StringEntry3927() => CachedStrings[3927] ?? DecodeAndCache(3927, 182648, 45);

        public static string StringEntry3928() => CachedStrings[3928] ?? DecodeAndCache(3928, 182693, 61);

        public static string StringEntry3929() => CachedStrings[3929] ?? DecodeAndCache(3929, 182754, 39);

        public static string StringEntry3930() => CachedStrings[3930] ?? DecodeAndCache(3930, 182793, 45);

        public static string StringEntry3931() => CachedStrings[3931] ?? DecodeAndCache(3931, 182838, 12);

        public static string StringEntry3932() => CachedStrings[3932] ?? DecodeAndCache(3932, 182850, 72);

        public static string StringEntry3933() => CachedStrings[3933] ?? DecodeAndCache(3933, 182922, 106);

        public static string StringEntry3934() => CachedStrings[3934] ?? DecodeAndCache(3934, 183028, 56);

        public static string StringEntry3935() => CachedStrings[3935] ?? DecodeAndCache(3935, 183084, 53);

        public static string StringEntry3936() => CachedStrings[3936] ?? DecodeAndCache(3936, 183137, 53);

        /// <summary>
        /// Count 11 from 183190 reaches 183201, where entry 3938 begins.
        /// </summary>
        public static string StringEntry3937() => CachedStrings[3937] ?? DecodeAndCache(3937, 183190, 11);

        public static string StringEntry3938() => CachedStrings[3938] ?? DecodeAndCache(3938, 183201, 39);

        public static string StringEntry3939() => CachedStrings[3939] ?? DecodeAndCache(3939, 183240, 67);

        public static string StringEntry3940() => CachedStrings[3940] ?? DecodeAndCache(3940, 183307, 55);

        public static string StringEntry3941() => CachedStrings[3941] ?? DecodeAndCache(3941, 183362, 94);

        public static string StringEntry3942() => CachedStrings[3942] ?? DecodeAndCache(3942, 183456, 110);

        public static string StringEntry3943() => CachedStrings[3943] ?? DecodeAndCache(3943, 183566, 81);

        public static string StringEntry3944() => CachedStrings[3944] ?? DecodeAndCache(3944, 183647, 90);

        public static string StringEntry3945() => CachedStrings[3945] ?? DecodeAndCache(3945, 183737, 57);

        public static string StringEntry3946() => CachedStrings[3946] ?? DecodeAndCache(3946, 183794, 93);

        /// <summary>
        /// Counts alternate 126 and 110 from entry 3947 through 3951: 183887, 184013, 184123,
        /// 184249, 184359, ending at 184485 for entry 3952.
        /// </summary>
        public static string StringEntry3947() => CachedStrings[3947] ?? DecodeAndCache(3947, 183887, 126);

        public static string StringEntry3948() => CachedStrings[3948] ?? DecodeAndCache(3948, 184013, 110);

        public static string StringEntry3949() => CachedStrings[3949] ?? DecodeAndCache(3949, 184123, 126);

        public static string StringEntry3950() => CachedStrings[3950] ?? DecodeAndCache(3950, 184249, 110);

        public static string StringEntry3951() => CachedStrings[3951] ?? DecodeAndCache(3951, 184359, 126);

        public static string StringEntry3952() => CachedStrings[3952] ?? DecodeAndCache(3952, 184485, 113);

        public static string StringEntry3953() => CachedStrings[3953] ?? DecodeAndCache(3953, 184598, 90);

        public static string StringEntry3954() => CachedStrings[3954] ?? DecodeAndCache(3954, 184688, 57);

        /// <summary>
        /// Count 126 recurs many times between entries 3947 and 3997. Each occurrence still has its
        /// own start, so equal counts never point two accessors at the same range.
        /// </summary>
        public static string StringEntry3955() => CachedStrings[3955] ?? DecodeAndCache(3955, 184745, 126);

        public static string StringEntry3956() => CachedStrings[3956] ?? DecodeAndCache(3956, 184871, 86);

        public static string StringEntry3957() => CachedStrings[3957] ?? DecodeAndCache(3957, 184957, 110);

        public static string StringEntry3958() => CachedStrings[3958] ?? DecodeAndCache(3958, 185067, 126);

        public static string StringEntry3959() => CachedStrings[3959] ?? DecodeAndCache(3959, 185193, 113);

        public static string StringEntry3960() => CachedStrings[3960] ?? DecodeAndCache(3960, 185306, 126);

        public static string StringEntry3961() => CachedStrings[3961] ?? DecodeAndCache(3961, 185432, 94);

        public static string StringEntry3962() => CachedStrings[3962] ?? DecodeAndCache(3962, 185526, 113);

        public static string StringEntry3963() => CachedStrings[3963] ?? DecodeAndCache(3963, 185639, 126);

        /// <summary>
        /// Count 123 carries the chain from 185765 to 185888, the start of entry 3965.
        /// </summary>
        public static string StringEntry3964() => CachedStrings[3964] ?? DecodeAndCache(3964, 185765, 123);

        public static string StringEntry3965() => CachedStrings[3965] ?? DecodeAndCache(3965, 185888, 113);

        public static string StringEntry3966() => CachedStrings[3966] ?? DecodeAndCache(3966, 186001, 126);

        public static string StringEntry3967() => CachedStrings[3967] ?? DecodeAndCache(3967, 186127, 113);

        public static string StringEntry3968() => CachedStrings[3968] ?? DecodeAndCache(3968, 186240, 94);

        public static string StringEntry3969() => CachedStrings[3969] ?? DecodeAndCache(3969, 186334, 126);

        public static string StringEntry3970() => CachedStrings[3970] ?? DecodeAndCache(3970, 186460, 113);

        public static string StringEntry3971() => CachedStrings[3971] ?? DecodeAndCache(3971, 186573, 94);

        public static string StringEntry3972() => CachedStrings[3972] ?? DecodeAndCache(3972, 186667, 126);

        public static string StringEntry3973() => CachedStrings[3973] ?? DecodeAndCache(3973, 186793, 113);

        public static string StringEntry3974() => CachedStrings[3974] ?? DecodeAndCache(3974, 186906, 93);

        public static string StringEntry3975() => CachedStrings[3975] ?? DecodeAndCache(3975, 186999, 126);

        public static string StringEntry3976() => CachedStrings[3976] ?? DecodeAndCache(3976, 187125, 113);

        public static string StringEntry3977() => CachedStrings[3977] ?? DecodeAndCache(3977, 187238, 126);

        /// <summary>
        /// Entries 3977 through 3980 alternate counts 126 and 116: 187238, 187364, 187480, 187606,
        /// then 187722 for entry 3981.
        /// </summary>
        public static string StringEntry3978() => CachedStrings[3978] ?? DecodeAndCache(3978, 187364, 116);

        public static string StringEntry3979() => CachedStrings[3979] ?? DecodeAndCache(3979, 187480, 126);

        public static string StringEntry3980() => CachedStrings[3980] ?? DecodeAndCache(3980, 187606, 116);

        public static string StringEntry3981() => CachedStrings[3981] ?? DecodeAndCache(3981, 187722, 90);

        public static string StringEntry3982() => CachedStrings[3982] ?? DecodeAndCache(3982, 187812, 57);

        public static string StringEntry3983() => CachedStrings[3983] ?? DecodeAndCache(3983, 187869, 83);

        public static string StringEntry3984() => CachedStrings[3984] ?? DecodeAndCache(3984, 187952, 126);

        public static string StringEntry3985() => CachedStrings[3985] ?? DecodeAndCache(3985, 188078, 94);

        public static string StringEntry3986() => CachedStrings[3986] ?? DecodeAndCache(3986, 188172, 116);

        public static string StringEntry3987() => CachedStrings[3987] ?? DecodeAndCache(3987, 188288, 126);

        public static string StringEntry3988() => CachedStrings[3988] ?? DecodeAndCache(3988, 188414, 94);

        public static string StringEntry3989() => CachedStrings[3989] ?? DecodeAndCache(3989, 188508, 116);

        public static string StringEntry3990() => CachedStrings[3990] ?? DecodeAndCache(3990, 188624, 126);

        public static string StringEntry3991() => CachedStrings[3991] ?? DecodeAndCache(3991, 188750, 94);

        public static string StringEntry3992() => CachedStrings[3992] ?? DecodeAndCache(3992, 188844, 116);

        public static string StringEntry3993() => CachedStrings[3993] ?? DecodeAndCache(3993, 188960, 126);

        /// <summary>
        /// Entries 3994 and 3996 both use count 119. From 189086 this entry reaches 189205, where
        /// entry 3995 begins.
        /// </summary>
        public static string StringEntry3994() => CachedStrings[3994] ?? DecodeAndCache(3994, 189086, 119);

        public static string StringEntry3995() => CachedStrings[3995] ?? DecodeAndCache(3995, 189205, 126);

        public static string StringEntry3996() => CachedStrings[3996] ?? DecodeAndCache(3996, 189331, 119);

        public static string StringEntry3997() => CachedStrings[3997] ?? DecodeAndCache(3997, 189450, 126);

        public static string StringEntry3998() => CachedStrings[3998] ?? DecodeAndCache(3998, 189576, 116);

        /// <summary>
        /// Count 87 from 189692 ends at 189779. Entry 4000 then adds 75 to reach 189854, the start
        /// of entry 4001.
        /// </summary>
        public static string StringEntry3999() => CachedStrings[3999] ?? DecodeAndCache(3999, 189692, 87);

        public static string StringEntry4000() => CachedStrings[4000] ?? DecodeAndCache(4000, 189779, 75);

        public static string StringEntry4001() => CachedStrings[4001] ?? DecodeAndCache(4001, 189854, 123);

        public static string StringEntry4002() => CachedStrings[4002] ?? DecodeAndCache(4002, 189977, 115);

        public static string StringEntry4003() => CachedStrings[4003] ?? DecodeAndCache(4003, 190092, 116);

        public static string StringEntry4004() => CachedStrings[4004] ?? DecodeAndCache(4004, 190208, 87);

        public static string StringEntry4005() => CachedStrings[4005] ?? DecodeAndCache(4005, 190295, 104);

        public static string StringEntry4006() => CachedStrings[4006] ?? DecodeAndCache(4006, 190399, 123);

        public static string StringEntry4007() => CachedStrings[4007] ?? DecodeAndCache(4007, 190522, 116);

        public static string StringEntry4008() => CachedStrings[4008] ?? DecodeAndCache(4008, 190638, 87);

        /// <summary>
        /// Count 127 runs from 190725 to 190852, the second argument of entry 4010.
        /// </summary>
        public static string StringEntry4009() => CachedStrings[4009] ?? DecodeAndCache(4009, 190725, 127);

        public static string StringEntry4010() => CachedStrings[4010] ?? DecodeAndCache(4010, 190852, 115);

        public static string StringEntry4011() => CachedStrings[4011] ?? DecodeAndCache(4011, 190967, 116);

        public static string StringEntry4012() => CachedStrings[4012] ?? DecodeAndCache(4012, 191083, 87);

        public static string StringEntry4013() => CachedStrings[4013] ?? DecodeAndCache(4013, 191170, 107);

        public static string StringEntry4014() => CachedStrings[4014] ?? DecodeAndCache(4014, 191277, 118);

        public static string StringEntry4015() => CachedStrings[4015] ?? DecodeAndCache(4015, 191395, 116);

        public static string StringEntry4016() => CachedStrings[4016] ?? DecodeAndCache(4016, 191511, 87);

        public static string StringEntry4017() => CachedStrings[4017] ?? DecodeAndCache(4017, 191598, 107);

        public static string StringEntry4018() => CachedStrings[4018] ?? DecodeAndCache(4018, 191705, 121);

        public static string StringEntry4019() => CachedStrings[4019] ?? DecodeAndCache(4019, 191826, 122);

        public static string StringEntry4020() => CachedStrings[4020] ?? DecodeAndCache(4020, 191948, 87);

        public static string StringEntry4021() => CachedStrings[4021] ?? DecodeAndCache(4021, 192035, 107);

        public static string StringEntry4022() => CachedStrings[4022] ?? DecodeAndCache(4022, 192142, 118);

        public static string StringEntry4023() => CachedStrings[4023] ?? DecodeAndCache(4023, 192260, 116);

        public static string StringEntry4024() => CachedStrings[4024] ?? DecodeAndCache(4024, 192376, 118);

        public static string StringEntry4025() => CachedStrings[4025] ?? DecodeAndCache(4025, 192494, 122);

        public static string StringEntry4026() => CachedStrings[4026] ?? DecodeAndCache(4026, 192616, 62);

        /// <summary>
        /// Count 127 again, here from 192678 to 192805, the start of entry 4028.
        /// </summary>
        public static string StringEntry4027() => CachedStrings[4027] ?? DecodeAndCache(4027, 192678, 127);

        public static string StringEntry4028() => CachedStrings[4028] ?? DecodeAndCache(4028, 192805, 110);

        public static string StringEntry4029() => CachedStrings[4029] ?? DecodeAndCache(4029, 192915, 119);

        public static string StringEntry4030() => CachedStrings[4030] ?? DecodeAndCache(4030, 193034, 116);

        /// <summary>
        /// Entries 4031 through 4050 have short counts, from 6 to 32. Their starts climb from
        /// 193150 to 193500, a span of 350 over those 20 entries.
        /// </summary>
        public static string StringEntry4031() => CachedStrings[4031] ?? DecodeAndCache(4031, 193150, 32);

        public static string StringEntry4032() => CachedStrings[4032] ?? DecodeAndCache(4032, 193182, 13);

        public static string StringEntry4033() => CachedStrings[4033] ?? DecodeAndCache(4033, 193195, 23);

        /// <summary>
        /// Count 6 gives 193218 to 193224, where entry 4035 starts.
        /// </summary>
        public static string StringEntry4034() => CachedStrings[4034] ?? DecodeAndCache(4034, 193218, 6);

        public static string StringEntry4035() => CachedStrings[4035] ?? DecodeAndCache(4035, 193224, 30);

        public static string StringEntry4036() => CachedStrings[4036] ?? DecodeAndCache(4036, 193254, 9);

        public static string StringEntry4037() => CachedStrings[4037] ?? DecodeAndCache(4037, 193263, 23);

        public static string StringEntry4038() => CachedStrings[4038] ?? DecodeAndCache(4038, 193286, 13);

        public static string StringEntry4039() => CachedStrings[4039] ?? DecodeAndCache(4039, 193299, 13);

        /// <summary>
        /// Entries 4038, 4039 and 4040 all have count 13, so their starts step 193286, 193299,
        /// 193312, then 193325 for entry 4041.
        /// </summary>
        public static string StringEntry4040() => CachedStrings[4040] ?? DecodeAndCache(4040, 193312, 13);

        public static string StringEntry4041() => CachedStrings[4041] ?? DecodeAndCache(4041, 193325, 22);

        public static string StringEntry4042() => CachedStrings[4042] ?? DecodeAndCache(4042, 193347, 26);

        public static string StringEntry4043() => CachedStrings[4043] ?? DecodeAndCache(4043, 193373, 14);

        public static string StringEntry4044() => CachedStrings[4044] ?? DecodeAndCache(4044, 193387, 22);

        public static string StringEntry4045() => CachedStrings[4045] ?? DecodeAndCache(4045, 193409, 20);

        public static string StringEntry4046() => CachedStrings[4046] ?? DecodeAndCache(4046, 193429, 26);

        public static string StringEntry4047() => CachedStrings[4047] ?? DecodeAndCache(4047, 193455, 13);

        public static string StringEntry4048() => CachedStrings[4048] ?? DecodeAndCache(4048, 193468, 10);

        public static string StringEntry4049() => CachedStrings[4049] ?? DecodeAndCache(4049, 193478, 7);

        public static string StringEntry4050() => CachedStrings[4050] ?? DecodeAndCache(4050, 193485, 15);

        /// <summary>
        /// Count 147 ends the short run and spans 193500 to 193647, the start of entry 4052.
        /// </summary>
        public static string StringEntry4051() => CachedStrings[4051] ?? DecodeAndCache(4051, 193500, 147);

        public static string StringEntry4052() => CachedStrings[4052] ?? DecodeAndCache(4052, 193647, 77);

        public static string StringEntry4053() => CachedStrings[4053] ?? DecodeAndCache(4053, 193724, 49);

        public static string StringEntry4054() => CachedStrings[4054] ?? DecodeAndCache(4054, 193773, 77);

        public static string StringEntry4055() => CachedStrings[4055] ?? DecodeAndCache(4055, 193850, 85);

        /// <summary>
        /// Count 6 from 193935 reaches 193941, the second argument of entry 4057.
        /// </summary>
        public static string StringEntry4056() => CachedStrings[4056] ?? DecodeAndCache(4056, 193935, 6);

        public static string StringEntry4057() => CachedStrings[4057] ?? DecodeAndCache(4057, 193941, 116);

        public static string StringEntry4058() => CachedStrings[4058] ?? DecodeAndCache(4058, 194057, 71);

        public static string StringEntry4059() => CachedStrings[4059] ?? DecodeAndCache(4059, 194128, 18);

        public static string StringEntry4060() => CachedStrings[4060] ?? DecodeAndCache(4060, 194146, 81);

        public static string StringEntry4061() => CachedStrings[4061] ?? DecodeAndCache(4061, 194227, 64);

        public static string StringEntry4062() => CachedStrings[4062] ?? DecodeAndCache(4062, 194291, 101);

        public static string StringEntry4063() => CachedStrings[4063] ?? DecodeAndCache(4063, 194392, 140);

        /// <summary>
        /// Count 143 runs from 194532 to 194675, where entry 4065 begins.
        /// </summary>
        public static string StringEntry4064() => CachedStrings[4064] ?? DecodeAndCache(4064, 194532, 143);

        public static string StringEntry4065() => CachedStrings[4065] ?? DecodeAndCache(4065, 194675, 70);

        public static string StringEntry4066() => CachedStrings[4066] ?? DecodeAndCache(4066, 194745, 65);

        public static string StringEntry4067() => CachedStrings[4067] ?? DecodeAndCache(4067, 194810, 13);

        /// <summary>
        /// Count 6 gives the range 194823 to 194829, the start of entry 4069.
        /// </summary>
        public static string StringEntry4068() => CachedStrings[4068] ?? DecodeAndCache(4068, 194823, 6);

        public static string StringEntry4069() => CachedStrings[4069] ?? DecodeAndCache(4069, 194829, 84);

        public static string StringEntry4070() => CachedStrings[4070] ?? DecodeAndCache(4070, 194913, 75);

        public static string StringEntry4071() => CachedStrings[4071] ?? DecodeAndCache(4071, 194988, 130);

        /// <summary>
        /// Count 133 carries the chain from 195118 to 195251, the start of entry 4073.
        /// </summary>
        public static string StringEntry4072() => CachedStrings[4072] ?? DecodeAndCache(4072, 195118, 133);

        public static string StringEntry4073() => CachedStrings[4073] ?? DecodeAndCache(4073, 195251, 13);

        public static string StringEntry4074() => CachedStrings[4074] ?? DecodeAndCache(4074, 195264, 85);

        public static string StringEntry4075() => CachedStrings[4075] ?? DecodeAndCache(4075, 195349, 89);

        public static string StringEntry4076() => CachedStrings[4076] ?? DecodeAndCache(4076, 195438, 50);

        public static string StringEntry4077() => CachedStrings[4077] ?? DecodeAndCache(4077, 195488, 59);

        public static string StringEntry4078() => CachedStrings[4078] ?? DecodeAndCache(4078, 195547, 55);

        public static string StringEntry4079() => CachedStrings[4079] ?? DecodeAndCache(4079, 195602, 38);

        public static string StringEntry4080() => CachedStrings[4080] ?? DecodeAndCache(4080, 195640, 44);

        public static string StringEntry4081() => CachedStrings[4081] ?? DecodeAndCache(4081, 195684, 21);

        public static string StringEntry4082() => CachedStrings[4082] ?? DecodeAndCache(4082, 195705, 16);

        public static string StringEntry4083() => CachedStrings[4083] ?? DecodeAndCache(4083, 195721, 56);

        public static string StringEntry4084() => CachedStrings[4084] ?? DecodeAndCache(4084, 195777, 113);

        public static string StringEntry4085() => CachedStrings[4085] ?? DecodeAndCache(4085, 195890, 61);

        public static string StringEntry4086() => CachedStrings[4086] ?? DecodeAndCache(4086, 195951, 64);

        public static string StringEntry4087() => CachedStrings[4087] ?? DecodeAndCache(4087, 196015, 64);

        public static string StringEntry4088() => CachedStrings[4088] ?? DecodeAndCache(4088, 196079, 50);

        public static string StringEntry4089() => CachedStrings[4089] ?? DecodeAndCache(4089, 196129, 58);

        public static string StringEntry4090() => CachedStrings[4090] ?? DecodeAndCache(4090, 196187, 77);

        public static string StringEntry4091() => CachedStrings[4091] ?? DecodeAndCache(4091, 196264, 13);

        public static string StringEntry4092() => CachedStrings[4092] ?? DecodeAndCache(4092, 196277, 111);

        /// <summary>
        /// Count 136 runs from 196388 to 196524, the second argument of entry 4094.
        /// </summary>
        public static string StringEntry4093() => CachedStrings[4093] ?? DecodeAndCache(4093, 196388, 136);

        public static string StringEntry4094() => CachedStrings[4094] ?? DecodeAndCache(4094, 196524, 62);

        public static string StringEntry4095() => CachedStrings[4095] ?? DecodeAndCache(4095, 196586, 76);

        public static string StringEntry4096() => CachedStrings[4096] ?? DecodeAndCache(4096, 196662, 105);

        public static string StringEntry4097() => CachedStrings[4097] ?? DecodeAndCache(4097, 196767, 60);

        public static string StringEntry4098() => CachedStrings[4098] ?? DecodeAndCache(4098, 196827, 74);

        public static string StringEntry4099() => CachedStrings[4099] ?? DecodeAndCache(4099, 196901, 103);

        public static string StringEntry4100() => CachedStrings[4100] ?? DecodeAndCache(4100, 197004, 58);

        public static string StringEntry4101() => CachedStrings[4101] ?? DecodeAndCache(4101, 197062, 72);

        public static string StringEntry4102() => CachedStrings[4102] ?? DecodeAndCache(4102, 197134, 101);

        public static string StringEntry4103() => CachedStrings[4103] ?? DecodeAndCache(4103, 197235, 38);

        public static string StringEntry4104() => CachedStrings[4104] ?? DecodeAndCache(4104, 197273, 44);

        public static string StringEntry4105() => CachedStrings[4105] ?? DecodeAndCache(4105, 197317, 39);

        public static string StringEntry4106() => CachedStrings[4106] ?? DecodeAndCache(4106, 197356, 13);

        public static string StringEntry4107() => CachedStrings[4107] ?? DecodeAndCache(4107, 197369, 22);

        public static string StringEntry4108() => CachedStrings[4108] ?? DecodeAndCache(4108, 197391, 15);

        public static string StringEntry4109() => CachedStrings[4109] ?? DecodeAndCache(4109, 197406, 24);

        /// <summary>
        /// Entries 4110, 4111 and 4112 have counts 2, 3 and 2, so their starts step 197430, 197432,
        /// 197435, then 197437 for entry 4113.
        /// </summary>
        public static string StringEntry4110() => CachedStrings[4110] ?? DecodeAndCache(4110, 197430, 2);

        public static string StringEntry4111() => CachedStrings[4111] ?? DecodeAndCache(4111, 197432, 3);

        public static string StringEntry4112() => CachedStrings[4112] ?? DecodeAndCache(4112, 197435, 2);

        public static string StringEntry4113() => CachedStrings[4113] ?? DecodeAndCache(4113, 197437, 43);

        public static string StringEntry4114() => CachedStrings[4114] ?? DecodeAndCache(4114, 197480, 46);

        public static string StringEntry4115() => CachedStrings[4115] ?? DecodeAndCache(4115, 197526, 9);

        public static string StringEntry4116() => CachedStrings[4116] ?? DecodeAndCache(4116, 197535, 46);

        public static string StringEntry4117() => CachedStrings[4117] ?? DecodeAndCache(4117, 197581, 44);

        /// <summary>
        /// Entries 4118 and 4119 both have count 1, the smallest in the file. Their starts move one
        /// step at a time: 197625, 197626, then 197627 for entry 4120.
        /// </summary>
        public static string StringEntry4118() => CachedStrings[4118] ?? DecodeAndCache(4118, 197625, 1);

        public static string StringEntry4119() => CachedStrings[4119] ?? DecodeAndCache(4119, 197626, 1);

        public static string StringEntry4120() => CachedStrings[4120] ?? DecodeAndCache(4120, 197627, 45);

        /// <summary>
        /// Count 4 from 197672 reaches 197676, where entry 4122 begins.
        /// </summary>
        public static string StringEntry4121() => CachedStrings[4121] ?? DecodeAndCache(4121, 197672, 4);

        public static string StringEntry4122() => CachedStrings[4122] ?? DecodeAndCache(4122, 197676, 95);

        public static string StringEntry4123() => CachedStrings[4123] ?? DecodeAndCache(4123, 197771, 9);

        /// <summary>
        /// Count 100 runs from 197780 to 197880, the start of entry 4125.
        /// </summary>
        public static string StringEntry4124() => CachedStrings[4124] ?? DecodeAndCache(4124, 197780, 100);

        public static string StringEntry4125() => CachedStrings[4125] ?? DecodeAndCache(4125, 197880, 42);

        public static string StringEntry4126() => CachedStrings[4126] ?? DecodeAndCache(4126, 197922, 53);

        public static string StringEntry4127() => CachedStrings[4127] ?? DecodeAndCache(4127, 197975, 50);

        public static string StringEntry4128() => CachedStrings[4128] ?? DecodeAndCache(4128, 198025, 44);

        public static string StringEntry4129() => CachedStrings[4129] ?? DecodeAndCache(4129, 198069, 54);

        public static string StringEntry4130() => CachedStrings[4130] ?? DecodeAndCache(4130, 198123, 65);

        /// <summary>
        /// Last accessor in the file. Its range ends at 198188 + 47 = 198235, so the 405 entries
        /// cover 198235 - 169330 = 28905 in one gapless chain. An entry added after this one would
        /// continue the chain from 198235.
        /// </summary>
        public static string StringEntry4131() => CachedStrings[4131] ?? DecodeAndCache(4131, 198188, 47);
    }
}
