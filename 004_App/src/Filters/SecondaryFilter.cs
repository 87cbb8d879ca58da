/*
 * Has the same layout as PrimaryFilter under other names: heading and summary texts, two strings
 * that start null, and a main and a fallback criteria set built fresh for each instance.
 */
using System.Collections.Generic;
using FilterRules;
using ElementCriteria;
using App.Resources;

namespace Filters
{
	public class SecondaryFilter : FilterContracts.IFilterRule, FilterContracts.INamed, ModelBases.IIdentified
	{
		public virtual string Heading
		{
			get;
			set;
		}

		public virtual string Summary
		{
			get;
			set;
		}

		public virtual string Expression
		{
			get;
			set;
		}

		public virtual string Hint
		{
			get;
			set;
		}

		public virtual ElementCriteria.IFilterCriteria Filter
		{
			get;
			set;
		}

		public virtual ElementCriteria.IFilterCriteria FallbackFilter
		{
			get;
			set;
		}

		public SecondaryFilter()
		{
			Heading = StringResources.Default();
			Summary = StringResources.Default();
			Expression = null;
			Hint = null;
			// This differs from PrimaryFilter's main criteria only in its single id, -2008000. The
			// rest is the same pairing of a MatchAllRule and an ElementIdRule.
			Filter = new FilterCriteria
			{
				Rules = new List<FilterRules.IRule>
				{
					new MatchAllRule(),
					new ElementIdRule
					{
						Ids = new HashSet<long>
						{
							-2008000L
						}
					}
				}
			};
			// Matches PrimaryFilter's fallback in content, with a CategoryMatcher and the ids
			// -2000011 and -2000032, but it is a separate object.
			FallbackFilter = new FilterCriteria
			{
				Matcher = new CategoryMatcher(),
				Rules = new List<FilterRules.IRule>
				{
					new MatchAllRule(),
					new ElementIdRule
					{
						Ids = new HashSet<long>
						{
							-2000011L,
							-2000032L
						}
					}
				}
			};
		}
	}
}
