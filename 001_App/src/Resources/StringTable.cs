/*
 * Serves a run of fixed strings by number, 4793 through 5137. Each accessor reads its own slot of
 * the shared Cache and returns that value when it is not null; only a null slot sends the call to
 * Decode with the same number, a start offset and a length. The spans sit end to end with no gaps:
 * every offset equals the previous offset plus the previous length, so the run starts at 229483
 * and the last span, 5137 at 237547 with length 4, ends at 237551. No accessor writes to Cache or
 * calls another accessor, so they can be called in any order.
 */
namespace Resources
{
	internal partial class StringTable
	{
		/// <summary>
		/// Opens the run at 229483: a null slot 4793 sends Decode a 25-long span, and 229483 + 25 =
		/// 229508 is exactly where 4794 starts.
		/// </summary>
		public static string ResourceString4793()
		{
			// The slot is read once into cached, so the value tested for null is the same value
			// returned, even if slot 4793 changes between the two.
			string cached = StringTable.Cache[4793];
			// The ?? calls Decode only when the slot is null; this method writes nothing back to
			// Cache, so while the slot stays null each call decodes again.
			return cached ?? StringTable.Decode(4793, 229483, 25);
		}

		/// <summary>
		/// 4794 is 111 long, 229508 to 229619; the slot index, Decode's first argument and the
		/// method name must all stay 4794 together, or they stop naming one entry.
		/// </summary>
		public static string ResourceString4794()
		{
			string cached = StringTable.Cache[4794];
			return cached ?? StringTable.Decode(4794, 229508, 111);
		}

		/// <summary>
		/// 4795 takes 147 positions: 229619 + 147 = 229766, which is the offset 4796 hands to
		/// Decode, so the two spans meet without overlap.
		/// </summary>
		public static string ResourceString4795()
		{
			string cached = StringTable.Cache[4795];
			return cached ?? StringTable.Decode(4795, 229619, 147);
		}

		public static string ResourceString4796()
		{
			// Whatever Decode returns on a miss goes straight back to the caller, so a null from
			// Decode for 4796 would reach the caller as null.
			string cached = StringTable.Cache[4796];
			return cached ?? StringTable.Decode(4796, 229766, 36);
		}

		/// <summary>
		/// 4797 covers 229802 to 229917; changing its 115 without moving every later offset by the
		/// same amount would open a gap or an overlap with 4798.
		/// </summary>
		public static string ResourceString4797()
		{
			string cached = StringTable.Cache[4797];
			return cached ?? StringTable.Decode(4797, 229802, 115);
		}

		/// <summary>
		/// 4798 is 151 long, 229917 to 230068, the second longest span in the file, and 4799
		/// resumes at exactly 230068.
		/// </summary>
		public static string ResourceString4798()
		{
			string cached = StringTable.Cache[4798];
			return cached ?? StringTable.Decode(4798, 229917, 151);
		}

		public static string ResourceString4799()
		{
			// A static method with no parameters: it needs no instance of StringTable, and the
			// only state it reads is the static Cache.
			string cached = StringTable.Cache[4799];
			return cached ?? StringTable.Decode(4799, 230068, 36);
		}

		public static string ResourceString4800()
		{
			// 4800 spans 44 from 230104 and ends at 230148, the start of 4801; removing this entry
			// would leave those 44 positions covered by no span.
			string cached = StringTable.Cache[4800];
			return cached ?? StringTable.Decode(4800, 230104, 44);
		}

		/// <summary>
		/// 4801 shares length 36 with 4796, 4799 and 4803, but each begins at its own offset, so
		/// equal lengths never mean the same span.
		/// </summary>
		public static string ResourceString4801()
		{
			string cached = StringTable.Cache[4801];
			return cached ?? StringTable.Decode(4801, 230148, 36);
		}

		public static string ResourceString4802()
		{
			// 4802: 230184 + 33 = 230217, where 4803 begins; an entry inserted after this one
			// would have to start at 230217 and push the rest forward.
			string cached = StringTable.Cache[4802];
			return cached ?? StringTable.Decode(4802, 230184, 33);
		}

		public static string ResourceString4803()
		{
			string cached = StringTable.Cache[4803];
			return cached ?? StringTable.Decode(4803, 230217, 36);
		}

		public static string ResourceString4804()
		{
			// 4804 is only 7 long, 230253 to 230260; short spans go through the same null check
			// and Decode call as long ones.
			string cached = StringTable.Cache[4804];
			return cached ?? StringTable.Decode(4804, 230253, 7);
		}

		public static string ResourceString4805()
		{
			string cached = StringTable.Cache[4805];
			return cached ?? StringTable.Decode(4805, 230260, 37);
		}

		public static string ResourceString4806()
		{
			// 4806 covers six positions, 230297 to 230303, and 4807 picks up at 230303 for
			// seventeen more.
			string cached = StringTable.Cache[4806];
			return cached ?? StringTable.Decode(4806, 230297, 6);
		}

		public static string ResourceString4807()
		{
			string cached = StringTable.Cache[4807];
			return cached ?? StringTable.Decode(4807, 230303, 17);
		}

		public static string ResourceString4808()
		{
			// 4808 at 230320 with length 32 ends at 230352, where 4809 starts its 23-long span.
			string cached = StringTable.Cache[4808];
			return cached ?? StringTable.Decode(4808, 230320, 32);
		}

		public static string ResourceString4809()
		{
			string cached = StringTable.Cache[4809];
			return cached ?? StringTable.Decode(4809, 230352, 23);
		}

		public static string ResourceString4810()
		{
			string cached = StringTable.Cache[4810];
			return cached ?? StringTable.Decode(4810, 230375, 25);
		}

		/// <summary>
		/// 4811 runs 88 from 230400 to 230488; 4815 has the same length but starts at 230553, so
		/// the two never share positions.
		/// </summary>
		public static string ResourceString4811()
		{
			string cached = StringTable.Cache[4811];
			return cached ?? StringTable.Decode(4811, 230400, 88);
		}

		public static string ResourceString4812()
		{
			// Nothing here catches exceptions, so anything thrown by the Cache index or by Decode
			// for 4812 reaches the caller unchanged.
			string cached = StringTable.Cache[4812];
			return cached ?? StringTable.Decode(4812, 230488, 14);
		}

		public static string ResourceString4813()
		{
			string cached = StringTable.Cache[4813];
			return cached ?? StringTable.Decode(4813, 230502, 15);
		}

		public static string ResourceString4814()
		{
			string cached = StringTable.Cache[4814];
			return cached ?? StringTable.Decode(4814, 230517, 36);
		}

		public static string ResourceString4815()
		{
			// 4815: 230553 + 88 = 230641, the offset used by 4816; the chain holds only while both
			// numbers stay in step.
			string cached = StringTable.Cache[4815];
			return cached ?? StringTable.Decode(4815, 230553, 88);
		}

		public static string ResourceString4816()
		{
			string cached = StringTable.Cache[4816];
			return cached ?? StringTable.Decode(4816, 230641, 36);
		}

		public static string ResourceString4817()
		{
			string cached = StringTable.Cache[4817];
			return cached ?? StringTable.Decode(4817, 230677, 36);
		}

		public static string ResourceString4818()
		{
			// 4818 takes 73 positions from 230713 to 230786, and 4819's 9-long span follows at
			// once.
			string cached = StringTable.Cache[4818];
			return cached ?? StringTable.Decode(4818, 230713, 73);
		}

		public static string ResourceString4819()
		{
			string cached = StringTable.Cache[4819];
			return cached ?? StringTable.Decode(4819, 230786, 9);
		}

		public static string ResourceString4820()
		{
			string cached = StringTable.Cache[4820];
			return cached ?? StringTable.Decode(4820, 230795, 36);
		}

		public static string ResourceString4821()
		{
			// 4821 is 30 long, 230831 to 230861, then 4822 picks up for seven more positions.
			string cached = StringTable.Cache[4821];
			return cached ?? StringTable.Decode(4821, 230831, 30);
		}

		public static string ResourceString4822()
		{
			string cached = StringTable.Cache[4822];
			return cached ?? StringTable.Decode(4822, 230861, 7);
		}

		public static string ResourceString4823()
		{
			string cached = StringTable.Cache[4823];
			return cached ?? StringTable.Decode(4823, 230868, 23);
		}

		public static string ResourceString4824()
		{
			// A non-null slot for 4824 is returned as is; the span at 230891 with length 36 is
			// then never read by this call.
			string cached = StringTable.Cache[4824];
			return cached ?? StringTable.Decode(4824, 230891, 36);
		}

		public static string ResourceString4825()
		{
			string cached = StringTable.Cache[4825];
			return cached ?? StringTable.Decode(4825, 230927, 36);
		}

		public static string ResourceString4826()
		{
			// 4826: 230963 + 20 = 230983, so 4827's 6-long span follows directly with nothing in
			// between.
			string cached = StringTable.Cache[4826];
			return cached ?? StringTable.Decode(4826, 230963, 20);
		}

		public static string ResourceString4827()
		{
			string cached = StringTable.Cache[4827];
			return cached ?? StringTable.Decode(4827, 230983, 6);
		}

		public static string ResourceString4828()
		{
			// 4828 runs from 230989 to 231023, 34 positions, and 4829 starts at 231023.
			string cached = StringTable.Cache[4828];
			return cached ?? StringTable.Decode(4828, 230989, 34);
		}

		public static string ResourceString4829()
		{
			string cached = StringTable.Cache[4829];
			return cached ?? StringTable.Decode(4829, 231023, 36);
		}

		public static string ResourceString4830()
		{
			string cached = StringTable.Cache[4830];
			return cached ?? StringTable.Decode(4830, 231059, 37);
		}

		public static string ResourceString4831()
		{
			// 4831 is 11 long, 231096 to 231107; 4832 starts at 231107, so this span's end and the
			// next start are one number.
			string cached = StringTable.Cache[4831];
			return cached ?? StringTable.Decode(4831, 231096, 11);
		}

		public static string ResourceString4832()
		{
			string cached = StringTable.Cache[4832];
			return cached ?? StringTable.Decode(4832, 231107, 36);
		}

		public static string ResourceString4833()
		{
			// 4833: 231143 + 16 = 231159, the start of 4834.
			string cached = StringTable.Cache[4833];
			return cached ?? StringTable.Decode(4833, 231143, 16);
		}

		public static string ResourceString4834()
		{
			string cached = StringTable.Cache[4834];
			return cached ?? StringTable.Decode(4834, 231159, 36);
		}

		public static string ResourceString4835()
		{
			string cached = StringTable.Cache[4835];
			return cached ?? StringTable.Decode(4835, 231195, 36);
		}

		public static string ResourceString4836()
		{
			// 4836 covers 231231 to 231243, twelve positions, and 4837 starts right after.
			string cached = StringTable.Cache[4836];
			return cached ?? StringTable.Decode(4836, 231231, 12);
		}

		public static string ResourceString4837()
		{
			// 4837 is 2 long, one of the shortest spans here: 231243 to 231245; a span this short
			// still costs a full Decode call on a miss.
			string cached = StringTable.Cache[4837];
			return cached ?? StringTable.Decode(4837, 231243, 2);
		}

		public static string ResourceString4838()
		{
			// 4838 is 120 long, 231245 to 231365; the next offset, 4839's, is exactly that end.
			string cached = StringTable.Cache[4838];
			return cached ?? StringTable.Decode(4838, 231245, 120);
		}

		public static string ResourceString4839()
		{
			string cached = StringTable.Cache[4839];
			return cached ?? StringTable.Decode(4839, 231365, 49);
		}

		public static string ResourceString4840()
		{
			// 4840: 231414 + 10 = 231424, where 4841 begins its 45-long span.
			string cached = StringTable.Cache[4840];
			return cached ?? StringTable.Decode(4840, 231414, 10);
		}

		public static string ResourceString4841()
		{
			string cached = StringTable.Cache[4841];
			return cached ?? StringTable.Decode(4841, 231424, 45);
		}

		public static string ResourceString4842()
		{
			string cached = StringTable.Cache[4842];
			return cached ?? StringTable.Decode(4842, 231469, 6);
		}

		public static string ResourceString4843()
		{
			// 4843 at 231475 with length 46 reaches 231521, the offset 4844 passes to Decode.
			string cached = StringTable.Cache[4843];
			return cached ?? StringTable.Decode(4843, 231475, 46);
		}

		public static string ResourceString4844()
		{
			string cached = StringTable.Cache[4844];
			return cached ?? StringTable.Decode(4844, 231521, 36);
		}

		public static string ResourceString4845()
		{
			string cached = StringTable.Cache[4845];
			return cached ?? StringTable.Decode(4845, 231557, 36);
		}

		public static string ResourceString4846()
		{
			// 4846 covers 53 positions from 231593 to 231646; if the slot is already set, those
			// positions are not touched.
			string cached = StringTable.Cache[4846];
			return cached ?? StringTable.Decode(4846, 231593, 53);
		}

		public static string ResourceString4847()
		{
			string cached = StringTable.Cache[4847];
			return cached ?? StringTable.Decode(4847, 231646, 36);
		}

		public static string ResourceString4848()
		{
			// 4848 is ten long, 231682 to 231692, followed by 4849's 34.
			string cached = StringTable.Cache[4848];
			return cached ?? StringTable.Decode(4848, 231682, 10);
		}

		public static string ResourceString4849()
		{
			string cached = StringTable.Cache[4849];
			return cached ?? StringTable.Decode(4849, 231692, 34);
		}

		public static string ResourceString4850()
		{
			// The method depends on no other accessor, so calling 4850 first or last gives the
			// same result for the same Cache and Decode.
			string cached = StringTable.Cache[4850];
			return cached ?? StringTable.Decode(4850, 231726, 15);
		}

		public static string ResourceString4851()
		{
			string cached = StringTable.Cache[4851];
			return cached ?? StringTable.Decode(4851, 231741, 36);
		}

		public static string ResourceString4852()
		{
			string cached = StringTable.Cache[4852];
			return cached ?? StringTable.Decode(4852, 231777, 36);
		}

		public static string ResourceString4853()
		{
			// 4853 covers 231813 to 231821, eight positions, and 4854 begins at 231821.
			string cached = StringTable.Cache[4853];
			return cached ?? StringTable.Decode(4853, 231813, 8);
		}

		public static string ResourceString4854()
		{
			// 4854 is 64 long: 231821 + 64 = 231885, which 4855 uses as its offset.
			string cached = StringTable.Cache[4854];
			return cached ?? StringTable.Decode(4854, 231821, 64);
		}

		public static string ResourceString4855()
		{
			string cached = StringTable.Cache[4855];
			return cached ?? StringTable.Decode(4855, 231885, 24);
		}

		public static string ResourceString4856()
		{
			// 4856 takes three positions, 231909 to 231912, and 4857 resumes at 231912.
			string cached = StringTable.Cache[4856];
			return cached ?? StringTable.Decode(4856, 231909, 3);
		}

		public static string ResourceString4857()
		{
			string cached = StringTable.Cache[4857];
			return cached ?? StringTable.Decode(4857, 231912, 16);
		}

		public static string ResourceString4858()
		{
			string cached = StringTable.Cache[4858];
			return cached ?? StringTable.Decode(4858, 231928, 34);
		}

		public static string ResourceString4859()
		{
			// 4859 and 4860 sit back to back with lengths 2 and 3: 231962 to 231964, then 231964
			// to 231967.
			string cached = StringTable.Cache[4859];
			return cached ?? StringTable.Decode(4859, 231962, 2);
		}

		public static string ResourceString4860()
		{
			string cached = StringTable.Cache[4860];
			return cached ?? StringTable.Decode(4860, 231964, 3);
		}

		public static string ResourceString4861()
		{
			string cached = StringTable.Cache[4861];
			return cached ?? StringTable.Decode(4861, 231967, 22);
		}

		public static string ResourceString4862()
		{
			// 4862: 231989 + 33 = 232022, the offset for 4863.
			string cached = StringTable.Cache[4862];
			return cached ?? StringTable.Decode(4862, 231989, 33);
		}

		public static string ResourceString4863()
		{
			string cached = StringTable.Cache[4863];
			return cached ?? StringTable.Decode(4863, 232022, 14);
		}

		public static string ResourceString4864()
		{
			// 4864 is five long, 232036 to 232041; 4866 has the same length at 232052.
			string cached = StringTable.Cache[4864];
			return cached ?? StringTable.Decode(4864, 232036, 5);
		}

		public static string ResourceString4865()
		{
			string cached = StringTable.Cache[4865];
			return cached ?? StringTable.Decode(4865, 232041, 11);
		}

		public static string ResourceString4866()
		{
			string cached = StringTable.Cache[4866];
			return cached ?? StringTable.Decode(4866, 232052, 5);
		}

		public static string ResourceString4867()
		{
			// 4867 covers 232057 to 232066, nine positions, directly after 4866.
			string cached = StringTable.Cache[4867];
			return cached ?? StringTable.Decode(4867, 232057, 9);
		}

		public static string ResourceString4868()
		{
			string cached = StringTable.Cache[4868];
			return cached ?? StringTable.Decode(4868, 232066, 7);
		}

		public static string ResourceString4869()
		{
			string cached = StringTable.Cache[4869];
			return cached ?? StringTable.Decode(4869, 232073, 10);
		}

		public static string ResourceString4870()
		{
			// 4870 at 232083 with length 7 ends at 232090, where 4871 starts an 18-long span.
			string cached = StringTable.Cache[4870];
			return cached ?? StringTable.Decode(4870, 232083, 7);
		}

		public static string ResourceString4871()
		{
			string cached = StringTable.Cache[4871];
			return cached ?? StringTable.Decode(4871, 232090, 18);
		}

		public static string ResourceString4872()
		{
			// 4872 and 4873 are both ten long: 232108 to 232118, then 232118 to 232128.
			string cached = StringTable.Cache[4872];
			return cached ?? StringTable.Decode(4872, 232108, 10);
		}

		public static string ResourceString4873()
		{
			string cached = StringTable.Cache[4873];
			return cached ?? StringTable.Decode(4873, 232118, 10);
		}

		public static string ResourceString4874()
		{
			string cached = StringTable.Cache[4874];
			return cached ?? StringTable.Decode(4874, 232128, 8);
		}

		public static string ResourceString4875()
		{
			string cached = StringTable.Cache[4875];
			return cached ?? StringTable.Decode(4875, 232136, 6);
		}

		public static string ResourceString4876()
		{
			// 4876: 232142 + 18 = 232160, the start handed to Decode by 4877.
			string cached = StringTable.Cache[4876];
			return cached ?? StringTable.Decode(4876, 232142, 18);
		}

		public static string ResourceString4877()
		{
			string cached = StringTable.Cache[4877];
			return cached ?? StringTable.Decode(4877, 232160, 5);
		}

		public static string ResourceString4878()
		{
			// 4878 and 4879 are both 15 long, 232165 to 232180 and 232180 to 232195.
			string cached = StringTable.Cache[4878];
			return cached ?? StringTable.Decode(4878, 232165, 15);
		}

		public static string ResourceString4879()
		{
			string cached = StringTable.Cache[4879];
			return cached ?? StringTable.Decode(4879, 232180, 15);
		}

		public static string ResourceString4880()
		{
			string cached = StringTable.Cache[4880];
			return cached ?? StringTable.Decode(4880, 232195, 17);
		}

		public static string ResourceString4881()
		{
			string cached = StringTable.Cache[4881];
			return cached ?? StringTable.Decode(4881, 232212, 14);
		}

		public static string ResourceString4882()
		{
			// 4882 covers 232226 to 232236, ten positions, and 4883 starts at 232236.
			string cached = StringTable.Cache[4882];
			return cached ?? StringTable.Decode(4882, 232226, 10);
		}

		public static string ResourceString4883()
		{
			string cached = StringTable.Cache[4883];
			return cached ?? StringTable.Decode(4883, 232236, 11);
		}

		public static string ResourceString4884()
		{
			string cached = StringTable.Cache[4884];
			return cached ?? StringTable.Decode(4884, 232247, 12);
		}

		public static string ResourceString4885()
		{
			// 4885 is 16 long, 232259 to 232275, where 4886 begins.
			string cached = StringTable.Cache[4885];
			return cached ?? StringTable.Decode(4885, 232259, 16);
		}

		public static string ResourceString4886()
		{
			string cached = StringTable.Cache[4886];
			return cached ?? StringTable.Decode(4886, 232275, 10);
		}

		public static string ResourceString4887()
		{
			string cached = StringTable.Cache[4887];
			return cached ?? StringTable.Decode(4887, 232285, 10);
		}

		public static string ResourceString4888()
		{
			// 4888 runs 24 from 232295 to 232319, and 4889 continues at 232319.
			string cached = StringTable.Cache[4888];
			return cached ?? StringTable.Decode(4888, 232295, 24);
		}

		public static string ResourceString4889()
		{
			string cached = StringTable.Cache[4889];
			return cached ?? StringTable.Decode(4889, 232319, 18);
		}

		public static string ResourceString4890()
		{
			string cached = StringTable.Cache[4890];
			return cached ?? StringTable.Decode(4890, 232337, 9);
		}

		public static string ResourceString4891()
		{
			// 4891 is four long: 232346 + 4 = 232350, the offset of 4892.
			string cached = StringTable.Cache[4891];
			return cached ?? StringTable.Decode(4891, 232346, 4);
		}

		public static string ResourceString4892()
		{
			string cached = StringTable.Cache[4892];
			return cached ?? StringTable.Decode(4892, 232350, 6);
		}

		public static string ResourceString4893()
		{
			string cached = StringTable.Cache[4893];
			return cached ?? StringTable.Decode(4893, 232356, 9);
		}

		public static string ResourceString4894()
		{
			// 4894 and 4895 are five long each, covering 232365 to 232375 between them.
			string cached = StringTable.Cache[4894];
			return cached ?? StringTable.Decode(4894, 232365, 5);
		}

		public static string ResourceString4895()
		{
			string cached = StringTable.Cache[4895];
			return cached ?? StringTable.Decode(4895, 232370, 5);
		}

		public static string ResourceString4896()
		{
			string cached = StringTable.Cache[4896];
			return cached ?? StringTable.Decode(4896, 232375, 7);
		}

		public static string ResourceString4897()
		{
			// 4897: 232382 + 4 = 232386, the start of 4898.
			string cached = StringTable.Cache[4897];
			return cached ?? StringTable.Decode(4897, 232382, 4);
		}

		public static string ResourceString4898()
		{
			string cached = StringTable.Cache[4898];
			return cached ?? StringTable.Decode(4898, 232386, 8);
		}

		public static string ResourceString4899()
		{
			string cached = StringTable.Cache[4899];
			return cached ?? StringTable.Decode(4899, 232394, 11);
		}

		public static string ResourceString4900()
		{
			// 4900 covers 232405 to 232410, five positions.
			string cached = StringTable.Cache[4900];
			return cached ?? StringTable.Decode(4900, 232405, 5);
		}

		public static string ResourceString4901()
		{
			string cached = StringTable.Cache[4901];
			return cached ?? StringTable.Decode(4901, 232410, 4);
		}

		public static string ResourceString4902()
		{
			// 4901 and 4902 are four long each, 232410 to 232418 together; 4903 starts at 232418.
			string cached = StringTable.Cache[4902];
			return cached ?? StringTable.Decode(4902, 232414, 4);
		}

		public static string ResourceString4903()
		{
			string cached = StringTable.Cache[4903];
			return cached ?? StringTable.Decode(4903, 232418, 21);
		}

		public static string ResourceString4904()
		{
			string cached = StringTable.Cache[4904];
			return cached ?? StringTable.Decode(4904, 232439, 16);
		}

		public static string ResourceString4905()
		{
			string cached = StringTable.Cache[4905];
			return cached ?? StringTable.Decode(4905, 232455, 25);
		}

		public static string ResourceString4906()
		{
			// 4906 and 4907 are 24 long each: 232480 to 232504, then 232504 to 232528.
			string cached = StringTable.Cache[4906];
			return cached ?? StringTable.Decode(4906, 232480, 24);
		}

		public static string ResourceString4907()
		{
			string cached = StringTable.Cache[4907];
			return cached ?? StringTable.Decode(4907, 232504, 24);
		}

		public static string ResourceString4908()
		{
			string cached = StringTable.Cache[4908];
			return cached ?? StringTable.Decode(4908, 232528, 10);
		}

		public static string ResourceString4909()
		{
			string cached = StringTable.Cache[4909];
			return cached ?? StringTable.Decode(4909, 232538, 12);
		}

		public static string ResourceString4910()
		{
			// 4910 covers 232550 to 232562, twelve positions, the same length as 4909 just before
			// it.
			string cached = StringTable.Cache[4910];
			return cached ?? StringTable.Decode(4910, 232550, 12);
		}

		public static string ResourceString4911()
		{
			string cached = StringTable.Cache[4911];
			return cached ?? StringTable.Decode(4911, 232562, 16);
		}

		public static string ResourceString4912()
		{
			// 4912: 232578 + 19 = 232597, where 4913 begins.
			string cached = StringTable.Cache[4912];
			return cached ?? StringTable.Decode(4912, 232578, 19);
		}

		public static string ResourceString4913()
		{
			string cached = StringTable.Cache[4913];
			return cached ?? StringTable.Decode(4913, 232597, 18);
		}

		public static string ResourceString4914()
		{
			// 4914 at 232615 with length 18 ends at 232633; 4913 before it has the same length.
			string cached = StringTable.Cache[4914];
			return cached ?? StringTable.Decode(4914, 232615, 18);
		}

		public static string ResourceString4915()
		{
			string cached = StringTable.Cache[4915];
			return cached ?? StringTable.Decode(4915, 232633, 16);
		}

		public static string ResourceString4916()
		{
			string cached = StringTable.Cache[4916];
			return cached ?? StringTable.Decode(4916, 232649, 16);
		}

		public static string ResourceString4917()
		{
			// 4917 is 30 long, 232665 to 232695, and 4918 picks up there.
			string cached = StringTable.Cache[4917];
			return cached ?? StringTable.Decode(4917, 232665, 30);
		}

		public static string ResourceString4918()
		{
			string cached = StringTable.Cache[4918];
			return cached ?? StringTable.Decode(4918, 232695, 20);
		}

		public static string ResourceString4919()
		{
			string cached = StringTable.Cache[4919];
			return cached ?? StringTable.Decode(4919, 232715, 23);
		}

		public static string ResourceString4920()
		{
			// 4920: 232738 + 21 = 232759, the start of 4921's six-long span.
			string cached = StringTable.Cache[4920];
			return cached ?? StringTable.Decode(4920, 232738, 21);
		}

		public static string ResourceString4921()
		{
			string cached = StringTable.Cache[4921];
			return cached ?? StringTable.Decode(4921, 232759, 6);
		}

		public static string ResourceString4922()
		{
			string cached = StringTable.Cache[4922];
			return cached ?? StringTable.Decode(4922, 232765, 7);
		}

		public static string ResourceString4923()
		{
			string cached = StringTable.Cache[4923];
			return cached ?? StringTable.Decode(4923, 232772, 18);
		}

		public static string ResourceString4924()
		{
			// 4924 is 27 long, 232790 to 232817.
			string cached = StringTable.Cache[4924];
			return cached ?? StringTable.Decode(4924, 232790, 27);
		}

		public static string ResourceString4925()
		{
			string cached = StringTable.Cache[4925];
			return cached ?? StringTable.Decode(4925, 232817, 37);
		}

		public static string ResourceString4926()
		{
			// 4926 covers 39 positions, 232854 to 232893, and 4927 resumes at 232893.
			string cached = StringTable.Cache[4926];
			return cached ?? StringTable.Decode(4926, 232854, 39);
		}

		public static string ResourceString4927()
		{
			string cached = StringTable.Cache[4927];
			return cached ?? StringTable.Decode(4927, 232893, 15);
		}

		public static string ResourceString4928()
		{
			string cached = StringTable.Cache[4928];
			return cached ?? StringTable.Decode(4928, 232908, 10);
		}

		public static string ResourceString4929()
		{
			string cached = StringTable.Cache[4929];
			return cached ?? StringTable.Decode(4929, 232918, 14);
		}

		public static string ResourceString4930()
		{
			// 4930 and 4931 are four long each, 232932 to 232940 together.
			string cached = StringTable.Cache[4930];
			return cached ?? StringTable.Decode(4930, 232932, 4);
		}

		public static string ResourceString4931()
		{
			string cached = StringTable.Cache[4931];
			return cached ?? StringTable.Decode(4931, 232936, 4);
		}

		public static string ResourceString4932()
		{
			string cached = StringTable.Cache[4932];
			return cached ?? StringTable.Decode(4932, 232940, 6);
		}

		public static string ResourceString4933()
		{
			string cached = StringTable.Cache[4933];
			return cached ?? StringTable.Decode(4933, 232946, 5);
		}

		public static string ResourceString4934()
		{
			string cached = StringTable.Cache[4934];
			return cached ?? StringTable.Decode(4934, 232951, 10);
		}

		public static string ResourceString4935()
		{
			// 4935 is 51 long: 232961 + 51 = 233012, where 4936 starts.
			string cached = StringTable.Cache[4935];
			return cached ?? StringTable.Decode(4935, 232961, 51);
		}

		public static string ResourceString4936()
		{
			string cached = StringTable.Cache[4936];
			return cached ?? StringTable.Decode(4936, 233012, 10);
		}

		public static string ResourceString4937()
		{
			string cached = StringTable.Cache[4937];
			return cached ?? StringTable.Decode(4937, 233022, 12);
		}

		public static string ResourceString4938()
		{
			// 4938 runs 29 from 233034 to 233063, the offset of 4939.
			string cached = StringTable.Cache[4938];
			return cached ?? StringTable.Decode(4938, 233034, 29);
		}

		public static string ResourceString4939()
		{
			string cached = StringTable.Cache[4939];
			return cached ?? StringTable.Decode(4939, 233063, 8);
		}

		public static string ResourceString4940()
		{
			string cached = StringTable.Cache[4940];
			return cached ?? StringTable.Decode(4940, 233071, 10);
		}

		public static string ResourceString4941()
		{
			// 4941: 233081 + 16 = 233097, the start of 4942.
			string cached = StringTable.Cache[4941];
			return cached ?? StringTable.Decode(4941, 233081, 16);
		}

		public static string ResourceString4942()
		{
			string cached = StringTable.Cache[4942];
			return cached ?? StringTable.Decode(4942, 233097, 15);
		}

		public static string ResourceString4943()
		{
			string cached = StringTable.Cache[4943];
			return cached ?? StringTable.Decode(4943, 233112, 17);
		}

		public static string ResourceString4944()
		{
			string cached = StringTable.Cache[4944];
			return cached ?? StringTable.Decode(4944, 233129, 14);
		}

		public static string ResourceString4945()
		{
			string cached = StringTable.Cache[4945];
			return cached ?? StringTable.Decode(4945, 233143, 19);
		}

		public static string ResourceString4946()
		{
			// 4946 covers 233162 to 233183, 21 positions.
			string cached = StringTable.Cache[4946];
			return cached ?? StringTable.Decode(4946, 233162, 21);
		}

		public static string ResourceString4947()
		{
			string cached = StringTable.Cache[4947];
			return cached ?? StringTable.Decode(4947, 233183, 8);
		}

		public static string ResourceString4948()
		{
			string cached = StringTable.Cache[4948];
			return cached ?? StringTable.Decode(4948, 233191, 14);
		}

		public static string ResourceString4949()
		{
			// 4949 has the longest span in the file, 166 positions from 233205 to 233371; 4950
			// starts at 233371.
			string cached = StringTable.Cache[4949];
			return cached ?? StringTable.Decode(4949, 233205, 166);
		}

		public static string ResourceString4950()
		{
			string cached = StringTable.Cache[4950];
			return cached ?? StringTable.Decode(4950, 233371, 20);
		}

		public static string ResourceString4951()
		{
			string cached = StringTable.Cache[4951];
			return cached ?? StringTable.Decode(4951, 233391, 8);
		}

		public static string ResourceString4952()
		{
			// 4952: 233399 + 23 = 233422, the offset 4953 uses.
			string cached = StringTable.Cache[4952];
			return cached ?? StringTable.Decode(4952, 233399, 23);
		}

		public static string ResourceString4953()
		{
			string cached = StringTable.Cache[4953];
			return cached ?? StringTable.Decode(4953, 233422, 15);
		}

		public static string ResourceString4954()
		{
			string cached = StringTable.Cache[4954];
			return cached ?? StringTable.Decode(4954, 233437, 21);
		}

		public static string ResourceString4955()
		{
			// 4955 is 13 long, 233458 to 233471, and 4956 begins at 233471.
			string cached = StringTable.Cache[4955];
			return cached ?? StringTable.Decode(4955, 233458, 13);
		}

		public static string ResourceString4956()
		{
			string cached = StringTable.Cache[4956];
			return cached ?? StringTable.Decode(4956, 233471, 14);
		}

		public static string ResourceString4957()
		{
			string cached = StringTable.Cache[4957];
			return cached ?? StringTable.Decode(4957, 233485, 12);
		}

		public static string ResourceString4958()
		{
			string cached = StringTable.Cache[4958];
			return cached ?? StringTable.Decode(4958, 233497, 15);
		}

		public static string ResourceString4959()
		{
			// 4959 covers 27 positions, 233512 to 233539.
			string cached = StringTable.Cache[4959];
			return cached ?? StringTable.Decode(4959, 233512, 27);
		}

		public static string ResourceString4960()
		{
			string cached = StringTable.Cache[4960];
			return cached ?? StringTable.Decode(4960, 233539, 15);
		}

		public static string ResourceString4961()
		{
			string cached = StringTable.Cache[4961];
			return cached ?? StringTable.Decode(4961, 233554, 22);
		}

		public static string ResourceString4962()
		{
			// 4962: 233576 + 17 = 233593, the start of 4963.
			string cached = StringTable.Cache[4962];
			return cached ?? StringTable.Decode(4962, 233576, 17);
		}

		public static string ResourceString4963()
		{
			string cached = StringTable.Cache[4963];
			return cached ?? StringTable.Decode(4963, 233593, 13);
		}

		public static string ResourceString4964()
		{
			// 4964 runs 24 from 233606 to 233630.
			string cached = StringTable.Cache[4964];
			return cached ?? StringTable.Decode(4964, 233606, 24);
		}

		public static string ResourceString4965()
		{
			string cached = StringTable.Cache[4965];
			return cached ?? StringTable.Decode(4965, 233630, 11);
		}

		public static string ResourceString4966()
		{
			string cached = StringTable.Cache[4966];
			return cached ?? StringTable.Decode(4966, 233641, 10);
		}

		public static string ResourceString4967()
		{
			// 4967 is 25 long, 233651 to 233676, and 4968 continues at 233676.
			string cached = StringTable.Cache[4967];
			return cached ?? StringTable.Decode(4967, 233651, 25);
		}

		public static string ResourceString4968()
		{
			string cached = StringTable.Cache[4968];
			return cached ?? StringTable.Decode(4968, 233676, 16);
		}

		public static string ResourceString4969()
		{
			string cached = StringTable.Cache[4969];
			return cached ?? StringTable.Decode(4969, 233692, 21);
		}

		public static string ResourceString4970()
		{
			// 4970 and 4971 are 92 and 88 long, together covering 233713 to 233893.
			string cached = StringTable.Cache[4970];
			return cached ?? StringTable.Decode(4970, 233713, 92);
		}

		public static string ResourceString4971()
		{
			string cached = StringTable.Cache[4971];
			return cached ?? StringTable.Decode(4971, 233805, 88);
		}

		public static string ResourceString4972()
		{
			string cached = StringTable.Cache[4972];
			return cached ?? StringTable.Decode(4972, 233893, 21);
		}

		public static string ResourceString4973()
		{
			// 4973 is 55 long: 233914 + 55 = 233969, the start of 4974.
			string cached = StringTable.Cache[4973];
			return cached ?? StringTable.Decode(4973, 233914, 55);
		}

		public static string ResourceString4974()
		{
			string cached = StringTable.Cache[4974];
			return cached ?? StringTable.Decode(4974, 233969, 13);
		}

		public static string ResourceString4975()
		{
			string cached = StringTable.Cache[4975];
			return cached ?? StringTable.Decode(4975, 233982, 18);
		}

		public static string ResourceString4976()
		{
			string cached = StringTable.Cache[4976];
			return cached ?? StringTable.Decode(4976, 234000, 9);
		}

		public static string ResourceString4977()
		{
			// 4977 covers 49 positions, 234009 to 234058.
			string cached = StringTable.Cache[4977];
			return cached ?? StringTable.Decode(4977, 234009, 49);
		}

		public static string ResourceString4978()
		{
			string cached = StringTable.Cache[4978];
			return cached ?? StringTable.Decode(4978, 234058, 15);
		}

		public static string ResourceString4979()
		{
			string cached = StringTable.Cache[4979];
			return cached ?? StringTable.Decode(4979, 234073, 11);
		}

		public static string ResourceString4980()
		{
			// 4980: 234084 + 29 = 234113, where 4981 begins.
			string cached = StringTable.Cache[4980];
			return cached ?? StringTable.Decode(4980, 234084, 29);
		}

		public static string ResourceString4981()
		{
			string cached = StringTable.Cache[4981];
			return cached ?? StringTable.Decode(4981, 234113, 23);
		}

		public static string ResourceString4982()
		{
			string cached = StringTable.Cache[4982];
			return cached ?? StringTable.Decode(4982, 234136, 16);
		}

		public static string ResourceString4983()
		{
			string cached = StringTable.Cache[4983];
			return cached ?? StringTable.Decode(4983, 234152, 12);
		}

		public static string ResourceString4984()
		{
			string cached = StringTable.Cache[4984];
			return cached ?? StringTable.Decode(4984, 234164, 7);
		}

		public static string ResourceString4985()
		{
			string cached = StringTable.Cache[4985];
			return cached ?? StringTable.Decode(4985, 234171, 9);
		}

		public static string ResourceString4986()
		{
			// 4986 is 51 long, 234180 to 234231, and 4987's three-long span follows.
			string cached = StringTable.Cache[4986];
			return cached ?? StringTable.Decode(4986, 234180, 51);
		}

		public static string ResourceString4987()
		{
			string cached = StringTable.Cache[4987];
			return cached ?? StringTable.Decode(4987, 234231, 3);
		}

		public static string ResourceString4988()
		{
			string cached = StringTable.Cache[4988];
			return cached ?? StringTable.Decode(4988, 234234, 13);
		}

		public static string ResourceString4989()
		{
			string cached = StringTable.Cache[4989];
			return cached ?? StringTable.Decode(4989, 234247, 15);
		}

		public static string ResourceString4990()
		{
			string cached = StringTable.Cache[4990];
			return cached ?? StringTable.Decode(4990, 234262, 7);
		}

		public static string ResourceString4991()
		{
			string cached = StringTable.Cache[4991];
			return cached ?? StringTable.Decode(4991, 234269, 4);
		}

		public static string ResourceString4992()
		{
			string cached = StringTable.Cache[4992];
			return cached ?? StringTable.Decode(4992, 234273, 19);
		}

		public static string ResourceString4993()
		{
			// 4993 is 106 long: 234292 + 106 = 234398, the start of 4994.
			string cached = StringTable.Cache[4993];
			return cached ?? StringTable.Decode(4993, 234292, 106);
		}

		public static string ResourceString4994()
		{
			string cached = StringTable.Cache[4994];
			return cached ?? StringTable.Decode(4994, 234398, 53);
		}

		public static string ResourceString4995()
		{
			// 4995 covers 234451 to 234481, 30 positions.
			string cached = StringTable.Cache[4995];
			return cached ?? StringTable.Decode(4995, 234451, 30);
		}

		public static string ResourceString4996()
		{
			string cached = StringTable.Cache[4996];
			return cached ?? StringTable.Decode(4996, 234481, 8);
		}

		public static string ResourceString4997()
		{
			string cached = StringTable.Cache[4997];
			return cached ?? StringTable.Decode(4997, 234489, 10);
		}

		public static string ResourceString4998()
		{
			string cached = StringTable.Cache[4998];
			return cached ?? StringTable.Decode(4998, 234499, 24);
		}

		public static string ResourceString4999()
		{
			// 4999 is 59 long, 234523 to 234582, where 5000 starts.
			string cached = StringTable.Cache[4999];
			return cached ?? StringTable.Decode(4999, 234523, 59);
		}

		public static string ResourceString5000()
		{
			// 5000: 234582 + 27 = 234609; the method number passing 5000 does not change the
			// chain.
			string cached = StringTable.Cache[5000];
			return cached ?? StringTable.Decode(5000, 234582, 27);
		}

		public static string ResourceString5001()
		{
			string cached = StringTable.Cache[5001];
			return cached ?? StringTable.Decode(5001, 234609, 7);
		}

		public static string ResourceString5002()
		{
			string cached = StringTable.Cache[5002];
			return cached ?? StringTable.Decode(5002, 234616, 17);
		}

		public static string ResourceString5003()
		{
			string cached = StringTable.Cache[5003];
			return cached ?? StringTable.Decode(5003, 234633, 4);
		}

		public static string ResourceString5004()
		{
			string cached = StringTable.Cache[5004];
			return cached ?? StringTable.Decode(5004, 234637, 7);
		}

		public static string ResourceString5005()
		{
			// 5005 covers 74 positions, 234644 to 234718.
			string cached = StringTable.Cache[5005];
			return cached ?? StringTable.Decode(5005, 234644, 74);
		}

		public static string ResourceString5006()
		{
			string cached = StringTable.Cache[5006];
			return cached ?? StringTable.Decode(5006, 234718, 19);
		}

		public static string ResourceString5007()
		{
			string cached = StringTable.Cache[5007];
			return cached ?? StringTable.Decode(5007, 234737, 6);
		}

		public static string ResourceString5008()
		{
			string cached = StringTable.Cache[5008];
			return cached ?? StringTable.Decode(5008, 234743, 13);
		}

		public static string ResourceString5009()
		{
			string cached = StringTable.Cache[5009];
			return cached ?? StringTable.Decode(5009, 234756, 13);
		}

		public static string ResourceString5010()
		{
			// 5010 runs 15 from 234769 to 234784.
			string cached = StringTable.Cache[5010];
			return cached ?? StringTable.Decode(5010, 234769, 15);
		}

		public static string ResourceString5011()
		{
			string cached = StringTable.Cache[5011];
			return cached ?? StringTable.Decode(5011, 234784, 17);
		}

		public static string ResourceString5012()
		{
			string cached = StringTable.Cache[5012];
			return cached ?? StringTable.Decode(5012, 234801, 12);
		}

		public static string ResourceString5013()
		{
			string cached = StringTable.Cache[5013];
			return cached ?? StringTable.Decode(5013, 234813, 14);
		}

		public static string ResourceString5014()
		{
			string cached = StringTable.Cache[5014];
			return cached ?? StringTable.Decode(5014, 234827, 23);
		}

		public static string ResourceString5015()
		{
			string cached = StringTable.Cache[5015];
			return cached ?? StringTable.Decode(5015, 234850, 20);
		}

		public static string ResourceString5016()
		{
			// 5015 and 5016 are 20 long each, 234850 to 234890 together.
			string cached = StringTable.Cache[5016];
			return cached ?? StringTable.Decode(5016, 234870, 20);
		}

		public static string ResourceString5017()
		{
			// 5017 is 40 long: 234890 + 40 = 234930, the start of 5018.
			string cached = StringTable.Cache[5017];
			return cached ?? StringTable.Decode(5017, 234890, 40);
		}

		public static string ResourceString5018()
		{
			string cached = StringTable.Cache[5018];
			return cached ?? StringTable.Decode(5018, 234930, 8);
		}

		public static string ResourceString5019()
		{
			string cached = StringTable.Cache[5019];
			return cached ?? StringTable.Decode(5019, 234938, 9);
		}

		public static string ResourceString5020()
		{
			string cached = StringTable.Cache[5020];
			return cached ?? StringTable.Decode(5020, 234947, 9);
		}

		public static string ResourceString5021()
		{
			string cached = StringTable.Cache[5021];
			return cached ?? StringTable.Decode(5021, 234956, 13);
		}

		public static string ResourceString5022()
		{
			string cached = StringTable.Cache[5022];
			return cached ?? StringTable.Decode(5022, 234969, 7);
		}

		public static string ResourceString5023()
		{
			// 5023 covers 234976 to 235012, 36 positions.
			string cached = StringTable.Cache[5023];
			return cached ?? StringTable.Decode(5023, 234976, 36);
		}

		public static string ResourceString5024()
		{
			string cached = StringTable.Cache[5024];
			return cached ?? StringTable.Decode(5024, 235012, 10);
		}

		public static string ResourceString5025()
		{
			// 5025: 235022 + 49 = 235071, where 5026 begins.
			string cached = StringTable.Cache[5025];
			return cached ?? StringTable.Decode(5025, 235022, 49);
		}

		public static string ResourceString5026()
		{
			string cached = StringTable.Cache[5026];
			return cached ?? StringTable.Decode(5026, 235071, 27);
		}

		public static string ResourceString5027()
		{
			string cached = StringTable.Cache[5027];
			return cached ?? StringTable.Decode(5027, 235098, 23);
		}

		public static string ResourceString5028()
		{
			string cached = StringTable.Cache[5028];
			return cached ?? StringTable.Decode(5028, 235121, 10);
		}

		public static string ResourceString5029()
		{
			string cached = StringTable.Cache[5029];
			return cached ?? StringTable.Decode(5029, 235131, 11);
		}

		public static string ResourceString5030()
		{
			string cached = StringTable.Cache[5030];
			return cached ?? StringTable.Decode(5030, 235142, 11);
		}

		public static string ResourceString5031()
		{
			// 5031 is 36 long, 235153 to 235189.
			string cached = StringTable.Cache[5031];
			return cached ?? StringTable.Decode(5031, 235153, 36);
		}

		public static string ResourceString5032()
		{
			string cached = StringTable.Cache[5032];
			return cached ?? StringTable.Decode(5032, 235189, 10);
		}

		public static string ResourceString5033()
		{
			string cached = StringTable.Cache[5033];
			return cached ?? StringTable.Decode(5033, 235199, 29);
		}

		public static string ResourceString5034()
		{
			string cached = StringTable.Cache[5034];
			return cached ?? StringTable.Decode(5034, 235228, 23);
		}

		public static string ResourceString5035()
		{
			string cached = StringTable.Cache[5035];
			return cached ?? StringTable.Decode(5035, 235251, 4);
		}

		public static string ResourceString5036()
		{
			string cached = StringTable.Cache[5036];
			return cached ?? StringTable.Decode(5036, 235255, 10);
		}

		public static string ResourceString5037()
		{
			string cached = StringTable.Cache[5037];
			return cached ?? StringTable.Decode(5037, 235265, 11);
		}

		public static string ResourceString5038()
		{
			// 5037, 5038 and 5039 are eleven long each, covering 235265 to 235298 between them.
			string cached = StringTable.Cache[5038];
			return cached ?? StringTable.Decode(5038, 235276, 11);
		}

		public static string ResourceString5039()
		{
			string cached = StringTable.Cache[5039];
			return cached ?? StringTable.Decode(5039, 235287, 11);
		}

		public static string ResourceString5040()
		{
			// 5040 is 60 long, 235298 to 235358, and 5041 resumes at 235358.
			string cached = StringTable.Cache[5040];
			return cached ?? StringTable.Decode(5040, 235298, 60);
		}

		public static string ResourceString5041()
		{
			string cached = StringTable.Cache[5041];
			return cached ?? StringTable.Decode(5041, 235358, 41);
		}

		public static string ResourceString5042()
		{
			string cached = StringTable.Cache[5042];
			return cached ?? StringTable.Decode(5042, 235399, 74);
		}

		public static string ResourceString5043()
		{
			string cached = StringTable.Cache[5043];
			return cached ?? StringTable.Decode(5043, 235473, 62);
		}

		public static string ResourceString5044()
		{
			// 5044 is 135 long: 235535 + 135 = 235670, the start of 5045.
			string cached = StringTable.Cache[5044];
			return cached ?? StringTable.Decode(5044, 235535, 135);
		}

		public static string ResourceString5045()
		{
			string cached = StringTable.Cache[5045];
			return cached ?? StringTable.Decode(5045, 235670, 56);
		}

		public static string ResourceString5046()
		{
			string cached = StringTable.Cache[5046];
			return cached ?? StringTable.Decode(5046, 235726, 66);
		}

		public static string ResourceString5047()
		{
			string cached = StringTable.Cache[5047];
			return cached ?? StringTable.Decode(5047, 235792, 73);
		}

		public static string ResourceString5048()
		{
			// 5048 spans 134 positions, 235865 to 235999.
			string cached = StringTable.Cache[5048];
			return cached ?? StringTable.Decode(5048, 235865, 134);
		}

		public static string ResourceString5049()
		{
			string cached = StringTable.Cache[5049];
			return cached ?? StringTable.Decode(5049, 235999, 58);
		}

		public static string ResourceString5050()
		{
			// 5050: 236057 + 8 = 236065, where 5051 begins.
			string cached = StringTable.Cache[5050];
			return cached ?? StringTable.Decode(5050, 236057, 8);
		}

		public static string ResourceString5051()
		{
			string cached = StringTable.Cache[5051];
			return cached ?? StringTable.Decode(5051, 236065, 37);
		}

		public static string ResourceString5052()
		{
			// 5052 and 5053 are 72 and 73 long, together 236102 to 236247.
			string cached = StringTable.Cache[5052];
			return cached ?? StringTable.Decode(5052, 236102, 72);
		}

		public static string ResourceString5053()
		{
			string cached = StringTable.Cache[5053];
			return cached ?? StringTable.Decode(5053, 236174, 73);
		}

		public static string ResourceString5054()
		{
			// 5054 is two long, 236247 to 236249, and 5055 starts at 236249.
			string cached = StringTable.Cache[5054];
			return cached ?? StringTable.Decode(5054, 236247, 2);
		}

		public static string ResourceString5055()
		{
			string cached = StringTable.Cache[5055];
			return cached ?? StringTable.Decode(5055, 236249, 22);
		}

		public static string ResourceString5056()
		{
			string cached = StringTable.Cache[5056];
			return cached ?? StringTable.Decode(5056, 236271, 34);
		}

		public static string ResourceString5057()
		{
			string cached = StringTable.Cache[5057];
			return cached ?? StringTable.Decode(5057, 236305, 22);
		}

		public static string ResourceString5058()
		{
			// 5058 runs 80 from 236327 to 236407.
			string cached = StringTable.Cache[5058];
			return cached ?? StringTable.Decode(5058, 236327, 80);
		}

		public static string ResourceString5059()
		{
			string cached = StringTable.Cache[5059];
			return cached ?? StringTable.Decode(5059, 236407, 60);
		}

		public static string ResourceString5060()
		{
			string cached = StringTable.Cache[5060];
			return cached ?? StringTable.Decode(5060, 236467, 35);
		}

		public static string ResourceString5061()
		{
			// 5061 is 69 long: 236502 + 69 = 236571, the offset of 5062.
			string cached = StringTable.Cache[5061];
			return cached ?? StringTable.Decode(5061, 236502, 69);
		}

		public static string ResourceString5062()
		{
			string cached = StringTable.Cache[5062];
			return cached ?? StringTable.Decode(5062, 236571, 51);
		}

		public static string ResourceString5063()
		{
			string cached = StringTable.Cache[5063];
			return cached ?? StringTable.Decode(5063, 236622, 34);
		}

		public static string ResourceString5064()
		{
			string cached = StringTable.Cache[5064];
			return cached ?? StringTable.Decode(5064, 236656, 3);
		}

		public static string ResourceString5065()
		{
			// 5065 covers 75 positions, 236659 to 236734.
			string cached = StringTable.Cache[5065];
			return cached ?? StringTable.Decode(5065, 236659, 75);
		}

		public static string ResourceString5066()
		{
			string cached = StringTable.Cache[5066];
			return cached ?? StringTable.Decode(5066, 236734, 5);
		}

		public static string ResourceString5067()
		{
			string cached = StringTable.Cache[5067];
			return cached ?? StringTable.Decode(5067, 236739, 50);
		}

		public static string ResourceString5068()
		{
			// 5068 is 85 long, 236789 to 236874.
			string cached = StringTable.Cache[5068];
			return cached ?? StringTable.Decode(5068, 236789, 85);
		}

		public static string ResourceString5069()
		{
			string cached = StringTable.Cache[5069];
			return cached ?? StringTable.Decode(5069, 236874, 9);
		}

		public static string ResourceString5070()
		{
			string cached = StringTable.Cache[5070];
			return cached ?? StringTable.Decode(5070, 236883, 6);
		}

		public static string ResourceString5071()
		{
			string cached = StringTable.Cache[5071];
			return cached ?? StringTable.Decode(5071, 236889, 21);
		}

		public static string ResourceString5072()
		{
			// 5072: 236910 + 57 = 236967, where 5073 begins.
			string cached = StringTable.Cache[5072];
			return cached ?? StringTable.Decode(5072, 236910, 57);
		}

		public static string ResourceString5073()
		{
			string cached = StringTable.Cache[5073];
			return cached ?? StringTable.Decode(5073, 236967, 18);
		}

		public static string ResourceString5074()
		{
			string cached = StringTable.Cache[5074];
			return cached ?? StringTable.Decode(5074, 236985, 20);
		}

		public static string ResourceString5075()
		{
			string cached = StringTable.Cache[5075];
			return cached ?? StringTable.Decode(5075, 237005, 5);
		}

		public static string ResourceString5076()
		{
			// 5076 covers 237010 to 237017, seven positions.
			string cached = StringTable.Cache[5076];
			return cached ?? StringTable.Decode(5076, 237010, 7);
		}

		public static string ResourceString5077()
		{
			string cached = StringTable.Cache[5077];
			return cached ?? StringTable.Decode(5077, 237017, 5);
		}

		public static string ResourceString5078()
		{
			string cached = StringTable.Cache[5078];
			return cached ?? StringTable.Decode(5078, 237022, 8);
		}

		public static string ResourceString5079()
		{
			string cached = StringTable.Cache[5079];
			return cached ?? StringTable.Decode(5079, 237030, 18);
		}

		public static string ResourceString5080()
		{
			// 5080 is six long, 237048 to 237054.
			string cached = StringTable.Cache[5080];
			return cached ?? StringTable.Decode(5080, 237048, 6);
		}

		public static string ResourceString5081()
		{
			string cached = StringTable.Cache[5081];
			return cached ?? StringTable.Decode(5081, 237054, 5);
		}

		public static string ResourceString5082()
		{
			string cached = StringTable.Cache[5082];
			return cached ?? StringTable.Decode(5082, 237059, 4);
		}

		public static string ResourceString5083()
		{
			string cached = StringTable.Cache[5083];
			return cached ?? StringTable.Decode(5083, 237063, 8);
		}

		public static string ResourceString5084()
		{
			// 5084 runs 17 from 237071 to 237088.
			string cached = StringTable.Cache[5084];
			return cached ?? StringTable.Decode(5084, 237071, 17);
		}

		public static string ResourceString5085()
		{
			string cached = StringTable.Cache[5085];
			return cached ?? StringTable.Decode(5085, 237088, 5);
		}

		public static string ResourceString5086()
		{
			string cached = StringTable.Cache[5086];
			return cached ?? StringTable.Decode(5086, 237093, 9);
		}

		public static string ResourceString5087()
		{
			string cached = StringTable.Cache[5087];
			return cached ?? StringTable.Decode(5087, 237102, 18);
		}

		public static string ResourceString5088()
		{
			string cached = StringTable.Cache[5088];
			return cached ?? StringTable.Decode(5088, 237120, 11);
		}

		public static string ResourceString5089()
		{
			// 5089 is three long: 237131 + 3 = 237134, the start of 5090.
			string cached = StringTable.Cache[5089];
			return cached ?? StringTable.Decode(5089, 237131, 3);
		}

		public static string ResourceString5090()
		{
			string cached = StringTable.Cache[5090];
			return cached ?? StringTable.Decode(5090, 237134, 7);
		}

		public static string ResourceString5091()
		{
			string cached = StringTable.Cache[5091];
			return cached ?? StringTable.Decode(5091, 237141, 5);
		}

		public static string ResourceString5092()
		{
			// 5092 covers 237146 to 237149, three positions.
			string cached = StringTable.Cache[5092];
			return cached ?? StringTable.Decode(5092, 237146, 3);
		}

		public static string ResourceString5093()
		{
			string cached = StringTable.Cache[5093];
			return cached ?? StringTable.Decode(5093, 237149, 5);
		}

		public static string ResourceString5094()
		{
			string cached = StringTable.Cache[5094];
			return cached ?? StringTable.Decode(5094, 237154, 9);
		}

		public static string ResourceString5095()
		{
			// 5095: 237163 + 18 = 237181, where 5096 begins.
			string cached = StringTable.Cache[5095];
			return cached ?? StringTable.Decode(5095, 237163, 18);
		}

		public static string ResourceString5096()
		{
			string cached = StringTable.Cache[5096];
			return cached ?? StringTable.Decode(5096, 237181, 6);
		}

		public static string ResourceString5097()
		{
			string cached = StringTable.Cache[5097];
			return cached ?? StringTable.Decode(5097, 237187, 3);
		}

		public static string ResourceString5098()
		{
			string cached = StringTable.Cache[5098];
			return cached ?? StringTable.Decode(5098, 237190, 10);
		}

		public static string ResourceString5099()
		{
			// 5099 is six long, 237200 to 237206.
			string cached = StringTable.Cache[5099];
			return cached ?? StringTable.Decode(5099, 237200, 6);
		}

		public static string ResourceString5100()
		{
			string cached = StringTable.Cache[5100];
			return cached ?? StringTable.Decode(5100, 237206, 7);
		}

		public static string ResourceString5101()
		{
			string cached = StringTable.Cache[5101];
			return cached ?? StringTable.Decode(5101, 237213, 16);
		}

		public static string ResourceString5102()
		{
			string cached = StringTable.Cache[5102];
			return cached ?? StringTable.Decode(5102, 237229, 7);
		}

		public static string ResourceString5103()
		{
			// 5103 runs 16 from 237236 to 237252.
			string cached = StringTable.Cache[5103];
			return cached ?? StringTable.Decode(5103, 237236, 16);
		}

		public static string ResourceString5104()
		{
			string cached = StringTable.Cache[5104];
			return cached ?? StringTable.Decode(5104, 237252, 18);
		}

		public static string ResourceString5105()
		{
			// 5105 is 27 long, 237270 to 237297.
			string cached = StringTable.Cache[5105];
			return cached ?? StringTable.Decode(5105, 237270, 27);
		}

		public static string ResourceString5106()
		{
			string cached = StringTable.Cache[5106];
			return cached ?? StringTable.Decode(5106, 237297, 8);
		}

		public static string ResourceString5107()
		{
			string cached = StringTable.Cache[5107];
			return cached ?? StringTable.Decode(5107, 237305, 17);
		}

		public static string ResourceString5108()
		{
			string cached = StringTable.Cache[5108];
			return cached ?? StringTable.Decode(5108, 237322, 3);
		}

		public static string ResourceString5109()
		{
			// 5109 through 5111 are 2, 3 and 2 long, covering 237325 to 237332 in total.
			string cached = StringTable.Cache[5109];
			return cached ?? StringTable.Decode(5109, 237325, 2);
		}

		public static string ResourceString5110()
		{
			string cached = StringTable.Cache[5110];
			return cached ?? StringTable.Decode(5110, 237327, 3);
		}

		public static string ResourceString5111()
		{
			string cached = StringTable.Cache[5111];
			return cached ?? StringTable.Decode(5111, 237330, 2);
		}

		public static string ResourceString5112()
		{
			string cached = StringTable.Cache[5112];
			return cached ?? StringTable.Decode(5112, 237332, 5);
		}

		public static string ResourceString5113()
		{
			string cached = StringTable.Cache[5113];
			return cached ?? StringTable.Decode(5113, 237337, 6);
		}

		public static string ResourceString5114()
		{
			// 5114: 237343 + 4 = 237347, the start of 5115.
			string cached = StringTable.Cache[5114];
			return cached ?? StringTable.Decode(5114, 237343, 4);
		}

		public static string ResourceString5115()
		{
			string cached = StringTable.Cache[5115];
			return cached ?? StringTable.Decode(5115, 237347, 6);
		}

		public static string ResourceString5116()
		{
			string cached = StringTable.Cache[5116];
			return cached ?? StringTable.Decode(5116, 237353, 8);
		}

		public static string ResourceString5117()
		{
			string cached = StringTable.Cache[5117];
			return cached ?? StringTable.Decode(5117, 237361, 3);
		}

		public static string ResourceString5118()
		{
			// 5118 covers 237364 to 237371, seven positions.
			string cached = StringTable.Cache[5118];
			return cached ?? StringTable.Decode(5118, 237364, 7);
		}

		public static string ResourceString5119()
		{
			string cached = StringTable.Cache[5119];
			return cached ?? StringTable.Decode(5119, 237371, 5);
		}

		public static string ResourceString5120()
		{
			string cached = StringTable.Cache[5120];
			return cached ?? StringTable.Decode(5120, 237376, 11);
		}

		public static string ResourceString5121()
		{
			// 5121 is 20 long, 237387 to 237407.
			string cached = StringTable.Cache[5121];
			return cached ?? StringTable.Decode(5121, 237387, 20);
		}

		public static string ResourceString5122()
		{
			string cached = StringTable.Cache[5122];
			return cached ?? StringTable.Decode(5122, 237407, 11);
		}

		public static string ResourceString5123()
		{
			string cached = StringTable.Cache[5123];
			return cached ?? StringTable.Decode(5123, 237418, 14);
		}

		public static string ResourceString5124()
		{
			// 5124 runs 23 from 237432 to 237455.
			string cached = StringTable.Cache[5124];
			return cached ?? StringTable.Decode(5124, 237432, 23);
		}

		public static string ResourceString5125()
		{
			string cached = StringTable.Cache[5125];
			return cached ?? StringTable.Decode(5125, 237455, 20);
		}

		public static string ResourceString5126()
		{
			string cached = StringTable.Cache[5126];
			return cached ?? StringTable.Decode(5126, 237475, 10);
		}

		public static string ResourceString5127()
		{
			string cached = StringTable.Cache[5127];
			return cached ?? StringTable.Decode(5127, 237485, 19);
		}

		public static string ResourceString5128()
		{
			// 5128 is two long, 237504 to 237506.
			string cached = StringTable.Cache[5128];
			return cached ?? StringTable.Decode(5128, 237504, 2);
		}

		public static string ResourceString5129()
		{
			string cached = StringTable.Cache[5129];
			return cached ?? StringTable.Decode(5129, 237506, 4);
		}

		public static string ResourceString5130()
		{
			string cached = StringTable.Cache[5130];
			return cached ?? StringTable.Decode(5130, 237510, 3);
		}

		public static string ResourceString5131()
		{
			// 5131 and 5132 are two and three long, 237513 to 237518 together.
			string cached = StringTable.Cache[5131];
			return cached ?? StringTable.Decode(5131, 237513, 2);
		}

		public static string ResourceString5132()
		{
			string cached = StringTable.Cache[5132];
			return cached ?? StringTable.Decode(5132, 237515, 3);
		}

		public static string ResourceString5133()
		{
			string cached = StringTable.Cache[5133];
			return cached ?? StringTable.Decode(5133, 237518, 9);
		}

		public static string ResourceString5134()
		{
			string cached = StringTable.Cache[5134];
			return cached ?? StringTable.Decode(5134, 237527, 3);
		}

		public static string ResourceString5135()
		{
			// 5135 covers twelve positions, 237530 to 237542.
			string cached = StringTable.Cache[5135];
			return cached ?? StringTable.Decode(5135, 237530, 12);
		}

		public static string ResourceString5136()
		{
			string cached = StringTable.Cache[5136];
			return cached ?? StringTable.Decode(5136, 237542, 5);
		}

		/// <summary>
		/// Closes the run: 5137 starts at 237547 with length 4 and ends at 237551, so Cache must
		/// accept index 5137.
		/// </summary>
		public static string ResourceString5137()
		{
			string cached = StringTable.Cache[5137];
			// A hit returns the slot's value; a miss returns Decode's result for 5137 without
			// writing it to Cache.
			return cached ?? StringTable.Decode(5137, 237547, 4);
		}
	}
}
