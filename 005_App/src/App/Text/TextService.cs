/*
 * Routes text queries and replacements to per-culture scopes, taking one scope from each
 * configuration-provider child in OnFinish. Each call without a culture reads
 * CultureInfo.CurrentCulture and defers to its culture overload. Each culture overload validates
 * its arguments, picks the first scope whose culture name equals the requested one, and throws
 * TextServiceException when there is none. Disposal empties the scope list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using App.Cultures;
using App.Messages;
using App.Strings;
using Configuration;
using Guards;
using NodeExtensions;
using Nodes;

namespace App.Text
{
    internal class TextService : ContainerNode, ITextService, IDisposable
    {
        /// <summary>
        /// Filled only by OnFinish, in provider order; because lookups take the first name match,
        /// the earlier provider wins when two scopes share a culture.
        /// </summary>
        private List<ICultureScope> scopes;
        protected List<ICultureScope> Scopes { get { return scopes; } private set { scopes = value; } }

        public TextService() : base() { Scopes = new List<ICultureScope>(); }

        public virtual bool IsValid(string key)
        {
            // The key is checked before the current culture is read, and the culture overload
            // checks it again.
            new ArgumentGuard().RequireNotNullOrEmpty(key, StringTable.GetText6142());
            CultureInfo culture = CultureInfo.CurrentCulture;
            return IsValid(key, culture);
        }

        public virtual bool IsValid(string key, CultureInfo culture)
        {
            new ArgumentGuard().RequireNotNullOrEmpty(key, StringTable.GetText6142()).RequireNotNull(culture, StringTable.CultureParamName());

            // Matching compares Name strings, so separate CultureInfo objects for the same
            // culture, such as two built from "fr-FR", reach the same scope.
            ICultureScope scope = Scopes.FirstOrDefault(s => s.Culture.Name == culture.Name);
            // A missing culture is an error, never a fallback to another scope; the message is
            // formatted with the culture name as its argument.
            if (scope == null) throw new TextServiceException(string.Format(ErrorMessages.CultureNotSupported, culture.Name));

            return scope.IsValid(key);
        }

        public virtual bool IsAllowed(string key)
        {
            new ArgumentGuard().RequireNotNullOrEmpty(key, StringTable.GetText6142());
            CultureInfo culture = CultureInfo.CurrentCulture;
            return IsAllowed(key, culture);
        }

		public virtual bool IsAllowed(string key, CultureInfo culture)
		{
            new ArgumentGuard().RequireNotNullOrEmpty(key, StringTable.GetText6142()).RequireNotNull(culture, StringTable.CultureParamName());

            ICultureScope scope = Scopes.FirstOrDefault(s => s.Culture.Name == culture.Name);
            if (scope == null) throw new TextServiceException(string.Format(ErrorMessages.CultureNotSupported, culture.Name));

            return scope.IsAllowed(key);
		}

        public virtual string Normalize(string key)
        {
            new ArgumentGuard().RequireNotNullOrEmpty(key, StringTable.GetText6142());
            CultureInfo culture = CultureInfo.CurrentCulture;
            return Normalize(key, culture);
        }

		public virtual string Normalize(string key, CultureInfo culture)
		{
            new ArgumentGuard().RequireNotNullOrEmpty(key, StringTable.GetText6142()).RequireNotNull(culture, StringTable.CultureParamName());

            ICultureScope scope = Scopes.FirstOrDefault(s => s.Culture.Name == culture.Name);
            if (scope == null) throw new TextServiceException(string.Format(ErrorMessages.CultureNotSupported, culture.Name));

            return scope.Normalize(key);
		}

		public virtual string Format(string key)
		{
            new ArgumentGuard().RequireNotNullOrEmpty(key, StringTable.GetText6142());
            CultureInfo culture = CultureInfo.CurrentCulture;
            return Format(key, culture);
		}

		public virtual string Format(string key, CultureInfo culture)
		{
            new ArgumentGuard().RequireNotNullOrEmpty(key, StringTable.GetText6142()).RequireNotNull(culture, StringTable.CultureParamName());

            ICultureScope scope = Scopes.FirstOrDefault(s => s.Culture.Name == culture.Name);
            if (scope == null) throw new TextServiceException(string.Format(ErrorMessages.CultureNotSupported, culture.Name));

            return scope.Format(key);
		}

		/// <summary>
		/// Unlike the query methods, Replace also rejects a null or empty value, then hands the
		/// pair to the matched scope and returns nothing.
		/// </summary>
		public virtual void Replace(string key, string value)
		{
            new ArgumentGuard().RequireNotNullOrEmpty(key, StringTable.GetText6143()).RequireNotNullOrEmpty(value, StringTable.GetText6144());
            CultureInfo culture = CultureInfo.CurrentCulture;
            Replace(key, value, culture);
		}

        public virtual void Replace(string key, string value, CultureInfo culture)
        {
            new ArgumentGuard().RequireNotNullOrEmpty(key, StringTable.GetText6143()).RequireNotNullOrEmpty(value, StringTable.GetText6144()).RequireNotNull(culture, StringTable.CultureParamName());

            ICultureScope scope = Scopes.FirstOrDefault(s => s.Culture.Name == culture.Name);
            if (scope == null) throw new TextServiceException(string.Format(ErrorMessages.CultureNotSupported, culture.Name));

            scope.Replace(key, value);
        }

		protected override void OnFinish()
		{
			// Keeps only children that implement IConfigProvider and adds the scope that each
			// one's GetConfiguration returns.
			List<IConfigProvider> providers = ContainerNodeExtensions.GetChildren(this).Where(node => node is IConfigProvider).Select(node => node as IConfigProvider).ToList();
            // A service with no provider child fails here, during building, rather than at every
            // later query.
            if (providers == null || providers.Count == 0) throw new TextServiceException(ErrorMessages.NoConfigurationFound);
            foreach (IConfigProvider provider in providers) Scopes.Add(provider.GetConfiguration());
		}

		protected override void DisposeManaged()
		{
			// Scopes are disposed before the list is cleared; afterwards every lookup finds no
			// scope and throws TextServiceException.
			foreach (ICultureScope scope in Scopes) scope.Dispose();
            Scopes.Clear();
		}
    }
}
