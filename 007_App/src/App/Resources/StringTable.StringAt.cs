/*
 * Returns strings by number through one static accessor for each number from 3014 through 3430.
 * Each accessor reads its own slot of the class's cache and calls DecodeEntry only when that slot
 * holds null. Every DecodeEntry call gets three integers: the accessor's own number, a second
 * value and a third value. Across the whole run, each call's second value equals the previous
 * call's second value plus the previous call's third value, so the second values form one unbroken
 * running sum that starts at 136869. Apart from cache and DecodeEntry, the accessors share no
 * state and need no particular call order.
 */
namespace App.Resources
{
	internal partial class StringTable
	{
		/// <summary>
		/// StringAt3014 opens the run. The ?? operator returns cache[3014] whenever that slot is
		/// non-null, and an empty string counts as non-null, so it comes back as it is without a
		/// decode. Only a null slot leads to DecodeEntry(3014, 136869, 10). Adding its second and
		/// third arguments gives 136869 + 10 = 136879, which is exactly the second argument that
		/// StringAt3015 passes.
		/// </summary>
		public static string StringAt3014()
			=> cache[3014] ?? DecodeEntry(3014, 136869, 10);

		/// <summary>
		/// The first argument repeats the cache index, 3015 in both places, and every accessor in
		/// this run keeps the two equal. Because of this, the slot that is checked and the number
		/// handed to DecodeEntry name the same entry. When an accessor is copied for a new number,
		/// both occurrences have to change together.
		/// </summary>
		public static string StringAt3015()
			=> cache[3015] ?? DecodeEntry(3015, 136879, 13);

		/// <summary>
		/// StringAt3015 through StringAt3017 all pass 13 as the third argument, so their second
		/// arguments step evenly: 136879, 136892 and 136905. The next step gives 136905 + 13 =
		/// 136918, the value StringAt3018 receives.
		/// </summary>
		public static string StringAt3016()
			=> cache[3016] ?? DecodeEntry(3016, 136892, 13);

		public static string StringAt3017()
			=> cache[3017] ?? DecodeEntry(3017, 136905, 13);

		public static string StringAt3018()
			=> cache[3018] ?? DecodeEntry(3018, 136918, 7);

		/// <summary>
		/// A small third value makes a small step. StringAt3019 passes 4, so StringAt3020 starts
		/// from 136925 + 4 = 136929.
		/// </summary>
		public static string StringAt3019()
			=> cache[3019] ?? DecodeEntry(3019, 136925, 4);

		/// <summary>
		/// A third argument of 39 moves the running sum from 136929 to 136968. Whatever size this
		/// value has, the next accessor's second argument is the sum of these two numbers.
		/// </summary>
		public static string StringAt3020()
			=> cache[3020] ?? DecodeEntry(3020, 136929, 39);

		public static string StringAt3021()
			=> cache[3021] ?? DecodeEntry(3021, 136968, 10);

		public static string StringAt3022()
			=> cache[3022] ?? DecodeEntry(3022, 136978, 15);

		/// <summary>
		/// The result is only as non-null as cache or DecodeEntry makes it. If the slot is null and
		/// DecodeEntry returns null, this accessor returns null too, and a later call reaches
		/// DecodeEntry again for as long as the slot stays null.
		/// </summary>
		public static string StringAt3023()
			=> cache[3023] ?? DecodeEntry(3023, 136993, 7);

		public static string StringAt3024()
			=> cache[3024] ?? DecodeEntry(3024, 137000, 13);

		public static string StringAt3025()
			=> cache[3025] ?? DecodeEntry(3025, 137013, 11);

		/// <summary>
		/// StringAt3026 passes a third argument of only 2, so its neighbour's second argument is
		/// just 137024 + 2 = 137026.
		/// </summary>
		public static string StringAt3026()
			=> cache[3026] ?? DecodeEntry(3026, 137024, 2);

		public static string StringAt3027()
			=> cache[3027] ?? DecodeEntry(3027, 137026, 9);

		public static string StringAt3028()
			=> cache[3028] ?? DecodeEntry(3028, 137035, 15);

		public static string StringAt3029()
			=> cache[3029] ?? DecodeEntry(3029, 137050, 14);

		/// <summary>
		/// A third argument of 99 takes the running sum from 137064 to 137163. StringAt3031 then
		/// adds 122 to that, giving 137285.
		/// </summary>
		public static string StringAt3030()
			=> cache[3030] ?? DecodeEntry(3030, 137064, 99);

		public static string StringAt3031()
			=> cache[3031] ?? DecodeEntry(3031, 137163, 122);

		public static string StringAt3032()
			=> cache[3032] ?? DecodeEntry(3032, 137285, 77);

		public static string StringAt3033()
			=> cache[3033] ?? DecodeEntry(3033, 137362, 36);

		public static string StringAt3034()
			=> cache[3034] ?? DecodeEntry(3034, 137398, 9);

		public static string StringAt3035()
			=> cache[3035] ?? DecodeEntry(3035, 137407, 54);

		public static string StringAt3036()
			=> cache[3036] ?? DecodeEntry(3036, 137461, 45);

		public static string StringAt3037()
			=> cache[3037] ?? DecodeEntry(3037, 137506, 53);

		public static string StringAt3038()
			=> cache[3038] ?? DecodeEntry(3038, 137559, 44);

		/// <summary>
		/// Nothing in these accessors locks around the null check. Two threads that both find
		/// cache[3039] null will each evaluate DecodeEntry(3039, 137603, 16), and each caller gets
		/// its own call's result.
		/// </summary>
		public static string StringAt3039()
			=> cache[3039] ?? DecodeEntry(3039, 137603, 16);

		public static string StringAt3040()
			=> cache[3040] ?? DecodeEntry(3040, 137619, 19);

		public static string StringAt3041()
			=> cache[3041] ?? DecodeEntry(3041, 137638, 27);

		public static string StringAt3042()
			=> cache[3042] ?? DecodeEntry(3042, 137665, 21);

		public static string StringAt3043()
			=> cache[3043] ?? DecodeEntry(3043, 137686, 36);

		public static string StringAt3044()
			=> cache[3044] ?? DecodeEntry(3044, 137722, 53);

		public static string StringAt3045()
			=> cache[3045] ?? DecodeEntry(3045, 137775, 19);

		public static string StringAt3046()
			=> cache[3046] ?? DecodeEntry(3046, 137794, 14);

		public static string StringAt3047()
			=> cache[3047] ?? DecodeEntry(3047, 137808, 42);

		/// <summary>
		/// A large third value shifts every later second argument by the same amount. Here 137850 +
		/// 164 = 138014 is the value StringAt3049 passes. Inserting an entry or changing a third
		/// value anywhere in the run would therefore leave all later second arguments out of step
		/// with the running sum.
		/// </summary>
		public static string StringAt3048()
			=> cache[3048] ?? DecodeEntry(3048, 137850, 164);

		public static string StringAt3049()
			=> cache[3049] ?? DecodeEntry(3049, 138014, 94);

		public static string StringAt3050()
			=> cache[3050] ?? DecodeEntry(3050, 138108, 100);

		public static string StringAt3051()
			=> cache[3051] ?? DecodeEntry(3051, 138208, 46);

		public static string StringAt3052()
			=> cache[3052] ?? DecodeEntry(3052, 138254, 67);

		public static string StringAt3053()
			=> cache[3053] ?? DecodeEntry(3053, 138321, 70);

		public static string StringAt3054()
			=> cache[3054] ?? DecodeEntry(3054, 138391, 20);

		public static string StringAt3055()
			=> cache[3055] ?? DecodeEntry(3055, 138411, 21);

		public static string StringAt3056()
			=> cache[3056] ?? DecodeEntry(3056, 138432, 17);

		/// <summary>
		/// In the run from StringAt3054 to StringAt3057 the third values are 20, 21, 17 and 28.
		/// They carry the sum 138391 → 138411 → 138432 → 138449 → 138477.
		/// </summary>
		public static string StringAt3057()
			=> cache[3057] ?? DecodeEntry(3057, 138449, 28);

		public static string StringAt3058()
			=> cache[3058] ?? DecodeEntry(3058, 138477, 37);

		public static string StringAt3059()
			=> cache[3059] ?? DecodeEntry(3059, 138514, 40);

		public static string StringAt3060()
			=> cache[3060] ?? DecodeEntry(3060, 138554, 39);

		public static string StringAt3061()
			=> cache[3061] ?? DecodeEntry(3061, 138593, 27);

		public static string StringAt3062()
			=> cache[3062] ?? DecodeEntry(3062, 138620, 23);

		public static string StringAt3063()
			=> cache[3063] ?? DecodeEntry(3063, 138643, 28);

		public static string StringAt3064()
			=> cache[3064] ?? DecodeEntry(3064, 138671, 29);

		public static string StringAt3065()
			=> cache[3065] ?? DecodeEntry(3065, 138700, 25);

		public static string StringAt3066()
			=> cache[3066] ?? DecodeEntry(3066, 138725, 30);

		public static string StringAt3067()
			=> cache[3067] ?? DecodeEntry(3067, 138755, 16);

		public static string StringAt3068()
			=> cache[3068] ?? DecodeEntry(3068, 138771, 14);

		public static string StringAt3069()
			=> cache[3069] ?? DecodeEntry(3069, 138785, 10);

		public static string StringAt3070()
			=> cache[3070] ?? DecodeEntry(3070, 138795, 15);

		public static string StringAt3071()
			=> cache[3071] ?? DecodeEntry(3071, 138810, 16);

		public static string StringAt3072()
			=> cache[3072] ?? DecodeEntry(3072, 138826, 10);

		public static string StringAt3073()
			=> cache[3073] ?? DecodeEntry(3073, 138836, 14);

		public static string StringAt3074()
			=> cache[3074] ?? DecodeEntry(3074, 138850, 27);

		public static string StringAt3075()
			=> cache[3075] ?? DecodeEntry(3075, 138877, 21);

		public static string StringAt3076()
			=> cache[3076] ?? DecodeEntry(3076, 138898, 18);

		public static string StringAt3077()
			=> cache[3077] ?? DecodeEntry(3077, 138916, 21);

		public static string StringAt3078()
			=> cache[3078] ?? DecodeEntry(3078, 138937, 10);

		public static string StringAt3079()
			=> cache[3079] ?? DecodeEntry(3079, 138947, 24);

		public static string StringAt3080()
			=> cache[3080] ?? DecodeEntry(3080, 138971, 6);

		public static string StringAt3081()
			=> cache[3081] ?? DecodeEntry(3081, 138977, 26);

		public static string StringAt3082()
			=> cache[3082] ?? DecodeEntry(3082, 139003, 29);

		public static string StringAt3083()
			=> cache[3083] ?? DecodeEntry(3083, 139032, 12);

		public static string StringAt3084()
			=> cache[3084] ?? DecodeEntry(3084, 139044, 32);

		public static string StringAt3085()
			=> cache[3085] ?? DecodeEntry(3085, 139076, 36);

		public static string StringAt3086()
			=> cache[3086] ?? DecodeEntry(3086, 139112, 21);

		/// <summary>
		/// With a third argument of 131, the sum goes from 139133 to 139264, the value StringAt3088
		/// passes.
		/// </summary>
		public static string StringAt3087()
			=> cache[3087] ?? DecodeEntry(3087, 139133, 131);

		public static string StringAt3088()
			=> cache[3088] ?? DecodeEntry(3088, 139264, 25);

		public static string StringAt3089()
			=> cache[3089] ?? DecodeEntry(3089, 139289, 35);

		public static string StringAt3090()
			=> cache[3090] ?? DecodeEntry(3090, 139324, 77);

		public static string StringAt3091()
			=> cache[3091] ?? DecodeEntry(3091, 139401, 57);

		public static string StringAt3092()
			=> cache[3092] ?? DecodeEntry(3092, 139458, 114);

		public static string StringAt3093()
			=> cache[3093] ?? DecodeEntry(3093, 139572, 69);

		public static string StringAt3094()
			=> cache[3094] ?? DecodeEntry(3094, 139641, 143);

		public static string StringAt3095()
			=> cache[3095] ?? DecodeEntry(3095, 139784, 151);

		public static string StringAt3096()
			=> cache[3096] ?? DecodeEntry(3096, 139935, 46);

		public static string StringAt3097()
			=> cache[3097] ?? DecodeEntry(3097, 139981, 58);

		public static string StringAt3098()
			=> cache[3098] ?? DecodeEntry(3098, 140039, 118);

		public static string StringAt3099()
			=> cache[3099] ?? DecodeEntry(3099, 140157, 41);

		public static string StringAt3100()
			=> cache[3100] ?? DecodeEntry(3100, 140198, 43);

		/// <summary>
		/// StringAt3101 adds only 4, giving 140245. StringAt3102 then adds 168 to reach 140413, so
		/// a very short entry and a long one sit side by side with no gap between them.
		/// </summary>
		public static string StringAt3101()
			=> cache[3101] ?? DecodeEntry(3101, 140241, 4);

		public static string StringAt3102()
			=> cache[3102] ?? DecodeEntry(3102, 140245, 168);

		public static string StringAt3103()
			=> cache[3103] ?? DecodeEntry(3103, 140413, 92);

		public static string StringAt3104()
			=> cache[3104] ?? DecodeEntry(3104, 140505, 22);

		public static string StringAt3105()
			=> cache[3105] ?? DecodeEntry(3105, 140527, 58);

		public static string StringAt3106()
			=> cache[3106] ?? DecodeEntry(3106, 140585, 45);

		public static string StringAt3107()
			=> cache[3107] ?? DecodeEntry(3107, 140630, 35);

		/// <summary>
		/// Two neighbours with the same third value, 35 here and in StringAt3107, step the sum
		/// evenly: 140630 → 140665 → 140700.
		/// </summary>
		public static string StringAt3108()
			=> cache[3108] ?? DecodeEntry(3108, 140665, 35);

		public static string StringAt3109()
			=> cache[3109] ?? DecodeEntry(3109, 140700, 56);

		public static string StringAt3110()
			=> cache[3110] ?? DecodeEntry(3110, 140756, 20);

		public static string StringAt3111()
			=> cache[3111] ?? DecodeEntry(3111, 140776, 127);

		public static string StringAt3112()
			=> cache[3112] ?? DecodeEntry(3112, 140903, 106);

		public static string StringAt3113()
			=> cache[3113] ?? DecodeEntry(3113, 141009, 94);

		public static string StringAt3114()
			=> cache[3114] ?? DecodeEntry(3114, 141103, 58);

		public static string StringAt3115()
			=> cache[3115] ?? DecodeEntry(3115, 141161, 108);

		public static string StringAt3116()
			=> cache[3116] ?? DecodeEntry(3116, 141269, 103);

		public static string StringAt3117()
			=> cache[3117] ?? DecodeEntry(3117, 141372, 49);

		public static string StringAt3118()
			=> cache[3118] ?? DecodeEntry(3118, 141421, 50);

		public static string StringAt3119()
			=> cache[3119] ?? DecodeEntry(3119, 141471, 126);

		public static string StringAt3120()
			=> cache[3120] ?? DecodeEntry(3120, 141597, 25);

		public static string StringAt3121()
			=> cache[3121] ?? DecodeEntry(3121, 141622, 43);

		/// <summary>
		/// 288 is the largest third argument in this run. It moves the sum from 141665 to 141953,
		/// and StringAt3123 picks up that value.
		/// </summary>
		public static string StringAt3122()
			=> cache[3122] ?? DecodeEntry(3122, 141665, 288);

		public static string StringAt3123()
			=> cache[3123] ?? DecodeEntry(3123, 141953, 47);

		public static string StringAt3124()
			=> cache[3124] ?? DecodeEntry(3124, 142000, 46);

		public static string StringAt3125()
			=> cache[3125] ?? DecodeEntry(3125, 142046, 35);

		public static string StringAt3126()
			=> cache[3126] ?? DecodeEntry(3126, 142081, 40);

		public static string StringAt3127()
			=> cache[3127] ?? DecodeEntry(3127, 142121, 36);

		public static string StringAt3128()
			=> cache[3128] ?? DecodeEntry(3128, 142157, 39);

		public static string StringAt3129()
			=> cache[3129] ?? DecodeEntry(3129, 142196, 36);

		public static string StringAt3130()
			=> cache[3130] ?? DecodeEntry(3130, 142232, 40);

		public static string StringAt3131()
			=> cache[3131] ?? DecodeEntry(3131, 142272, 36);

		public static string StringAt3132()
			=> cache[3132] ?? DecodeEntry(3132, 142308, 52);

		public static string StringAt3133()
			=> cache[3133] ?? DecodeEntry(3133, 142360, 48);

		public static string StringAt3134()
			=> cache[3134] ?? DecodeEntry(3134, 142408, 53);

		public static string StringAt3135()
			=> cache[3135] ?? DecodeEntry(3135, 142461, 47);

		public static string StringAt3136()
			=> cache[3136] ?? DecodeEntry(3136, 142508, 51);

		public static string StringAt3137()
			=> cache[3137] ?? DecodeEntry(3137, 142559, 44);

		public static string StringAt3138()
			=> cache[3138] ?? DecodeEntry(3138, 142603, 51);

		public static string StringAt3139()
			=> cache[3139] ?? DecodeEntry(3139, 142654, 44);

		public static string StringAt3140()
			=> cache[3140] ?? DecodeEntry(3140, 142698, 88);

		public static string StringAt3141()
			=> cache[3141] ?? DecodeEntry(3141, 142786, 45);

		public static string StringAt3142()
			=> cache[3142] ?? DecodeEntry(3142, 142831, 50);

		public static string StringAt3143()
			=> cache[3143] ?? DecodeEntry(3143, 142881, 40);

		public static string StringAt3144()
			=> cache[3144] ?? DecodeEntry(3144, 142921, 52);

		public static string StringAt3145()
			=> cache[3145] ?? DecodeEntry(3145, 142973, 84);

		public static string StringAt3146()
			=> cache[3146] ?? DecodeEntry(3146, 143057, 48);

		public static string StringAt3147()
			=> cache[3147] ?? DecodeEntry(3147, 143105, 103);

		public static string StringAt3148()
			=> cache[3148] ?? DecodeEntry(3148, 143208, 55);

		public static string StringAt3149()
			=> cache[3149] ?? DecodeEntry(3149, 143263, 61);

		public static string StringAt3150()
			=> cache[3150] ?? DecodeEntry(3150, 143324, 57);

		public static string StringAt3151()
			=> cache[3151] ?? DecodeEntry(3151, 143381, 44);

		public static string StringAt3152()
			=> cache[3152] ?? DecodeEntry(3152, 143425, 45);

		public static string StringAt3153()
			=> cache[3153] ?? DecodeEntry(3153, 143470, 57);

		public static string StringAt3154()
			=> cache[3154] ?? DecodeEntry(3154, 143527, 52);

		public static string StringAt3155()
			=> cache[3155] ?? DecodeEntry(3155, 143579, 87);

		public static string StringAt3156()
			=> cache[3156] ?? DecodeEntry(3156, 143666, 55);

		public static string StringAt3157()
			=> cache[3157] ?? DecodeEntry(3157, 143721, 90);

		public static string StringAt3158()
			=> cache[3158] ?? DecodeEntry(3158, 143811, 53);

		public static string StringAt3159()
			=> cache[3159] ?? DecodeEntry(3159, 143864, 88);

		public static string StringAt3160()
			=> cache[3160] ?? DecodeEntry(3160, 143952, 56);

		public static string StringAt3161()
			=> cache[3161] ?? DecodeEntry(3161, 144008, 91);

		public static string StringAt3162()
			=> cache[3162] ?? DecodeEntry(3162, 144099, 44);

		public static string StringAt3163()
			=> cache[3163] ?? DecodeEntry(3163, 144143, 80);

		/// <summary>
		/// StringAt3164, StringAt3165 and StringAt3166 each pass 1, so their second arguments are
		/// 144223, 144224 and 144225 in turn. StringAt3167 starts at 144226 and begins a run of
		/// four entries that each pass 2.
		/// </summary>
		public static string StringAt3164()
			=> cache[3164] ?? DecodeEntry(3164, 144223, 1);

		public static string StringAt3165()
			=> cache[3165] ?? DecodeEntry(3165, 144224, 1);

		public static string StringAt3166()
			=> cache[3166] ?? DecodeEntry(3166, 144225, 1);

		public static string StringAt3167()
			=> cache[3167] ?? DecodeEntry(3167, 144226, 2);

		public static string StringAt3168()
			=> cache[3168] ?? DecodeEntry(3168, 144228, 2);

		public static string StringAt3169()
			=> cache[3169] ?? DecodeEntry(3169, 144230, 2);

		public static string StringAt3170()
			=> cache[3170] ?? DecodeEntry(3170, 144232, 2);

		/// <summary>
		/// The nine accessors StringAt3171 through StringAt3179 each pass 3, so the sum rises from
		/// 144234 by 9 × 3 = 27 to 144261, the value StringAt3180 receives.
		/// </summary>
		public static string StringAt3171()
			=> cache[3171] ?? DecodeEntry(3171, 144234, 3);

		public static string StringAt3172()
			=> cache[3172] ?? DecodeEntry(3172, 144237, 3);

		public static string StringAt3173()
			=> cache[3173] ?? DecodeEntry(3173, 144240, 3);

		public static string StringAt3174()
			=> cache[3174] ?? DecodeEntry(3174, 144243, 3);

		public static string StringAt3175()
			=> cache[3175] ?? DecodeEntry(3175, 144246, 3);

		public static string StringAt3176()
			=> cache[3176] ?? DecodeEntry(3176, 144249, 3);

		public static string StringAt3177()
			=> cache[3177] ?? DecodeEntry(3177, 144252, 3);

		public static string StringAt3178()
			=> cache[3178] ?? DecodeEntry(3178, 144255, 3);

		public static string StringAt3179()
			=> cache[3179] ?? DecodeEntry(3179, 144258, 3);

		/// <summary>
		/// From StringAt3180 through StringAt3194 the third values come in pairs of 4 and then 3:
		/// eight entries of 4 (32) and seven of 3 (21). That adds 53 in total, and 144261 + 53 =
		/// 144314 is what StringAt3195 passes.
		/// </summary>
		public static string StringAt3180()
			=> cache[3180] ?? DecodeEntry(3180, 144261, 4);

		public static string StringAt3181()
			=> cache[3181] ?? DecodeEntry(3181, 144265, 4);

		public static string StringAt3182()
			=> cache[3182] ?? DecodeEntry(3182, 144269, 3);

		public static string StringAt3183()
			=> cache[3183] ?? DecodeEntry(3183, 144272, 3);

		public static string StringAt3184()
			=> cache[3184] ?? DecodeEntry(3184, 144275, 4);

		public static string StringAt3185()
			=> cache[3185] ?? DecodeEntry(3185, 144279, 4);

		public static string StringAt3186()
			=> cache[3186] ?? DecodeEntry(3186, 144283, 3);

		public static string StringAt3187()
			=> cache[3187] ?? DecodeEntry(3187, 144286, 3);

		public static string StringAt3188()
			=> cache[3188] ?? DecodeEntry(3188, 144289, 4);

		public static string StringAt3189()
			=> cache[3189] ?? DecodeEntry(3189, 144293, 4);

		public static string StringAt3190()
			=> cache[3190] ?? DecodeEntry(3190, 144297, 3);

		public static string StringAt3191()
			=> cache[3191] ?? DecodeEntry(3191, 144300, 3);

		public static string StringAt3192()
			=> cache[3192] ?? DecodeEntry(3192, 144303, 4);

		public static string StringAt3193()
			=> cache[3193] ?? DecodeEntry(3193, 144307, 4);

		public static string StringAt3194()
			=> cache[3194] ?? DecodeEntry(3194, 144311, 3);

		/// <summary>
		/// After the short entries, StringAt3195 passes 50, which carries the sum to 144364 for
		/// StringAt3196.
		/// </summary>
		public static string StringAt3195()
			=> cache[3195] ?? DecodeEntry(3195, 144314, 50);

		public static string StringAt3196()
			=> cache[3196] ?? DecodeEntry(3196, 144364, 87);

		public static string StringAt3197()
			=> cache[3197] ?? DecodeEntry(3197, 144451, 2);

		public static string StringAt3198()
			=> cache[3198] ?? DecodeEntry(3198, 144453, 55);

		public static string StringAt3199()
			=> cache[3199] ?? DecodeEntry(3199, 144508, 49);

		public static string StringAt3200()
			=> cache[3200] ?? DecodeEntry(3200, 144557, 53);

		public static string StringAt3201()
			=> cache[3201] ?? DecodeEntry(3201, 144610, 26);

		public static string StringAt3202()
			=> cache[3202] ?? DecodeEntry(3202, 144636, 117);

		public static string StringAt3203()
			=> cache[3203] ?? DecodeEntry(3203, 144753, 70);

		public static string StringAt3204()
			=> cache[3204] ?? DecodeEntry(3204, 144823, 72);

		/// <summary>
		/// The third values alternate 78, 79, 78, 79 across StringAt3205 through StringAt3208. That
		/// yields the second arguments 144895, 144973, 145052 and 145130, and StringAt3209 starts
		/// at 145209.
		/// </summary>
		public static string StringAt3205()
			=> cache[3205] ?? DecodeEntry(3205, 144895, 78);

		public static string StringAt3206()
			=> cache[3206] ?? DecodeEntry(3206, 144973, 79);

		public static string StringAt3207()
			=> cache[3207] ?? DecodeEntry(3207, 145052, 78);

		public static string StringAt3208()
			=> cache[3208] ?? DecodeEntry(3208, 145130, 79);

		public static string StringAt3209()
			=> cache[3209] ?? DecodeEntry(3209, 145209, 66);

		public static string StringAt3210()
			=> cache[3210] ?? DecodeEntry(3210, 145275, 70);

		/// <summary>
		/// StringAt3211 through StringAt3214 alternate 74 and 77, so their second arguments go
		/// 145345, 145419, 145496 and 145570, and the sum reaches 145647.
		/// </summary>
		public static string StringAt3211()
			=> cache[3211] ?? DecodeEntry(3211, 145345, 74);

		public static string StringAt3212()
			=> cache[3212] ?? DecodeEntry(3212, 145419, 77);

		public static string StringAt3213()
			=> cache[3213] ?? DecodeEntry(3213, 145496, 74);

		public static string StringAt3214()
			=> cache[3214] ?? DecodeEntry(3214, 145570, 77);

		public static string StringAt3215()
			=> cache[3215] ?? DecodeEntry(3215, 145647, 48);

		public static string StringAt3216()
			=> cache[3216] ?? DecodeEntry(3216, 145695, 105);

		/// <summary>
		/// StringAt3217 and StringAt3218 both pass 41, so their second arguments differ by exactly
		/// 41: 145800 and 145841.
		/// </summary>
		public static string StringAt3217()
			=> cache[3217] ?? DecodeEntry(3217, 145800, 41);

		public static string StringAt3218()
			=> cache[3218] ?? DecodeEntry(3218, 145841, 41);

		public static string StringAt3219()
			=> cache[3219] ?? DecodeEntry(3219, 145882, 13);

		public static string StringAt3220()
			=> cache[3220] ?? DecodeEntry(3220, 145895, 8);

		public static string StringAt3221()
			=> cache[3221] ?? DecodeEntry(3221, 145903, 15);

		public static string StringAt3222()
			=> cache[3222] ?? DecodeEntry(3222, 145918, 5);

		public static string StringAt3223()
			=> cache[3223] ?? DecodeEntry(3223, 145923, 16);

		public static string StringAt3224()
			=> cache[3224] ?? DecodeEntry(3224, 145939, 10);

		public static string StringAt3225()
			=> cache[3225] ?? DecodeEntry(3225, 145949, 8);

		public static string StringAt3226()
			=> cache[3226] ?? DecodeEntry(3226, 145957, 53);

		public static string StringAt3227()
			=> cache[3227] ?? DecodeEntry(3227, 146010, 40);

		public static string StringAt3228()
			=> cache[3228] ?? DecodeEntry(3228, 146050, 42);

		public static string StringAt3229()
			=> cache[3229] ?? DecodeEntry(3229, 146092, 40);

		public static string StringAt3230()
			=> cache[3230] ?? DecodeEntry(3230, 146132, 58);

		public static string StringAt3231()
			=> cache[3231] ?? DecodeEntry(3231, 146190, 54);

		public static string StringAt3232()
			=> cache[3232] ?? DecodeEntry(3232, 146244, 44);

		public static string StringAt3233()
			=> cache[3233] ?? DecodeEntry(3233, 146288, 33);

		public static string StringAt3234()
			=> cache[3234] ?? DecodeEntry(3234, 146321, 49);

		public static string StringAt3235()
			=> cache[3235] ?? DecodeEntry(3235, 146370, 83);

		public static string StringAt3236()
			=> cache[3236] ?? DecodeEntry(3236, 146453, 61);

		public static string StringAt3237()
			=> cache[3237] ?? DecodeEntry(3237, 146514, 49);

		public static string StringAt3238()
			=> cache[3238] ?? DecodeEntry(3238, 146563, 28);

		public static string StringAt3239()
			=> cache[3239] ?? DecodeEntry(3239, 146591, 35);

		public static string StringAt3240()
			=> cache[3240] ?? DecodeEntry(3240, 146626, 79);

		public static string StringAt3241()
			=> cache[3241] ?? DecodeEntry(3241, 146705, 70);

		public static string StringAt3242()
			=> cache[3242] ?? DecodeEntry(3242, 146775, 62);

		public static string StringAt3243()
			=> cache[3243] ?? DecodeEntry(3243, 146837, 64);

		public static string StringAt3244()
			=> cache[3244] ?? DecodeEntry(3244, 146901, 80);

		public static string StringAt3245()
			=> cache[3245] ?? DecodeEntry(3245, 146981, 91);

		public static string StringAt3246()
			=> cache[3246] ?? DecodeEntry(3246, 147072, 61);

		public static string StringAt3247()
			=> cache[3247] ?? DecodeEntry(3247, 147133, 49);

		public static string StringAt3248()
			=> cache[3248] ?? DecodeEntry(3248, 147182, 57);

		public static string StringAt3249()
			=> cache[3249] ?? DecodeEntry(3249, 147239, 60);

		public static string StringAt3250()
			=> cache[3250] ?? DecodeEntry(3250, 147299, 56);

		public static string StringAt3251()
			=> cache[3251] ?? DecodeEntry(3251, 147355, 59);

		public static string StringAt3252()
			=> cache[3252] ?? DecodeEntry(3252, 147414, 60);

		public static string StringAt3253()
			=> cache[3253] ?? DecodeEntry(3253, 147474, 57);

		public static string StringAt3254()
			=> cache[3254] ?? DecodeEntry(3254, 147531, 39);

		public static string StringAt3255()
			=> cache[3255] ?? DecodeEntry(3255, 147570, 81);

		public static string StringAt3256()
			=> cache[3256] ?? DecodeEntry(3256, 147651, 54);

		public static string StringAt3257()
			=> cache[3257] ?? DecodeEntry(3257, 147705, 47);

		public static string StringAt3258()
			=> cache[3258] ?? DecodeEntry(3258, 147752, 56);

		public static string StringAt3259()
			=> cache[3259] ?? DecodeEntry(3259, 147808, 52);

		public static string StringAt3260()
			=> cache[3260] ?? DecodeEntry(3260, 147860, 99);

		public static string StringAt3261()
			=> cache[3261] ?? DecodeEntry(3261, 147959, 47);

		/// <summary>
		/// StringAt3261 through StringAt3264 alternate 47 and 49, stepping the sum 147959 → 148006
		/// → 148055 → 148102 → 148151.
		/// </summary>
		public static string StringAt3262()
			=> cache[3262] ?? DecodeEntry(3262, 148006, 49);

		public static string StringAt3263()
			=> cache[3263] ?? DecodeEntry(3263, 148055, 47);

		public static string StringAt3264()
			=> cache[3264] ?? DecodeEntry(3264, 148102, 49);

		public static string StringAt3265()
			=> cache[3265] ?? DecodeEntry(3265, 148151, 114);

		public static string StringAt3266()
			=> cache[3266] ?? DecodeEntry(3266, 148265, 58);

		public static string StringAt3267()
			=> cache[3267] ?? DecodeEntry(3267, 148323, 105);

		public static string StringAt3268()
			=> cache[3268] ?? DecodeEntry(3268, 148428, 55);

		public static string StringAt3269()
			=> cache[3269] ?? DecodeEntry(3269, 148483, 53);

		public static string StringAt3270()
			=> cache[3270] ?? DecodeEntry(3270, 148536, 53);

		public static string StringAt3271()
			=> cache[3271] ?? DecodeEntry(3271, 148589, 41);

		public static string StringAt3272()
			=> cache[3272] ?? DecodeEntry(3272, 148630, 42);

		public static string StringAt3273()
			=> cache[3273] ?? DecodeEntry(3273, 148672, 44);

		public static string StringAt3274()
			=> cache[3274] ?? DecodeEntry(3274, 148716, 41);

		public static string StringAt3275()
			=> cache[3275] ?? DecodeEntry(3275, 148757, 55);

		public static string StringAt3276()
			=> cache[3276] ?? DecodeEntry(3276, 148812, 53);

		public static string StringAt3277()
			=> cache[3277] ?? DecodeEntry(3277, 148865, 87);

		public static string StringAt3278()
			=> cache[3278] ?? DecodeEntry(3278, 148952, 40);

		public static string StringAt3279()
			=> cache[3279] ?? DecodeEntry(3279, 148992, 56);

		public static string StringAt3280()
			=> cache[3280] ?? DecodeEntry(3280, 149048, 46);

		public static string StringAt3281()
			=> cache[3281] ?? DecodeEntry(3281, 149094, 48);

		public static string StringAt3282()
			=> cache[3282] ?? DecodeEntry(3282, 149142, 51);

		public static string StringAt3283()
			=> cache[3283] ?? DecodeEntry(3283, 149193, 41);

		public static string StringAt3284()
			=> cache[3284] ?? DecodeEntry(3284, 149234, 38);

		public static string StringAt3285()
			=> cache[3285] ?? DecodeEntry(3285, 149272, 37);

		public static string StringAt3286()
			=> cache[3286] ?? DecodeEntry(3286, 149309, 39);

		public static string StringAt3287()
			=> cache[3287] ?? DecodeEntry(3287, 149348, 41);

		public static string StringAt3288()
			=> cache[3288] ?? DecodeEntry(3288, 149389, 52);

		public static string StringAt3289()
			=> cache[3289] ?? DecodeEntry(3289, 149441, 54);

		public static string StringAt3290()
			=> cache[3290] ?? DecodeEntry(3290, 149495, 50);

		public static string StringAt3291()
			=> cache[3291] ?? DecodeEntry(3291, 149545, 85);

		public static string StringAt3292()
			=> cache[3292] ?? DecodeEntry(3292, 149630, 53);

		public static string StringAt3293()
			=> cache[3293] ?? DecodeEntry(3293, 149683, 88);

		public static string StringAt3294()
			=> cache[3294] ?? DecodeEntry(3294, 149771, 32);

		public static string StringAt3295()
			=> cache[3295] ?? DecodeEntry(3295, 149803, 44);

		public static string StringAt3296()
			=> cache[3296] ?? DecodeEntry(3296, 149847, 18);

		public static string StringAt3297()
			=> cache[3297] ?? DecodeEntry(3297, 149865, 51);

		public static string StringAt3298()
			=> cache[3298] ?? DecodeEntry(3298, 149916, 90);

		public static string StringAt3299()
			=> cache[3299] ?? DecodeEntry(3299, 150006, 13);

		public static string StringAt3300()
			=> cache[3300] ?? DecodeEntry(3300, 150019, 47);

		public static string StringAt3301()
			=> cache[3301] ?? DecodeEntry(3301, 150066, 42);

		public static string StringAt3302()
			=> cache[3302] ?? DecodeEntry(3302, 150108, 50);

		public static string StringAt3303()
			=> cache[3303] ?? DecodeEntry(3303, 150158, 52);

		public static string StringAt3304()
			=> cache[3304] ?? DecodeEntry(3304, 150210, 39);

		public static string StringAt3305()
			=> cache[3305] ?? DecodeEntry(3305, 150249, 41);

		public static string StringAt3306()
			=> cache[3306] ?? DecodeEntry(3306, 150290, 39);

		public static string StringAt3307()
			=> cache[3307] ?? DecodeEntry(3307, 150329, 42);

		public static string StringAt3308()
			=> cache[3308] ?? DecodeEntry(3308, 150371, 57);

		public static string StringAt3309()
			=> cache[3309] ?? DecodeEntry(3309, 150428, 61);

		public static string StringAt3310()
			=> cache[3310] ?? DecodeEntry(3310, 150489, 99);

		public static string StringAt3311()
			=> cache[3311] ?? DecodeEntry(3311, 150588, 67);

		public static string StringAt3312()
			=> cache[3312] ?? DecodeEntry(3312, 150655, 11);

		public static string StringAt3313()
			=> cache[3313] ?? DecodeEntry(3313, 150666, 9);

		public static string StringAt3314()
			=> cache[3314] ?? DecodeEntry(3314, 150675, 110);

		public static string StringAt3315()
			=> cache[3315] ?? DecodeEntry(3315, 150785, 84);

		/// <summary>
		/// A third argument of 171 lifts the sum from 150869 to 151040. StringAt3317 passes that
		/// value.
		/// </summary>
		public static string StringAt3316()
			=> cache[3316] ?? DecodeEntry(3316, 150869, 171);

		public static string StringAt3317()
			=> cache[3317] ?? DecodeEntry(3317, 151040, 47);

		public static string StringAt3318()
			=> cache[3318] ?? DecodeEntry(3318, 151087, 52);

		public static string StringAt3319()
			=> cache[3319] ?? DecodeEntry(3319, 151139, 115);

		public static string StringAt3320()
			=> cache[3320] ?? DecodeEntry(3320, 151254, 89);

		public static string StringAt3321()
			=> cache[3321] ?? DecodeEntry(3321, 151343, 80);

		public static string StringAt3322()
			=> cache[3322] ?? DecodeEntry(3322, 151423, 80);

		public static string StringAt3323()
			=> cache[3323] ?? DecodeEntry(3323, 151503, 58);

		public static string StringAt3324()
			=> cache[3324] ?? DecodeEntry(3324, 151561, 54);

		public static string StringAt3325()
			=> cache[3325] ?? DecodeEntry(3325, 151615, 53);

		public static string StringAt3326()
			=> cache[3326] ?? DecodeEntry(3326, 151668, 58);

		public static string StringAt3327()
			=> cache[3327] ?? DecodeEntry(3327, 151726, 49);

		public static string StringAt3328()
			=> cache[3328] ?? DecodeEntry(3328, 151775, 53);

		public static string StringAt3329()
			=> cache[3329] ?? DecodeEntry(3329, 151828, 126);

		public static string StringAt3330()
			=> cache[3330] ?? DecodeEntry(3330, 151954, 49);

		public static string StringAt3331()
			=> cache[3331] ?? DecodeEntry(3331, 152003, 51);

		public static string StringAt3332()
			=> cache[3332] ?? DecodeEntry(3332, 152054, 74);

		public static string StringAt3333()
			=> cache[3333] ?? DecodeEntry(3333, 152128, 148);

		public static string StringAt3334()
			=> cache[3334] ?? DecodeEntry(3334, 152276, 43);

		public static string StringAt3335()
			=> cache[3335] ?? DecodeEntry(3335, 152319, 47);

		public static string StringAt3336()
			=> cache[3336] ?? DecodeEntry(3336, 152366, 78);

		public static string StringAt3337()
			=> cache[3337] ?? DecodeEntry(3337, 152444, 156);

		public static string StringAt3338()
			=> cache[3338] ?? DecodeEntry(3338, 152600, 130);

		public static string StringAt3339()
			=> cache[3339] ?? DecodeEntry(3339, 152730, 143);

		public static string StringAt3340()
			=> cache[3340] ?? DecodeEntry(3340, 152873, 45);

		public static string StringAt3341()
			=> cache[3341] ?? DecodeEntry(3341, 152918, 122);

		public static string StringAt3342()
			=> cache[3342] ?? DecodeEntry(3342, 153040, 103);

		public static string StringAt3343()
			=> cache[3343] ?? DecodeEntry(3343, 153143, 85);

		public static string StringAt3344()
			=> cache[3344] ?? DecodeEntry(3344, 153228, 70);

		public static string StringAt3345()
			=> cache[3345] ?? DecodeEntry(3345, 153298, 56);

		public static string StringAt3346()
			=> cache[3346] ?? DecodeEntry(3346, 153354, 52);

		public static string StringAt3347()
			=> cache[3347] ?? DecodeEntry(3347, 153406, 85);

		/// <summary>
		/// StringAt3348 has the second-largest third argument in the run, 175, so StringAt3349
		/// starts at 153491 + 175 = 153666.
		/// </summary>
		public static string StringAt3348()
			=> cache[3348] ?? DecodeEntry(3348, 153491, 175);

		public static string StringAt3349()
			=> cache[3349] ?? DecodeEntry(3349, 153666, 63);

		public static string StringAt3350()
			=> cache[3350] ?? DecodeEntry(3350, 153729, 118);

		public static string StringAt3351()
			=> cache[3351] ?? DecodeEntry(3351, 153847, 17);

		public static string StringAt3352()
			=> cache[3352] ?? DecodeEntry(3352, 153864, 159);

		/// <summary>
		/// StringAt3353, StringAt3354 and StringAt3355 each pass 4, so their second arguments are
		/// 154023, 154027 and 154031. StringAt3356 continues from 154035.
		/// </summary>
		public static string StringAt3353()
			=> cache[3353] ?? DecodeEntry(3353, 154023, 4);

		public static string StringAt3354()
			=> cache[3354] ?? DecodeEntry(3354, 154027, 4);

		public static string StringAt3355()
			=> cache[3355] ?? DecodeEntry(3355, 154031, 4);

		public static string StringAt3356()
			=> cache[3356] ?? DecodeEntry(3356, 154035, 57);

		public static string StringAt3357()
			=> cache[3357] ?? DecodeEntry(3357, 154092, 43);

		public static string StringAt3358()
			=> cache[3358] ?? DecodeEntry(3358, 154135, 75);

		public static string StringAt3359()
			=> cache[3359] ?? DecodeEntry(3359, 154210, 68);

		/// <summary>
		/// StringAt3360 through StringAt3363 alternate 43 and 42, and the sum goes 154278 → 154321
		/// → 154363 → 154406 → 154448.
		/// </summary>
		public static string StringAt3360()
			=> cache[3360] ?? DecodeEntry(3360, 154278, 43);

		public static string StringAt3361()
			=> cache[3361] ?? DecodeEntry(3361, 154321, 42);

		public static string StringAt3362()
			=> cache[3362] ?? DecodeEntry(3362, 154363, 43);

		public static string StringAt3363()
			=> cache[3363] ?? DecodeEntry(3363, 154406, 42);

		public static string StringAt3364()
			=> cache[3364] ?? DecodeEntry(3364, 154448, 71);

		public static string StringAt3365()
			=> cache[3365] ?? DecodeEntry(3365, 154519, 52);

		public static string StringAt3366()
			=> cache[3366] ?? DecodeEntry(3366, 154571, 57);

		public static string StringAt3367()
			=> cache[3367] ?? DecodeEntry(3367, 154628, 72);

		public static string StringAt3368()
			=> cache[3368] ?? DecodeEntry(3368, 154700, 39);

		public static string StringAt3369()
			=> cache[3369] ?? DecodeEntry(3369, 154739, 149);

		public static string StringAt3370()
			=> cache[3370] ?? DecodeEntry(3370, 154888, 116);

		/// <summary>
		/// StringAt3371 passes 5 and StringAt3372 passes 6, taking the sum through 155004 and
		/// 155009 to 155015.
		/// </summary>
		public static string StringAt3371()
			=> cache[3371] ?? DecodeEntry(3371, 155004, 5);

		public static string StringAt3372()
			=> cache[3372] ?? DecodeEntry(3372, 155009, 6);

		public static string StringAt3373()
			=> cache[3373] ?? DecodeEntry(3373, 155015, 53);

		public static string StringAt3374()
			=> cache[3374] ?? DecodeEntry(3374, 155068, 50);

		public static string StringAt3375()
			=> cache[3375] ?? DecodeEntry(3375, 155118, 49);

		public static string StringAt3376()
			=> cache[3376] ?? DecodeEntry(3376, 155167, 43);

		public static string StringAt3377()
			=> cache[3377] ?? DecodeEntry(3377, 155210, 8);

		public static string StringAt3378()
			=> cache[3378] ?? DecodeEntry(3378, 155218, 70);

		public static string StringAt3379()
			=> cache[3379] ?? DecodeEntry(3379, 155288, 56);

		public static string StringAt3380()
			=> cache[3380] ?? DecodeEntry(3380, 155344, 70);

		public static string StringAt3381()
			=> cache[3381] ?? DecodeEntry(3381, 155414, 99);

		public static string StringAt3382()
			=> cache[3382] ?? DecodeEntry(3382, 155513, 58);

		public static string StringAt3383()
			=> cache[3383] ?? DecodeEntry(3383, 155571, 72);

		public static string StringAt3384()
			=> cache[3384] ?? DecodeEntry(3384, 155643, 101);

		public static string StringAt3385()
			=> cache[3385] ?? DecodeEntry(3385, 155744, 60);

		public static string StringAt3386()
			=> cache[3386] ?? DecodeEntry(3386, 155804, 74);

		public static string StringAt3387()
			=> cache[3387] ?? DecodeEntry(3387, 155878, 107);

		public static string StringAt3388()
			=> cache[3388] ?? DecodeEntry(3388, 155985, 44);

		public static string StringAt3389()
			=> cache[3389] ?? DecodeEntry(3389, 156029, 63);

		public static string StringAt3390()
			=> cache[3390] ?? DecodeEntry(3390, 156092, 75);

		public static string StringAt3391()
			=> cache[3391] ?? DecodeEntry(3391, 156167, 65);

		public static string StringAt3392()
			=> cache[3392] ?? DecodeEntry(3392, 156232, 71);

		public static string StringAt3393()
			=> cache[3393] ?? DecodeEntry(3393, 156303, 71);

		public static string StringAt3394()
			=> cache[3394] ?? DecodeEntry(3394, 156374, 67);

		public static string StringAt3395()
			=> cache[3395] ?? DecodeEntry(3395, 156441, 64);

		public static string StringAt3396()
			=> cache[3396] ?? DecodeEntry(3396, 156505, 59);

		public static string StringAt3397()
			=> cache[3397] ?? DecodeEntry(3397, 156564, 51);

		public static string StringAt3398()
			=> cache[3398] ?? DecodeEntry(3398, 156615, 61);

		public static string StringAt3399()
			=> cache[3399] ?? DecodeEntry(3399, 156676, 83);

		public static string StringAt3400()
			=> cache[3400] ?? DecodeEntry(3400, 156759, 6);

		public static string StringAt3401()
			=> cache[3401] ?? DecodeEntry(3401, 156765, 39);

		public static string StringAt3402()
			=> cache[3402] ?? DecodeEntry(3402, 156804, 113);

		/// <summary>
		/// StringAt3403 passes 6, like StringAt3400, so StringAt3404 starts at 156917 + 6 = 156923.
		/// </summary>
		public static string StringAt3403()
			=> cache[3403] ?? DecodeEntry(3403, 156917, 6);

		public static string StringAt3404()
			=> cache[3404] ?? DecodeEntry(3404, 156923, 142);

		public static string StringAt3405()
			=> cache[3405] ?? DecodeEntry(3405, 157065, 79);

		public static string StringAt3406()
			=> cache[3406] ?? DecodeEntry(3406, 157144, 121);

		public static string StringAt3407()
			=> cache[3407] ?? DecodeEntry(3407, 157265, 144);

		public static string StringAt3408()
			=> cache[3408] ?? DecodeEntry(3408, 157409, 59);

		public static string StringAt3409()
			=> cache[3409] ?? DecodeEntry(3409, 157468, 10);

		public static string StringAt3410()
			=> cache[3410] ?? DecodeEntry(3410, 157478, 126);

		public static string StringAt3411()
			=> cache[3411] ?? DecodeEntry(3411, 157604, 113);

		public static string StringAt3412()
			=> cache[3412] ?? DecodeEntry(3412, 157717, 17);

		public static string StringAt3413()
			=> cache[3413] ?? DecodeEntry(3413, 157734, 24);

		public static string StringAt3414()
			=> cache[3414] ?? DecodeEntry(3414, 157758, 13);

		public static string StringAt3415()
			=> cache[3415] ?? DecodeEntry(3415, 157771, 48);

		public static string StringAt3416()
			=> cache[3416] ?? DecodeEntry(3416, 157819, 55);

		public static string StringAt3417()
			=> cache[3417] ?? DecodeEntry(3417, 157874, 111);

		public static string StringAt3418()
			=> cache[3418] ?? DecodeEntry(3418, 157985, 124);

		public static string StringAt3419()
			=> cache[3419] ?? DecodeEntry(3419, 158109, 63);

		public static string StringAt3420()
			=> cache[3420] ?? DecodeEntry(3420, 158172, 93);

		public static string StringAt3421()
			=> cache[3421] ?? DecodeEntry(3421, 158265, 89);

		public static string StringAt3422()
			=> cache[3422] ?? DecodeEntry(3422, 158354, 52);

		public static string StringAt3423()
			=> cache[3423] ?? DecodeEntry(3423, 158406, 51);

		public static string StringAt3424()
			=> cache[3424] ?? DecodeEntry(3424, 158457, 53);

		public static string StringAt3425()
			=> cache[3425] ?? DecodeEntry(3425, 158510, 22);

		/// <summary>
		/// The closing short entries StringAt3426 through StringAt3429 pass 5, 4, 6 and 1. They
		/// step the sum through 158532, 158537, 158541 and 158547.
		/// </summary>
		public static string StringAt3426()
			=> cache[3426] ?? DecodeEntry(3426, 158532, 5);

		public static string StringAt3427()
			=> cache[3427] ?? DecodeEntry(3427, 158537, 4);

		public static string StringAt3428()
			=> cache[3428] ?? DecodeEntry(3428, 158541, 6);

		public static string StringAt3429()
			=> cache[3429] ?? DecodeEntry(3429, 158547, 1);

		/// <summary>
		/// StringAt3430 ends the run, so cache has to accept index 3430 here. Adding its last two
		/// arguments gives 158548 + 44 = 158592, a value no accessor in this run passes on. From
		/// the first second argument to that final sum the run spans 158592 − 136869 = 21723.
		/// </summary>
		public static string StringAt3430()
			=> cache[3430] ?? DecodeEntry(3430, 158548, 44);
	}
}
