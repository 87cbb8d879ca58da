/*
 * Provides one static accessor for each text index from 6139 to 6215. Each accessor reads its slot
 * in CachedStrings and returns it when it is non-null. When the slot is null, it returns what
 * DecodeAndCache gives for that index and two more integers. Across neighbouring accessors those
 * two integers chain with no gap or overlap: each call's second value equals the previous call's
 * second plus third, running from 247038 to 247646 + 4 = 247650. The class is internal, so these
 * public members are reachable only from inside its assembly.
 */
namespace App.Strings;

internal partial class StringTable
{
	/// <summary>
	/// First accessor in the range: a null slot 6139 passes 247038 and 20, and 247038 + 20 = 247058
	/// is the second value GetText6140 passes.
	/// </summary>
	public static string GetText6139()
	{
		return CachedStrings[6139] ?? DecodeAndCache(6139, 247038, 20);
	}

	/// <summary>
	/// The first argument repeats the CachedStrings index, as it does in every accessor here, so
	/// edit the two together.
	/// </summary>
	public static string GetText6140()
	{
		return CachedStrings[6140] ?? DecodeAndCache(6140, 247058, 7);
	}

	/// <summary>
	/// The ?? operator evaluates DecodeAndCache only when the slot is null, so a filled slot is
	/// returned without calling it.
	/// </summary>
	public static string GetText6141()
	{
		return CachedStrings[6141] ?? DecodeAndCache(6141, 247065, 5);
	}

	public static string GetText6142()
	{
		return CachedStrings[6142] ?? DecodeAndCache(6142, 247070, 4);
	}

	public static string GetText6143()
	{
		return CachedStrings[6143] ?? DecodeAndCache(6143, 247074, 8);
	}

	public static string GetText6144()
	{
		return CachedStrings[6144] ?? DecodeAndCache(6144, 247082, 6);
	}

	/// <summary>
	/// 2 is the smallest third value in this range: 247088 + 2 = 247090, the second value of
	/// GetText6146.
	/// </summary>
	public static string GetText6145()
	{
		return CachedStrings[6145] ?? DecodeAndCache(6145, 247088, 2);
	}

	public static string GetText6146()
	{
		return CachedStrings[6146] ?? DecodeAndCache(6146, 247090, 4);
	}

	public static string GetText6147()
	{
		return CachedStrings[6147] ?? DecodeAndCache(6147, 247094, 4);
	}

	public static string GetText6148()
	{
		return CachedStrings[6148] ?? DecodeAndCache(6148, 247098, 3);
	}

	public static string GetText6149()
	{
		return CachedStrings[6149] ?? DecodeAndCache(6149, 247101, 2);
	}

	public static string GetText6150()
	{
		return CachedStrings[6150] ?? DecodeAndCache(6150, 247103, 2);
	}

	public static string GetText6151()
	{
		return CachedStrings[6151] ?? DecodeAndCache(6151, 247105, 4);
	}

	public static string GetText6152()
	{
		return CachedStrings[6152] ?? DecodeAndCache(6152, 247109, 4);
	}

	public static string GetText6153()
	{
		return CachedStrings[6153] ?? DecodeAndCache(6153, 247113, 4);
	}

	public static string GetText6154()
	{
		return CachedStrings[6154] ?? DecodeAndCache(6154, 247117, 3);
	}

	public static string GetText6155()
	{
		return CachedStrings[6155] ?? DecodeAndCache(6155, 247120, 3);
	}

	public static string GetText6156()
	{
		return CachedStrings[6156] ?? DecodeAndCache(6156, 247123, 2);
	}

	public static string GetText6157()
	{
		return CachedStrings[6157] ?? DecodeAndCache(6157, 247125, 8);
	}

	/// <summary>
	/// GetText6157 passed 247125 and 8, which gives this call's 247133; this call's 18 then gives
	/// 247151 for GetText6159.
	/// </summary>
	public static string GetText6158()
	{
		return CachedStrings[6158] ?? DecodeAndCache(6158, 247133, 18);
	}

	public static string GetText6159()
	{
		return CachedStrings[6159] ?? DecodeAndCache(6159, 247151, 6);
	}

	public static string GetText6160()
	{
		return CachedStrings[6160] ?? DecodeAndCache(6160, 247157, 5);
	}

	public static string GetText6161()
	{
		return CachedStrings[6161] ?? DecodeAndCache(6161, 247162, 8);
	}

	/// <summary>
	/// 247170 + 17 = 247187, the second value GetText6163 passes.
	/// </summary>
	public static string GetText6162()
	{
		return CachedStrings[6162] ?? DecodeAndCache(6162, 247170, 17);
	}

	public static string GetText6163()
	{
		return CachedStrings[6163] ?? DecodeAndCache(6163, 247187, 5);
	}

	public static string GetText6164()
	{
		return CachedStrings[6164] ?? DecodeAndCache(6164, 247192, 9);
	}

	public static string GetText6165()
	{
		return CachedStrings[6165] ?? DecodeAndCache(6165, 247201, 18);
	}

	public static string GetText6166()
	{
		return CachedStrings[6166] ?? DecodeAndCache(6166, 247219, 11);
	}

	public static string GetText6167()
	{
		return CachedStrings[6167] ?? DecodeAndCache(6167, 247230, 3);
	}

	public static string GetText6168()
	{
		return CachedStrings[6168] ?? DecodeAndCache(6168, 247233, 7);
	}

	public static string GetText6169()
	{
		return CachedStrings[6169] ?? DecodeAndCache(6169, 247240, 5);
	}

	/// <summary>
	/// A short step: 247245 + 3 = 247248, which GetText6171 passes next.
	/// </summary>
	public static string GetText6170()
	{
		return CachedStrings[6170] ?? DecodeAndCache(6170, 247245, 3);
	}

	public static string GetText6171()
	{
		return CachedStrings[6171] ?? DecodeAndCache(6171, 247248, 5);
	}

	public static string GetText6172()
	{
		return CachedStrings[6172] ?? DecodeAndCache(6172, 247253, 9);
	}

	public static string GetText6173()
	{
		return CachedStrings[6173] ?? DecodeAndCache(6173, 247262, 18);
	}

	public static string GetText6174()
	{
		return CachedStrings[6174] ?? DecodeAndCache(6174, 247280, 6);
	}

	public static string GetText6175()
	{
		return CachedStrings[6175] ?? DecodeAndCache(6175, 247286, 3);
	}

	public static string GetText6176()
	{
		return CachedStrings[6176] ?? DecodeAndCache(6176, 247289, 10);
	}

	public static string GetText6177()
	{
		return CachedStrings[6177] ?? DecodeAndCache(6177, 247299, 6);
	}

	public static string GetText6178()
	{
		return CachedStrings[6178] ?? DecodeAndCache(6178, 247305, 7);
	}

	public static string GetText6179()
	{
		return CachedStrings[6179] ?? DecodeAndCache(6179, 247312, 16);
	}

	public static string GetText6180()
	{
		return CachedStrings[6180] ?? DecodeAndCache(6180, 247328, 7);
	}

	/// <summary>
	/// No gap precedes this call, because GetText6180 gives 247328 + 7 = 247335, exactly this
	/// second value.
	/// </summary>
	public static string GetText6181()
	{
		return CachedStrings[6181] ?? DecodeAndCache(6181, 247335, 16);
	}

	public static string GetText6182()
	{
		return CachedStrings[6182] ?? DecodeAndCache(6182, 247351, 18);
	}

	/// <summary>
	/// 27 is the largest third value in this range: 247369 + 27 = 247396 feeds GetText6184.
	/// </summary>
	public static string GetText6183()
	{
		return CachedStrings[6183] ?? DecodeAndCache(6183, 247369, 27);
	}

	public static string GetText6184()
	{
		return CachedStrings[6184] ?? DecodeAndCache(6184, 247396, 8);
	}

	public static string GetText6185()
	{
		return CachedStrings[6185] ?? DecodeAndCache(6185, 247404, 17);
	}

	public static string GetText6186()
	{
		return CachedStrings[6186] ?? DecodeAndCache(6186, 247421, 3);
	}

	public static string GetText6187()
	{
		return CachedStrings[6187] ?? DecodeAndCache(6187, 247424, 2);
	}

	public static string GetText6188()
	{
		return CachedStrings[6188] ?? DecodeAndCache(6188, 247426, 3);
	}

	public static string GetText6189()
	{
		return CachedStrings[6189] ?? DecodeAndCache(6189, 247429, 2);
	}

	public static string GetText6190()
	{
		return CachedStrings[6190] ?? DecodeAndCache(6190, 247431, 5);
	}

	/// <summary>
	/// 247436 + 6 = 247442, which GetText6192 passes; its 4 then gives 247446 for GetText6193.
	/// </summary>
	public static string GetText6191()
	{
		return CachedStrings[6191] ?? DecodeAndCache(6191, 247436, 6);
	}

	public static string GetText6192()
	{
		return CachedStrings[6192] ?? DecodeAndCache(6192, 247442, 4);
	}

	public static string GetText6193()
	{
		return CachedStrings[6193] ?? DecodeAndCache(6193, 247446, 6);
	}

	public static string GetText6194()
	{
		return CachedStrings[6194] ?? DecodeAndCache(6194, 247452, 8);
	}

	public static string GetText6195()
	{
		return CachedStrings[6195] ?? DecodeAndCache(6195, 247460, 3);
	}

	public static string GetText6196()
	{
		return CachedStrings[6196] ?? DecodeAndCache(6196, 247463, 7);
	}

	public static string GetText6197()
	{
		return CachedStrings[6197] ?? DecodeAndCache(6197, 247470, 5);
	}

	public static string GetText6198()
	{
		return CachedStrings[6198] ?? DecodeAndCache(6198, 247475, 11);
	}

	public static string GetText6199()
	{
		return CachedStrings[6199] ?? DecodeAndCache(6199, 247486, 20);
	}

	public static string GetText6200()
	{
		return CachedStrings[6200] ?? DecodeAndCache(6200, 247506, 11);
	}

	public static string GetText6201()
	{
		return CachedStrings[6201] ?? DecodeAndCache(6201, 247517, 14);
	}

	/// <summary>
	/// 247531 + 23 = 247554 for GetText6203, whose 20 then gives 247574 for GetText6204.
	/// </summary>
	public static string GetText6202()
	{
		return CachedStrings[6202] ?? DecodeAndCache(6202, 247531, 23);
	}

	public static string GetText6203()
	{
		return CachedStrings[6203] ?? DecodeAndCache(6203, 247554, 20);
	}

	public static string GetText6204()
	{
		return CachedStrings[6204] ?? DecodeAndCache(6204, 247574, 10);
	}

	/// <summary>
	/// 247584 + 19 = 247603, the second value of GetText6206, whose 2 gives 247605 for GetText6207.
	/// </summary>
	public static string GetText6205()
	{
		return CachedStrings[6205] ?? DecodeAndCache(6205, 247584, 19);
	}

	public static string GetText6206()
	{
		return CachedStrings[6206] ?? DecodeAndCache(6206, 247603, 2);
	}

	public static string GetText6207()
	{
		return CachedStrings[6207] ?? DecodeAndCache(6207, 247605, 4);
	}

	public static string GetText6208()
	{
		return CachedStrings[6208] ?? DecodeAndCache(6208, 247609, 3);
	}

	public static string GetText6209()
	{
		return CachedStrings[6209] ?? DecodeAndCache(6209, 247612, 2);
	}

	public static string GetText6210()
	{
		return CachedStrings[6210] ?? DecodeAndCache(6210, 247614, 3);
	}

	public static string GetText6211()
	{
		return CachedStrings[6211] ?? DecodeAndCache(6211, 247617, 9);
	}

	public static string GetText6212()
	{
		return CachedStrings[6212] ?? DecodeAndCache(6212, 247626, 3);
	}

	public static string GetText6213()
	{
		return CachedStrings[6213] ?? DecodeAndCache(6213, 247629, 12);
	}

	public static string GetText6214()
	{
		return CachedStrings[6214] ?? DecodeAndCache(6214, 247641, 5);
	}

	/// <summary>
	/// Last accessor: 247646 + 4 = 247650 closes the chain that began at 247038, a span of 612 that
	/// equals the sum of all third values here.
	/// </summary>
	public static string GetText6215()
	{
		return CachedStrings[6215] ?? DecodeAndCache(6215, 247646, 4);
	}
}
