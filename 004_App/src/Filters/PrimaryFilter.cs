/*
 * Defines a named filter rule with a main criteria set and a fallback criteria set, both built
 * fresh for each instance in the constructor. Query and Pattern start null.
 */
using System.Collections.Generic;
using FilterRules;
using ElementCriteria;
using App.Resources;

namespace Filters
{
	public class PrimaryFilter : FilterContracts.IFilterRule, FilterContracts.INamed, ModelBases.IIdentified
	{
		public virtual string Title
		{
			get;
			set;
		}

		public virtual string Description
		{
			get;
			set;
		}

		public virtual string Query
		{
			get;
			set;
		}

		public virtual string Pattern
		{
			get;
			set;
		}

		public virtual ElementCriteria.IFilterCriteria Criteria
		{
			get;
			set;
		}

		public virtual ElementCriteria.IFilterCriteria FallbackCriteria
		{
			get;
			set;
		}

		public PrimaryFilter()
		{
			Title = StringResources.Default();
			Description = StringResources.Default();
			Query = null;
			Pattern = null;
			// The main criteria pair a MatchAllRule with an ElementIdRule that holds one fixed id,
			// -2008044.
			Criteria = new FilterCriteria
			{
				Rules = new List<FilterRules.IRule>
				{
					new MatchAllRule(),
					new ElementIdRule
					{
						Ids = new HashSet<long>
						{
							-2008044L
						}
					}
				}
			};
			// Unlike Criteria, this set also supplies a CategoryMatcher, and its id rule holds two
			// ids, -2000011 and -2000032, instead of one.
			FallbackCriteria = new FilterCriteria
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
