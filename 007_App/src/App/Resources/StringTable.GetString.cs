/*
 * Gives the program's code one static accessor per string entry, numbered 3845 to 4261, so callers
 * read an entry by calling a method rather than passing an index around. Each accessor first reads
 * its own slot in the shared cache, indexed by the method's number, and returns that value when it
 * is not null. Only when the slot holds null does it call DecodeEntry with three arguments: the
 * same number, a start offset and a length. The offsets form one unbroken run: every entry begins
 * exactly where the one before it ends, so the 417 entries here cover offsets 184595 up to 205324.
 */
namespace App.Resources
{
    internal partial class StringTable
    {
        /// <summary>
        /// Read the accessor as a null check followed by a fallback. Suppose cache[3845] is
        /// non-null: that value comes back and DecodeEntry is never reached. Suppose it is null:
        /// DecodeEntry(3845, 184595, 116) runs and its result is returned. The expression never
        /// assigns to cache, so any reuse of a decoded value on later calls depends on what
        /// DecodeEntry does with the slot.
        /// </summary>
        public static string GetString3845() => cache[3845] ?? DecodeEntry(3845, 184595, 116);

        /// <summary>
        /// Shows the rule that links neighbouring entries: start offset plus length gives the next
        /// entry's start. Entry 3845 starts at 184595 with length 116, and 184595 + 116 = 184711,
        /// which is the start used here. Changing any length without moving every later start would
        /// make adjacent entries overlap or leave a gap.
        /// </summary>
        public static string GetString3846() => cache[3846] ?? DecodeEntry(3846, 184711, 87);

        /// <summary>
        /// The number appears in three places and all three must agree: the method name, the cache
        /// index and DecodeEntry's first argument, all 3847 here. If a copied line keeps the old
        /// index in one spot, it reads or fills the wrong slot. Nothing in the expression compares
        /// the three values.
        /// </summary>
        public static string GetString3847() => cache[3847] ?? DecodeEntry(3847, 184798, 127);

        /// <summary>
        /// The chain continues from the entry above: 184798 + 127 = 184925. Lengths differ from one
        /// entry to the next, so a start offset cannot be computed from the entry number. It only
        /// comes from adding up the lengths of every earlier entry.
        /// </summary>
        public static string GetString3848() => cache[3848] ?? DecodeEntry(3848, 184925, 115);

        public static string GetString3849() => cache[3849] ?? DecodeEntry(3849, 185040, 116);

        public static string GetString3850() => cache[3850] ?? DecodeEntry(3850, 185156, 87);

        public static string GetString3851() => cache[3851] ?? DecodeEntry(3851, 185243, 107);

        /// <summary>
        /// Lengths in this stretch vary between 87 and 127, yet the links still hold. Entry 3851
        /// starts at 185243 with length 107, giving 185350, and this entry runs for 118 from there,
        /// ending at 185468, where entry 3853 begins.
        /// </summary>
        public static string GetString3852() => cache[3852] ?? DecodeEntry(3852, 185350, 118);

        public static string GetString3853() => cache[3853] ?? DecodeEntry(3853, 185468, 116);

        public static string GetString3854() => cache[3854] ?? DecodeEntry(3854, 185584, 87);

        public static string GetString3855() => cache[3855] ?? DecodeEntry(3855, 185671, 107);

        public static string GetString3856() => cache[3856] ?? DecodeEntry(3856, 185778, 121);

        public static string GetString3857() => cache[3857] ?? DecodeEntry(3857, 185899, 122);

        public static string GetString3858() => cache[3858] ?? DecodeEntry(3858, 186021, 87);

        public static string GetString3859() => cache[3859] ?? DecodeEntry(3859, 186108, 107);

        public static string GetString3860() => cache[3860] ?? DecodeEntry(3860, 186215, 118);

        public static string GetString3861() => cache[3861] ?? DecodeEntry(3861, 186333, 116);

        public static string GetString3862() => cache[3862] ?? DecodeEntry(3862, 186449, 118);

        public static string GetString3863() => cache[3863] ?? DecodeEntry(3863, 186567, 122);

        /// <summary>
        /// Length 62 is short next to its neighbours, but the rule is unchanged. Entry 3863 ends at
        /// 186567 + 122 = 186689, which is where this entry starts, and it ends at 186751, which is
        /// the start passed for entry 3865.
        /// </summary>
        public static string GetString3864() => cache[3864] ?? DecodeEntry(3864, 186689, 62);

        public static string GetString3865() => cache[3865] ?? DecodeEntry(3865, 186751, 127);

        public static string GetString3866() => cache[3866] ?? DecodeEntry(3866, 186878, 110);

        public static string GetString3867() => cache[3867] ?? DecodeEntry(3867, 186988, 119);

        public static string GetString3868() => cache[3868] ?? DecodeEntry(3868, 187107, 116);

        /// <summary>
        /// The lengths drop sharply from this point. Entry 3868 is 116 long, while this entry is
        /// only 32 and the next few are 13, 23 and 6. Its start of 187223 is 187107 + 116, so short
        /// entries still chain in exactly the same way.
        /// </summary>
        public static string GetString3869() => cache[3869] ?? DecodeEntry(3869, 187223, 32);

        public static string GetString3870() => cache[3870] ?? DecodeEntry(3870, 187255, 13);

        public static string GetString3871() => cache[3871] ?? DecodeEntry(3871, 187268, 23);

        /// <summary>
        /// Length 6 is the smallest so far in this stretch. Worked through: 187291 + 6 = 187297,
        /// the start of entry 3873. Short and long entries take the same route through cache and
        /// DecodeEntry; only the numbers differ.
        /// </summary>
        public static string GetString3872() => cache[3872] ?? DecodeEntry(3872, 187291, 6);

        public static string GetString3873() => cache[3873] ?? DecodeEntry(3873, 187297, 30);

        public static string GetString3874() => cache[3874] ?? DecodeEntry(3874, 187327, 9);

        public static string GetString3875() => cache[3875] ?? DecodeEntry(3875, 187336, 23);

        public static string GetString3876() => cache[3876] ?? DecodeEntry(3876, 187359, 13);

        /// <summary>
        /// Entries 3876, 3877 and 3878 all have length 13 but still get their own starts: 187359,
        /// 187372 and 187385, each 13 past the previous one. Equal lengths never let two entries
        /// share a range.
        /// </summary>
        public static string GetString3877() => cache[3877] ?? DecodeEntry(3877, 187372, 13);

        public static string GetString3878() => cache[3878] ?? DecodeEntry(3878, 187385, 13);

        public static string GetString3879() => cache[3879] ?? DecodeEntry(3879, 187398, 22);

        public static string GetString3880() => cache[3880] ?? DecodeEntry(3880, 187420, 26);

        public static string GetString3881() => cache[3881] ?? DecodeEntry(3881, 187446, 14);

        public static string GetString3882() => cache[3882] ?? DecodeEntry(3882, 187460, 22);

        public static string GetString3883() => cache[3883] ?? DecodeEntry(3883, 187482, 20);

        public static string GetString3884() => cache[3884] ?? DecodeEntry(3884, 187502, 26);

        public static string GetString3885() => cache[3885] ?? DecodeEntry(3885, 187528, 13);

        public static string GetString3886() => cache[3886] ?? DecodeEntry(3886, 187541, 10);

        public static string GetString3887() => cache[3887] ?? DecodeEntry(3887, 187551, 7);

        public static string GetString3888() => cache[3888] ?? DecodeEntry(3888, 187558, 15);

        /// <summary>
        /// At 147 this is one of the longer entries in the table. It starts at 187573, which is
        /// 187558 + 15 from entry 3888, and it ends at 187720, the start given to entry 3890.
        /// </summary>
        public static string GetString3889() => cache[3889] ?? DecodeEntry(3889, 187573, 147);

        public static string GetString3890() => cache[3890] ?? DecodeEntry(3890, 187720, 77);

        public static string GetString3891() => cache[3891] ?? DecodeEntry(3891, 187797, 49);

        public static string GetString3892() => cache[3892] ?? DecodeEntry(3892, 187846, 77);

        public static string GetString3893() => cache[3893] ?? DecodeEntry(3893, 187923, 85);

        /// <summary>
        /// A 6-unit entry placed between two long ones. Entry 3893 runs 187923 + 85 = 188008, and
        /// this one covers 188008 to 188014, where entry 3895 begins with length 116.
        /// </summary>
        public static string GetString3894() => cache[3894] ?? DecodeEntry(3894, 188008, 6);

        public static string GetString3895() => cache[3895] ?? DecodeEntry(3895, 188014, 116);

        public static string GetString3896() => cache[3896] ?? DecodeEntry(3896, 188130, 71);

        public static string GetString3897() => cache[3897] ?? DecodeEntry(3897, 188201, 18);

        public static string GetString3898() => cache[3898] ?? DecodeEntry(3898, 188219, 81);

        public static string GetString3899() => cache[3899] ?? DecodeEntry(3899, 188300, 64);

        public static string GetString3900() => cache[3900] ?? DecodeEntry(3900, 188364, 101);

        public static string GetString3901() => cache[3901] ?? DecodeEntry(3901, 188465, 140);

        /// <summary>
        /// Entry 3902 has length 143 and starts at 188605, the sum 188465 + 140 from entry 3901.
        /// Two long entries in a row push the starts forward by 283 in two steps.
        /// </summary>
        public static string GetString3902() => cache[3902] ?? DecodeEntry(3902, 188605, 143);

        public static string GetString3903() => cache[3903] ?? DecodeEntry(3903, 188748, 70);

        public static string GetString3904() => cache[3904] ?? DecodeEntry(3904, 188818, 65);

        public static string GetString3905() => cache[3905] ?? DecodeEntry(3905, 188883, 13);

        public static string GetString3906() => cache[3906] ?? DecodeEntry(3906, 188896, 6);

        public static string GetString3907() => cache[3907] ?? DecodeEntry(3907, 188902, 84);

        public static string GetString3908() => cache[3908] ?? DecodeEntry(3908, 188986, 75);

        public static string GetString3909() => cache[3909] ?? DecodeEntry(3909, 189061, 130);

        /// <summary>
        /// Entries 3909 and 3910 have lengths 130 and 133. Starting from 189061, they end at 189191
        /// and then at 189324. Entry 3911 starts at 189324 with a length of just 13.
        /// </summary>
        public static string GetString3910() => cache[3910] ?? DecodeEntry(3910, 189191, 133);

        public static string GetString3911() => cache[3911] ?? DecodeEntry(3911, 189324, 13);

        public static string GetString3912() => cache[3912] ?? DecodeEntry(3912, 189337, 85);

        public static string GetString3913() => cache[3913] ?? DecodeEntry(3913, 189422, 89);

        public static string GetString3914() => cache[3914] ?? DecodeEntry(3914, 189511, 50);

        public static string GetString3915() => cache[3915] ?? DecodeEntry(3915, 189561, 59);

        public static string GetString3916() => cache[3916] ?? DecodeEntry(3916, 189620, 55);

        public static string GetString3917() => cache[3917] ?? DecodeEntry(3917, 189675, 38);

        public static string GetString3918() => cache[3918] ?? DecodeEntry(3918, 189713, 44);

        public static string GetString3919() => cache[3919] ?? DecodeEntry(3919, 189757, 21);

        public static string GetString3920() => cache[3920] ?? DecodeEntry(3920, 189778, 16);

        public static string GetString3921() => cache[3921] ?? DecodeEntry(3921, 189794, 56);

        public static string GetString3922() => cache[3922] ?? DecodeEntry(3922, 189850, 113);

        public static string GetString3923() => cache[3923] ?? DecodeEntry(3923, 189963, 61);

        public static string GetString3924() => cache[3924] ?? DecodeEntry(3924, 190024, 64);

        /// <summary>
        /// Entries 3924 and 3925 both have length 64, and their starts 190024 and 190088 differ by
        /// exactly that amount. Entry 3926 then begins at 190088 + 64 = 190152.
        /// </summary>
        public static string GetString3925() => cache[3925] ?? DecodeEntry(3925, 190088, 64);

        public static string GetString3926() => cache[3926] ?? DecodeEntry(3926, 190152, 50);

        public static string GetString3927() => cache[3927] ?? DecodeEntry(3927, 190202, 58);

        public static string GetString3928() => cache[3928] ?? DecodeEntry(3928, 190260, 77);

        public static string GetString3929() => cache[3929] ?? DecodeEntry(3929, 190337, 13);

        public static string GetString3930() => cache[3930] ?? DecodeEntry(3930, 190350, 111);

        public static string GetString3931() => cache[3931] ?? DecodeEntry(3931, 190461, 136);

        public static string GetString3932() => cache[3932] ?? DecodeEntry(3932, 190597, 62);

        public static string GetString3933() => cache[3933] ?? DecodeEntry(3933, 190659, 76);

        public static string GetString3934() => cache[3934] ?? DecodeEntry(3934, 190735, 105);

        public static string GetString3935() => cache[3935] ?? DecodeEntry(3935, 190840, 60);

        public static string GetString3936() => cache[3936] ?? DecodeEntry(3936, 190900, 74);

        public static string GetString3937() => cache[3937] ?? DecodeEntry(3937, 190974, 103);

        public static string GetString3938() => cache[3938] ?? DecodeEntry(3938, 191077, 58);

        public static string GetString3939() => cache[3939] ?? DecodeEntry(3939, 191135, 72);

        /// <summary>
        /// A typical mid-table step: entry 3939 starts at 191135 with length 72, which gives 191207
        /// for this entry. This entry is 101 long, so it ends at 191308, where entry 3941 starts.
        /// </summary>
        public static string GetString3940() => cache[3940] ?? DecodeEntry(3940, 191207, 101);

        public static string GetString3941() => cache[3941] ?? DecodeEntry(3941, 191308, 38);

        public static string GetString3942() => cache[3942] ?? DecodeEntry(3942, 191346, 44);

        public static string GetString3943() => cache[3943] ?? DecodeEntry(3943, 191390, 39);

        public static string GetString3944() => cache[3944] ?? DecodeEntry(3944, 191429, 13);

        public static string GetString3945() => cache[3945] ?? DecodeEntry(3945, 191442, 22);

        public static string GetString3946() => cache[3946] ?? DecodeEntry(3946, 191464, 15);

        public static string GetString3947() => cache[3947] ?? DecodeEntry(3947, 191479, 24);

        /// <summary>
        /// The lengths here are 2, 3 and 2, for entries 3948, 3949 and 3950. The starts 191503,
        /// 191505 and 191508 advance by those amounts, and entry 3951 begins at 191510.
        /// </summary>
        public static string GetString3948() => cache[3948] ?? DecodeEntry(3948, 191503, 2);

        public static string GetString3949() => cache[3949] ?? DecodeEntry(3949, 191505, 3);

        public static string GetString3950() => cache[3950] ?? DecodeEntry(3950, 191508, 2);

        public static string GetString3951() => cache[3951] ?? DecodeEntry(3951, 191510, 43);

        public static string GetString3952() => cache[3952] ?? DecodeEntry(3952, 191553, 46);

        public static string GetString3953() => cache[3953] ?? DecodeEntry(3953, 191599, 9);

        public static string GetString3954() => cache[3954] ?? DecodeEntry(3954, 191608, 46);

        public static string GetString3955() => cache[3955] ?? DecodeEntry(3955, 191654, 44);

        /// <summary>
        /// Entries 3956 and 3957 each have length 1, the smallest length used anywhere in the
        /// table. Their starts are 191698 and 191699, and the next entry starts at 191700. A length
        /// of 1 still follows the full lookup path.
        /// </summary>
        public static string GetString3956() => cache[3956] ?? DecodeEntry(3956, 191698, 1);

        public static string GetString3957() => cache[3957] ?? DecodeEntry(3957, 191699, 1);

        public static string GetString3958() => cache[3958] ?? DecodeEntry(3958, 191700, 45);

        public static string GetString3959() => cache[3959] ?? DecodeEntry(3959, 191745, 4);

        /// <summary>
        /// Length 95 after a 4-unit entry: 191745 + 4 = 191749 is this start. Adding 95 gives
        /// 191844, where entry 3961 begins with length 9.
        /// </summary>
        public static string GetString3960() => cache[3960] ?? DecodeEntry(3960, 191749, 95);

        public static string GetString3961() => cache[3961] ?? DecodeEntry(3961, 191844, 9);

        public static string GetString3962() => cache[3962] ?? DecodeEntry(3962, 191853, 100);

        public static string GetString3963() => cache[3963] ?? DecodeEntry(3963, 191953, 42);

        public static string GetString3964() => cache[3964] ?? DecodeEntry(3964, 191995, 53);

        public static string GetString3965() => cache[3965] ?? DecodeEntry(3965, 192048, 50);

        public static string GetString3966() => cache[3966] ?? DecodeEntry(3966, 192098, 44);

        public static string GetString3967() => cache[3967] ?? DecodeEntry(3967, 192142, 54);

        public static string GetString3968() => cache[3968] ?? DecodeEntry(3968, 192196, 65);

        public static string GetString3969() => cache[3969] ?? DecodeEntry(3969, 192261, 47);

        public static string GetString3970() => cache[3970] ?? DecodeEntry(3970, 192308, 76);

        public static string GetString3971() => cache[3971] ?? DecodeEntry(3971, 192384, 50);

        public static string GetString3972() => cache[3972] ?? DecodeEntry(3972, 192434, 41);

        public static string GetString3973() => cache[3973] ?? DecodeEntry(3973, 192475, 46);

        public static string GetString3974() => cache[3974] ?? DecodeEntry(3974, 192521, 56);

        public static string GetString3975() => cache[3975] ?? DecodeEntry(3975, 192577, 9);

        public static string GetString3976() => cache[3976] ?? DecodeEntry(3976, 192586, 45);

        public static string GetString3977() => cache[3977] ?? DecodeEntry(3977, 192631, 45);

        /// <summary>
        /// Entries 3976 and 3977 are 45 each, starting at 192586 and 192631. That puts this 6-unit
        /// entry at 192676, and entry 3979 at 192682.
        /// </summary>
        public static string GetString3978() => cache[3978] ?? DecodeEntry(3978, 192676, 6);

        public static string GetString3979() => cache[3979] ?? DecodeEntry(3979, 192682, 51);

        public static string GetString3980() => cache[3980] ?? DecodeEntry(3980, 192733, 44);

        public static string GetString3981() => cache[3981] ?? DecodeEntry(3981, 192777, 47);

        public static string GetString3982() => cache[3982] ?? DecodeEntry(3982, 192824, 72);

        public static string GetString3983() => cache[3983] ?? DecodeEntry(3983, 192896, 69);

        public static string GetString3984() => cache[3984] ?? DecodeEntry(3984, 192965, 14);

        public static string GetString3985() => cache[3985] ?? DecodeEntry(3985, 192979, 23);

        public static string GetString3986() => cache[3986] ?? DecodeEntry(3986, 193002, 19);

        public static string GetString3987() => cache[3987] ?? DecodeEntry(3987, 193021, 11);

        public static string GetString3988() => cache[3988] ?? DecodeEntry(3988, 193032, 57);

        public static string GetString3989() => cache[3989] ?? DecodeEntry(3989, 193089, 9);

        /// <summary>
        /// Entries 3989 and 3990 both have length 9. 193089 + 9 = 193098 is this start, and 193098
        /// + 9 = 193107 is where entry 3991 starts.
        /// </summary>
        public static string GetString3990() => cache[3990] ?? DecodeEntry(3990, 193098, 9);

        public static string GetString3991() => cache[3991] ?? DecodeEntry(3991, 193107, 47);

        public static string GetString3992() => cache[3992] ?? DecodeEntry(3992, 193154, 9);

        public static string GetString3993() => cache[3993] ?? DecodeEntry(3993, 193163, 7);

        public static string GetString3994() => cache[3994] ?? DecodeEntry(3994, 193170, 40);

        /// <summary>
        /// Length 106 follows a 40-unit entry that starts at 193170, so this entry begins at 193210
        /// and ends at 193316, where entry 3996 starts.
        /// </summary>
        public static string GetString3995() => cache[3995] ?? DecodeEntry(3995, 193210, 106);

        public static string GetString3996() => cache[3996] ?? DecodeEntry(3996, 193316, 48);

        public static string GetString3997() => cache[3997] ?? DecodeEntry(3997, 193364, 47);

        public static string GetString3998() => cache[3998] ?? DecodeEntry(3998, 193411, 48);

        public static string GetString3999() => cache[3999] ?? DecodeEntry(3999, 193459, 32);

        public static string GetString4000() => cache[4000] ?? DecodeEntry(4000, 193491, 35);

        public static string GetString4001() => cache[4001] ?? DecodeEntry(4001, 193526, 19);

        public static string GetString4002() => cache[4002] ?? DecodeEntry(4002, 193545, 37);

        public static string GetString4003() => cache[4003] ?? DecodeEntry(4003, 193582, 25);

        public static string GetString4004() => cache[4004] ?? DecodeEntry(4004, 193607, 35);

        public static string GetString4005() => cache[4005] ?? DecodeEntry(4005, 193642, 26);

        public static string GetString4006() => cache[4006] ?? DecodeEntry(4006, 193668, 44);

        /// <summary>
        /// Entries 4006 and 4007 share length 44 and sit at 193668 and 193712. Following the chain
        /// on, entry 4008 begins at 193756.
        /// </summary>
        public static string GetString4007() => cache[4007] ?? DecodeEntry(4007, 193712, 44);

        public static string GetString4008() => cache[4008] ?? DecodeEntry(4008, 193756, 50);

        public static string GetString4009() => cache[4009] ?? DecodeEntry(4009, 193806, 6);

        public static string GetString4010() => cache[4010] ?? DecodeEntry(4010, 193812, 23);

        public static string GetString4011() => cache[4011] ?? DecodeEntry(4011, 193835, 45);

        public static string GetString4012() => cache[4012] ?? DecodeEntry(4012, 193880, 45);

        public static string GetString4013() => cache[4013] ?? DecodeEntry(4013, 193925, 46);

        public static string GetString4014() => cache[4014] ?? DecodeEntry(4014, 193971, 48);

        public static string GetString4015() => cache[4015] ?? DecodeEntry(4015, 194019, 18);

        public static string GetString4016() => cache[4016] ?? DecodeEntry(4016, 194037, 15);

        public static string GetString4017() => cache[4017] ?? DecodeEntry(4017, 194052, 28);

        public static string GetString4018() => cache[4018] ?? DecodeEntry(4018, 194080, 63);

        public static string GetString4019() => cache[4019] ?? DecodeEntry(4019, 194143, 45);

        /// <summary>
        /// Entries 4020, 4021 and 4022 all have length 63. Their starts step 194188, 194251,
        /// 194314, and the last one ends at 194377, where entry 4023 begins.
        /// </summary>
        public static string GetString4020() => cache[4020] ?? DecodeEntry(4020, 194188, 63);

        public static string GetString4021() => cache[4021] ?? DecodeEntry(4021, 194251, 63);

        public static string GetString4022() => cache[4022] ?? DecodeEntry(4022, 194314, 63);

        public static string GetString4023() => cache[4023] ?? DecodeEntry(4023, 194377, 42);

        public static string GetString4024() => cache[4024] ?? DecodeEntry(4024, 194419, 44);

        public static string GetString4025() => cache[4025] ?? DecodeEntry(4025, 194463, 11);

        public static string GetString4026() => cache[4026] ?? DecodeEntry(4026, 194474, 57);

        public static string GetString4027() => cache[4027] ?? DecodeEntry(4027, 194531, 22);

        public static string GetString4028() => cache[4028] ?? DecodeEntry(4028, 194553, 11);

        public static string GetString4029() => cache[4029] ?? DecodeEntry(4029, 194564, 11);

        public static string GetString4030() => cache[4030] ?? DecodeEntry(4030, 194575, 27);

        public static string GetString4031() => cache[4031] ?? DecodeEntry(4031, 194602, 18);

        public static string GetString4032() => cache[4032] ?? DecodeEntry(4032, 194620, 32);

        public static string GetString4033() => cache[4033] ?? DecodeEntry(4033, 194652, 37);

        public static string GetString4034() => cache[4034] ?? DecodeEntry(4034, 194689, 63);

        public static string GetString4035() => cache[4035] ?? DecodeEntry(4035, 194752, 31);

        /// <summary>
        /// At 225 this is the longest entry in the table. It starts at 194783, which is 194752 +
        /// 31, and ends at 195008, the start given to entry 4037.
        /// </summary>
        public static string GetString4036() => cache[4036] ?? DecodeEntry(4036, 194783, 225);

        public static string GetString4037() => cache[4037] ?? DecodeEntry(4037, 195008, 46);

        /// <summary>
        /// A 2-unit entry that sits right after 4037: 195008 + 46 = 195054. It ends at 195056,
        /// where entry 4039 with length 51 starts.
        /// </summary>
        public static string GetString4038() => cache[4038] ?? DecodeEntry(4038, 195054, 2);

        public static string GetString4039() => cache[4039] ?? DecodeEntry(4039, 195056, 51);

        public static string GetString4040() => cache[4040] ?? DecodeEntry(4040, 195107, 9);

        public static string GetString4041() => cache[4041] ?? DecodeEntry(4041, 195116, 3);

        public static string GetString4042() => cache[4042] ?? DecodeEntry(4042, 195119, 46);

        public static string GetString4043() => cache[4043] ?? DecodeEntry(4043, 195165, 10);

        public static string GetString4044() => cache[4044] ?? DecodeEntry(4044, 195175, 22);

        public static string GetString4045() => cache[4045] ?? DecodeEntry(4045, 195197, 14);

        public static string GetString4046() => cache[4046] ?? DecodeEntry(4046, 195211, 16);

        public static string GetString4047() => cache[4047] ?? DecodeEntry(4047, 195227, 7);

        public static string GetString4048() => cache[4048] ?? DecodeEntry(4048, 195234, 7);

        public static string GetString4049() => cache[4049] ?? DecodeEntry(4049, 195241, 10);

        public static string GetString4050() => cache[4050] ?? DecodeEntry(4050, 195251, 10);

        /// <summary>
        /// This begins a run of fourteen tiny entries, 4051 through 4064, with lengths between 2
        /// and 4. Starting at 195261, they add up to 42 units and end at 195303, which is where
        /// entry 4065 starts.
        /// </summary>
        public static string GetString4051() => cache[4051] ?? DecodeEntry(4051, 195261, 2);

        public static string GetString4052() => cache[4052] ?? DecodeEntry(4052, 195263, 2);

        public static string GetString4053() => cache[4053] ?? DecodeEntry(4053, 195265, 4);

        public static string GetString4054() => cache[4054] ?? DecodeEntry(4054, 195269, 4);

        public static string GetString4055() => cache[4055] ?? DecodeEntry(4055, 195273, 3);

        public static string GetString4056() => cache[4056] ?? DecodeEntry(4056, 195276, 3);

        /// <summary>
        /// Inside that run, entries 4055 and 4056 are 3 each, and this one is 2. 195276 + 3 =
        /// 195279 is this start, and entry 4058 begins at 195281.
        /// </summary>
        public static string GetString4057() => cache[4057] ?? DecodeEntry(4057, 195279, 2);

        public static string GetString4058() => cache[4058] ?? DecodeEntry(4058, 195281, 3);

        public static string GetString4059() => cache[4059] ?? DecodeEntry(4059, 195284, 2);

        public static string GetString4060() => cache[4060] ?? DecodeEntry(4060, 195286, 3);

        public static string GetString4061() => cache[4061] ?? DecodeEntry(4061, 195289, 4);

        public static string GetString4062() => cache[4062] ?? DecodeEntry(4062, 195293, 4);

        public static string GetString4063() => cache[4063] ?? DecodeEntry(4063, 195297, 3);

        /// <summary>
        /// The last entry in the tiny run: 195300 + 3 = 195303. Entry 4065 starts there with length
        /// 9, so the run's total of 42 units checks out.
        /// </summary>
        public static string GetString4064() => cache[4064] ?? DecodeEntry(4064, 195300, 3);

        public static string GetString4065() => cache[4065] ?? DecodeEntry(4065, 195303, 9);

        public static string GetString4066() => cache[4066] ?? DecodeEntry(4066, 195312, 14);

        public static string GetString4067() => cache[4067] ?? DecodeEntry(4067, 195326, 81);

        public static string GetString4068() => cache[4068] ?? DecodeEntry(4068, 195407, 17);

        public static string GetString4069() => cache[4069] ?? DecodeEntry(4069, 195424, 51);

        public static string GetString4070() => cache[4070] ?? DecodeEntry(4070, 195475, 2);

        public static string GetString4071() => cache[4071] ?? DecodeEntry(4071, 195477, 80);

        public static string GetString4072() => cache[4072] ?? DecodeEntry(4072, 195557, 51);

        public static string GetString4073() => cache[4073] ?? DecodeEntry(4073, 195608, 29);

        public static string GetString4074() => cache[4074] ?? DecodeEntry(4074, 195637, 91);

        public static string GetString4075() => cache[4075] ?? DecodeEntry(4075, 195728, 109);

        public static string GetString4076() => cache[4076] ?? DecodeEntry(4076, 195837, 78);

        public static string GetString4077() => cache[4077] ?? DecodeEntry(4077, 195915, 14);

        public static string GetString4078() => cache[4078] ?? DecodeEntry(4078, 195929, 46);

        public static string GetString4079() => cache[4079] ?? DecodeEntry(4079, 195975, 20);

        public static string GetString4080() => cache[4080] ?? DecodeEntry(4080, 195995, 6);

        public static string GetString4081() => cache[4081] ?? DecodeEntry(4081, 196001, 41);

        public static string GetString4082() => cache[4082] ?? DecodeEntry(4082, 196042, 105);

        public static string GetString4083() => cache[4083] ?? DecodeEntry(4083, 196147, 20);

        /// <summary>
        /// Length 126 starting at 196167, which is 196147 + 20 from entry 4083. It ends at 196293,
        /// the start passed by entry 4085.
        /// </summary>
        public static string GetString4084() => cache[4084] ?? DecodeEntry(4084, 196167, 126);

        public static string GetString4085() => cache[4085] ?? DecodeEntry(4085, 196293, 17);

        public static string GetString4086() => cache[4086] ?? DecodeEntry(4086, 196310, 13);

        public static string GetString4087() => cache[4087] ?? DecodeEntry(4087, 196323, 15);

        public static string GetString4088() => cache[4088] ?? DecodeEntry(4088, 196338, 13);

        public static string GetString4089() => cache[4089] ?? DecodeEntry(4089, 196351, 69);

        public static string GetString4090() => cache[4090] ?? DecodeEntry(4090, 196420, 62);

        public static string GetString4091() => cache[4091] ?? DecodeEntry(4091, 196482, 13);

        public static string GetString4092() => cache[4092] ?? DecodeEntry(4092, 196495, 67);

        public static string GetString4093() => cache[4093] ?? DecodeEntry(4093, 196562, 50);

        public static string GetString4094() => cache[4094] ?? DecodeEntry(4094, 196612, 32);

        public static string GetString4095() => cache[4095] ?? DecodeEntry(4095, 196644, 49);

        /// <summary>
        /// Entries 4096 and 4097 are both 3 long, at 196693 and 196696. Entry 4098 follows at
        /// 196699 with length 4, and 196703 is then the start of entry 4099.
        /// </summary>
        public static string GetString4096() => cache[4096] ?? DecodeEntry(4096, 196693, 3);

        public static string GetString4097() => cache[4097] ?? DecodeEntry(4097, 196696, 3);

        public static string GetString4098() => cache[4098] ?? DecodeEntry(4098, 196699, 4);

        public static string GetString4099() => cache[4099] ?? DecodeEntry(4099, 196703, 14);

        /// <summary>
        /// Length 113 starting at 196717, which is 196703 + 14. Entry 4101 starts at 196830 =
        /// 196717 + 113.
        /// </summary>
        public static string GetString4100() => cache[4100] ?? DecodeEntry(4100, 196717, 113);

        public static string GetString4101() => cache[4101] ?? DecodeEntry(4101, 196830, 14);

        public static string GetString4102() => cache[4102] ?? DecodeEntry(4102, 196844, 91);

        public static string GetString4103() => cache[4103] ?? DecodeEntry(4103, 196935, 3);

        public static string GetString4104() => cache[4104] ?? DecodeEntry(4104, 196938, 6);

        public static string GetString4105() => cache[4105] ?? DecodeEntry(4105, 196944, 6);

        public static string GetString4106() => cache[4106] ?? DecodeEntry(4106, 196950, 4);

        public static string GetString4107() => cache[4107] ?? DecodeEntry(4107, 196954, 7);

        public static string GetString4108() => cache[4108] ?? DecodeEntry(4108, 196961, 55);

        public static string GetString4109() => cache[4109] ?? DecodeEntry(4109, 197016, 70);

        public static string GetString4110() => cache[4110] ?? DecodeEntry(4110, 197086, 5);

        public static string GetString4111() => cache[4111] ?? DecodeEntry(4111, 197091, 46);

        public static string GetString4112() => cache[4112] ?? DecodeEntry(4112, 197137, 31);

        public static string GetString4113() => cache[4113] ?? DecodeEntry(4113, 197168, 13);

        /// <summary>
        /// Length 94 starting at 197181, which is 197168 + 13 from entry 4113. It ends at 197275,
        /// where the 4-unit entry 4115 starts.
        /// </summary>
        public static string GetString4114() => cache[4114] ?? DecodeEntry(4114, 197181, 94);

        public static string GetString4115() => cache[4115] ?? DecodeEntry(4115, 197275, 4);

        public static string GetString4116() => cache[4116] ?? DecodeEntry(4116, 197279, 31);

        public static string GetString4117() => cache[4117] ?? DecodeEntry(4117, 197310, 59);

        public static string GetString4118() => cache[4118] ?? DecodeEntry(4118, 197369, 30);

        public static string GetString4119() => cache[4119] ?? DecodeEntry(4119, 197399, 58);

        public static string GetString4120() => cache[4120] ?? DecodeEntry(4120, 197457, 76);

        public static string GetString4121() => cache[4121] ?? DecodeEntry(4121, 197533, 77);

        public static string GetString4122() => cache[4122] ?? DecodeEntry(4122, 197610, 25);

        public static string GetString4123() => cache[4123] ?? DecodeEntry(4123, 197635, 116);

        public static string GetString4124() => cache[4124] ?? DecodeEntry(4124, 197751, 43);

        public static string GetString4125() => cache[4125] ?? DecodeEntry(4125, 197794, 84);

        public static string GetString4126() => cache[4126] ?? DecodeEntry(4126, 197878, 11);

        public static string GetString4127() => cache[4127] ?? DecodeEntry(4127, 197889, 4);

        public static string GetString4128() => cache[4128] ?? DecodeEntry(4128, 197893, 6);

        public static string GetString4129() => cache[4129] ?? DecodeEntry(4129, 197899, 7);

        public static string GetString4130() => cache[4130] ?? DecodeEntry(4130, 197906, 2);

        public static string GetString4131() => cache[4131] ?? DecodeEntry(4131, 197908, 10);

        public static string GetString4132() => cache[4132] ?? DecodeEntry(4132, 197918, 11);

        /// <summary>
        /// Entries 4133 and 4135 are both 1 long, with entry 4134 (length 7) in between. The starts
        /// run 197929, 197930 and 197937, and entry 4136 begins at 197938.
        /// </summary>
        public static string GetString4133() => cache[4133] ?? DecodeEntry(4133, 197929, 1);

        public static string GetString4134() => cache[4134] ?? DecodeEntry(4134, 197930, 7);

        public static string GetString4135() => cache[4135] ?? DecodeEntry(4135, 197937, 1);

        public static string GetString4136() => cache[4136] ?? DecodeEntry(4136, 197938, 6);

        public static string GetString4137() => cache[4137] ?? DecodeEntry(4137, 197944, 23);

        public static string GetString4138() => cache[4138] ?? DecodeEntry(4138, 197967, 58);

        public static string GetString4139() => cache[4139] ?? DecodeEntry(4139, 198025, 26);

        public static string GetString4140() => cache[4140] ?? DecodeEntry(4140, 198051, 61);

        public static string GetString4141() => cache[4141] ?? DecodeEntry(4141, 198112, 84);

        /// <summary>
        /// Entries 4141, 4142 and 4144 each have length 84, while entry 4143 between them has 69.
        /// The starts run 198112, 198196, 198280 and 198349, ending at 198433.
        /// </summary>
        public static string GetString4142() => cache[4142] ?? DecodeEntry(4142, 198196, 84);

        public static string GetString4143() => cache[4143] ?? DecodeEntry(4143, 198280, 69);

        public static string GetString4144() => cache[4144] ?? DecodeEntry(4144, 198349, 84);

        public static string GetString4145() => cache[4145] ?? DecodeEntry(4145, 198433, 23);

        public static string GetString4146() => cache[4146] ?? DecodeEntry(4146, 198456, 44);

        public static string GetString4147() => cache[4147] ?? DecodeEntry(4147, 198500, 49);

        public static string GetString4148() => cache[4148] ?? DecodeEntry(4148, 198549, 5);

        public static string GetString4149() => cache[4149] ?? DecodeEntry(4149, 198554, 81);

        public static string GetString4150() => cache[4150] ?? DecodeEntry(4150, 198635, 107);

        public static string GetString4151() => cache[4151] ?? DecodeEntry(4151, 198742, 14);

        public static string GetString4152() => cache[4152] ?? DecodeEntry(4152, 198756, 79);

        public static string GetString4153() => cache[4153] ?? DecodeEntry(4153, 198835, 9);

        /// <summary>
        /// Length 172 starting at 198844, which is 198835 + 9. It ends at 199016, the start of
        /// entry 4155.
        /// </summary>
        public static string GetString4154() => cache[4154] ?? DecodeEntry(4154, 198844, 172);

        public static string GetString4155() => cache[4155] ?? DecodeEntry(4155, 199016, 91);

        public static string GetString4156() => cache[4156] ?? DecodeEntry(4156, 199107, 79);

        public static string GetString4157() => cache[4157] ?? DecodeEntry(4157, 199186, 25);

        public static string GetString4158() => cache[4158] ?? DecodeEntry(4158, 199211, 66);

        public static string GetString4159() => cache[4159] ?? DecodeEntry(4159, 199277, 101);

        public static string GetString4160() => cache[4160] ?? DecodeEntry(4160, 199378, 102);

        public static string GetString4161() => cache[4161] ?? DecodeEntry(4161, 199480, 97);

        public static string GetString4162() => cache[4162] ?? DecodeEntry(4162, 199577, 98);

        public static string GetString4163() => cache[4163] ?? DecodeEntry(4163, 199675, 128);

        public static string GetString4164() => cache[4164] ?? DecodeEntry(4164, 199803, 120);

        public static string GetString4165() => cache[4165] ?? DecodeEntry(4165, 199923, 23);

        public static string GetString4166() => cache[4166] ?? DecodeEntry(4166, 199946, 77);

        public static string GetString4167() => cache[4167] ?? DecodeEntry(4167, 200023, 34);

        public static string GetString4168() => cache[4168] ?? DecodeEntry(4168, 200057, 27);

        /// <summary>
        /// Length 1 again, right after entry 4168, which ends at 200057 + 27 = 200084. Entry 4170
        /// has length 2 at 200085, and entry 4171 begins at 200087.
        /// </summary>
        public static string GetString4169() => cache[4169] ?? DecodeEntry(4169, 200084, 1);

        public static string GetString4170() => cache[4170] ?? DecodeEntry(4170, 200085, 2);

        public static string GetString4171() => cache[4171] ?? DecodeEntry(4171, 200087, 87);

        public static string GetString4172() => cache[4172] ?? DecodeEntry(4172, 200174, 26);

        public static string GetString4173() => cache[4173] ?? DecodeEntry(4173, 200200, 25);

        public static string GetString4174() => cache[4174] ?? DecodeEntry(4174, 200225, 26);

        public static string GetString4175() => cache[4175] ?? DecodeEntry(4175, 200251, 73);

        public static string GetString4176() => cache[4176] ?? DecodeEntry(4176, 200324, 68);

        public static string GetString4177() => cache[4177] ?? DecodeEntry(4177, 200392, 18);

        public static string GetString4178() => cache[4178] ?? DecodeEntry(4178, 200410, 43);

        public static string GetString4179() => cache[4179] ?? DecodeEntry(4179, 200453, 60);

        public static string GetString4180() => cache[4180] ?? DecodeEntry(4180, 200513, 23);

        public static string GetString4181() => cache[4181] ?? DecodeEntry(4181, 200536, 24);

        public static string GetString4182() => cache[4182] ?? DecodeEntry(4182, 200560, 52);

        public static string GetString4183() => cache[4183] ?? DecodeEntry(4183, 200612, 50);

        public static string GetString4184() => cache[4184] ?? DecodeEntry(4184, 200662, 49);

        public static string GetString4185() => cache[4185] ?? DecodeEntry(4185, 200711, 10);

        public static string GetString4186() => cache[4186] ?? DecodeEntry(4186, 200721, 48);

        public static string GetString4187() => cache[4187] ?? DecodeEntry(4187, 200769, 16);

        public static string GetString4188() => cache[4188] ?? DecodeEntry(4188, 200785, 14);

        public static string GetString4189() => cache[4189] ?? DecodeEntry(4189, 200799, 66);

        public static string GetString4190() => cache[4190] ?? DecodeEntry(4190, 200865, 56);

        public static string GetString4191() => cache[4191] ?? DecodeEntry(4191, 200921, 42);

        public static string GetString4192() => cache[4192] ?? DecodeEntry(4192, 200963, 81);

        public static string GetString4193() => cache[4193] ?? DecodeEntry(4193, 201044, 40);

        public static string GetString4194() => cache[4194] ?? DecodeEntry(4194, 201084, 81);

        public static string GetString4195() => cache[4195] ?? DecodeEntry(4195, 201165, 13);

        public static string GetString4196() => cache[4196] ?? DecodeEntry(4196, 201178, 21);

        /// <summary>
        /// Entries 4197 to 4202 are all long, with lengths 147, 137, 172, 131, 141 and 129.
        /// Starting here at 201199, they end together at 202056, which is where entry 4203 begins.
        /// </summary>
        public static string GetString4197() => cache[4197] ?? DecodeEntry(4197, 201199, 147);

        public static string GetString4198() => cache[4198] ?? DecodeEntry(4198, 201346, 137);

        /// <summary>
        /// Length 172 starting at 201483, which is 201346 + 137. It ends at 201655, the start for
        /// entry 4200.
        /// </summary>
        public static string GetString4199() => cache[4199] ?? DecodeEntry(4199, 201483, 172);

        public static string GetString4200() => cache[4200] ?? DecodeEntry(4200, 201655, 131);

        public static string GetString4201() => cache[4201] ?? DecodeEntry(4201, 201786, 141);

        public static string GetString4202() => cache[4202] ?? DecodeEntry(4202, 201927, 129);

        public static string GetString4203() => cache[4203] ?? DecodeEntry(4203, 202056, 46);

        public static string GetString4204() => cache[4204] ?? DecodeEntry(4204, 202102, 28);

        public static string GetString4205() => cache[4205] ?? DecodeEntry(4205, 202130, 71);

        public static string GetString4206() => cache[4206] ?? DecodeEntry(4206, 202201, 29);

        public static string GetString4207() => cache[4207] ?? DecodeEntry(4207, 202230, 47);

        public static string GetString4208() => cache[4208] ?? DecodeEntry(4208, 202277, 92);

        public static string GetString4209() => cache[4209] ?? DecodeEntry(4209, 202369, 19);

        public static string GetString4210() => cache[4210] ?? DecodeEntry(4210, 202388, 20);

        public static string GetString4211() => cache[4211] ?? DecodeEntry(4211, 202408, 11);

        public static string GetString4212() => cache[4212] ?? DecodeEntry(4212, 202419, 71);

        public static string GetString4213() => cache[4213] ?? DecodeEntry(4213, 202490, 9);

        public static string GetString4214() => cache[4214] ?? DecodeEntry(4214, 202499, 16);

        public static string GetString4215() => cache[4215] ?? DecodeEntry(4215, 202515, 91);

        public static string GetString4216() => cache[4216] ?? DecodeEntry(4216, 202606, 58);

        public static string GetString4217() => cache[4217] ?? DecodeEntry(4217, 202664, 49);

        public static string GetString4218() => cache[4218] ?? DecodeEntry(4218, 202713, 48);

        public static string GetString4219() => cache[4219] ?? DecodeEntry(4219, 202761, 95);

        public static string GetString4220() => cache[4220] ?? DecodeEntry(4220, 202856, 54);

        public static string GetString4221() => cache[4221] ?? DecodeEntry(4221, 202910, 49);

        public static string GetString4222() => cache[4222] ?? DecodeEntry(4222, 202959, 52);

        public static string GetString4223() => cache[4223] ?? DecodeEntry(4223, 203011, 50);

        /// <summary>
        /// Length 130 starting at 203061, which is 203011 + 50. It ends at 203191, where entry 4225
        /// starts.
        /// </summary>
        public static string GetString4224() => cache[4224] ?? DecodeEntry(4224, 203061, 130);

        public static string GetString4225() => cache[4225] ?? DecodeEntry(4225, 203191, 51);

        public static string GetString4226() => cache[4226] ?? DecodeEntry(4226, 203242, 138);

        public static string GetString4227() => cache[4227] ?? DecodeEntry(4227, 203380, 24);

        public static string GetString4228() => cache[4228] ?? DecodeEntry(4228, 203404, 17);

        public static string GetString4229() => cache[4229] ?? DecodeEntry(4229, 203421, 35);

        public static string GetString4230() => cache[4230] ?? DecodeEntry(4230, 203456, 48);

        /// <summary>
        /// Entries 4231 and 4232 have lengths 171 and 174. Starting at 203504, which is 203456 +
        /// 48, they end at 203675 and then at 203849.
        /// </summary>
        public static string GetString4231() => cache[4231] ?? DecodeEntry(4231, 203504, 171);

        public static string GetString4232() => cache[4232] ?? DecodeEntry(4232, 203675, 174);

        public static string GetString4233() => cache[4233] ?? DecodeEntry(4233, 203849, 99);

        public static string GetString4234() => cache[4234] ?? DecodeEntry(4234, 203948, 23);

        /// <summary>
        /// Length 153 starting at 203971, which is 203948 + 23. Entry 4236 starts at 204124.
        /// </summary>
        public static string GetString4235() => cache[4235] ?? DecodeEntry(4235, 203971, 153);

        public static string GetString4236() => cache[4236] ?? DecodeEntry(4236, 204124, 23);

        public static string GetString4237() => cache[4237] ?? DecodeEntry(4237, 204147, 21);

        public static string GetString4238() => cache[4238] ?? DecodeEntry(4238, 204168, 130);

        public static string GetString4239() => cache[4239] ?? DecodeEntry(4239, 204298, 102);

        public static string GetString4240() => cache[4240] ?? DecodeEntry(4240, 204400, 108);

        public static string GetString4241() => cache[4241] ?? DecodeEntry(4241, 204508, 4);

        /// <summary>
        /// At 196 this is the second-longest entry. It starts at 204512, which is 204508 + 4 from
        /// entry 4241, and ends at 204708, where entry 4243 starts.
        /// </summary>
        public static string GetString4242() => cache[4242] ?? DecodeEntry(4242, 204512, 196);

        public static string GetString4243() => cache[4243] ?? DecodeEntry(4243, 204708, 16);

        public static string GetString4244() => cache[4244] ?? DecodeEntry(4244, 204724, 102);

        public static string GetString4245() => cache[4245] ?? DecodeEntry(4245, 204826, 4);

        public static string GetString4246() => cache[4246] ?? DecodeEntry(4246, 204830, 6);

        public static string GetString4247() => cache[4247] ?? DecodeEntry(4247, 204836, 5);

        public static string GetString4248() => cache[4248] ?? DecodeEntry(4248, 204841, 40);

        public static string GetString4249() => cache[4249] ?? DecodeEntry(4249, 204881, 37);

        public static string GetString4250() => cache[4250] ?? DecodeEntry(4250, 204918, 73);

        public static string GetString4251() => cache[4251] ?? DecodeEntry(4251, 204991, 51);

        /// <summary>
        /// Entries 4252 and 4253 both have length 54, at 205042 and 205096. Entry 4254 begins at
        /// 205150 with length 7.
        /// </summary>
        public static string GetString4252() => cache[4252] ?? DecodeEntry(4252, 205042, 54);

        public static string GetString4253() => cache[4253] ?? DecodeEntry(4253, 205096, 54);

        public static string GetString4254() => cache[4254] ?? DecodeEntry(4254, 205150, 7);

        public static string GetString4255() => cache[4255] ?? DecodeEntry(4255, 205157, 12);

        public static string GetString4256() => cache[4256] ?? DecodeEntry(4256, 205169, 29);

        public static string GetString4257() => cache[4257] ?? DecodeEntry(4257, 205198, 24);

        public static string GetString4258() => cache[4258] ?? DecodeEntry(4258, 205222, 33);

        public static string GetString4259() => cache[4259] ?? DecodeEntry(4259, 205255, 35);

        public static string GetString4260() => cache[4260] ?? DecodeEntry(4260, 205290, 13);

        /// <summary>
        /// The last entry in the table: it starts at 205303, which is 205290 + 13, and ends at
        /// 205324. Across the 417 entries that is 205324 − 184595 = 20729 units in total. A new
        /// entry added after this one would start at 205324 and use index 4262 in all three places.
        /// </summary>
        public static string GetString4261() => cache[4261] ?? DecodeEntry(4261, 205303, 21);
    }
}
